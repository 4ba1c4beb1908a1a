using System;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// One entry of a node's error log. Binary form (17 bytes): location id (2), type id (2), first
    /// occurrence time stamp (4), duration in milliseconds (4), occurrences (4), active flag (1).
    /// Protocol version 0 writes the numbers high byte first, later versions in machine order.
    /// </summary>
    public class ErrorLogEntry
    {
        internal const int Length = 17;

        public ushort LocationId { get; set; }

        public ushort TypeId { get; set; }

        public DateTime FirstOccurrenceTime { get; set; }

        /// <summary>
        /// Duration of the error in milliseconds.
        /// </summary>
        public int Duration { get; set; }

        public int Occurrences { get; set; }

        public bool Active { get; set; }

        internal byte[] Serialize(byte protocolVersion)
        {
            var data = new byte[Length];
            WriteNumber(data, 0, LocationId, 2, protocolVersion);
            WriteNumber(data, 2, TypeId, 2, protocolVersion);
            var timeStamp = Conversions.DateTimeToTimeStampData(FirstOccurrenceTime);
            Buffer.BlockCopy(timeStamp, 0, data, 4, timeStamp.Length);
            WriteNumber(data, 8, (uint)Duration, 4, protocolVersion);
            WriteNumber(data, 12, (uint)Occurrences, 4, protocolVersion);
            data[16] = Active ? (byte)1 : (byte)0;
            return data;
        }

        /// <summary>
        /// Returns null when fewer than Length bytes remain after offset.
        /// </summary>
        internal static ErrorLogEntry Deserialize(byte[] data, int offset, byte protocolVersion)
        {
            if (data == null || data.Length - offset < Length)
                return null;

            return new ErrorLogEntry
            {
                LocationId = (ushort)ReadNumber(data, offset, 2, protocolVersion),
                TypeId = (ushort)ReadNumber(data, offset + 2, 2, protocolVersion),
                FirstOccurrenceTime = Conversions.TimeStampToDateTime(data, offset + 4),
                Duration = (int)ReadNumber(data, offset + 8, 4, protocolVersion),
                Occurrences = (int)ReadNumber(data, offset + 12, 4, protocolVersion),
                Active = data[offset + 16] != 0
            };
        }

        private static void WriteNumber(byte[] data, int offset, uint value, int size, byte protocolVersion)
        {
            var bytes = size == 2 ? BitConverter.GetBytes((ushort)value) : BitConverter.GetBytes(value);
            // Version 0 is high byte first whatever the machine order.
            if (protocolVersion == 0 && BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            Buffer.BlockCopy(bytes, 0, data, offset, size);
        }

        private static uint ReadNumber(byte[] data, int offset, int size, byte protocolVersion)
        {
            var bytes = new byte[size];
            Buffer.BlockCopy(data, offset, bytes, 0, size);
            if (protocolVersion == 0 && BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return size == 2 ? BitConverter.ToUInt16(bytes, 0) : BitConverter.ToUInt32(bytes, 0);
        }
    }
}
