namespace NORREFEN.EcuFlasher
{
    /// <summary>
    /// The FTP interface.
    /// </summary>
    public interface IFtp
    {
        #region Public Methods and Operators

        /// <summary>
        /// Changes the directory on the server.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        void ChangeDirectory(string path);

        /// <summary>
        /// Creates a directory on the server.
        /// </summary>
        /// <param name="directory">
        /// The directory.
        /// </param>
        void CreateDirectory(string directory);

        /// <summary>
        /// Creates a path on the server.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        void CreatePath(string path);

        /// <summary>
        /// Determines if the specified directory exists on the server.
        /// </summary>
        /// <param name="directory">
        /// The directory.
        /// </param>
        /// <returns>
        /// Returns true when the specified directory exists on the server; otherwise false.
        /// </returns>
        bool ExistsDirectory(string directory);

        /// <summary>
        /// Determines if the specified file exists on the server.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        /// <returns>
        /// Returns true when the specified file exists on the server; otherwise false.
        /// </returns>
        bool ExistsFile(string file);

        /// <summary>
        /// Removes a file from the server.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        void RemoveFile(string file);

        /// <summary>
        /// Uploads a file to the specified destination path.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        /// <param name="destinationPath">
        /// The destination path.
        /// </param>
        void UploadFile(string file, string destinationPath);

        #endregion
    }
}
