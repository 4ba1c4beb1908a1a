/*
 * Checks the VCC telegram code by building telegrams, turning them into bytes with GetBytes and
 * reading them back with Telegram.Parse, then comparing header fields and frame values for
 * protocol versions 0 and 1. MakeTelegram fills a fixed header around a frame. RoundTrip sends it
 * through the bytes, asserts the header and returns the parsed frame cast to the type that went
 * in, so each test only checks frame fields. Further tests feed Parse wrong lengths, give an
 * IdentifiedClusterNode GetConfigs reply parts out of order, and ask ConfigTriple for free names
 * and for a meta file written to the temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using Xunit;

namespace NORREFEN.Tests.VccCommunication
{
    public class VccCommunicationTests
    {
        /// <summary>
        /// Passed to Parse as the address the telegram came from; RoundTrip expects it back as the
        /// source node's Address.
        /// </summary>
        private static readonly IPAddress Sender = IPAddress.Loopback;

        /// <summary>
        /// Builds a telegram with cluster id 0x1234, a target node of id 4095 and a source node of
        /// id 0x123, both made with the header's protocol version; RoundTrip asserts exactly these
        /// values, so a change here must be matched there.
        /// </summary>
        private static Telegram MakeTelegram(byte protocolVersion, CommandGroups group, Directions direction, Commands command, Frame frame)
        {
            var telegram = new Telegram { Frame = frame };
            telegram.Header.ProtocolVersion = protocolVersion;
            telegram.Header.CommandGroup = group;
            telegram.Header.Direction = direction;
            telegram.Header.Command = command;
            telegram.Header.ClusterId = 0x1234;
            telegram.Header.ClusterNodeIdTarget = new ClusterNodeId(DeviceTypes.ManagementClient, DeviceClasses.PC, 4095, protocolVersion);
            telegram.Header.ClusterNodeIdSource = new ClusterNodeId(DeviceTypes.Engine, DeviceClasses.Embedded, 0x123, protocolVersion);
            return telegram;
        }

        // Sends a frame through the wire form and returns the frame read back from it.
        private static T RoundTrip<T>(byte protocolVersion, CommandGroups group, Directions direction, Commands command, T frame) where T : Frame
        {
            // The parse works on the bytes alone, so any field that GetBytes does not write or
            // Parse does not read shows up as a mismatch below.
            var bytes = MakeTelegram(protocolVersion, group, direction, command, frame).GetBytes();
            var parsed = Telegram.Parse(bytes, Sender);

            Assert.NotNull(parsed);
            Assert.Equal(protocolVersion, parsed.Header.ProtocolVersion);
            Assert.Equal(group, parsed.Header.CommandGroup);
            Assert.Equal(direction, parsed.Header.Direction);
            Assert.Equal(command, parsed.Header.Command);
            Assert.Equal((ushort)0x1234, parsed.Header.ClusterId);
            // The frame length counts only the bytes after the header: a telegram of Header.Length
            // + 10 bytes must report 10.
            Assert.Equal(bytes.Length - Header.Length, parsed.Header.FrameLength);
            Assert.Equal((ushort)4095, parsed.Header.ClusterNodeIdTarget.Id);
            Assert.Equal(DeviceTypes.Management, parsed.Header.ClusterNodeIdTarget.DeviceType);
            Assert.Equal(DeviceClasses.PC, parsed.Header.ClusterNodeIdTarget.DeviceClass);
            Assert.Equal((ushort)0x123, parsed.Header.ClusterNodeIdSource.Id);
            Assert.Equal(DeviceTypes.Engine, parsed.Header.ClusterNodeIdSource.DeviceType);
            Assert.Equal(Sender, parsed.Header.ClusterNodeIdSource.Address);
            // IsType fails if Parse picked a different frame class for this group, direction and
            // command, and otherwise returns the frame typed as T.
            return Assert.IsType<T>(parsed.Frame);
        }

        /// <summary>
        /// Runs once for protocol version 0 and once for 1; the version goes into the header and
        /// into the version-dependent connector data.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void EveryFrameEncodesAndDecodesToTheSameValues(byte version)
        {
            // A UTC time with whole seconds, reused for the error log, engine state and identify
            // frames.
            var startTime = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);

            var heartbeat = RoundTrip(version, CommandGroups.Data, Directions.RequestOrUnidirectional, Commands.HeartbeatOrIdentify,
                new HeartbeatFrame { SequenceNumber = 0x1234 });
            Assert.Equal(0x1234, heartbeat.SequenceNumber);

            // Connectors are added in descending id order, 0x020304 then 5, so the assert on the
            // parsed order shows the sorting; the int entry uses the FromData overload taking a
            // version, the bool entry the one without.
            var transfer = new SynchronizedDataTransferFrame { SequenceNumber = 0x0102 };
            transfer.ConnectorEntries.Add(ConnectorEntry.FromData(0x020304, 77, version));
            transfer.ConnectorEntries.Add(ConnectorEntry.FromData(5, true));
            var transferBack = RoundTrip(version, CommandGroups.Data, Directions.RequestOrUnidirectional, Commands.DataTransferOrGetConfigs, transfer);
            Assert.Equal(0x0102, transferBack.SequenceNumber);
            // Entries go out sorted by connector id.
            Assert.Equal(new[] { 5, 0x020304 }, transferBack.ConnectorEntries.Select(x => x.ConnectorId));
            Assert.True(transferBack.ConnectorEntries[0].GetData<bool>(version));
            Assert.Equal(77, transferBack.ConnectorEntries[1].GetData<int>(version));

            // The reply carries its own sequence number and the synchronization sequence number;
            // both are checked apart, so a swap of the two would fail.
            var sync = new SynchronizationReplyFrame { SequenceNumber = 3, SynchronizationSequenceNumber = 0xABCD };
            sync.ConnectorEntries.Add(ConnectorEntry.FromData(7, -5, version));
            var syncBack = RoundTrip(version, CommandGroups.Data, Directions.Reply, Commands.SynchronizationOrSetEngineState, sync);
            Assert.Equal(3, syncBack.SequenceNumber);
            Assert.Equal(0xABCD, syncBack.SynchronizationSequenceNumber);
            Assert.Equal(-5, syncBack.ConnectorEntries.Single().GetData<int>(version));

            // Configs travel in the Management group as a Reply, while the same command in the
            // Data group as a request gave a SynchronizedDataTransferFrame above; group and
            // direction choose the frame class.
            var configs = new GetConfigsReplyFrame { SynchronizationSequenceNumber = 2 };
            configs.ConfigEntries.Add(new ConfigEntry(42, "FBCFG001AFC", "machine.cfg"));
            var configsBack = RoundTrip(version, CommandGroups.Management, Directions.Reply, Commands.DataTransferOrGetConfigs, configs);
            Assert.Equal(2, configsBack.SynchronizationSequenceNumber);
            var entry = configsBack.ConfigEntries.Single();
            Assert.Equal(42, entry.ClusterNodeId);
            Assert.Equal("FBCFG001AFC", entry.ContainerName);
            Assert.Equal("machine.cfg", entry.ConfigName);

            // The two entries differ in every field, with ids that use a high byte (0x0102,
            // 0x0A0B), Active true and false and a zero Duration, so a swapped byte order or a
            // field read from the wrong entry fails the tuple compare.
            var errorLog = new ReadErrorLogReplyFrame();
            errorLog.ErrorLogEntries.Add(new ErrorLogEntry { LocationId = 0x0102, TypeId = 7, FirstOccurrenceTime = startTime, Duration = 1500, Occurrences = 3, Active = true });
            errorLog.ErrorLogEntries.Add(new ErrorLogEntry { LocationId = 9, TypeId = 0x0A0B, FirstOccurrenceTime = startTime.AddHours(1), Duration = 0, Occurrences = 1, Active = false });
            var errorLogBack = RoundTrip(version, CommandGroups.Management, Directions.Reply, Commands.LostMessageOrReadErrorLog, errorLog);
            Assert.Equal(2, errorLogBack.ErrorLogEntries.Count);
            var error = errorLogBack.ErrorLogEntries[0];
            Assert.Equal(((ushort)0x0102, (ushort)7, startTime, 1500, 3, true), (error.LocationId, error.TypeId, error.FirstOccurrenceTime, error.Duration, error.Occurrences, error.Active));
            error = errorLogBack.ErrorLogEntries[1];
            Assert.Equal(((ushort)9, (ushort)0x0A0B, startTime.AddHours(1), 0, 1, false), (error.LocationId, error.TypeId, error.FirstOccurrenceTime, error.Duration, error.Occurrences, error.Active));

            // Both values of Success are sent, since a flag always read as one value would pass a
            // single check.
            Assert.True(RoundTrip(version, CommandGroups.Management, Directions.Reply, Commands.DataRequestOrClearErrorLog, new ClearErrorLogFrame { Success = true }).Success);
            Assert.False(RoundTrip(version, CommandGroups.Management, Directions.Reply, Commands.DataRequestOrClearErrorLog, new ClearErrorLogFrame { Success = false }).Success);

            Assert.Equal(MILStates.MILblinking, RoundTrip(version, CommandGroups.Management, Directions.Reply, Commands.CommandMessageOrReadMILState,
                new MILStateReplyFrame { MILState = MILStates.MILblinking }).MILState);

            // The engine state frames exist in protocol version 1 only.
            if (version == 0)
                return;

            // Sent with SynchronizationOrSetEngineState in the Management group, whereas the Data
            // group with the same command gave a SynchronizationReplyFrame above.
            var state = RoundTrip(version, CommandGroups.Management, Directions.Reply, Commands.SynchronizationOrSetEngineState,
                new SetEngineStateFrame { ConfigurationName = "FBCFG002AFC", EngineState = EngineStates.Running, StartTime = startTime });
            Assert.Equal(("FBCFG002AFC", EngineStates.Running, startTime), (state.ConfigurationName, state.EngineState, state.StartTime));

            // Identify carries three strings followed by the engine state and start time; all five
            // are compared as one tuple.
            var identify = RoundTrip(version, CommandGroups.Management, Directions.Reply, Commands.HeartbeatOrIdentify,
                new IdentifyReplyFrame { DeviceType = "PBX90", OperatingSystem = "Powerbox OS 1.2", ConfigurationName = "FBCFG003AFC", EngineState = EngineStates.Paused, StartTime = startTime });
            Assert.Equal(("PBX90", "Powerbox OS 1.2", "FBCFG003AFC", EngineStates.Paused, startTime),
                (identify.DeviceType, identify.OperatingSystem, identify.ConfigurationName, identify.EngineState, identify.StartTime));
        }

        /// <summary>
        /// After sorting, the entry with id 2 and an empty string comes last, so its data ends at
        /// the end of the frame; both versions must give back "" for it.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void StringEntriesAreReadBackAsSentAlsoAnEmptyLastOne(byte version)
        {
            var transfer = new SynchronizedDataTransferFrame();
            transfer.ConnectorEntries.Add(ConnectorEntry.FromData(1, "Pump 1", version));
            transfer.ConnectorEntries.Add(ConnectorEntry.FromData(2, "", version));
            var back = RoundTrip(version, CommandGroups.Data, Directions.RequestOrUnidirectional, Commands.DataTransferOrGetConfigs, transfer);
            Assert.Equal(new[] { "Pump 1", "" }, back.ConnectorEntries.Select(x => x.GetData<string>(version)));
        }

        /// <summary>
        /// GetBytes writes a frame length that matches the body; one extra trailing byte makes
        /// Parse keep the telegram but give no frame, and fewer bytes than a header make Parse
        /// return no telegram at all.
        /// </summary>
        [Fact]
        public void AFrameWhoseLengthDiffersFromTheHeaderIsRefused()
        {
            var bytes = MakeTelegram(1, CommandGroups.Management, Directions.Reply, Commands.CommandMessageOrReadMILState,
                new MILStateReplyFrame { MILState = MILStates.MILon }).GetBytes();

            var longer = bytes.Concat(new byte[] { 0 }).ToArray();
            Assert.Null(Telegram.Parse(longer, Sender).Frame);
            Assert.Null(Telegram.Parse(bytes.Take(Header.Length - 1).ToArray(), Sender));
        }

        /// <summary>
        /// Builds one part of a GetConfigs reply as a node would receive it: a version 1 telegram
        /// taken through GetBytes and Parse, with the part number as SynchronizationSequenceNumber
        /// and any number of entries, none included.
        /// </summary>
        private static Telegram ConfigsPart(ushort sequenceNumber, params ConfigEntry[] entries)
        {
            var frame = new GetConfigsReplyFrame { SynchronizationSequenceNumber = sequenceNumber };
            frame.ConfigEntries.AddRange(entries);
            var bytes = MakeTelegram(1, CommandGroups.Management, Directions.Reply, Commands.DataTransferOrGetConfigs, frame).GetBytes();
            return Telegram.Parse(bytes, Sender);
        }

        [Fact]
        public void AGetConfigsReplyWithPartsOutOfOrderIsDropped()
        {
            // The reassembly of parts in order is CommunicatorTests' multi-part case.
            using (var node = new IdentifiedClusterNode(new ClusterNodeId(DeviceTypes.Engine, DeviceClasses.Embedded, 7)))
            {
                List<ConfigEntry> entries;
                // Parts are queued as 0, 2, 1; processing must return false and leave the queue
                // empty.
                node.ReceivedGetConfigsTelegrams.Add(ConfigsPart(0, new ConfigEntry(7, "FBCFG001AFC", "a.cfg")));
                node.ReceivedGetConfigsTelegrams.Add(ConfigsPart(2, new ConfigEntry(7, "FBCFG003AFC", "c.cfg")));
                node.ReceivedGetConfigsTelegrams.Add(ConfigsPart(1));
                Assert.False(node.ProcessReceivedSynchronizationTelegrams(out entries));
                Assert.Empty(node.ReceivedGetConfigsTelegrams);
            }
        }

        [Fact]
        public void ConfigTripleGivesTheNextFreeName()
        {
            // Node 1 holds slots 001 and 002, listed out of order, and node 2 holds 004, so for
            // node 1 the lowest unused number is 003.
            var entries = new List<ConfigEntry>
            {
                new ConfigEntry(1, "FBCFG002AFC", "b.cfg"),
                new ConfigEntry(1, "FBCFG001AFC", "a.cfg"),
                new ConfigEntry(2, "FBCFG004AFC", "d.cfg"),
            };

            var name = ConfigTriple.GetNextFreeConfigTripleName(entries, "Prüfstand.cfg", 1);
            Assert.Equal("FBCFG003", name);
            // A triple name gives its three file names by adding CFG, AFC and VCM.
            var triple = new ConfigTriple(name, "Prüfstand.cfg", 1);
            Assert.Equal(("FBCFG003CFG", "FBCFG003AFC", "FBCFG003VCM"), (triple.ConfigFile, triple.ContainerFile, triple.MetaFile));

            // A config already on the node keeps its slot (names compare without case).
            Assert.Equal("FBCFG002", ConfigTriple.GetNextFreeConfigTripleName(entries, "B.CFG", 1));

            // The meta file written for the new triple (a name with a non-ASCII character) names it
            // again when read back.
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The meta file goes to a random name in the temp folder and is deleted in finally,
            // even when saving, loading or an assert fails.
            try
            {
                triple.SaveMetaData(file);
                var again = new ConfigTriple(ConfigEntry.Load(file));
                Assert.Equal(("FBCFG003", "Prüfstand.cfg", (ushort)1), (again.TripleName, again.RealConfigFileName, again.ClusterNodeId));
            }
            finally
            {
                File.Delete(file);
            }

            // Numbers 1 to 999 become FBCFG001AFC to FBCFG999AFC; with every three-digit slot
            // taken on node 1 no name is left, and null is returned.
            var full = Enumerable.Range(1, 999).Select(i => new ConfigEntry(1, "FBCFG" + (i % 1000).ToString("D3") + "AFC", i + ".cfg")).ToList();
            Assert.Null(ConfigTriple.GetNextFreeConfigTripleName(full, "new.cfg", 1));
        }
    }
}
