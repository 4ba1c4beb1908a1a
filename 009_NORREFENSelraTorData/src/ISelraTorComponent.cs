using System.Collections.Generic;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Schnittstelle zu allen Funktionsbausteinen
    /// </summary>
    public interface ISelraTorComponent
    {
                /// <summary>
        /// Liste aller Eingänge
        /// </summary>
        IDictionary<string, string> ConnectorsDataTypeInput { get; }
        /// <summary>
        /// Liste aller Ausgänge
        /// </summary>
        IDictionary<string, string> ConnectorsDataTypeOutput { get; }
        /// <summary>
        /// Erste Initialisierung, vor der Konfigurationsweitergabe.
        /// Kann z.B. für Gerätesuche verwendet werden
        /// </summary>
        int InitializeI();
        /// <summary>
        /// Zweite Initialisierung, mit der Konfigurationsweitergabe.
        /// Wird z.B. verwendet, um Geräte für bestimmte 
        /// Konfigurationsparameter zu öffnen
        /// </summary>
        int InitializeII();
        /// <summary>
        /// Schnittstelle, um eine externe Funktion im Funktionsbaustein auszuführen
        /// </summary>
        int ProcessComponent();
        /// <summary>
        /// Stoppt die Ausführung des Funktionsbaustein. 
        /// Wird aufgerufen, wenn die Laufzeitumgebung gestoppt wird.
        /// Hier können Sockets geschlossen werden, File Handles 
        /// oder zusätzliche Threads 
        /// gestoppt/gekillt werden
        /// </summary>
        int DisposeComponent();
    }
}
