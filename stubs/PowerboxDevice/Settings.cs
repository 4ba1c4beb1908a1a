// Stand-in for the Powerbox devices (stubs/PowerboxDevice): its settings, from the appSettings of
// PowerboxDevice.exe.config, each overridable on the command line as Name=value.
using System.Collections.Generic;
using System.Configuration;
using System.Net;

namespace PowerboxDevice
{
    internal static class Settings
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Load(IEnumerable<string> overrides)
        {
            foreach (string key in ConfigurationManager.AppSettings.Keys)
                values[key] = ConfigurationManager.AppSettings[key];

            foreach (var item in overrides)
            {
                var separator = item.IndexOf('=');
                if (separator > 0)
                    values[item.Substring(0, separator)] = item.Substring(separator + 1);
            }
        }

        internal static int VccPort => int.Parse(values["VccPort"]);
        internal static IPAddress BroadcastAddress => IPAddress.Parse(values["BroadcastAddress"]);
        internal static IPAddress DiscoveryGroup => IPAddress.Parse(values["DiscoveryGroup"]);
        internal static int DiscoveryPort => int.Parse(values["DiscoveryPort"]);
        internal static string DiscoverySignature => values["DiscoverySignature"];
        internal static int TelnetPort => int.Parse(values["TelnetPort"]);
        internal static int FtpPort => int.Parse(values["FtpPort"]);
    }
}
