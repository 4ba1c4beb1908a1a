namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums
{
    /// <summary>
    /// Data types of a connector value in the embedded image, stored as one byte in the link
    /// tables. Config stands for a function block configuration passed through a connector.
    /// </summary>
    public enum ConnectorDataTypes : byte
    {
        Invalid = 0,
        Boolean = 1,
        Int32 = 2,
        Single = 3,
        String = 4,
        Config = 5
    }
}
