namespace NORREFEN.EcuFlasher
{
    using System;

    /// <summary>
    /// Where the flasher puts a file of a package on the device: its path in the package (the SID
    /// file's Name) below the FTP login folder.
    /// </summary>
    internal static class RemoteFolder
    {
        /// <summary>
        /// The FTP login folder.
        /// </summary>
        internal const string Root = @"./";

        /// <summary>
        /// Splits a path of the package into its folder (backslash separated, as
        /// <see cref="IFtp.CreatePath"/> takes it; empty for none) and its file name.
        /// </summary>
        internal static string Split(string targetPath, out string name)
        {
            var parts = targetPath.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            name = parts[parts.Length - 1];
            return string.Join(@"\", parts, 0, parts.Length - 1);
        }

        /// <summary>
        /// Changes into the folder one level at a time.
        /// </summary>
        internal static void Enter(IFtp ftp, string folder)
        {
            foreach (var part in folder.Split('\\'))
                ftp.ChangeDirectory(part);
        }
    }
}
