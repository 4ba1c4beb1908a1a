/*
 * Extracts each entry of a zip archive into a destination folder, throwing before extracting any
 * entry whose resolved path falls outside that folder.
 */
namespace NORREFEN.EcuFlasher
{
    using System;
    using System.IO;
    using Ionic.Zip;

    /// <summary>
    /// The <see cref="Zip"/> class.
    /// </summary>
    public class Zip : IZip
    {
        #region Public Methods and Operators

        /// <summary>
        /// The un zip.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        /// <param name="destination">
        /// The destination.
        /// </param>
        public void Unzip(string file, string destination)
        {
            // Trimming and then adding one separator makes "C:\out" and "C:\out\" both become
            // "C:\out\", so a sibling like "C:\outside" fails the prefix test.
            var baseDir = Path.GetFullPath(destination).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            using (var zip = ZipFile.Read(file))
            {
                foreach (var entry in zip)
                {
                    // GetFullPath resolves "..", so an entry named "..\x.txt" resolves above
                    // baseDir and is rejected.
                    var entryPath = Path.GetFullPath(Path.Combine(baseDir, entry.FileName));
                    if (!entryPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidDataException("The archive contains an entry outside the destination: " + entry.FileName);
                    }
                    // Entries extracted earlier stay on disk if a later one throws, and existing
                    // files are overwritten without prompting.
                    entry.Extract(destination, ExtractExistingFileAction.OverwriteSilently);
                }
            }
        }

        #endregion
    }
}
