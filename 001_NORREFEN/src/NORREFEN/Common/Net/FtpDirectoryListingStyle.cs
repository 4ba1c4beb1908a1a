namespace NORREFEN.Common.Net
{
    /// <summary>Specifies the FTP directory listing style.</summary>
    public enum FtpDirectoryListingStyle
    {
        /// <summary>The unix listing style.</summary>
        Unix,

        /// <summary>The windows listing style.</summary>
        Windows,
    }
}
