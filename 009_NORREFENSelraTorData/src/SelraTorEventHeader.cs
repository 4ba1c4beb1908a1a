using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Routing data of a packet of events sent to the SelraTor runtime
    /// (<see cref="ISelraTorCommunication.Import"/>).
    /// </summary>
    [Serializable, DataContract]
    public class SelraTorEventHeader
    {
    }
}
