using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// The management process on a managed machine.
    /// </summary>
    [Serializable, DataContract]
    public class ProcessInformation
    {
        [DataMember] public string ProcessName { get; set; }

        [DataMember] public DateTime StartTime { get; set; }

        [DataMember] public long WorkingSet { get; set; }

        [DataMember] public uint GdiObjects { get; set; }

        [DataMember] public uint UserObjects { get; set; }
    }
}
