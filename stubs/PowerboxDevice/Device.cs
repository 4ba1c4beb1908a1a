// Stand-in for one Powerbox device (stubs/PowerboxDevice): its state, held in its folder, and its
// side of the VCC cluster protocol (telegrams of 004). Files of the folder:
//   device.ini      Name=value lines: Address, NodeId, ClusterId, DeviceType, OperatingSystem,
//                   EngineState, Configuration, MILState, FNumber, SerialNumber, PID,
//                   DiscoveryType, Version, EPK (state changes are written back)
//   cfg:/           the configuration triples (FBCFGnnnAFC, FBCFGnnnVCM, FBCFGnnnCFG)
//   errorlog.txt    LocationId;TypeId;FirstOccurrence (UTC, ISO 8601);DurationMs;Occurrences;Active(0|1)
//   connectors.txt  ConnectorId;bool|int|float|string;Value
//   crashdump.txt   the crash dump the shell shows
//   syslog:/        the log files; syslog_flush appends the device's new log lines to messages.log
//   offline         while this file exists the device neither answers nor sends heartbeats
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NORREFEN.Data.VCCCommunication;

namespace PowerboxDevice
{
    /// <summary>
    /// Simulates one cluster device. Start binds a UDP socket to the device address, then starts
    /// the Telnet shell, a Python FTP child process and a timer that broadcasts a heartbeat each
    /// second. Relocate runs Stop, stores the new PID and address, then runs Start again. Handle
    /// drops telegrams not aimed at this cluster and node, then, under the sync lock, answers
    /// management or data commands by replying to the sender or broadcasting. device.ini is read
    /// once and rewritten on each Set, while the error log, connectors and cfg: are read afresh per
    /// request. Log lines wait in memory until syslog_flush.
    /// </summary>
    internal class Device
    {
        internal const string IniFileName = "device.ini";
        private const int HeartbeatInterval = 1000;
        private const int MaxErrorLogEntries = Frame.MaxSize / 17;
        private const byte ProtocolVersion = 1;

        private readonly object sync = new object();
        private readonly List<KeyValuePair<string, string>> ini = new List<KeyValuePair<string, string>>();
        private readonly List<string> pendingLog = new List<string>();

        private UdpClient socket;
        private Shell shell;
        private Process ftp;
        private Timer heartbeat;
        private ushort sequenceNumber;
        private DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        internal Device(string folder)
        {
            Folder = Path.GetFullPath(folder);
            foreach (var line in File.ReadAllLines(IniPath))
            {
                var separator = line.IndexOf('=');
                if (separator > 0)
                    ini.Add(new KeyValuePair<string, string>(line.Substring(0, separator).Trim(), line.Substring(separator + 1).Trim()));
            }
            Directory.CreateDirectory(Path.Combine(Folder, "cfg:"));
            Directory.CreateDirectory(Path.Combine(Folder, "syslog:"));
        }

        internal string Folder { get; private set; }

        private string IniPath => Path.Combine(Folder, IniFileName);
        private bool Offline => File.Exists(Path.Combine(Folder, "offline"));

        internal IPAddress Address => IPAddress.Parse(Get("Address"));
        private ushort NodeId => ushort.Parse(Get("NodeId", "1"));
        private ushort ClusterId => ushort.Parse(Get("ClusterId", "0"));
        private EngineStates EngineState => (EngineStates)Enum.Parse(typeof(EngineStates), Get("EngineState", "Stopped"));
        private string Configuration => Get("Configuration");
        internal string FNumber => Get("FNumber");
        internal string SerialNumber => Get("SerialNumber");
        internal ushort PID => ushort.Parse(Get("PID", "0"));
        internal byte DiscoveryType => byte.Parse(Get("DiscoveryType", "15"));
        internal string Version => Get("Version");
        internal string EPK => Get("EPK");

        private ClusterNodeId OwnId => new ClusterNodeId(DeviceTypes.Engine, DeviceClasses.Embedded, NodeId, ProtocolVersion);

        private string Get(string key, string defaultValue = "")
        {
            lock (ini)
            {
                var index = ini.FindIndex(x => x.Key == key);
                return index < 0 ? defaultValue : ini[index].Value;
            }
        }

        private void Set(string key, string value)
        {
            lock (ini)
            {
                var index = ini.FindIndex(x => x.Key == key);
                var item = new KeyValuePair<string, string>(key, value);
                if (index < 0)
                    ini.Add(item);
                else
                    ini[index] = item;
                File.WriteAllLines(IniPath, ini.Select(x => x.Key + "=" + x.Value));
            }
        }

        internal void Log(string text)
        {
            lock (pendingLog)
                pendingLog.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + text);
        }

        #region Start / stop

        internal void Start()
        {
            var address = Address;

            socket = new UdpClient();
            socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.EnableBroadcast = true;
            socket.Client.Bind(new IPEndPoint(address, Settings.VccPort));
            var current = socket;
            new Thread(() => Receive(current)) { IsBackground = true, Name = "VCC " + address }.Start();

            shell = new Shell(this);
            shell.Start(address, Settings.TelnetPort);

            StartFtp(address);

            heartbeat = new Timer(SendHeartbeat, null, 0, HeartbeatInterval);
            Log("Started at " + address);
        }

        internal void Stop()
        {
            heartbeat?.Dispose();
            heartbeat = null;
            socket?.Close();
            socket = null;
            shell?.Stop();
            shell = null;
            if (ftp != null)
            {
                // The FTP server ends when its input closes.
                ftp.StandardInput.Close();
                if (!ftp.WaitForExit(3000))
                    ftp.Kill();
                ftp = null;
            }
        }

        private void StartFtp(IPAddress address)
        {
            var python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
            var script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PowerboxDeviceFtp.py");
            ftp = Process.Start(new ProcessStartInfo(python, "\"" + script + "\" " + address + " " + Settings.FtpPort + " \"" + Folder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            if (ftp.StandardOutput.ReadLine() != "ready")
                throw new InvalidOperationException("The FTP server of " + address + " did not start.");
        }

        /// <summary>
        /// Set location (discovery): the device takes its new position and moves to its new address.
        /// </summary>
        internal void Relocate(ushort pid, IPAddress address)
        {
            lock (sync)
            {
                Stop();
                Set("PID", pid.ToString(CultureInfo.InvariantCulture));
                Set("Address", address.ToString());
                Log("Location set: PID " + pid + ", address " + address);
                Start();
            }
        }

        private void Receive(UdpClient client)
        {
            while (true)
            {
                IPEndPoint remote = null;
                byte[] data;
                try
                {
                    data = client.Receive(ref remote);
                }
                catch (SocketException)
                {
                    if (socket != client)
                        return;
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Handle(data, remote);
            }
        }

        #endregion

        #region VCC protocol

        /// <summary>
        /// Takes the requests of the cluster to this device (its id, or a broadcast to engines).
        /// </summary>
        internal void Handle(byte[] data, IPEndPoint remote)
        {
            if (Offline || socket == null)
                return;

            Telegram telegram;
            try
            {
                telegram = Telegram.Parse(data, remote.Address);
            }
            catch (Exception)
            {
                return;
            }

            if (telegram == null)
                return;
            var header = telegram.Header;
            var target = header.ClusterNodeIdTarget;
            if (header.Direction != Directions.RequestOrUnidirectional || header.ClusterId != ClusterId
                || target.DeviceType != DeviceTypes.Engine || (target.Id != ClusterNodeId.BroadcastId && target.Id != NodeId))
                return;

            lock (sync)
            {
                try
                {
                    if (header.CommandGroup == CommandGroups.Management)
                        HandleManagement(telegram, data, remote.Address);
                    else
                        HandleData(telegram, remote.Address);
                }
                catch (Exception ex)
                {
                    Log("Error: " + ex.Message);
                    Console.Error.WriteLine(Address + ": " + ex);
                }
            }
        }

        private void HandleManagement(Telegram request, byte[] data, IPAddress sender)
        {
            switch (request.Header.Command)
            {
                case Commands.HeartbeatOrIdentify:
                    Reply(request, sender, new IdentifyReplyFrame
                    {
                        DeviceType = Get("DeviceType"),
                        OperatingSystem = Get("OperatingSystem"),
                        ConfigurationName = Configuration,
                        EngineState = EngineState,
                        StartTime = startTime
                    });
                    break;

                case Commands.SynchronizationOrSetEngineState:
                    SetEngineState(data);
                    break;

                case Commands.DataTransferOrGetConfigs:
                    SendConfigs(request, sender);
                    break;

                case Commands.LostMessageOrReadErrorLog:
                    var errorLog = new ReadErrorLogReplyFrame();
                    errorLog.ErrorLogEntries.AddRange(ReadErrorLog().Take(MaxErrorLogEntries));
                    Reply(request, sender, errorLog);
                    break;

                case Commands.DataRequestOrClearErrorLog:
                    File.WriteAllText(ErrorLogPath, string.Empty);
                    Log("Error log cleared");
                    Reply(request, sender, new ClearErrorLogFrame { Success = true });
                    break;

                case Commands.CommandMessageOrReadMILState:
                    Reply(request, sender, new MILStateReplyFrame { MILState = (MILStates)Enum.Parse(typeof(MILStates), Get("MILState", "Off")) });
                    break;
            }
        }

        private void HandleData(Telegram request, IPAddress sender)
        {
            switch (request.Header.Command)
            {
                case Commands.SynchronizationOrSetEngineState:
                    SendSynchronization(request, sender);
                    break;

                case Commands.DataTransferOrGetConfigs:
                    var transfer = request.Frame as SynchronizedDataTransferFrame;
                    if (transfer != null)
                        WriteConnectors(transfer.ConnectorEntries);
                    break;
            }
        }

        /// <summary>
        /// The request frame has the layout of SetEngineStateFrame (protocol version 1): 64 bytes of
        /// configuration name, the state byte, four bytes of seconds since 1970.
        /// </summary>
        private void SetEngineState(byte[] data)
        {
            if (data.Length < Header.Length + 69)
                return;

            var configuration = Encoding.UTF8.GetString(data, Header.Length, 64).TrimEnd('\0');
            var state = (EngineStates)data[Header.Length + 64];
            var requestTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(BitConverter.ToUInt32(data, Header.Length + 65));

            if (state == EngineStates.Running)
            {
                if (!File.Exists(Path.Combine(Folder, "cfg:", configuration)))
                {
                    Log("Error: configuration " + configuration + " not found");
                    ChangeEngineState(EngineStates.Failed, configuration);
                    return;
                }
                startTime = requestTime;
                ChangeEngineState(EngineStates.Initialization, configuration);
                ChangeEngineState(EngineStates.Running, configuration);
            }
            else
            {
                ChangeEngineState(state, Configuration);
            }
        }

        private void ChangeEngineState(EngineStates state, string configuration)
        {
            Set("EngineState", state.ToString());
            Set("Configuration", configuration);
            Log("Engine state " + state + " (" + configuration + ")");
            Broadcast(CommandGroups.Management, Commands.SynchronizationOrSetEngineState, Directions.Reply, DeviceTypes.Management,
                new SetEngineStateFrame { ConfigurationName = configuration, EngineState = state, StartTime = startTime });
        }

        /// <summary>
        /// The configurations are the meta files (.VCM) in cfg:, sent in parts of at most one frame
        /// and ended by a part without entries.
        /// </summary>
        private void SendConfigs(Telegram request, IPAddress sender)
        {
            var entries = Directory.GetFiles(Path.Combine(Folder, "cfg:"))
                .Where(x => x.EndsWith("VCM", StringComparison.OrdinalIgnoreCase))
                .OrderBy(x => x, StringComparer.Ordinal)
                .Select(ConfigEntry.Load)
                .Where(x => x != null)
                .ToList();

            ushort part = 0;
            var frame = new GetConfigsReplyFrame { SynchronizationSequenceNumber = part };
            var size = GetConfigsReplyFrame.FrameHeaderLength;
            foreach (var entry in entries)
            {
                var entrySize = 4 + Encoding.UTF8.GetByteCount(entry.ContainerName ?? "") + Encoding.UTF8.GetByteCount(entry.ConfigName ?? "");
                if (size + entrySize > Frame.MaxSize && frame.ConfigEntries.Count > 0)
                {
                    Reply(request, sender, frame);
                    frame = new GetConfigsReplyFrame { SynchronizationSequenceNumber = ++part };
                    size = GetConfigsReplyFrame.FrameHeaderLength;
                }
                frame.ConfigEntries.Add(entry);
                size += entrySize;
            }
            if (frame.ConfigEntries.Count > 0)
            {
                Reply(request, sender, frame);
                part++;
            }
            Reply(request, sender, new GetConfigsReplyFrame { SynchronizationSequenceNumber = part });
        }

        private string ErrorLogPath => Path.Combine(Folder, "errorlog.txt");

        private List<ErrorLogEntry> ReadErrorLog()
        {
            var entries = new List<ErrorLogEntry>();
            if (!File.Exists(ErrorLogPath))
                return entries;
            foreach (var line in File.ReadAllLines(ErrorLogPath).Where(x => x.Trim().Length > 0))
            {
                var f = line.Split(';');
                entries.Add(new ErrorLogEntry
                {
                    LocationId = ushort.Parse(f[0], CultureInfo.InvariantCulture),
                    TypeId = ushort.Parse(f[1], CultureInfo.InvariantCulture),
                    FirstOccurrenceTime = DateTime.Parse(f[2], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal),
                    Duration = int.Parse(f[3], CultureInfo.InvariantCulture),
                    Occurrences = int.Parse(f[4], CultureInfo.InvariantCulture),
                    Active = f[5].Trim() == "1"
                });
            }
            return entries;
        }

        #endregion

        #region Connectors

        private string ConnectorsPath => Path.Combine(Folder, "connectors.txt");

        private class Connector
        {
            internal string Type;
            internal ConnectorEntry Entry;
        }

        private List<Connector> ReadConnectors()
        {
            var connectors = new List<Connector>();
            if (!File.Exists(ConnectorsPath))
                return connectors;
            foreach (var line in File.ReadAllLines(ConnectorsPath).Where(x => x.Trim().Length > 0))
            {
                var f = line.Split(new[] { ';' }, 3);
                var id = int.Parse(f[0], CultureInfo.InvariantCulture);
                object value;
                switch (f[1])
                {
                    case "bool": value = f[2].Trim() == "1" || f[2].Trim().Equals("true", StringComparison.OrdinalIgnoreCase); break;
                    case "int": value = int.Parse(f[2], CultureInfo.InvariantCulture); break;
                    case "float": value = float.Parse(f[2], CultureInfo.InvariantCulture); break;
                    default: value = f[2]; break;
                }
                connectors.Add(new Connector { Type = f[1], Entry = ConnectorEntry.FromData(id, value, ProtocolVersion) });
            }
            return connectors;
        }

        private void SaveConnectors(List<Connector> connectors)
        {
            File.WriteAllLines(ConnectorsPath, connectors.Select(x =>
            {
                string value;
                switch (x.Type)
                {
                    case "bool": value = x.Entry.GetData<bool>(ProtocolVersion) ? "1" : "0"; break;
                    case "int": value = x.Entry.GetData<int>(ProtocolVersion).ToString(CultureInfo.InvariantCulture); break;
                    case "float": value = x.Entry.GetData<float>(ProtocolVersion).ToString("R", CultureInfo.InvariantCulture); break;
                    default: value = x.Entry.GetData<string>(ProtocolVersion); break;
                }
                return x.Entry.ConnectorId.ToString(CultureInfo.InvariantCulture) + ";" + x.Type + ";" + value;
            }));
        }

        /// <summary>
        /// All connector values, in parts of at most one frame, ended by a part without values.
        /// </summary>
        private void SendSynchronization(Telegram request, IPAddress sender)
        {
            ushort part = 0;
            var frame = new SynchronizationReplyFrame { SequenceNumber = sequenceNumber++, SynchronizationSequenceNumber = part };
            var size = SynchronizationReplyFrame.FrameHeaderLength;
            foreach (var connector in ReadConnectors())
            {
                var entrySize = 4 + connector.Entry.DataLength;
                if (size + entrySize > Frame.MaxSize && frame.ConnectorEntries.Count > 0)
                {
                    Reply(request, sender, frame);
                    frame = new SynchronizationReplyFrame { SequenceNumber = sequenceNumber++, SynchronizationSequenceNumber = ++part };
                    size = SynchronizationReplyFrame.FrameHeaderLength;
                }
                frame.ConnectorEntries.Add(connector.Entry);
                size += entrySize;
            }
            if (frame.ConnectorEntries.Count > 0)
            {
                Reply(request, sender, frame);
                part++;
            }
            Reply(request, sender, new SynchronizationReplyFrame { SequenceNumber = sequenceNumber++, SynchronizationSequenceNumber = part });
        }

        /// <summary>
        /// Takes the values written to connectors it has and sends the new values to the cluster.
        /// </summary>
        private void WriteConnectors(List<ConnectorEntry> entries)
        {
            var connectors = ReadConnectors();
            var changed = new SynchronizedDataTransferFrame { SequenceNumber = sequenceNumber++ };
            foreach (var entry in entries)
            {
                var connector = connectors.FirstOrDefault(x => x.Entry.ConnectorId == entry.ConnectorId);
                if (connector == null)
                    continue;
                connector.Entry.Data = entry.Data;
                changed.ConnectorEntries.Add(connector.Entry);
            }
            if (changed.ConnectorEntries.Count == 0)
                return;

            SaveConnectors(connectors);
            Log("Connector values written: " + string.Join(", ", changed.ConnectorEntries.Select(x => x.ConnectorId)));
            Broadcast(CommandGroups.Data, Commands.DataTransferOrGetConfigs, Directions.RequestOrUnidirectional, DeviceTypes.Visualization, changed);
        }

        #endregion

        #region Sending

        private void SendHeartbeat(object state)
        {
            lock (sync)
            {
                if (Offline || socket == null)
                    return;
                Broadcast(CommandGroups.Data, Commands.HeartbeatOrIdentify, Directions.RequestOrUnidirectional, DeviceTypes.Visualization,
                    new HeartbeatFrame { SequenceNumber = sequenceNumber++ });
            }
        }

        private void Reply(Telegram request, IPAddress sender, Frame frame)
        {
            Send(request.Header.CommandGroup, request.Header.Command, Directions.Reply, request.Header.ClusterNodeIdSource, frame, sender);
        }

        private void Broadcast(CommandGroups group, Commands command, Directions direction, DeviceTypes targetType, Frame frame)
        {
            Send(group, command, direction, ClusterNodeId.GetBroadcastClusterNodeId(targetType), frame, Settings.BroadcastAddress);
        }

        private void Send(CommandGroups group, Commands command, Directions direction, ClusterNodeId target, Frame frame, IPAddress address)
        {
            var telegram = new Telegram { Frame = frame };
            telegram.Header.ProtocolVersion = ProtocolVersion;
            telegram.Header.Direction = direction;
            telegram.Header.CommandGroup = group;
            telegram.Header.Command = command;
            telegram.Header.ClusterId = ClusterId;
            telegram.Header.ClusterNodeIdSource = OwnId;
            telegram.Header.ClusterNodeIdTarget = target;
            var bytes = telegram.GetBytes();
            try
            {
                socket?.Send(bytes, bytes.Length, new IPEndPoint(address, Settings.VccPort));
            }
            catch (SocketException)
            {
                // Nobody listens (yet); a real device does not mind either.
            }
        }

        #endregion

        #region Shell commands

        /// <summary>
        /// Carries out a command of the Telnet shell and returns its output lines.
        /// </summary>
        internal string Execute(string commandLine)
        {
            var parts = commandLine.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return string.Empty;

            var crashDump = Path.Combine(Folder, "crashdump.txt");
            lock (sync)
            {
                switch (parts[0])
                {
                    case "crashdump":
                        return File.Exists(crashDump) ? File.ReadAllText(crashDump).TrimEnd('\r', '\n') : "No crash dump available.";

                    case "crashdump_erase":
                        File.Delete(crashDump);
                        Log("Crash dump erased");
                        return "Crash dump erased.";

                    case "syslog_flush":
                        string[] lines;
                        lock (pendingLog)
                        {
                            lines = pendingLog.ToArray();
                            pendingLog.Clear();
                        }
                        File.AppendAllLines(Path.Combine(Folder, "syslog:", "messages.log"), lines);
                        return "Syslog flushed.";

                    case "flash":
                        return Flash(parts);

                    default:
                        return "Error: unknown command " + parts[0];
                }
            }
        }

        /// <summary>
        /// flash FILE DIRECTORY SID: writes the uploaded file (path below the device folder) into the
        /// directory; the device then runs the software part SID, which it reports as its
        /// operating system.
        /// </summary>
        private string Flash(string[] parts)
        {
            if (parts.Length < 3)
                return "Error: usage flash FILE DIRECTORY [SID]";

            var source = Path.GetFullPath(Path.Combine(Folder, parts[1]));
            var directory = Path.GetFullPath(Path.Combine(Folder, parts[2]));
            var root = Folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!source.StartsWith(root, StringComparison.Ordinal) || !directory.StartsWith(root, StringComparison.Ordinal))
                return "Error: " + parts[1] + " -> " + parts[2] + " is outside the device";
            if (!File.Exists(source))
                return "Error: " + parts[1] + " not found";

            Directory.CreateDirectory(directory);
            File.Copy(source, Path.Combine(directory, Path.GetFileName(source)), true);
            if (parts.Length > 3)
                Set("OperatingSystem", parts[3]);
            Log("Flashed " + parts[1] + " into " + parts[2]);
            return "Flashed " + parts[1] + " into " + parts[2] + ".";
        }

        #endregion
    }
}
