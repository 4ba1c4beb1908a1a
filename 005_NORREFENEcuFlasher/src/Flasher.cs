namespace NORREFEN.EcuFlasher
{
    using System;

    /// <summary>
    /// Flashes a package onto a device in three steps: upload of its files over FTP, flashing them
    /// through the device's shell, removal of the uploaded files. Each step reports its progress
    /// with its <see cref="State"/>.
    /// </summary>
    public class Flasher : IDisposable
    {
        #region Fields

        /// <summary>
        /// The upload step.
        /// </summary>
        private FileUploadProcess fileUploadProcess;

        /// <summary>
        /// The flash step.
        /// </summary>
        private FlashProcess flashProcess;

        /// <summary>
        /// The clean-up step.
        /// </summary>
        private CleanUpProcess cleanUpProcess;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initialises a new instance of the <see cref="Flasher"/> class.
        /// </summary>
        /// <param name="fileUploadProcess">
        /// The upload step.
        /// </param>
        /// <param name="flashProcess">
        /// The flash step.
        /// </param>
        /// <param name="cleanUpProcess">
        /// The clean-up step.
        /// </param>
        public Flasher(FileUploadProcess fileUploadProcess, FlashProcess flashProcess, CleanUpProcess cleanUpProcess)
        {
            this.fileUploadProcess = fileUploadProcess;
            this.flashProcess = flashProcess;
            this.cleanUpProcess = cleanUpProcess;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised at the start of each step and after each file of it.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChanged;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Runs the three steps in turn; a step that fails ends the run with its exception.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// The device's shell reported an error or did not answer.
        /// </exception>
        public void Run()
        {
            this.OnProgressChanged(0, State.Uploading);
            this.fileUploadProcess.Run(percent => this.OnProgressChanged(percent, State.Uploading));

            this.OnProgressChanged(0, State.Flashing);
            this.flashProcess.Run(percent => this.OnProgressChanged(percent, State.Flashing));

            this.OnProgressChanged(0, State.CleaningUp);
            this.cleanUpProcess.Run(percent => this.OnProgressChanged(percent, State.CleaningUp));
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            // The connections belong to the caller; only the listeners are let go.
            this.ProgressChanged = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises <see cref="ProgressChanged"/>.
        /// </summary>
        private void OnProgressChanged(int percent, State state)
        {
            var handler = this.ProgressChanged;
            if (handler != null)
            {
                handler(this, new ProgressEventArgs(percent, state));
            }
        }

        #endregion
    }
}
