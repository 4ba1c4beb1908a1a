namespace NORREFEN.EcuFlasher
{
    /// <summary>
    /// The zip interface.
    /// </summary>
    public interface IZip
    {
        #region Public Methods and Operators

        /// <summary>
        /// Extracts a zip file to the specified location.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        /// <param name="destination">
        /// The destination.
        /// </param>
        void Unzip(string file, string destination);

        #endregion
    }
}
