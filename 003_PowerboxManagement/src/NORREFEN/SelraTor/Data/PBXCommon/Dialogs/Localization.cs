namespace NORREFEN.SelraTor.Data.PBXCommon.Dialogs
{
    /// <summary>
    /// Common dialog texts that the FTP manager (FormFtpManager) shows. The placeholders follow the
    /// caller's String.Format arguments: {0} the local file, {1} a line break.
    /// </summary>
    internal static class Localization
    {
        internal const string ARE_YOU_SURE_Q = "Are you sure?";

        internal const string ORIGINAL_LOCAL_ITEM_EXISTS_OVERWRITE = "The local file '{0}' already exists.{1}Do you want to overwrite it?";
    }
}
