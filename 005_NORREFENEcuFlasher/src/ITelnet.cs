namespace NORREFEN.EcuFlasher
{
    /// <summary>
    /// The telnet interface.
    /// </summary>
    public interface ITelnet
    {
        /// <summary>
        /// Sends a command to the telnet.
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        void Send(string command);

        /// <summary>
        /// Reads the buffer of the telnet.
        /// </summary>
        /// <returns>
        /// Returns the result buffer of the telnet.
        /// </returns>
        string Read();
    }
}
