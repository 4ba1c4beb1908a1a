namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums
{
    /// <summary>
    /// Refinement of <see cref="ConnectorDataTypes"/>, stored as one byte in the link tables.
    /// </summary>
    public enum ConnectorSubDataTypes : byte
    {
        Invalid = 0
    }
}
