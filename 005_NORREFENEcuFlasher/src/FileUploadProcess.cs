namespace NORREFEN.EcuFlasher
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The first step of the <see cref="Flasher"/>: uploads the files of a package to the device,
    /// each under its path in the package below the FTP login folder (sub folders are created).
    /// </summary>
    public class FileUploadProcess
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
        /// Initialises a new instance of the <see cref="FileUploadProcess"/> class.
        /// </summary>
        /// <param name="ftp">
        /// The FTP connection to the device.
        /// </param>
        /// <param name="files">
        /// The files of the package.
        /// </param>
        public FileUploadProcess(IFtp ftp, List<FileInformation> files)
        {
            this.ftp = ftp;
            this.files = files;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uploads the files and reports the percentage of files done after each one.
        /// </summary>
        /// <param name="progress">
        /// Takes the percentage done.
        /// </param>
        internal void Run(Action<int> progress)
        {
            for (var i = 0; i < this.files.Count; i++)
            {
                var file = this.files[i];
                string name;
                var folder = RemoteFolder.Split(file.TargetPath, out name);

                this.ftp.ChangeDirectory(RemoteFolder.Root);
                if (folder.Length > 0)
                {
                    this.ftp.CreatePath(folder);
                    RemoteFolder.Enter(this.ftp, folder);
                }

                this.ftp.UploadFile(file.SourcePath, name);
                progress((i + 1) * 100 / this.files.Count);
            }

            this.ftp.ChangeDirectory(RemoteFolder.Root);
        }

        #endregion
    }
}
