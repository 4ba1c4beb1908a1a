using System.ServiceModel;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Kommunikationsprotokoll für die SelraTor-Laufzeitumgebung
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ISelraTorCommunication))]
    public interface ISelraTorCommunication
    {
        /// <summary>
        /// Importiert eine Liste von einem Eingabeereignissen in die Laufzeitumgebung
        /// </summary>
        /// <param name="header">Enthält die Routingdaten für das Paket</param>
        /// <param name="data">Die Eingabedaten</param>
        [OperationContract(IsOneWay = true)]
        void Import(SelraTorEventHeader header, SelraTorEventArgs[] data);

        /// <summary>
        /// Dient zum Versenden aller Datenpunkte.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SendAll();
        
    }
}
