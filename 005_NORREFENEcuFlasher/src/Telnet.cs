namespace NORREFEN.EcuFlasher
{
    using System;

    /// <summary>
    /// The operational setting for the telnet connection.
    /// </summary>
    public enum Verbs
    {
        /// <summary>
        /// Sender wants to enable an actionable telnet option
        /// </summary>
        WILL = 251,

        /// <summary>
        /// Sender wants to disable an actionable telnet option
        /// </summary>
        WONT = 252,

        /// <summary>
        /// Receiver is requested to enable an actionable telnet option
        /// </summary>
        DO = 253,

        /// <summary>
        /// Receiver is requested to disable an actionable telnet option
        /// </summary>
        DONT = 254,

        /// <summary>
        /// The IAC.
        /// </summary>
        IAC = 255
    }

    /// <summary>
    /// The operational telnet protocol option.
    /// </summary>
    public enum Options
    {
        /// <summary>
        /// The telnet protocol option suppress go ahead.
        /// </summary>
        SGA = 3
    }

    /// <summary>
    /// The <see cref="Telnet"/> class.
    /// </summary>
    public class Telnet : ITelnet, IDisposable
    {
        #region Fields

        /// <summary>
        /// The host.
        /// </summary>
        private string host;

        /// <summary>
        /// The telnet connection.
        /// </summary>
        private TelnetLibrary telnetConnection;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initialises a new instance of the <see cref="Telnet"/> class.
        /// </summary>
        /// <param name="host">
        /// The host.
        /// </param>
        public Telnet(string host)
        {
            // The host must be set before Initialize, which opens the connection from it.
            this.host = host;
            this.Initialize();
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sends a command to the telnet.
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        public void Send(string command)
        {
            // WriteLine sends the command with a line terminator so the remote shell runs it.
            this.telnetConnection.WriteLine(command);
        }

        /// <summary>
        /// Reads the buffer of the telnet.
        /// </summary>
        /// <returns>
        /// Returns the result buffer of the telnet.
        /// </returns>
        public string Read()
        {
            // This returns whatever is buffered when called; it does not wait for a command to
            // finish.
            return this.telnetConnection.Read();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        private void Initialize()
        {
            // The connection is made in the constructor on the standard telnet port 23, so
            // building an instance already connects.
            this.telnetConnection = new TelnetLibrary(this.host, 23);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c>, is to dispose; otherwise <c>false</c>.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The connection is created in the constructor, so it is not null here unless
                // construction failed.
                this.telnetConnection.Dispose();
            }
        }

        #endregion
    }
}
