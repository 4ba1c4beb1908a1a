/*
 * Byte codes naming device models in discovery messages, with zero named All and the others
 * numbered one to sixteen.
 */
namespace NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery
{
    internal enum DeviceTypes : byte
    {
        All = 0,
        MS5_2 = 1,
        MS5_1 = 2,
        MS5_0 = 3,
        PDB = 4,
        MS5_5_Logger = 5,
        DDU8 = 6,
        C60 = 7,
        M60 = 8,
        MSI60 = 9,
        MS24_3 = 10,
        Bypass = 11,
        DDU7 = 12,
        C50 = 13,
        MS5_6 = 14,
        PBX90 = 15,
        PBX190 = 16
    }
}
