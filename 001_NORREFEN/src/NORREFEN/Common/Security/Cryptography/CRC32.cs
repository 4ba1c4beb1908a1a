/*
 * Computes a table-driven CRC-32 register over a byte range with the reflected polynomial
 * 0xEDB88320 and no final inversion. The short overloads supply a start value and an exclusion
 * window and forward to the full overload. That overload validates the range, may skip one window
 * of bytes, and folds every other byte through a table built once.
 */
namespace NORREFEN.Common.Security.Cryptography
{
    using System;

    /// <summary>
    ///     Provides the functions used to manipulate CRC codes.
    /// </summary>
    /// <seealso cref="System.Object" />
    public static class CRC32
    {
        public static Int32 Calculate(Byte[] data, Int32 offset, Int32 count)
        {
            // Int32.MinValue as exclude never equals an index, because indices start at a
            // non-negative offset, so no bytes are skipped.
            return Calculate(data: data, offset: offset, count: count, startValue: 0, exclude: Int32.MinValue, skip: 0);
        }

        public static Int32 Calculate(Byte[] data, Int32 offset, Int32 length, Int64 initialValue)
        {
            return Calculate(
                data: data,
                offset: offset,
                count: length,
                startValue: initialValue,
                exclude: Int32.MinValue,
                skip: 0);
        }

        public static Int32 Calculate(Byte[] data, Int32 offset, Int32 count, Int32 exclude, Int32 skip)
        {
            return Calculate(data: data, offset: offset, count: count, startValue: 0, exclude: exclude, skip: skip);
        }

        public static Int32 Calculate(
            Byte[] data,
            Int32 offset,
            Int32 count,
            Int64 startValue,
            Int32 exclude,
            Int32 skip)
        {
            // Every invalid argument returns 0, which callers cannot tell apart from a computed
            // result of 0.
            if (data == null)
            {
                return 0;
            }

            if (offset < 0)
            {
                return 0;
            }

            if (count < 0)
            {
                return 0;
            }

            // Subtracting first keeps offset plus count from overflowing; with length 10 and
            // offset 4, count may be at most 6.
            if ((data.Length - offset) < count)
            {
                return 0;
            }

            var crc32Result = startValue;

            for (var i = offset; (i < (offset + count)) && (i >= 0); i++)
            {
                if (i == exclude)
                {
                    // Adding skip - 1 plus the loop increment passes over skip bytes: exclude 4
                    // with skip 4 leaves out bytes 4 to 7 and resumes at 8.
                    i += skip - 1;
                    continue;
                }

                crc32Result = (crc32Result >> 8) ^ CRC32Table[(crc32Result ^ data[i]) & 0xFF];
            }

            // Only the low 32 bits are kept, so register values above Int32.MaxValue come back
            // negative.
            return (Int32)crc32Result;
        }

        #region Lookup tables

        /// <summary>
        ///     Lookup table for fast oprations on byte arrays.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private static readonly UInt32[] CRC32Table = CreateTable();

        private static UInt32[] CreateTable()
        {
            var table = new UInt32[256];

            for (UInt32 i = 0; i < table.Length; i++)
            {
                var value = i;

                for (var bit = 0; bit < 8; bit++)
                {
                    // Each entry is its index byte run through eight reflected polynomial division
                    // steps.
                    value = (value & 1) != 0 ? (value >> 1) ^ 0xEDB88320 : value >> 1;
                }

                table[i] = value;
            }

            return table;
        }

        #endregion
    }
}
