using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using NORREFEN.Common.Net;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Joins a VCC cluster as one node. Requests go out as telegrams over UDP, to a node's address
    /// or as a broadcast to a device type, and the replies come back as events. Every node of the
    /// cluster uses the same UDP port, so all communicators of this machine share one receiver for
    /// it. Nodes are tracked from their identify replies; each keeps the 6 s timeout of
    /// <see cref="IdentifiedClusterNode"/>, restarted by every telegram it sends (heartbeats
    /// included).
    /// </summary>
    public class Communicator : IDisposable
    {
        /// <summary>
        /// The UDP port of the cluster when the caller sets no other. The code names none, so the
        /// caller's setting decides.
        /// </summary>
        public const int DefaultCommunicationPort = 9841;

        private readonly List<IdentifiedClusterNode> nodes = new List<IdentifiedClusterNode>();
        private DatagramReceiver receiver;
        private ushort sequenceNumber;

        public Communicator(ushort clusterId, ClusterNodeId clusterNodeId)
        {
            ClusterId = clusterId;
            ClusterNodeId = clusterNodeId;
            CommunicationPort = DefaultCommunicationPort;
            BroadcastAddress = IPAddress.Broadcast;
        }

        public ushort ClusterId { get; private set; }

        /// <summary>
        /// The id this node sends under; telegrams to it or to a broadcast id are taken.
        /// </summary>
        public ClusterNodeId ClusterNodeId { get; private set; }

        /// <summary>
        /// The UDP port of the cluster (set before Start).
        /// </summary>
        public int CommunicationPort { get; set; }

        /// <summary>
        /// Where broadcasts to a device type go (255.255.255.255 unless set).
        /// </summary>
        public IPAddress BroadcastAddress { get; set; }

        public event EventHandler<ClusterNodeIdentifiedEventArgs> ClusterNodeIdentified;
        public event EventHandler<EngineStateReceivedEventArgs> EngineStateReceived;
        public event EventHandler<ConfigEntriesReceivedEventArgs> ConfigEntriesReceived;
        public event EventHandler<ConnectorDataEventArgs> ConnectorDataReceived;
        public event EventHandler<ConnectorDataEventArgs> SynchronizationReceived;
        public event EventHandler<ErrorLogEntriesReceivedEventArgs> ErrorLogEntriesReceived;
        public event EventHandler<ClearErrorLogResultReceivedEventArgs> ClearErrorLogResultReceived;

        /// <summary>
        /// Raised when a node that is not (yet) identified makes itself heard, so the caller can ask
        /// it to identify itself.
        /// </summary>
        public event EventHandler ConnectionsChanged;

        public void Start()
        {
            if (receiver != null)
                return;

            receiver = DatagramReceiverUtility.GetDatagramReceiver(CommunicationPort, true);
            receiver.DatagramReceived += Receiver_DatagramReceived;
        }

        public void Dispose()
        {
            if (receiver != null)
            {
                receiver.DatagramReceived -= Receiver_DatagramReceived;
                receiver = null;
                DatagramReceiverUtility.Close();
            }

            lock (nodes)
            {
                foreach (var node in nodes)
                    node.Dispose();
                nodes.Clear();
            }
        }

        #region Requests

        public void SendIdentifyRequest(DeviceTypes deviceType)
        {
            Send(CommandGroups.Management, Commands.HeartbeatOrIdentify, ClusterNodeId.GetBroadcastClusterNodeId(deviceType), null);
        }

        public void SendGetConfigsRequest(ClusterNodeId target)
        {
            Send(CommandGroups.Management, Commands.DataTransferOrGetConfigs, target, null);
        }

        public void SendStartEngine(string configurationName, ClusterNodeId target)
        {
            SendSetEngineState(configurationName, EngineStates.Running, target);
        }

        public void SendStopEngine(ClusterNodeId target)
        {
            SendSetEngineState(string.Empty, EngineStates.Stopped, target);
        }

        /// <summary>
        /// Stops the engine and starts it again with the given configuration.
        /// </summary>
        public void SendRestartEngine(string configurationName, ClusterNodeId target)
        {
            SendStopEngine(target);
            SendStartEngine(configurationName, target);
        }

        public void SendReadErrorLogRequest(ClusterNodeId target)
        {
            Send(CommandGroups.Management, Commands.LostMessageOrReadErrorLog, target, null);
        }

        public void SendClearErrorLogRequest(ClusterNodeId target)
        {
            Send(CommandGroups.Management, Commands.DataRequestOrClearErrorLog, target, null);
        }

        /// <summary>
        /// Asks every node of the type for all its connector values; they come back as
        /// SynchronizationReceived.
        /// </summary>
        public void SendSyncRequest(DeviceTypes deviceType)
        {
            Send(CommandGroups.Data, Commands.SynchronizationOrSetEngineState, ClusterNodeId.GetBroadcastClusterNodeId(deviceType), null);
        }

        /// <summary>
        /// Writes a connector value to every node of the type.
        /// </summary>
        public void SendDataTransfer(ConnectorEntry entry, DeviceTypes deviceType)
        {
            var frame = new SynchronizedDataTransferFrame { SequenceNumber = sequenceNumber++ };
            frame.ConnectorEntries.Add(entry);
            Send(CommandGroups.Data, Commands.DataTransferOrGetConfigs, ClusterNodeId.GetBroadcastClusterNodeId(deviceType), frame);
        }

        private void SendSetEngineState(string configurationName, EngineStates state, ClusterNodeId target)
        {
            var frame = new SetEngineStateFrame { ConfigurationName = configurationName, EngineState = state, StartTime = DateTime.UtcNow };
            Send(CommandGroups.Management, Commands.SynchronizationOrSetEngineState, target, frame);
        }

        private void SendReadMILStateRequest(ClusterNodeId target)
        {
            Send(CommandGroups.Management, Commands.CommandMessageOrReadMILState, target, null);
        }

        /// <summary>
        /// A target with an address (a node that has answered) gets the telegram directly; a
        /// broadcast id goes to the broadcast address.
        /// </summary>
        private void Send(CommandGroups group, Commands command, ClusterNodeId target, Frame frame)
        {
            var current = receiver;
            if (current == null)
                throw new InvalidOperationException("The communicator is not started.");

            var telegram = new Telegram { Frame = frame };
            telegram.Header.ProtocolVersion = ClusterNodeId.ProtocolVersion;
            telegram.Header.Direction = Directions.RequestOrUnidirectional;
            telegram.Header.CommandGroup = group;
            telegram.Header.Command = command;
            telegram.Header.ClusterId = ClusterId;
            telegram.Header.ClusterNodeIdSource = ClusterNodeId;
            telegram.Header.ClusterNodeIdTarget = target;

            var address = target.Address ?? BroadcastAddress;
            current.Send(telegram.GetBytes(), new IPEndPoint(address, CommunicationPort));
        }

        #endregion

        #region Replies

        private void Receiver_DatagramReceived(object sender, DatagramReceivedEventArgs e)
        {
            Telegram telegram;
            try
            {
                telegram = Telegram.Parse(e.Data, e.RemoteEndPoint.Address);
            }
            catch (Exception)
            {
                // Undefined header bits or an unknown protocol version: not a telegram of ours.
                return;
            }

            if (telegram == null || telegram.Frame == null || telegram.Header.ClusterId != ClusterId)
                return;

            var source = telegram.Header.ClusterNodeIdSource;
            if (IsOwnId(source) || !IsForThisNode(telegram.Header.ClusterNodeIdTarget))
                return;

            var node = FindNode(source);
            if (node != null)
                node.ResetTimeout();

            var frame = telegram.Frame;

            if (frame is IdentifyReplyFrame)
            {
                ProcessIdentifyReply(source, (IdentifyReplyFrame)frame);
            }
            else if (frame is SetEngineStateFrame)
            {
                if (node != null)
                    ProcessEngineState(node, (SetEngineStateFrame)frame);
            }
            else if (frame is GetConfigsReplyFrame)
            {
                if (node != null)
                    ProcessGetConfigsReply(node, telegram);
            }
            else if (frame is ReadErrorLogReplyFrame)
            {
                if (node != null)
                    ErrorLogEntriesReceived?.Invoke(this, new ErrorLogEntriesReceivedEventArgs(((ReadErrorLogReplyFrame)frame).ErrorLogEntries, node));
            }
            else if (frame is ClearErrorLogFrame)
            {
                if (node != null)
                    ClearErrorLogResultReceived?.Invoke(this, new ClearErrorLogResultReceivedEventArgs(((ClearErrorLogFrame)frame).Success, node));
            }
            else if (frame is MILStateReplyFrame)
            {
                if (node != null)
                    node.MILState = ((MILStateReplyFrame)frame).MILState;
            }
            else if (frame is SynchronizationReplyFrame)
            {
                SynchronizationReceived?.Invoke(this, new ConnectorDataEventArgs(((SynchronizationReplyFrame)frame).ConnectorEntries));
            }
            else if (frame is SynchronizedDataTransferFrame)
            {
                ConnectorDataReceived?.Invoke(this, new ConnectorDataEventArgs(((SynchronizedDataTransferFrame)frame).ConnectorEntries));
            }
            else if (frame is HeartbeatFrame)
            {
                if (node == null)
                    ConnectionsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A node answering for the first time is added; one known by type, class and address keeps
        /// its instance and takes the id it now sends.
        /// </summary>
        private void ProcessIdentifyReply(ClusterNodeId source, IdentifyReplyFrame identification)
        {
            IdentifiedClusterNode node;
            lock (nodes)
            {
                node = nodes.FirstOrDefault(x => x.ClusterNodeId == source);
                if (node == null)
                {
                    node = new IdentifiedClusterNode(source);
                    nodes.Add(node);
                }
                else
                {
                    node.ClusterNodeId = source;
                }
            }

            node.Identification = identification;
            node.ResetTimeout();

            ClusterNodeIdentified?.Invoke(this, new ClusterNodeIdentifiedEventArgs(node));

            // A reply still being handled when the communicator stops asks for nothing more.
            if (receiver != null)
                SendReadMILStateRequest(node.ClusterNodeId);
        }

        private void ProcessEngineState(IdentifiedClusterNode node, SetEngineStateFrame state)
        {
            var identification = node.Identification;
            if (identification != null)
            {
                // A new object, so that the node sees the change and raises IdentificationChanged.
                node.Identification = new IdentifyReplyFrame
                {
                    DeviceType = identification.DeviceType,
                    OperatingSystem = identification.OperatingSystem,
                    ConfigurationName = state.ConfigurationName,
                    EngineState = state.EngineState,
                    StartTime = state.StartTime
                };
            }

            EngineStateReceived?.Invoke(this, new EngineStateReceivedEventArgs(state.EngineState, state.ConfigurationName, state.StartTime, node));
        }

        /// <summary>
        /// The parts of a reply are collected on the node until the termination telegram; part 0
        /// begins a new reply.
        /// </summary>
        private void ProcessGetConfigsReply(IdentifiedClusterNode node, Telegram telegram)
        {
            List<ConfigEntry> entries;
            bool complete;
            lock (node)
            {
                if (((GetConfigsReplyFrame)telegram.Frame).SynchronizationSequenceNumber == 0)
                    node.ReceivedGetConfigsTelegrams.Clear();
                node.ReceivedGetConfigsTelegrams.Add(telegram);
                complete = node.ProcessReceivedSynchronizationTelegrams(out entries);
            }

            if (complete)
                ConfigEntriesReceived?.Invoke(this, new ConfigEntriesReceivedEventArgs(entries, node));
        }

        private IdentifiedClusterNode FindNode(ClusterNodeId source)
        {
            lock (nodes)
            {
                return nodes.FirstOrDefault(x => x.ClusterNodeId == source);
            }
        }

        private bool IsOwnId(ClusterNodeId id)
        {
            return id.DeviceType == ClusterNodeId.DeviceType && id.DeviceClass == ClusterNodeId.DeviceClass && id.Id == ClusterNodeId.Id;
        }

        private bool IsForThisNode(ClusterNodeId target)
        {
            return target.Id == ClusterNodeId.BroadcastId || IsOwnId(target);
        }

        #endregion
    }
}
