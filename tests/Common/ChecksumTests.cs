using System.Text;
using NORREFEN.Common.Security.Cryptography;
using Xunit;

namespace NORREFEN.Tests.Common
{
    public class ChecksumTests
    {
        private static readonly byte[] CheckData = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void Crc32OfBufferMatchesTheReflectedPolynomialCheckValue()
        {
            // With the usual start value ~0 and final inversion the table gives the standard
            // CRC-32 check value of "123456789".
            Assert.Equal(0xCBF43926u, ~(uint)CRC32.Calculate(CheckData, 0, CheckData.Length, 0xFFFFFFFFL));
            // The plain form starts at 0 and is stable for the same data.
            Assert.Equal(CRC32.Calculate(CheckData, 0, 9), CRC32.Calculate((byte[])CheckData.Clone(), 0, 9));
            Assert.NotEqual(0, CRC32.Calculate(CheckData, 0, 9));
        }

        [Fact]
        public void Crc32ChainsOverPartsAndSkipsAnExcludedRange()
        {
            // Chaining as the mapping generator does (initialValue: the previous result as uint).
            var first = (uint)CRC32.Calculate(CheckData, 0, 4);
            Assert.Equal(CRC32.Calculate(CheckData, 0, 9), CRC32.Calculate(CheckData, offset: 4, length: 5, initialValue: first));

            // Excluding bytes 2..4 gives the checksum of the data without them.
            var without = Encoding.ASCII.GetBytes("126789");
            Assert.Equal(CRC32.Calculate(without, 0, without.Length), CRC32.Calculate(CheckData, 0, 9, 2, 3));
        }

        [Theory]
        [InlineData(-1, 3)]
        [InlineData(0, -1)]
        [InlineData(5, 5)]
        public void Crc32OfAnInvalidRangeIsZero(int offset, int count)
        {
            Assert.Equal(0, CRC32.Calculate(CheckData, offset, count));
            Assert.Equal(0, CRC32.Calculate(null, 0, 0));
        }
    }
}
