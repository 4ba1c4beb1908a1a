namespace NORREFEN.EcuFlasher
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using Ionic.Zip;

    /// <summary>
    /// The <see cref="PstParser"/> class.
    /// </summary>
    public class PstParser : IDisposable
    {
        #region Fields

        /// <summary>
        /// The zip file.
        /// </summary>
        private string zipFile;

        /// <summary>
        /// The zip.
        /// </summary>
        private IZip zip;

        /// <summary>
        /// The temporarily directory.
        /// </summary>
        private string tempDir;

        /// <summary>
        /// The SID directory.
        /// </summary>
        private string sidFolder;

        /// <summary>
        /// The empty.
        /// </summary>
        private string empty;

        /// <summary>
        /// The SID name.
        /// </summary>
        private string sidName;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initialises a new instance of the <see cref="PstParser"/> class.
        /// </summary>
        /// <param name="pstFile">
        /// The PST file.
        /// </param>
        public PstParser(string pstFile)
        {
            // The archive path is only stored here; nothing is read until GetFiles runs.
            this.zipFile = pstFile;
            this.zip = new Zip();
            // A random folder name keeps parsers running at the same time from extracting into the
            // same place, and Dispose deletes this whole folder.
            this.tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            this.sidFolder = "S60";
            this.empty = string.Empty;
            this.sidName = "SID.xml";
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Gets the files.
        /// </summary>
        /// <returns>
        /// Returns the encrypted files in the specified zip file.
        /// </returns>
        public List<FileInformation> GetFiles()
        {
            // Extraction must finish before the SID file is read, because ReadSid opens it from
            // the temporary folder.
            try
            {
                this.Unzip();
                return this.ReadSid();
            }
            catch (Exception ex)
            {
                // Any failure from extraction or parsing is wrapped so callers catch a single
                // exception type, with the cause kept as the inner exception.
                throw new InvalidOperationException("PstParser.GetFiles failed!", ex);
            }
        }

        /// <summary>
        /// Extracts all the files from a zip (.pst) archive.
        /// </summary>
        private void Unzip()
        {
            this.zip.Unzip(this.zipFile, this.tempDir);
        }

        /// <summary>
        /// Reads the SID (Software Identification) file that contains all file names and paths like source and destination paths.
        /// </summary>
        /// <returns>
        /// Returns a list of encrypted files in the specified zip file.
        /// </returns>
        private List<FileInformation> ReadSid()
        {
            // The manifest is expected under the S60 folder of the package, for example
            // tempDir\S60\SID.xml.
            var sidpath = Path.Combine(this.sidFolder, this.sidName);
            var sid = Path.Combine(this.tempDir, sidpath);
            // The manifest itself is always the first entry in the list, with no software part or
            // target directory.
            var files = new List<FileInformation>
                            {
                                new FileInformation(sid, Path.Combine(this.empty, this.sidName), string.Empty, string.Empty)
                            };
            using (var reader = new XmlTextReader(sid))
            {
                // Clearing the resolver stops the reader from fetching external DTDs or entities
                // named in the manifest.
                reader.XmlResolver = null;
                // This reads forward to the first yapp:SoftwarePart, so only ycore:SidFile
                // elements after it are listed, and all of them share that part's SID.
                var nodeName = this.ReadNodeName(reader);
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    // The comparison is ordinal and includes the prefix, so the same element
                    // written with another prefix is skipped.
                    if (!reader.Name.Equals("ycore:SidFile"))
                    {
                        continue;
                    }

                    this.AddFile(files, nodeName, reader);
                }
            }

            return files;
        }

        /// <summary>
        /// Add the information from the XML reader to the file array.
        /// </summary>
        /// <param name="files">
        /// The files.
        /// </param>
        /// <param name="nodeName">
        /// The node name.
        /// </param>
        /// <param name="reader">
        /// The reader.
        /// </param>
        private void AddFile(List<FileInformation> files, string nodeName, XmlTextReader reader)
        {
            // If the Name attribute is absent the reader stays on the element and Value is empty,
            // so the entry points at the S60 folder itself.
            reader.MoveToAttribute("Name");
            var filePath = reader.Value;
            // The target path keeps the name relative to the package, while the source path is
            // rebuilt under tempDir\S60.
            var targetPath = Path.Combine(this.empty, filePath);
            filePath = Path.Combine(this.sidFolder, filePath);
            reader.MoveToAttribute("Directory");
            var directory = reader.Value;
            filePath = Path.Combine(this.tempDir, filePath);
            // A Name holding ".." or a rooted path could resolve outside the extracted folder;
            // such entries throw instead of being listed.
            this.EnsureInTempDir(filePath);
            files.Add(
                new FileInformation(filePath, targetPath, nodeName, directory));
        }

        /// <summary>
        /// Ensures that the specified path lies within the temporarily directory.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        private void EnsureInTempDir(string path)
        {
            // A trailing separator is appended so that a sibling such as "abc2" does not pass as
            // being inside "abc".
            var baseDir = Path.GetFullPath(this.tempDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("The SID file references a path outside the package: " + path);
            }
        }

        /// <summary>
        /// Reads the name of the node where the container is stored.
        /// </summary>
        /// <param name="reader">
        /// The reader.
        /// </param>
        /// <returns>
        /// Returns the name of the node where the container is stored.
        /// </returns>
        private string ReadNodeName(XmlTextReader reader)
        {
            var nodeName = string.Empty;
            // If no SoftwarePart element exists the reader reaches the end, and the empty default
            // is returned as the part name.
            reader.ReadToFollowing("yapp:SoftwarePart");
            reader.MoveToAttribute("SID");
            nodeName = reader.Value;
            return nodeName;
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c>, is to dispose; otherwise <c>false</c>.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path deletes the folder; no finalizer is declared.
            if (!disposing)
            {
                return;
            }

            try
            {
                // Cleanup is best effort: a missing or locked folder is ignored so Dispose never
                // throws.
                Directory.Delete(this.tempDir, true);
            }
            catch
            {
            }
        }

        #endregion
    }
}
