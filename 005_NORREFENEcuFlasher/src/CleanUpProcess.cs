namespace NORREFEN.EcuFlasher
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The last step of the <see cref="Flasher"/>: removes the files that the
    /// <see cref="FileUploadProcess"/> put on the device.
    /// </summary>
    public class CleanUpProcess
    {
        #region Fields

        /// <summary>
        /// The FTP connection.
        /// </summary>
        private IFtp ftp;

        /// <summary>
        /// The files.
        /// </summary>
        private List<FileInformation> files;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initialises a new instance of the <see cref="CleanUpProcess"/> class.
        /// </summary>
        /// <param name="ftp">
        /// The FTP connection to the device.
        /// </param>
        /// <param name="files">
        /// The files of the package.
        /// </param>
        public CleanUpProcess(IFtp ftp, List<FileInformation> files)
        {
            this.ftp = ftp;
            this.files = files;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes the uploaded files and reports the percentage of files done after each one.
        /// </summary>
        /// <param name="progress">
        /// Takes the percentage done.
        /// </param>
        internal void Run(Action<int> progress)
        {
            for (var i = 0; i < this.files.Count; i++)
            {
                string name;
                var folder = RemoteFolder.Split(this.files[i].TargetPath, out name);

                this.ftp.ChangeDirectory(RemoteFolder.Root);
                if (folder.Length > 0)
                    RemoteFolder.Enter(this.ftp, folder);

                // A file that is not there (any more) is skipped.
                this.ftp.RemoveFile(name);
                progress((i + 1) * 100 / this.files.Count);
            }

            this.ftp.ChangeDirectory(RemoteFolder.Root);
        }

        #endregion
    }
}
