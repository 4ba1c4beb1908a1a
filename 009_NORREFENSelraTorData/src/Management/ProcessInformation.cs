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
    }
}
