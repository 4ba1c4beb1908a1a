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
    }
}
