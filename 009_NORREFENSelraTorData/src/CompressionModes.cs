namespace NORREFEN.SelraTor.Data
{
    public enum   CompressionModes
    {
        /// <summary>
        /// Zero also covers any mode that is not recognised.
        /// </summary>
        NoneOrUnknown = 0,
        GZip = 1,

        // Name the loader uses for an uncompressed file (same value).
        None = NoneOrUnknown,
    }
}
