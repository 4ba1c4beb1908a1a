/*
 * Puts a 2-byte sequence number header in front of the connector-entry payload built by the base
 * frame. The header uses the same byte-order rule as the heartbeat: big-endian for protocol
 * version 0, BitConverter order otherwise. Parsing reads the entries starting 2 bytes past the
 * offset and then fills in the sequence number.
 */
using System;

namespace NORREFEN.Data.VCCCommunication
{
    public class SynchronizedDataTransferFrame : DataTransferFrame, ISynchronizedFrame
    {
        /// <summary>
        /// This is the size of the sequence number header that comes before the first connector
        /// entry.
        /// </summary>
        private const int HeaderLength = 2;

        public UInt16 SequenceNumber
        {
            get;
            set;
        }

        internal override byte[] ToBytes(byte protocolVersion)
        {
            // Get raw data
            byte[] rawData = base.ToBytes(protocolVersion);

            // Get data
            int count = HeaderLength + rawData.Length;
            // With sequence 0x0102, version 0 and a 16-byte payload, the result is 18 bytes
            // starting 0x01, 0x02.
            byte[] data = new byte[count];
            {
                // header
                if (protocolVersion == 0)
                {
                    data[0] = (byte)(this.SequenceNumber >> 8);
                    data[1] = (byte)this.SequenceNumber;
                }
                else
                {
                    byte[] headerdata = BitConverter.GetBytes(this.SequenceNumber);
                    Buffer.BlockCopy(headerdata, 0, data, 0, headerdata.Length);
                }

                // raw data
                Buffer.BlockCopy(rawData, 0, data, HeaderLength, rawData.Length);
            }

            return data;
        }

        /// <summary>
        /// The `new` keyword hides the base parsers, so a call through this type yields the
        /// synchronized variant.
        /// </summary>
        internal static new SynchronizedDataTransferFrame FromRawDataFrame(byte[] data, byte protocolVersion)
        {
            SynchronizedDataTransferFrame pushFrame = SynchronizedDataTransferFrame.FromRawDataFrame(data, 0, protocolVersion);
            return pushFrame;
        }

        internal static new SynchronizedDataTransferFrame FromRawDataFrame(byte[] data, int offset, byte protocolVersion)
        {
            // The buffer must hold at least the 2-byte header past the offset. The entry payload
            // after it may be empty.
            if (data == null || data.Length - offset < HeaderLength)
            {
                return null;
            }

            DataTransferFrame pushFrame = DataTransferFrame.FromRawDataFrame(data, offset + HeaderLength, protocolVersion);
            if (pushFrame == null)
            {
                return null;
            }

            SynchronizedDataTransferFrame synchronizedPushFrame = new SynchronizedDataTransferFrame();
            synchronizedPushFrame.SequenceNumber = BitConverter.ToUInt16(data, offset);
            if (protocolVersion == 0)
            {
                synchronizedPushFrame.SequenceNumber = (UInt16)((data[offset] << 8) + data[offset + 1]);
            }

            // The entry list built by the base parse is reused as it is, not copied.
            synchronizedPushFrame.ConnectorEntries = pushFrame.ConnectorEntries;
            return synchronizedPushFrame;
        }
    }
}
