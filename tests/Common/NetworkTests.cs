/*
 * Tests NetworkChangeHelper's list of active local IPv4 addresses and their interface indexes. It
 * also tests the IPv4 subnet and number conversions and the parsing of hex strings as MAC
 * addresses.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using NORREFEN.Common.Net;
using Xunit;

namespace NORREFEN.Tests.Common
{
    public class NetworkTests
    {
        [Fact]
        public void LocalIPv4AddressesAreListedWithTheirInterface()
        {
            // The expected list holds the IPv4 addresses of Ethernet interfaces that are up. The
            // helper's list must include all of them, but it may hold more.
            var expected = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(u => u.Address)
                .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
                .ToList();

            var actual = NetworkChangeHelper.Instance.ActiveLocalIPAddresses.ToList();

            Assert.All(actual, a => Assert.Equal(AddressFamily.InterNetwork, a.AddressFamily));
            Assert.All(expected, a => Assert.Contains(a, actual));
            Assert.All(actual, a => Assert.True(NetworkChangeHelper.Instance.GetInterfaceIndex(a) >= 0));
            // An address that belongs to no listed IPv4 interface yields -1.
            Assert.Equal(-1, NetworkChangeHelper.Instance.GetInterfaceIndex(IPAddress.IPv6Loopback));
        }

        [Fact]
        public void SubnetMaths()
        {
            var mask = IPAddress.Parse("255.255.240.0");
            var address = IPAddress.Parse("10.20.37.200");

            Assert.Equal(IPAddress.Parse("10.20.32.0"), address.GetNetworkAddress(mask));
            Assert.True(address.IsInSameSubnet(IPAddress.Parse("10.20.47.1"), mask));
            Assert.False(address.IsInSameSubnet(IPAddress.Parse("10.20.48.1"), mask));
            Assert.Equal(20, mask.ToCidr());
            // The octets 10, 20, 37 and 200 are 0x0A, 0x14, 0x25 and 0xC8, read in network order
            // as a single number.
            Assert.Equal(0x0A1425C8L, address.ToLong());
            // An IPv6 mask does not fit an IPv4 address.
            Assert.Throws<ArgumentException>(() => address.GetNetworkAddress(IPAddress.IPv6Any));

            // Twelve hex digits make a six-byte address, case-insensitively; ten digits give null.
            Assert.Equal(PhysicalAddress.Parse("00-11-22-AA-BB-CC"), "001122aabbcc".ToPhysicalAddress());
            Assert.Null("001122aabb".ToPhysicalAddress());
        }
    }
}
