/*
 * Finds the first network interface that is Ethernet and operationally up, returning null when
 * none is found.
 */
namespace NORREFEN.Common.Net
{
    using System.Linq;
    using System.Net.NetworkInformation;

    public static class CommonNetworkAssistant
    {
        public static NetworkInterface GetFirstEthernetInterface()
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces().Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                                                                                   && x.OperationalStatus == OperationalStatus.Up);
            NetworkInterface result;
            // The Where filter is lazy, so Count and First each run it again; ties go to whichever
            // interface GetAllNetworkInterfaces lists first.
            if (interfaces.Count<NetworkInterface>() == 0)
            {
                result = null;
            }
            else
            {
                result = interfaces.First<NetworkInterface>();
            }
            return result;
        }
    }
}
