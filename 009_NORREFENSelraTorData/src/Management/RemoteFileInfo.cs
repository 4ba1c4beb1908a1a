using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// A file sent to or from a managed machine: its name and its content.
    /// </summary>
    [Serializable, DataContract]
    public class RemoteFileInfo : RemoteFileBase
    {
        [DataMember] public byte[] Data { get; set; }

        [DataMember] public DateTime LastWriteTime { get; set; }
    }
}
