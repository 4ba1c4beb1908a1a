/*
 * Each test describes devices through StandInDevices, starts them, then joins the cluster with one
 * or more Communicator instances and waits with StandInDevices.WaitFor for the events they raise.
 * Handlers are always attached before the request they answer is sent, and the collections they
 * fill are concurrent because the events arrive off the test thread. Devices must be added and
 * their folders filled before devices.Start, and communicators join after it. xUnit creates the
 * class anew for each test and calls Dispose afterwards, so the device set and the communicator
 * list belong to one test only.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using NORREFEN.Common.Net;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;

namespace NORREFEN.Tests.VccCommunication
{
    /// <summary>
    /// The Communicator against the Powerbox stand-in, as the Powerbox Manager joins the cluster:
    /// a management communicator that identifies the engines, and a visualization communicator for
    /// the connector data.
    /// </summary>
    public class CommunicatorTests : IDisposable
    {
        /// <summary>
        /// The two identities share class and number and differ only in device type, which decides
        /// whether a communicator acts as management or visualization client.
        /// </summary>
        private static readonly ClusterNodeId Management = new ClusterNodeId(DeviceTypes.ManagementClient, DeviceClasses.PC, 4095);
        private static readonly ClusterNodeId Visualization = new ClusterNodeId(DeviceTypes.VisualizationClient, DeviceClasses.PC, 4095);

        private readonly StandInDevices devices = new StandInDevices();
        /// <summary>
        /// Every communicator made by Join is recorded here so Dispose can shut it down.
        /// </summary>
        private readonly List<Communicator> communicators = new List<Communicator>();

        /// <summary>
        /// Runs after each test: communicators are disposed first, then the devices they talk to.
        /// </summary>
        public void Dispose()
        {
            foreach (var communicator in communicators)
                communicator.Dispose();
            devices.Dispose();
        }

        /// <summary>
        /// Port and broadcast address come from the devices and are set in the initializer so they
        /// are in place when Start runs. The communicator is recorded before Start, so it is still
        /// disposed if Start throws.
        /// </summary>
        private Communicator Join(ClusterNodeId id, ushort clusterId = 0)
        {
            var communicator = new Communicator(clusterId, id)
            {
                CommunicationPort = devices.VccPort,
                BroadcastAddress = StandInDevices.BroadcastAddress
            };
            communicators.Add(communicator);
            communicator.Start();
            return communicator;
        }

        /// <summary>
        /// Joins the cluster and returns the node of the one device once it has identified itself.
        /// </summary>
        private IdentifiedClusterNode Identify(Communicator communicator)
        {
            IdentifiedClusterNode node = null;
            // Subscribing before the request keeps a fast reply from being missed; if several
            // nodes answered, the last one would win.
            communicator.ClusterNodeIdentified += (s, e) => node = e.ClusterNode;
            communicator.SendIdentifyRequest(DeviceTypes.VisualizationSource);
            Assert.True(StandInDevices.WaitFor(() => node != null));
            return node;
        }

        /// <summary>
        /// Writes the meta, container and config files of one configuration into the device's
        /// "cfg:" folder. Slot 1 gives the name FBCFG001; the device later reports it as
        /// FBCFG001AFC, and the third argument 7 comes back as each entry's ClusterNodeId.
        /// </summary>
        private static void AddConfig(string deviceFolder, int slot, string configName)
        {
            var triple = new ConfigTriple("FBCFG" + slot.ToString("D3"), configName, 7);
            var cfg = Path.Combine(deviceFolder, "cfg:");
            triple.SaveMetaData(Path.Combine(cfg, triple.MetaFile));
            File.WriteAllText(Path.Combine(cfg, triple.ContainerFile), "container");
            File.WriteAllText(Path.Combine(cfg, triple.ConfigFile), "config");
        }

        [Fact]
        public void TheDevicesOfTheClusterAreIdentifiedWithTheirStateAndMilLamp()
        {
            // Device b gives only its system and node number, so its engine state and MIL state
            // fall back to Stopped and MILoff, as asserted below.
            devices.AddDevice("a", "127.0.4.2", "OperatingSystem=Powerbox OS 2.1", "NodeId=12", "EngineState=Running", "Configuration=FBCFG001AFC", "MILState=Blinking");
            devices.AddDevice("b", "127.0.4.3", "OperatingSystem=Powerbox OS 1.9", "NodeId=13");
            devices.Start();

            var management = Join(Management);
            // Another cluster shares the port but hears none of these devices.
            var otherCluster = Join(Management, 1);
            var otherClusterNodes = 0;
            otherCluster.ClusterNodeIdentified += (s, e) => otherClusterNodes++;

            // The devices' heartbeats announce nodes that are not identified yet.
            var connectionsChanged = false;
            management.ConnectionsChanged += (s, e) => connectionsChanged = true;
            var nodes = new ConcurrentDictionary<IPAddress, IdentifiedClusterNode>();
            management.ClusterNodeIdentified += (s, e) => nodes[e.ClusterNode.ClusterNodeId.Address] = e.ClusterNode;
            // Waits for the heartbeat to be seen before any identify request is sent.
            Assert.True(StandInDevices.WaitFor(() => connectionsChanged));

            management.SendIdentifyRequest(DeviceTypes.VisualizationSource);
            otherCluster.SendIdentifyRequest(DeviceTypes.VisualizationSource);

            Assert.True(StandInDevices.WaitFor(() => nodes.Count == 2));
            var a = nodes[IPAddress.Parse("127.0.4.2")];
            // The key values of device a come back in the identification; NodeId=12 becomes the
            // node's Id.
            Assert.Equal(("PBX90", "Powerbox OS 2.1", "FBCFG001AFC", EngineStates.Running, (ushort)12),
                (a.Identification.DeviceType, a.Identification.OperatingSystem, a.Identification.ConfigurationName, a.Identification.EngineState, a.ClusterNodeId.Id));
            var b = nodes[IPAddress.Parse("127.0.4.3")];
            Assert.Equal(("Powerbox OS 1.9", EngineStates.Stopped), (b.Identification.OperatingSystem, b.Identification.EngineState));
            // The MIL state is waited for, not read at once, because it can change after the node
            // is identified.
            Assert.True(StandInDevices.WaitFor(() => a.MILState == MILStates.MILblinking));
            Assert.Equal(MILStates.MILoff, b.MILState);
            Assert.Equal(0, otherClusterNodes);

            // A second identification keeps the node instance, as the tiles rely on.
            IdentifiedClusterNode again = null;
            // Only a reply from device a's address is kept, so a reply from b cannot satisfy the
            // wait.
            management.ClusterNodeIdentified += (s, e) => again = e.ClusterNode.ClusterNodeId.Address.Equals(a.ClusterNodeId.Address) ? e.ClusterNode : again;
            management.SendIdentifyRequest(DeviceTypes.VisualizationSource);
            Assert.True(StandInDevices.WaitFor(() => again != null));
            Assert.Same(a, again);
        }

        [Fact]
        public void StartingAndStoppingTheEngineChangesTheDevicesState()
        {
            var folder = devices.AddDevice("a", "127.0.4.2");
            AddConfig(folder, 1, "machine.cfg");
            devices.Start();
            var management = Join(Management);
            var node = Identify(management);
            var states = new ConcurrentQueue<EngineStateReceivedEventArgs>();
            management.EngineStateReceived += (s, e) => states.Enqueue(e);
            var identificationChanged = false;
            node.IdentificationChanged += (s, e) => identificationChanged = true;

            management.SendStartEngine("FBCFG001AFC", node.ClusterNodeId);

            // A start reports two states for the same node, Initialization then Running, and the
            // running state is written back into the device's device.ini.
            Assert.True(StandInDevices.WaitFor(() => states.Count == 2));
            Assert.Equal(new[] { EngineStates.Initialization, EngineStates.Running }, states.Select(x => x.EngineState).ToArray());
            Assert.All(states, x => Assert.Same(node, x.SourceNode));
            Assert.Equal("FBCFG001AFC", states.Last().ConfigurationName);
            Assert.True(identificationChanged);
            Assert.Equal(EngineStates.Running, node.Identification.EngineState);
            Assert.Contains("EngineState=" + EngineStates.Running, File.ReadAllLines(Path.Combine(folder, "device.ini")));

            management.SendStopEngine(node.ClusterNodeId);
            Assert.True(StandInDevices.WaitFor(() => node.Identification.EngineState == EngineStates.Stopped));

            // A configuration the device does not hold fails; a restart stops and starts again.
            management.SendStartEngine("FBCFG009AFC", node.ClusterNodeId);
            // FBCFG009 was never added with AddConfig, so the start ends in Failed.
            Assert.True(StandInDevices.WaitFor(() => node.Identification.EngineState == EngineStates.Failed));
            // Empties the queue so the restart's states are counted from zero.
            while (states.TryDequeue(out _)) { }
            management.SendRestartEngine("FBCFG001AFC", node.ClusterNodeId);
            Assert.True(StandInDevices.WaitFor(() => states.Count == 3));
            Assert.Equal(new[] { EngineStates.Stopped, EngineStates.Initialization, EngineStates.Running }, states.Select(x => x.EngineState).ToArray());
        }

        [Fact]
        public void TheConfigurationsComeBackInOneListEvenWhenSentInSeveralParts()
        {
            var folder = devices.AddDevice("a", "127.0.4.2");
            // 80 entries of about 30 bytes need three frames of at most 1024 bytes.
            for (var i = 1; i <= 80; i++)
                AddConfig(folder, i, "configuration number " + i + ".cfg");
            devices.Start();
            var management = Join(Management);
            var node = Identify(management);
            ConfigEntriesReceivedEventArgs received = null;
            management.ConfigEntriesReceived += (s, e) => received = e;

            management.SendGetConfigsRequest(node.ClusterNodeId);

            Assert.True(StandInDevices.WaitFor(() => received != null));
            Assert.Same(node, received.SourceNode);
            // The entries arrive as one list in slot order, 1 to 80, whatever the frames they were
            // split over.
            Assert.Equal(Enumerable.Range(1, 80).Select(i => "FBCFG" + i.ToString("D3") + "AFC"), received.ConfigEntries.Select(x => x.ContainerName));
            Assert.Equal("configuration number 80.cfg", received.ConfigEntries.Last().ConfigName);
            Assert.All(received.ConfigEntries, x => Assert.Equal(7, x.ClusterNodeId));

            // A device without configurations answers with the empty list.
            foreach (var file in Directory.GetFiles(Path.Combine(folder, "cfg:")))
                File.Delete(file);
            received = null;
            management.SendGetConfigsRequest(node.ClusterNodeId);
            Assert.True(StandInDevices.WaitFor(() => received != null));
            Assert.Empty(received.ConfigEntries);
        }

        [Fact]
        public void TheErrorLogIsReadAndCleared()
        {
            var folder = devices.AddDevice("a", "127.0.4.2");
            // Each line holds location, type, first occurrence time, duration, occurrences and an
            // active flag, as the assertions below read them; the second entry's flag 0 gives
            // Active false.
            File.WriteAllLines(Path.Combine(folder, "errorlog.txt"), new[]
            {
                "258;7;2024-05-06T07:08:09Z;1500;3;1",
                "9;2571;2024-05-06T08:08:09Z;0;1;0"
            });
            devices.Start();
            var management = Join(Management);
            var node = Identify(management);
            ErrorLogEntriesReceivedEventArgs log = null;
            ClearErrorLogResultReceivedEventArgs cleared = null;
            management.ErrorLogEntriesReceived += (s, e) => log = e;
            management.ClearErrorLogResultReceived += (s, e) => cleared = e;

            management.SendReadErrorLogRequest(node.ClusterNodeId);
            Assert.True(StandInDevices.WaitFor(() => log != null));
            Assert.Same(node, log.SourceNode);
            var first = log.ErrorLogEntries[0];
            Assert.Equal(((ushort)258, (ushort)7, new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc), 1500, 3, true),
                (first.LocationId, first.TypeId, first.FirstOccurrenceTime, first.Duration, first.Occurrences, first.Active));
            Assert.Equal(((ushort)2571, false), (log.ErrorLogEntries[1].TypeId, log.ErrorLogEntries[1].Active));

            management.SendClearErrorLogRequest(node.ClusterNodeId);
            Assert.True(StandInDevices.WaitFor(() => cleared != null));
            Assert.True(cleared.Success);
            Assert.Same(node, cleared.SourceNode);

            // Reset so the wait below only succeeds on the reply to the new read.
            log = null;
            management.SendReadErrorLogRequest(node.ClusterNodeId);
            Assert.True(StandInDevices.WaitFor(() => log != null));
            Assert.Empty(log.ErrorLogEntries);
        }

        [Fact]
        public void ConnectorValuesAreSynchronizedAndWritten()
        {
            var folder = devices.AddDevice("a", "127.0.4.2");
            // Each line holds connector id, type and value; the sync request must return all four
            // entries, read back with GetData of the matching type.
            File.WriteAllLines(Path.Combine(folder, "connectors.txt"), new[] { "5;bool;1", "6;int;-42", "7;float;2.5", "8;string;text" });
            devices.Start();
            var visualization = Join(Visualization);
            var synchronized = new ConcurrentQueue<ConnectorEntry>();
            var transferred = new ConcurrentQueue<ConnectorEntry>();
            visualization.SynchronizationReceived += (s, e) => e.ConnectorEntries.ForEach(synchronized.Enqueue);
            visualization.ConnectorDataReceived += (s, e) => e.ConnectorEntries.ForEach(transferred.Enqueue);

            visualization.SendSyncRequest(DeviceTypes.VciCore);
            Assert.True(StandInDevices.WaitFor(() => synchronized.Count == 4));
            var values = synchronized.ToDictionary(x => x.ConnectorId);
            Assert.True(values[5].GetData<bool>(1));
            Assert.Equal(-42, values[6].GetData<int>(1));
            Assert.Equal(2.5f, values[7].GetData<float>(1));
            Assert.Equal("text", values[8].GetData<string>(1));

            // A written input reaches the device, which sends the new value to the cluster.
            visualization.SendDataTransfer(ConnectorEntry.FromData(6, (object)17, 1), DeviceTypes.VciCore);
            Assert.True(StandInDevices.WaitFor(() => transferred.Any(x => x.ConnectorId == 6)));
            Assert.Equal(17, transferred.First(x => x.ConnectorId == 6).GetData<int>(1));
            Assert.Contains("6;int;17", File.ReadAllLines(Path.Combine(folder, "connectors.txt")));
        }

        [Fact]
        public void ANodeThatStopsAnsweringTimesOutAndComesBack()
        {
            var folder = devices.AddDevice("a", "127.0.4.2");
            devices.Start();
            var management = Join(Management);
            var node = Identify(management);
            var changes = 0;
            node.TimeoutChanged += (s, e) => changes++;

            // While the file named offline exists the device stays silent; the node must time out
            // within 9000 ms and recover within 3000 ms of the file's removal, which makes two
            // TimeoutChanged events.
            File.WriteAllText(Path.Combine(folder, "offline"), string.Empty);
            Assert.True(StandInDevices.WaitFor(() => node.Timeout, 9000));

            File.Delete(Path.Combine(folder, "offline"));
            Assert.True(StandInDevices.WaitFor(() => !node.Timeout, 3000));
            Assert.Equal(2, changes);
        }

        [Fact]
        public void AnIdentifyReplyHandledAfterStopEndsNothing()
        {
            var management = Join(Management);
            // The communicator is disposed before a reply is handled, so the handler runs after
            // stop.
            management.Dispose();

            // The identify reply is built by hand with the management command group and a reply
            // direction, from an engine with node number 12 to the management identity, so it
            // reaches the handler without any device.
            var reply = new Telegram { Frame = new IdentifyReplyFrame { DeviceType = "PBX90", OperatingSystem = "Powerbox OS 2.1", ConfigurationName = string.Empty } };
            reply.Header.ProtocolVersion = Management.ProtocolVersion;
            reply.Header.Direction = Directions.Reply;
            reply.Header.CommandGroup = CommandGroups.Management;
            reply.Header.Command = Commands.HeartbeatOrIdentify;
            reply.Header.ClusterNodeIdSource = new ClusterNodeId(DeviceTypes.Engine, DeviceClasses.Embedded, 12);
            reply.Header.ClusterNodeIdTarget = Management;
            // The private receive handler is called through reflection with a null sender;
            // Record.Exception would also catch an exception that reflection wraps.
            var handler = typeof(Communicator).GetMethod("Receiver_DatagramReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            var identified = 0;
            management.ClusterNodeIdentified += (s, e) => identified++;

            // On the receiver's thread an exception here would end the process.
            Assert.Null(Record.Exception(() => handler.Invoke(management, new object[] { null, new DatagramReceivedEventArgs(reply.GetBytes(), new IPEndPoint(IPAddress.Loopback, devices.VccPort)) })));
            // Handling the reply after Dispose still raises ClusterNodeIdentified once.
            Assert.Equal(1, identified);
        }
    }
}
