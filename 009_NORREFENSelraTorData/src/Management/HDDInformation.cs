using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// A hard disk of a managed machine.
    /// </summary>
    [Serializable, DataContract]
    public class HDDInformation
    {
    }
}
