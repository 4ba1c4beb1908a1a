using System;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums
{
    /// <summary>
    /// Device, event and run modes of a call table entry, combined in one byte.
    /// </summary>
    [Flags]
    public enum FunctionBlockRunEventDeviceModes : byte
    {
        None = 0,
        DeviceModeMaster = 1,
        DeviceModeSlave = 2,
        EventModeAll = 4,
        EventModeSelected = 8,
        RunModeAlways = 16,
        RunModeChanged = 32
    }
}
