using System;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Time stamps on the wire: four bytes of whole seconds since 1970-01-01 (UTC), written with
    /// BitConverter like the other protocol version 1 fields. MinDateTime is the earliest time a
    /// time stamp can hold.
    /// </summary>
    internal static class Conversions
    {
        internal const int TimeStampLength = 4;

        internal static readonly DateTime MinDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        internal static byte[] DateTimeToTimeStampData(DateTime dateTime)
        {
            // Times outside the range of four bytes of seconds (such as an unset DateTime) are
            // written as the nearest end of the range.
            double seconds = (dateTime.ToUniversalTime() - MinDateTime).TotalSeconds;
            uint timeStamp = (uint)Math.Max(0, Math.Min(uint.MaxValue, Math.Floor(seconds)));
            return BitConverter.GetBytes(timeStamp);
        }

        internal static DateTime TimeStampToDateTime(byte[] data, int offset)
        {
            return MinDateTime.AddSeconds(BitConverter.ToUInt32(data, offset));
        }
    }
}
