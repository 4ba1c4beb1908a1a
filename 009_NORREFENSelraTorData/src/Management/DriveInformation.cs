using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// A drive of a managed machine.
    /// </summary>
    [Serializable, DataContract]
    public class DriveInformation
    {
        [DataMember] public string Name { get; set; }

        [DataMember] public string DriveType { get; set; }

        [DataMember] public long TotalSize { get; set; }

        [DataMember] public long FreeSpace { get; set; }
    }
}
