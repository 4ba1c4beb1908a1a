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
    }
}
