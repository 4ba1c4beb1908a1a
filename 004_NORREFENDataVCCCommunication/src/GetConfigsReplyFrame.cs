using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NORREFEN.Data.VCCCommunication {
	/// <summary>
	/// Defines the frame for a GetConfigs reply telegram.
	/// </summary>
	public class GetConfigsReplyFrame : Frame {
		/// <summary>
		/// Defines the length of the frame header.
		/// </summary>
		public const int FrameHeaderLength = 2;

		/// <summary>
		/// Gets or sets the synchronization sequence number.
		/// </summary>
		/// <value>
		/// The synchronization sequence number.
		/// </value>
		public ushort SynchronizationSequenceNumber { get; set; }
		/// <summary>
		/// Gets the configuration entries.
		/// </summary>
		/// <value>
		/// The configuration entries.
		/// </value>
		public List<ConfigEntry> ConfigEntries { get; internal set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="GetConfigsReplyFrame" /> class.
		/// </summary>
		public GetConfigsReplyFrame() {
			ConfigEntries = new List<ConfigEntry>();
		}

		/// <summary>
		/// Writes a 2-byte sequence number followed by each entry's bytes; the buffer size comes
		/// from EntryDataLength, so each entry's GetBytes must return exactly that many bytes.
		/// </summary>
		internal override byte[] ToBytes(byte protocolVersion) {
			// calc length
			int length = ConfigEntries.Sum(ce => ce.EntryDataLength);
			byte[] retVal = new byte[FrameHeaderLength + length];

			// Protocol version 0 stores the sequence number high byte first; later versions use
			// BitConverter, which follows machine byte order (little-endian on usual .NET hosts).
			// Example: 0x0102 becomes 01 02 in version 0 and 02 01 otherwise.
			if (protocolVersion == 0) {
				retVal[0] = (byte)(SynchronizationSequenceNumber >> 8);
				retVal[1] = (byte)SynchronizationSequenceNumber;
			} else {
				var seq = BitConverter.GetBytes(SynchronizationSequenceNumber);
				Buffer.BlockCopy(seq, 0, retVal, 0, seq.Length);
			}

			int offset = FrameHeaderLength;
			foreach (ConfigEntry ce in ConfigEntries) {
				var data = ce.Serialize(protocolVersion);
				Buffer.BlockCopy(data, 0, retVal, offset, data.Length);
				offset += data.Length;
			}


			return retVal;
		}

		internal static GetConfigsReplyFrame GetGetConfigsReplyFrame(byte[] data, byte protocolVersion) {
			return GetGetConfigsReplyFrame(data, 0, protocolVersion);
		}

		internal static GetConfigsReplyFrame GetGetConfigsReplyFrame(byte[] data, int offset, byte protocolVersion) {
			GetConfigsReplyFrame retVal = null;

			// Fewer than 2 bytes after offset, or null data, yields null rather than an empty
			// frame.
			if (data != null && ((data.Length - offset) >= FrameHeaderLength)) {
				retVal = new GetConfigsReplyFrame();

				if (protocolVersion != 0) {
					retVal.SynchronizationSequenceNumber = BitConverter.ToUInt16(data, offset);
				} else {
					// Must mirror the version 0 byte order used in GetBytes.
					retVal.SynchronizationSequenceNumber = (ushort)((data[offset] << 8) + data[offset + 1]);
				}
				offset += FrameHeaderLength;

				// An entry is only tried while more than 4 bytes remain after offset, so a tail of
				// 4 bytes or fewer is ignored.
				while ((offset + 4) < data.Length) {
					var entry = ConfigEntry.Deserialize(data, offset, protocolVersion);

					// The first unreadable entry, or one without a name, ends parsing; entries
					// read so far are kept.
					if (entry != null && entry.ConfigName != null) {
						retVal.ConfigEntries.Add(entry);
						offset += entry.EntryDataLength;
					} else {
						break;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Determines whether [is termination telegram] [the specified telegram].
		/// </summary>
		/// <param name="telegram">The telegram.</param>
		/// <returns>
		///   <c>true</c> if [is termination telegram] [the specified telegram]; otherwise, <c>false</c>.
		/// </returns>
		public static bool GetIsTerminationTelegram(Telegram telegram) {
			bool isTerminationTelegram = false;

			if (telegram.Header.CommandGroup == CommandGroups.Management) {
				if (telegram.Header.Command == Commands.DataTransferOrGetConfigs) {
					bool isConfigReply = telegram.Header.Direction == Directions.Reply && telegram.Frame is GetConfigsReplyFrame;

					if (isConfigReply) {
						// A reply whose frame is only the 2-byte header, with no entries, counts
						// as the termination telegram.
						isTerminationTelegram = telegram.Header.FrameLength == GetConfigsReplyFrame.FrameHeaderLength;
					}
				}
			}

			return isTerminationTelegram;
		}

	}
}
