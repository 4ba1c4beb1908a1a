/*
 * The constructor builds a container of two small files with format version 2. The tests check
 * that it reads back and extracts byte for byte with the original write time, that any changed
 * byte makes Extract fail and Read throw, and that asking for another version is refused. xUnit
 * creates a new instance for each test, so every test starts from a fresh container. Dispose
 * deletes the whole temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using NORREFEN.Common.Security.Cryptography;
using NORREFEN.Data.Embedded.FileContainer;
using Xunit;

namespace NORREFEN.Tests.FileContainerEntries
{
    public sealed class FileContainerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "h001-fc-" + Guid.NewGuid().ToString("N"));
        private readonly string container;
        /// <summary>
        /// Values 0 to 299 cast to byte wrap around, so the data runs 0..255 and then 0..43.
        /// </summary>
        private readonly byte[] tableData = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
        private readonly byte[] indexData = { 1, 2, 3, 4, 5 };

        public FileContainerTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "in"));
            File.WriteAllBytes(Path.Combine(folder, "in", "TABLE.BIN"), tableData);
            File.WriteAllBytes(Path.Combine(folder, "in", "FBSYS.BIN"), indexData);
            // A fixed write time that is compared after extraction.
            File.SetLastWriteTime(Path.Combine(folder, "in", "TABLE.BIN"), new DateTime(2020, 5, 6, 7, 8, 10));
            container = Path.Combine(folder, "mapping.acx");

            string error = null;
            Assert.True(NORREFEN.Data.Embedded.FileContainer.FileContainer.Create(container, Directory.GetFiles(Path.Combine(folder, "in")), 2, ref error), error);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ContainerOfTwoFilesIsReadBackAndExtractedWithMatchingChecksums()
        {
            var entries = NORREFEN.Data.Embedded.FileContainer.FileContainer.Read(container, 2);

            // Sorted by name; the checksums are those of the source files.
            Assert.Equal(new[] { "FBSYS.BIN", "TABLE.BIN" }, entries.Select(e => e.IndexEntry.Name));
            // CRC32.Calculate's result is cast to uint to match the type of FileChecksum.
            Assert.Equal((uint)CRC32.Calculate(indexData, 0, indexData.Length), entries[0].IndexEntry.FileChecksum);
            Assert.Equal((uint)CRC32.Calculate(tableData, 0, tableData.Length), entries[1].IndexEntry.FileChecksum);

            string error = null;
            var output = Path.Combine(folder, "out");
            // The output folder is not created beforehand.
            Assert.True(NORREFEN.Data.Embedded.FileContainer.FileContainer.Extract(container, 2, output, ref error), error);
            Assert.Equal(tableData, File.ReadAllBytes(Path.Combine(output, "TABLE.BIN")));
            Assert.Equal(indexData, File.ReadAllBytes(Path.Combine(output, "FBSYS.BIN")));
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 10), File.GetLastWriteTime(Path.Combine(output, "TABLE.BIN")));
        }

        [Theory]
        [InlineData(0)]     // magic identifier
        [InlineData(-1)]    // first index entry
        [InlineData(-2)]    // last byte of the data
        public void ContainerWithOneByteChangedIsRefused(int where)
        {
            var data = File.ReadAllBytes(container);
            var name = System.Text.Encoding.ASCII.GetBytes("FBSYS.BIN");
            // Finds where the stored name "FBSYS.BIN" starts in the container bytes. First throws
            // if the name is not found.
            var namePosition = Enumerable.Range(0, data.Length - name.Length).First(i => data.Skip(i).Take(name.Length).SequenceEqual(name));
            var position = where == 0 ? 0 : where == -1 ? namePosition : data.Length - 1;
            // XOR with 0x20 always changes the byte. For an ASCII letter it swaps the case, for
            // example 'F' (0x46) becomes 'f' (0x66).
            data[position] ^= 0x20;
            File.WriteAllBytes(container, data);

            string error = null;
            var output = Path.Combine(folder, "out");
            Assert.False(NORREFEN.Data.Embedded.FileContainer.FileContainer.Extract(container, 2, output, ref error));
            Assert.False(string.IsNullOrEmpty(error));
            // No files may be left behind by a failed extraction. Either the folder is missing or
            // it is empty.
            Assert.False(Directory.Exists(output) && Directory.GetFiles(output).Length > 0);
            Assert.ThrowsAny<Exception>(() => NORREFEN.Data.Embedded.FileContainer.FileContainer.Read(container, 2));
        }

        [Fact]
        public void ContainerOfAnotherVersionIsRefused()
        {
            // The container was written with version 2, so reading it with 3 must throw
            // InvalidDataException.
            Assert.Throws<InvalidDataException>(() => NORREFEN.Data.Embedded.FileContainer.FileContainer.Read(container, 3));
        }
    }
}
