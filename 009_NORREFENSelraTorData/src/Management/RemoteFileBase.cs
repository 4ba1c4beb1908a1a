using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// A file on a managed machine, named by its folder and file name (IManagementCommunication.DeleteFile, SendFile).
    /// </summary>
    [Serializable, DataContract]
    public class RemoteFileBase
    {
        [DataMember] public FolderType Folder { get; set; }

        [DataMember] public string FileName { get; set; }
    }
}
