namespace NORREFEN.Data.PowerboxManagement.Ftp.Helpers
{
    /// <summary>
    /// Texts of the FTP manager (FormFtpManager). The placeholders follow the callers' String.Format
    /// arguments: the overwrite question takes the file and a line break, the lists of failed files
    /// a line break and the files.
    /// </summary>
    internal static class FtpLocalization
    {
        /// <summary>
        /// FormFtpManager passes this as the remote folder that it lists and works in: the
        /// device's configuration folder, whose file names have at most 12 characters (8.3).
        /// </summary>
        internal const string ACTION_LIST = "cfg:";

        internal const string X_IS_STILL_RUNNING_DO_YOU_WANT_TO_CANCEL = "An operation is still running. Do you want to cancel it?";

        internal const string ARE_YOU_SURE_Q = "Are you sure?";

        internal const string FILE_EXISTS_OVERWRITE = "The file '{0}' already exists on the device.{1}Do you want to overwrite it?";

        internal const string THE_FOLLOWING_FILE_S_HAVE_NOT_BEEN_ADDED_TO_DEVICE = "The following file(s) have not been added to the device:{0}{1}";

        internal const string THE_FOLLOWING_FILE_S_HAVE_NOT_BEEN_DELETED = "The following file(s) have not been deleted:{0}{1}";

        internal const string THE_FOLLOWING_FILE_S_HAVE_NOT_BEEN_DOWNLOADED = "The following file(s) have not been downloaded:{0}{1}";

        internal const string CURRENTLY_NO_FILES_TO_SHOW = "Currently there are no files to show.";
    }
}
