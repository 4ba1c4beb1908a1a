using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// The operating system of a managed machine (IManagementCommunication.ReadOSInformation; shown through Globals.GetOSVersion).
    /// </summary>
    [Serializable, DataContract]
    public class OSInformation
    {
        [DataMember] public PlatformID OSPlatformID { get; set; }

        [DataMember] public int OSMajor { get; set; }

        [DataMember] public int OSMinor { get; set; }

        [DataMember] public string OSServicePack { get; set; }
    }
}
