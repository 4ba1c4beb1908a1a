namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums
{
    /// <summary>
    /// How the controller combines several values arriving at one input, stored as one byte in
    /// the link tables. The numbers follow SelraTorPoolingMode.
    /// </summary>
    public enum ConnectorPoolingModes : byte
    {
        Invalid = 0,
        And = 1,
        Or = 2,
        NAnd = 3,
        NOr = 4,
        Max = 5,
        Min = 6,
        Avg = 7,
        ConCat = 8,
        Any = 9,
        Sum = 10,
        Sequence = 11,
        Not = 12
    }
}
