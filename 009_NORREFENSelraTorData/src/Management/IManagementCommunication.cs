/*
 * WCF contract for maintaining a runtime machine remotely: starting and stopping the engine,
 * moving files, reading system, license and event log data, and sending machine commands. No
 * operation sets IsOneWay, so each one is request-reply and the caller waits for its answer. Calls
 * that change state carry userName and workStation next to their other arguments.
 */
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.IO;
using System.Diagnostics;
using NORREFEN.SelraTor.Data;

namespace NORREFEN.SelraTor.Data.Management
{
    /// <summary>
    /// Kommunikationsprotokoll für das SelraTor Maintenance
    /// </summary>
    [ServiceContract(Namespace = "http://NORREFEN.Wcf.ManagementCommunication")]

    public interface IManagementCommunication
    {
        /// <summary>
        /// clientId and configurationFile select what runs, and ActivateAutoStart takes the same
        /// pair.
        /// </summary>
        [OperationContract]
        void StartEngine(int clientId, string configurationFile, string userName, string workStation);

        [OperationContract]
        bool StopEngine(string userName, string workStation);

        /// <summary>
        /// The folder is chosen by a FolderType value, not by a path.
        /// </summary>
        [OperationContract]
        FileInfo[] ListFolder(FolderType folder);

        [OperationContract]
        string GetHardwareID();

        [OperationContract]
        string GetLicenseState();
        [OperationContract]
        void RefreshLicenseState();

        [OperationContract]
        void KillManagement(string userName, string workStation);
        /// <summary>
        /// ReceiveFile and SendFile are the two directions of a file transfer; SendFile and
        /// DeleteFile name the file through a RemoteFileBase.
        /// </summary>
        [OperationContract]
        void ReceiveFile(RemoteFileInfo request);
        [OperationContract]
        void DeleteFile(RemoteFileBase remoteBase);
        [OperationContract]
        RemoteFileInfo SendFile(RemoteFileBase remoteBase);
        [OperationContract]
        OSInformation ReadOSInformation();
        [OperationContract]
        Collection<HDDInformation> ReadHDDInformation();
        [OperationContract]
        Collection<DriveInformation> ReadDriveInformation();
        [OperationContract]
        ManagementTypes ReadManagementType();
        [OperationContract]
        ClientInformation ReadClientInformation();
        [OperationContract]
        BatteryInformation ReadBatteryInformation();
        [OperationContract]
        ProcessInformation ReadProcessInformation();
        /// <summary>
        /// löscht alle Einträge aus einer bestimmten Quelle der Ereignisanzeige
        /// </summary>
        /// <param name="source">löscht alle Einträge aus einer bestimmten Quelle der Ereignisanzeige</param>
        [OperationContract]
        void ClearEventlog(string source, string userName, string workStation);

        /// <summary>
        /// startPosition and count page through the entries of one source, as named by
        /// EventLogSources.
        /// </summary>
        [OperationContract]
        Collection<EventLogEntry> EventLogEntries(string source, int startPosition, int count);

        [OperationContract]
        int EventLogNumbers(string source);
        [OperationContract]
        Collection<string> EventLogSources();

        /// <summary>
        /// Setzt den Autostart der SelraTorRuntime per Registry
        /// </summary>
        [OperationContract]
        void SetAutoStart(bool isActivated);

        [OperationContract]
        void ActivateAutoStart(int clientId, string configurationFile);

        /// <summary>
        /// The command is a ManagementCommands value: restart or shut down the machine, or restart
        /// the application.
        /// </summary>
        [OperationContract]
        void SendManagementCommand(ManagementCommands command, string userName, string workStation);
    }
}
