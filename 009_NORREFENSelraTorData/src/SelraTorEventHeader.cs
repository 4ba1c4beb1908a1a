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
        [DataMember] public string CommunicationGroup { get; set; }

        [DataMember] public int SourceClientId { get; set; }

        [DataMember] public int DestinationClientId { get; set; }

        [DataMember] public DateTime Timestamp { get; set; } = DateTime.Now;
    }
}
