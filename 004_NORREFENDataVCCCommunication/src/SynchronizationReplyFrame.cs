/*
 * Synchronization reply: a data-transfer frame with an extra 16-bit synchronization sequence
 * number placed after its 2-byte sequence number. ToBytes takes the base payload and splices the
 * sync number in at bytes 2–3. Parse reads both numbers from the first four bytes and lets
 * DataTransferFrame parse the connector entries that follow. Protocol version 0 stores the numbers
 * big-endian, while other versions use BitConverter's host byte order. A reply carrying only these
 * four bytes marks termination.
 */
using System;
using System.Text;

namespace NORREFEN.Data.VCCCommunication
{
    public class SynchronizationReplyFrame : SynchronizedDataTransferFrame
    {
        private const int MinFrameLength = 4;

        /// <summary>
        /// Total length of frame header including sequence number and synchronization sequence number.
        /// </summary>
        public const int FrameHeaderLength = 2 //sequence number
                                             + 2; //sync sequence number
                                             
        public ushort SynchronizationSequenceNumber { get; set; }

        public SynchronizationReplyFrame()
        {
        }

        internal override byte[] ToBytes(byte protocolVersion)
        {
            // The output is the base payload grown by two bytes to hold the sync number.
            var dataTransferFramePayload = base.ToBytes(protocolVersion);

            //sequence number, sync sequence number, connector types (1B each), attribute (error) codes (1B each)
            var bytes = new byte[2 + dataTransferFramePayload.Length];

            //copy sequence number to bytes[0], bytes[1]
            Buffer.BlockCopy(dataTransferFramePayload, 0, bytes, 0, 2);
            
            if (protocolVersion == 0x00)
            {
                //encode sync sequence number at bytes[2], bytes[3]
                bytes[2] = (byte)(this.SynchronizationSequenceNumber >> 8);
                bytes[3] = (byte)this.SynchronizationSequenceNumber;
            }
            else
            {
                // On a little-endian host this writes 0x1234 as 0x34 then 0x12.
                var syncSequenceNumberBytes = BitConverter.GetBytes(SynchronizationSequenceNumber);
                Buffer.BlockCopy(syncSequenceNumberBytes, 0, bytes, 2, syncSequenceNumberBytes.Length);
            }

            // Copies the rest of the base payload, which is the connector data after its sequence
            // number, behind the four header bytes.
            Buffer.BlockCopy(dataTransferFramePayload, 2, bytes, 4, dataTransferFramePayload.Length - 2);

            return bytes;
        }

        internal static SynchronizationReplyFrame Parse(byte[] data, byte protocolVersion)
        {
            return Parse(data, 0, protocolVersion);
        }

        internal static SynchronizationReplyFrame Parse(byte[] data, int offset, byte protocolVersion)
        {
            if (data == null)
            {
                return null;
            }

            bool notValid = (data.Length - offset) < MinFrameLength;
            if (notValid)
            {
                return null;
            }

            // Connector entries are parsed from after the four header bytes. The inner frame's own
            // sequence number is not used, because SequenceNumber is read below from the first two
            // bytes.
            var transferFrameData = DataTransferFrame.FromRawDataFrame(data, offset + FrameHeaderLength, protocolVersion);
            if (transferFrameData == null)
            {
                return null;
            }
            
            var retVal = new SynchronizationReplyFrame();

            if (protocolVersion == 0x00)
            {
                // For example, the bytes 0x00 0x05 give SequenceNumber 5.
                retVal.SequenceNumber = (ushort)((data[offset] << 8) + data[offset + 1]);
                retVal.SynchronizationSequenceNumber = (ushort)((data[offset + 2] << 8) + data[offset + 3]);
            }
            else
            {
                retVal.SequenceNumber = BitConverter.ToUInt16(data, offset);
                retVal.SynchronizationSequenceNumber = BitConverter.ToUInt16(data, offset + 2);
            }

            retVal.ConnectorEntries = transferFrameData.ConnectorEntries;

            return retVal;
        }

        public static bool GetIsTerminationTelegram(Telegram telegram)
        {
            // Termination is a data-group sync reply whose frame length is exactly 4, meaning no
            // connector entries follow.
            var retVal =
                telegram.Header.Direction == Directions.Reply
                && telegram.Header.Command == Commands.SynchronizationOrSetEngineState
                && telegram.Header.CommandGroup == CommandGroups.Data
                && telegram.Frame != null && telegram.Frame is SynchronizationReplyFrame
                && telegram.Header.FrameLength == FrameHeaderLength; //SynchronizationReplyFrame must not have data.
            return retVal;
        }
    }
}
