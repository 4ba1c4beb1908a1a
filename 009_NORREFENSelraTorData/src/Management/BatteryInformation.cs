using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// The battery of a managed machine.
    /// </summary>
    [Serializable, DataContract]
    public class BatteryInformation
    {
    }
}
