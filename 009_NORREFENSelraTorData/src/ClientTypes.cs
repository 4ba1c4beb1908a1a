namespace NORREFEN.SelraTor.Data
{
    public enum ClientTypes
    {
        /// <summary>
        /// These values start at 0; TargetClientTypes uses flag bits 1 and 2 instead.
        /// </summary>
        Server = 0,
        MiniServer = 1,
    }
}
