/*
 * Tests the marshalling helpers that turn a Pack=1 struct or class into bytes, in host or reversed
 * byte order and padded to a System.Reflection.Emit.PackingSize, and turn such bytes back into a
 * value. It also tests the rounding of a size up to a packing boundary.
 */
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using NORREFEN.Common.Runtime.InteropServices;
using Xunit;

namespace NORREFEN.Tests.Common
{
    public class MarshalTests
    {
        /// <summary>
        /// With Pack=1 the fields sit without gaps: 2 + 4 + 4 + 1 = 11 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Sample
        {
            public ushort A;
            public int B;
            public float C;
            public byte D;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class SampleClass
        {
            public uint Value;
        }

        private static readonly Sample Value = new Sample { A = 0x1234, B = -2, C = 1.5f, D = 7 };

        [Fact]
        public void StructToBytesAndBackInBothByteOrders()
        {
            // Host order (little endian here), size 11 padded to 12 by 4-byte alignment.
            var little = Value.ToBytes(false, PackingSize.Size4);
            // A 0x1234 gives 34 12, B = -2 gives FE FF FF FF, C = 1.5f (bits 0x3FC00000) gives 00
            // 00 C0 3F, D gives 7, and one zero pads the total to 12.
            Assert.Equal(new byte[] { 0x34, 0x12, 0xFE, 0xFF, 0xFF, 0xFF, 0x00, 0x00, 0xC0, 0x3F, 7, 0 }, little);
            Assert.Equal(Value, little.FromBytesTo<Sample>(false));

            var big = Value.ToBytes(true, PackingSize.Size4);
            // Each field is reversed on its own, so the padding byte stays at the end.
            Assert.Equal(new byte[] { 0x12, 0x34, 0xFF, 0xFF, 0xFF, 0xFE, 0x3F, 0xC0, 0x00, 0x00, 7, 0 }, big);
            Assert.Equal(Value, big.FromBytesTo<Sample>(true));

            // The overload the mapping generator calls: host order, only the packing given.
            Assert.Equal(little, Value.ToBytes(packingSize: PackingSize.Size4));
        }

        [Fact]
        public void ClassIsLeftInItsOwnByteOrderAfterInvertedMarshalling()
        {
            // In host order this value would give 04 03 02 01; the inverted output reads 01 02 03
            // 04, while the object's own field keeps its value.
            var instance = new SampleClass { Value = 0x01020304 };
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, instance.ToBytes(true, PackingSize.Size1));
            Assert.Equal(0x01020304u, instance.Value);
        }

        [Theory]
        [InlineData(13, PackingSize.Size8, 16)]
        [InlineData(13, PackingSize.Size1, 13)]
        public void SizeIsRoundedUpToThePacking(int size, PackingSize packing, int expected)
        {
            // 13 rounded up to a multiple of 8 is 16; a packing of 1 leaves it at 13.
            Assert.Equal(expected, size.CalculateSizeAccordingAlignment(packing));
        }
    }
}
