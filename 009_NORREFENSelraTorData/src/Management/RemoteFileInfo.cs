using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// A file sent to or from a managed machine.
    /// </summary>
    [Serializable, DataContract]
    public class RemoteFileInfo : RemoteFileBase
    {
    }
}
