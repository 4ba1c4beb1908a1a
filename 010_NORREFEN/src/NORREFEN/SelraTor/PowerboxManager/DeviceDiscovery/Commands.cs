/*
 * Byte command codes for discovery telegram headers, each request immediately followed by its
 * reply code.
 */
namespace NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery
{
    internal enum Commands : byte
    {
        Get = 0,
        GetReply = 1,
        Set = 2,
        SetReply = 3,
    }
}
