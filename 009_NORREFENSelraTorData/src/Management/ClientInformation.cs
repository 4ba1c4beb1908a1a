using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// A managed machine as it identifies itself (IManagement.Identify).
    /// </summary>
    [Serializable, DataContract]
    public class ClientInformation
    {
        [DataMember] public string Name { get; set; }

        [DataMember] public int ClientId { get; set; }

        [DataMember] public string Version { get; set; }

        [DataMember] public ManagementTypes ManagementType { get; set; }
    }
}
