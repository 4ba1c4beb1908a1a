namespace NORREFEN.EcuFlasher
{
    /// <summary>
    /// A file of a software package (.pst) as PstParser lists it from the SID file.
    /// </summary>
    public class FileInformation
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="FileInformation"/> class.
        /// </summary>
        /// <param name="sourcePath">The path of the extracted file on this machine.</param>
        /// <param name="targetPath">The file name relative to the package, used on the device.</param>
        /// <param name="nodeName">The SID of the software part (the node that stores the container).</param>
        /// <param name="directory">The target directory on the device.</param>
        public FileInformation(string sourcePath, string targetPath, string nodeName, string directory)
        {
            this.SourcePath = sourcePath;
            this.TargetPath = targetPath;
            this.NodeName = nodeName;
            this.Directory = directory;
        }

        /// <summary>
        /// Gets the path of the extracted file on this machine.
        /// </summary>
        public string SourcePath { get; private set; }

        /// <summary>
        /// Gets the file name relative to the package, used on the device.
        /// </summary>
        public string TargetPath { get; private set; }

        /// <summary>
        /// Gets the SID of the software part the file belongs to (empty for the SID file itself).
        /// </summary>
        public string NodeName { get; private set; }

        /// <summary>
        /// Gets the target directory on the device (empty for the SID file itself).
        /// </summary>
        public string Directory { get; private set; }
    }
}
