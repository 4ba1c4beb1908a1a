using System.ServiceModel;
using NORREFEN.SelraTor.Data;


namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// Kommunikationsprotokoll für die SelraTor-Laufzeitumgebung
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IManagement))]
    public interface IManagement
    {
        /// <summary>
        /// Callback um die Sockets zu identifizieren
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Join();
        /// <summary>
        /// Callback um die Sockets zu identifizieren
        /// Schickt einen Socket frei, der kein DuplexChannel ist.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Identify(ClientInformation client );


    }
}
