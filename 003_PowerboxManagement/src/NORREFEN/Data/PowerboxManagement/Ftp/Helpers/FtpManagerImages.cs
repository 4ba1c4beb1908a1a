namespace NORREFEN.Data.PowerboxManagement.Ftp.Helpers
{
    /// <summary>
    /// Images of the FTP manager, from FtpManagerImages.resx (embedded as
    /// NORREFEN.Data.PowerboxManagement.Ftp.Helpers.FtpManagerImages.resources).
    /// </summary>
    internal static class FtpManagerImages
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.Data.PowerboxManagement.Ftp.Helpers.FtpManagerImages", typeof(FtpManagerImages).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The plain document image shown for a file whose shell icon is not available.
        /// </summary>
        internal static global::System.Drawing.Bitmap document_plain_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("document_plain_16"); }
        }
    }
}
