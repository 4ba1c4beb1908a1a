/*
 * Encodes a heartbeat as a 2-byte sequence number and decodes it back. Protocol version 0 uses
 * big-endian order, and any other version uses BitConverter's machine byte order.
 */
using System;

namespace NORREFEN.Data.VCCCommunication
{
    public class HeartbeatFrame : Frame, ISynchronizedFrame
    {
        public const int Length = 2;

        /// <summary>
        /// Gets or sets the sequence number.
        /// </summary>
        public UInt16 SequenceNumber
        {
            get;
            set;
        }

        internal override byte[] ToBytes(byte protocolVersion)
        {
            byte[] data;
            if (protocolVersion == 0)
            {
                // Version 0 writes the high byte first, so 0x1234 becomes 0x12, 0x34.
                data = new byte[] { (byte)(this.SequenceNumber >> 8), (byte)this.SequenceNumber };
            }
            else
            {
                data = BitConverter.GetBytes(this.SequenceNumber);
            }

            return data;
        }

        internal static HeartbeatFrame FromRawDataFrame(byte[] data, byte protocolVersion)
        {
            HeartbeatFrame heartbeat = HeartbeatFrame.FromRawDataFrame(data, 0, protocolVersion);
            return heartbeat;
        }

        internal static HeartbeatFrame FromRawDataFrame(byte[] data, int offset, byte protocolVersion)
        {
            // At least 2 bytes must remain after the offset, or the result is null.
            if (data == null || data.Length - offset < Length)
            {
                return null;
            }

            HeartbeatFrame heartbeat = new HeartbeatFrame();
            // The native-order read is the default. Version 0 then replaces it with a big-endian
            // read of the same two bytes.
            heartbeat.SequenceNumber = BitConverter.ToUInt16(data, offset);
            if (protocolVersion == 0)
            {
                heartbeat.SequenceNumber = (UInt16)((data[offset] << 8) + data[offset + 1]);
            }

            return heartbeat;
        }
    }
}
