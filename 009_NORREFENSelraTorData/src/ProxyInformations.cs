namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// The proxy settings that <see cref="License"/> reads from the application configuration
    /// and passes on to the licence manager.
    /// </summary>
    public static class ProxyInformations
    {
        public static string Server { get; set; }

        public static int Port { get; set; }

        public static string Domain { get; set; }

        public static string Username { get; set; }

        public static string Password { get; set; }
    }
}
