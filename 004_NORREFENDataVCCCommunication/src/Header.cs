/*
 * Packs and unpacks the fixed 12-byte header of a cluster telegram. ToBytes writes the protocol
 * version, then a flags byte (direction in bit 7, command group in bit 6, command in the low six
 * bits), then target and source node ids, cluster id and frame length. FromBytes reads the same
 * layout from an offset and passes the sender address to the source id. Version 0 stores the two
 * 16-bit fields high byte first; other versions use BitConverter byte order.
 */
using System;
using System.Net;

namespace NORREFEN.Data.VCCCommunication
{
	public class Header
	{
		/// <summary>
		/// Serves both as the buffer size in ToBytes and as the minimum number of bytes FromBytes
		/// needs past offset.
		/// </summary>
		public const int Length      = 12;
		public const ushort ClusterIdUnassigned = 0;

		private Directions    direction;
		private CommandGroups commandGroup;
		private Commands      command;
		private ClusterNodeId clusterNodeIdSource;

		#region *** public Properties ***
		public byte ProtocolVersion { get; set; }
		public Directions Direction {
			get {
				return direction;
			}
			set {
				if (!Enum.IsDefined(typeof(Directions), value)) {
					throw new ArgumentOutOfRangeException(Module.al<string>(2000059233u));
				}
				direction = value;
			}
		}
		public CommandGroups CommandGroup {
			get {
				return commandGroup;
			}
			set {
				if (!Enum.IsDefined(typeof(CommandGroups), value)) {
					throw new ArgumentOutOfRangeException(Module.am<string>(3151139393u));
				}
				commandGroup = value;
			}
		}
		public Commands Command {
			get {
				return command;
			}
			set {
				if (!Enum.IsDefined(typeof(Commands), value)) {
					throw new ArgumentOutOfRangeException(Module.al<string>(2000059233u));
				}
				command = value;
			}
		}
		public ClusterNodeId ClusterNodeIdTarget { get; set; }
		/// <summary>
		/// A target id of ClusterNodeId.BroadcastId means broadcast; with no target set, neither
		/// property is true.
		/// </summary>
		public bool IsBroadcastTelegram {
			get {
				return ClusterNodeIdTarget != null && ClusterNodeIdTarget.Id == ClusterNodeId.BroadcastId;
			}
		}

		public bool IsUnicastTelegram
		{
			get
			{
				return ClusterNodeIdTarget != null && ClusterNodeIdTarget.Id != ClusterNodeId.BroadcastId;
			}
		}

		public ClusterNodeId ClusterNodeIdSource {
			get {
				return clusterNodeIdSource;
			}
			set {
				clusterNodeIdSource = value;
			}
		}
		public ushort ClusterId { get; set; }
		public ushort FrameLength { get; set; }
		#endregion

		internal byte[] ToBytes()
		{
			var ba = new byte[Length];
			ba[0] = ProtocolVersion;
			// Only the low bit of direction and command group survives, and the command is masked
			// to 0..63. Example: direction 1, group 0, command 5 gives 0x80 | 0x05 = 0x85.
			ba[1] |= (byte)(((byte)direction & 1) << 7);
			ba[1] |= (byte)(((byte)commandGroup & 1) << 6);
			ba[1] |= (byte)((byte)command & 63);

			// Both target and source ids must be set before calling ToBytes. The target goes at
			// byte 2 and the source at byte 4.
			byte[] b = ClusterNodeIdTarget.GetTransportId(ProtocolVersion);
			Buffer.BlockCopy(b, 0, ba, 2, b.Length);

			b = clusterNodeIdSource.GetTransportId(ProtocolVersion);
			Buffer.BlockCopy(b, 0, ba, 4, b.Length);

			if (ProtocolVersion == 0) {
				// ClusterId 0x1234 gives ba[6] = 0x12 and ba[7] = 0x34.
				ba[6] = (byte)(ClusterId >> 8);
				ba[7] = (byte)ClusterId;
			} else {
				b = BitConverter.GetBytes(ClusterId);
				Buffer.BlockCopy(b, 0, ba, 6, b.Length);
			}

			if (ProtocolVersion == 0) {
				ba[8] = (byte)(FrameLength >> 8);
				ba[9] = (byte)FrameLength;
			} else {
				b = BitConverter.GetBytes(FrameLength);
				Buffer.BlockCopy(b, 0, ba, 8, b.Length);
			}

			return ba;
		}

		internal bool FromBytes(byte[] data, int offset, IPAddress senderAddress)
		{
			if (data == null) {
				return false;
			}
			// Returns false with no property changed when there is no data or fewer than 12 bytes
			// remain.
			if (data.Length - offset < Length) {
				return false;
			}

			ProtocolVersion = data[offset];
			// The setters check Enum.IsDefined, so a command value that Commands does not define
			// throws instead of returning false. Fields read before that point are already
			// overwritten.
			Direction = (Directions)(data[offset + 1] >> 7 & 1);
			CommandGroup = (CommandGroups)(data[offset + 1] >> 6 & 1);
			Command = (Commands)(data[offset + 1] & 63);
			// Only the source id receives the sender's address.
			ClusterNodeIdTarget = ClusterNodeId.FromTransport(data, offset + 2, ProtocolVersion, null);
			ClusterNodeIdSource = ClusterNodeId.FromTransport(data, offset + 4, ProtocolVersion, senderAddress);

			if (ProtocolVersion == 0) {
				ClusterId = (ushort)((data[offset + 6] << 8) + data[offset + 7]);
			} else {
				ClusterId = BitConverter.ToUInt16(data, offset + 6);
			}

			if (ProtocolVersion == 0) {
				FrameLength = (ushort)((data[offset + 8] << 8) + data[offset + 9]);
			} else {
				FrameLength = BitConverter.ToUInt16(data, offset + 8);
			}

			return true;
		}
	}
}
