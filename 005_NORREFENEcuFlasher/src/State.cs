namespace NORREFEN.EcuFlasher
{
    /// <summary>
    /// The program state.
    /// </summary>
    public enum State
    {
        /// <summary>
        /// The state uploading.
        /// </summary>
        Uploading,

        /// <summary>
        /// The state flashing.
        /// </summary>
        Flashing,

        /// <summary>
        /// The state cleaning up.
        /// </summary>
        CleaningUp
    }
}
