using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// A file on a managed machine (IManagementCommunication.DeleteFile, SendFile).
    /// </summary>
    [Serializable, DataContract]
    public class RemoteFileBase
    {
    }
}
