/*
 * Extension methods on IPAddress and string for IPv4 subnet arithmetic and for resolving a host's
 * MAC address. The subnet helpers AND an address with a mask byte by byte and compare the results,
 * and ToCidr builds on ToLong. The IPAddress lookup goes through TryGetPhysicalAddressFromPing. It
 * first requires the target to share a subnet with a local up Ethernet IPv4 address, then pings
 * it, then runs arp.exe and takes the first hyphenated MAC from the output. The string overload
 * instead converts twelve hex characters directly.
 */
namespace NORREFEN.Common.Net
{
    using System;
    using System.Diagnostics;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Text.RegularExpressions;

    using NORREFEN.Common.Diagnostics;

    public static class CommonNetworkExtensions
    {
        /// <summary>
        /// Matches six two-digit hex groups joined by hyphens; only the first match in the arp
        /// output is used.
        /// </summary>
        private static readonly Regex RegularExpression = new Regex(@"((?:[0-9A-Fa-f]{2}-){5}[0-9A-Fa-f]{2})");

        /// <summary>
        /// Gets network address for the current <see cref="IPAddress"/> based on the given <paramref name="subnetMask"/>.    
        /// </summary>
        public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress subnetMask)
        {
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            if (subnetMask == null)
            {
                throw new ArgumentNullException("subnetMask");
            }

            byte[] ipAdressBytes = address.GetAddressBytes();

            var subnetMaskBytes = subnetMask.GetAddressBytes();

            // An IPv4 address paired with an IPv6 mask, or the reverse, throws here, before the
            // loop would index past the shorter array.
            if (ipAdressBytes.Length != subnetMaskBytes.Length)
            {
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
            }

            byte[] broadcastAddress = new byte[ipAdressBytes.Length];

            for (int i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAdressBytes[i] & subnetMaskBytes[i]);
            }

            return new IPAddress(broadcastAddress);
        }

        /// <summary>
        /// Gets if the current <see cref="IPAddress"/> is in same network address (subnet) with specified address.   
        /// </summary>
        public static bool IsInSameSubnet(this IPAddress firstAddress, IPAddress secondAddress, IPAddress subnetMask)
        {
            IPAddress network1 = firstAddress.GetNetworkAddress(subnetMask);
            IPAddress network2 = secondAddress.GetNetworkAddress(subnetMask);

            return network1.Equals(network2);
        }

        public static byte ToCidr(this IPAddress subnetMask)
        {
            var mask = subnetMask.ToLong();

            long LeftMostBit = 0x80000000;
            byte result = 0;

            while (LeftMostBit != 0)
            {
                var tmpVal = mask & LeftMostBit;

                if (tmpVal == LeftMostBit)
                {
                    result++;
                }
                else
                {
                    break;
                }

                LeftMostBit = LeftMostBit >> 1;
            }

            return result;
        }

        public static long ToLong(this IPAddress ip)
        {
            byte[] bytes = ip.GetAddressBytes();

            long result = 0;

            for (int i = 0; i <= 3; i++)
            {
                result = result | (Convert.ToInt64(bytes[i]) << ((3-i)*8));
            }

            return result;
        }

        /// <summary>
        /// Attempts to retrieve the MAC address associated with a given <see cref="IPAddress"/> on the local network.  
        /// </summary>
        public static PhysicalAddress ToPhysicalAddress(this IPAddress ip)
        {
            // Returns null whenever the lookup reports false, including the case where it parsed a
            // MAC containing FF-FF-FF.
            PhysicalAddress address;

            return !TryGetPhysicalAddressFromPing(ip, out address) ? null : address;
        }

        public static PhysicalAddress ToPhysicalAddress(this string address)
        {
            PhysicalAddress output = null;

            // Only exactly twelve characters with no separators are accepted; any other input
            // yields null without parsing.
            if (string.IsNullOrEmpty(address) || address.Length != 12)
            {
                return null;
            }

            string text = address.ToString().ToUpperInvariant();

            // Inserts a hyphen after every two characters, offsetting for the hyphens already
            // added, so "001122AABBCC" becomes "00-11-22-AA-BB-CC"; non-hex characters make Parse
            // throw, which is caught and turned into null.
            for (int i = 0; i < 5; i++)
            {
                text = text.Insert(i * 2 + 2 + i, "-");
            }

            try
            {
                output = PhysicalAddress.Parse(text);
            }
            catch
            {
                output = null;
            }

            return output;
        }

        private static ProcessStartInfo GetArpProcessStartInfo(IPAddress ip)
        {
            // Runs "arp -a <ip>" without the shell, since .NET requires UseShellExecute to be
            // false for standard output to be redirected and read back as text.
            var startInfo = new ProcessStartInfo
                                {
                                    FileName = "arp.exe",
                                    Arguments = string.Format(@"-a {0}", ip),
                                    UseShellExecute = false,
                                    RedirectStandardOutput = true,
                                    WindowStyle = ProcessWindowStyle.Hidden
                                };

            return startInfo;
        }

        private static bool PerformWinPing(IPAddress address)
        {
            var ping = new System.Net.NetworkInformation.Ping();
        
            // Waits at most 50 ms for a reply; any status other than Success, such as a timeout,
            // counts as unreachable.
            var result = ping.Send(address, 50);
            
            return result.Status == IPStatus.Success;
        }

        private static bool SubnetErrorCheck(this IPAddress subnet)
        {
            // Returns true as soon as the address falls in the subnet of any IPv4 unicast address
            // on an up Ethernet interface, using that local address's own mask; returns false when
            // none match.
            var allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
        
            // Now we'll loop through these interfaces and compare them...
            for (int i = 0; i < allNetworkInterfaces.Length; i++)
            {
                NetworkInterface currentNetworkInterface = allNetworkInterfaces[i];

                // For our comparisons we only want to compare against ethernet
                // interfaces that are in the Up state (e.g., cable is connected)...
                if (currentNetworkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet ||
                    currentNetworkInterface.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }
        
                // Get this interfaces properties and unicast IP addresses...
                IPInterfaceProperties properties = currentNetworkInterface.GetIPProperties();

                foreach (var information in properties.UnicastAddresses)
                {
                    // Ignore non-IPV4 addresses...
                    if (information.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        continue;
                    }
        
                    // Get the network address and see if it is in the same
                    // network as the machine we are looking for...
                    if (IsInSameSubnet(information.Address, subnet, information.IPv4Mask))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool TryGetPhysicalAddressFromPing(IPAddress ip, out PhysicalAddress address)
        {
            bool result;

            string resultAsString = string.Empty;

            address = null;

            // The subnet check runs first and short-circuits, so hosts outside the local Ethernet
            // subnets are never pinged; the ping happens before arp -a, which lists the local ARP
            // cache.
            if (SubnetErrorCheck(ip) && PerformWinPing(ip))
            {
                var startInfo = GetArpProcessStartInfo(ip);

                resultAsString = CommonProcessAssistant.RunProcessAndGetResult(startInfo);

                Match match = RegularExpression.Match(resultAsString);

                if (match.Success)
                {
                    string macAddress = match.Value.ToUpperInvariant();

                    // A match containing FF-FF-FF is still parsed into address, but the method
                    // reports false and returns without writing the trace warning below.
                    if (macAddress.Contains("FF-FF-FF"))
                    {
                        try
                        {
                            address = PhysicalAddress.Parse(macAddress);
                        }
                        catch
                        {
                            address = null;
                        }

                        result = false;
                        return result;
                    }

                    // If parsing fails here, control falls through to the warning and the method
                    // returns false.
                    try
                    {
                        address = PhysicalAddress.Parse(macAddress);
                        result = true;
                        return result;
                    }
                    catch
                    {
                        address = null;
                    }
                }
            }

            // Reached when the subnet check or the ping fails, no MAC matches, or the final parse
            // fails; resultAsString stays empty if arp.exe never ran.
            Trace.TraceWarning("TryGetPhysicalAddressFromPing(): Empty result from ARP command: {0}IP: {1}, ARPOUTPUT: {2}", Environment.NewLine, ip, resultAsString);
            result = false;

            return result;
        }
    }
}
