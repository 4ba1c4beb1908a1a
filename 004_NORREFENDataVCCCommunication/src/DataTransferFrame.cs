/*
 * Converts a frame made of connector entries to and from bytes. Each entry takes a 4-byte header
 * plus its data. Writing orders the entries by connector id and copies their bytes one after
 * another. Reading walks the buffer entry by entry until fewer than 4 bytes remain or an entry
 * cannot be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORREFEN.Data.VCCCommunication
{
    public class DataTransferFrame : Frame
    {
        public List<ConnectorEntry> ConnectorEntries { get; internal set; }

        public DataTransferFrame()
        {
            this.ConnectorEntries = new List<ConnectorEntry>();
        }

        internal override byte[] ToBytes(byte protocolVersion)
        {
            // Header data
            int totalCount = (4 * this.ConnectorEntries.Count) + this.ConnectorEntries.Sum(cd => cd.DataLength);

            // Build buffer
            byte[] data = new byte[totalCount];
            // Entries are written in ascending ConnectorId order, whatever order the list holds
            // them in.
            IOrderedEnumerable<ConnectorEntry> listItemSorted = this.ConnectorEntries.OrderBy(x => x.ConnectorId);
            int position = 0;
            foreach (ConnectorEntry listItem in listItemSorted)
            {
                byte[] itemData = listItem.GetRequestData(protocolVersion);
                Buffer.BlockCopy(itemData, 0, data, position, itemData.Length);
                position += itemData.Length;
            }

            return data;
        }

        internal static DataTransferFrame FromRawDataFrame(byte[] data, byte protocolVersion)
        {
            DataTransferFrame pushFrame = DataTransferFrame.FromRawDataFrame(data, 0, protocolVersion);
            return pushFrame;
        }

        internal static DataTransferFrame FromRawDataFrame(byte[] data, int offset, byte protocolVersion)
        {
            // Check
            if (data == null)
            {
                // A null buffer gives null. An empty or too-short buffer gives a frame with no
                // entries.
                return null;
            }

            // Create push frame
            DataTransferFrame pushFrame = new DataTransferFrame();

            // Build payload
            while (offset + 4 <= data.Length)
            {
                ConnectorEntry cd = ConnectorEntry.FromData(data, offset, protocolVersion);
                if (cd == null || cd.Data == null)
                {
                    // A null entry or null entry data stops parsing, and the entries read so far
                    // are kept.
                    break;
                }

                pushFrame.ConnectorEntries.Add(cd);

                // This advances past the 4-byte entry header and its payload, so the next entry
                // starts right after it.
                offset += 4 + cd.DataLength;
            }

            return pushFrame;
        }
    }
}
