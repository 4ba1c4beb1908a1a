namespace NORREFEN.EcuFlasher
{
    using System;

    /// <summary>
    /// The progress of the <see cref="Flasher"/>: the step it is in and how far that step is.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ProgressEventArgs"/> class.
        /// </summary>
        /// <param name="percent">
        /// The part of the step done, 0 to 100.
        /// </param>
        /// <param name="state">
        /// The step.
        /// </param>
        public ProgressEventArgs(int percent, State state)
        {
            this.Percent = percent;
            this.State = state;
        }

        /// <summary>
        /// Gets the part of the step done, 0 to 100.
        /// </summary>
        public int Percent { get; private set; }

        /// <summary>
        /// Gets the step.
        /// </summary>
        public State State { get; private set; }
    }
}
