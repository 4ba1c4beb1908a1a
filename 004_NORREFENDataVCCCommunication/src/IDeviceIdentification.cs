using System;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Every device identification also carries the engine state fields from IEngineState.
    /// </summary>
    public interface IDeviceIdentification
        : IEngineState
    {
        /// <summary>
        /// Defines the type of a device
        /// </summary>
        String DeviceType { get; set; }

        /// <summary>
        /// Defines operationg system of the device
        /// </summary>
        String OperatingSystem { get; set; }
    }
}
