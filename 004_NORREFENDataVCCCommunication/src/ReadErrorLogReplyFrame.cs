using System.Collections.Generic;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Reply to a read-error-log request: the node's error log entries written back to back
    /// (ErrorLogEntry.Length bytes each); an empty frame is an empty log.
    /// </summary>
    public class ReadErrorLogReplyFrame : Frame
    {
        public List<ErrorLogEntry> ErrorLogEntries { get; internal set; }

        public ReadErrorLogReplyFrame()
        {
            ErrorLogEntries = new List<ErrorLogEntry>();
        }

        internal override byte[] ToBytes(byte protocolVersion)
        {
            var data = new byte[ErrorLogEntries.Count * ErrorLogEntry.Length];
            int offset = 0;
            foreach (var entry in ErrorLogEntries)
            {
                var entryData = entry.Serialize(protocolVersion);
                System.Buffer.BlockCopy(entryData, 0, data, offset, entryData.Length);
                offset += entryData.Length;
            }
            return data;
        }

        /// <summary>
        /// Returns null when the bytes after offset are not a whole number of entries.
        /// </summary>
        internal static ReadErrorLogReplyFrame GetReadErrorLogReplyFrame(byte[] data, int offset, byte protocolVersion)
        {
            if (data == null || (data.Length - offset) % ErrorLogEntry.Length != 0)
                return null;

            var frame = new ReadErrorLogReplyFrame();
            for (; offset < data.Length; offset += ErrorLogEntry.Length)
                frame.ErrorLogEntries.Add(ErrorLogEntry.Deserialize(data, offset, protocolVersion));
            return frame;
        }
    }
}
