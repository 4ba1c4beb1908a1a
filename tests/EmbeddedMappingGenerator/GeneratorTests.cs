/*
 * Checks what Generator produces for the configuration that TestConfiguration builds. GetClient
 * reads a client out of the saved file. GenerateContainer writes the container and, in debug mode,
 * a folder of block configs beside it. Globals.GetValueData encodes NUL-ended strings, and
 * RequestClientFromUser is driven through its selection dialog by a timer. Container tables are
 * read back with FileContainer.Read, looked up by name through ContainerFiles and split into
 * fixed-size records by ReadTable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.Data.Embedded.FileContainer;
using NORREFEN.Data.Embedded.FileContainer.Entries;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums;
using Xunit;

namespace NORREFEN.Tests.EmbeddedMappingGenerator
{
    public class GeneratorTests
    {
        /// <summary>
        /// The files of a container by name. The container keeps names in 8.3 form, which on
        /// file systems without 8.3 aliases is the name cut to the 12 characters of the entry.
        /// </summary>
        private sealed class ContainerFiles
        {
            /// <summary>
            /// Kept as read; each lookup scans the whole list.
            /// </summary>
            private readonly List<FileEntry> entries;

            public ContainerFiles(List<FileEntry> entries)
            {
                this.entries = entries;
            }

            public int Count
            {
                get { return entries.Count; }
            }

            public byte[] this[string fileName]
            {
                // Matches the entry whose stored name is a prefix of the requested name, ignoring
                // case: 000FBConf.bin has 13 characters and is found through its first 12, while
                // shorter names match themselves. Single throws if no entry, or more than one,
                // matches.
                get { return entries.Single(e => fileName.StartsWith(e.IndexEntry.Name, StringComparison.OrdinalIgnoreCase)).Data; }
            }
        }

        /// <summary>
        /// Cuts data into data.Length / size records and converts each with FromBytesTo; because of
        /// the integer division, bytes after the last whole record are ignored.
        /// </summary>
        private static T[] ReadTable<T>(byte[] data, int size)
        {
            T[] result = new T[data.Length / size];
            for (int i = 0; i < result.Length; i++)
            {
                byte[] record = new byte[size];
                Buffer.BlockCopy(data, i * size, record, 0, size);
                result[i] = record.FromBytesTo<T>(false);
            }
            return result;
        }

        [Fact]
        public void GetClient_ReadsClientFromConfiguration_UnknownIdGivesNull_BadFileGivesErrorText()
        {
            using (TestConfiguration cfg = new TestConfiguration())
            {
                string error;
                // A known id gives no error and client Main with blocks A1 and A2, in that order.
                SelraTorClient client = Generator.GetClient(cfg.FileName, cfg.Main.Id, out error);
                Assert.Null(error);
                Assert.Equal("Main", client.Name);
                Assert.Equal(new[] { "A1", "A2" }, client.FunctionBlocks.Select(b => b.Name).ToArray());

                // An id that is not in the file gives null, but no error.
                Assert.Null(Generator.GetClient(cfg.FileName, 999, out error));
                Assert.Null(error);

                string broken = Path.Combine(cfg.Folder, "broken.cfg");
                File.WriteAllText(broken, "no configuration");
                // An unreadable file gives null and a non-empty error.
                Assert.Null(Generator.GetClient(broken, cfg.Main.Id, out error));
                Assert.False(string.IsNullOrEmpty(error));
            }
        }

        [Fact]
        public void GenerateContainer_WritesTablesThatFollowFromBlocksAndLinks()
        {
            using (TestConfiguration cfg = new TestConfiguration())
            {
                string error;
                SelraTorClient client = Generator.GetClient(cfg.FileName, cfg.Main.Id, out error);
                SelraTorFunctionBlock a1 = client.FunctionBlocks.First(), a2 = client.FunctionBlocks.Last();
                string container = Path.Combine(cfg.Folder, "Main.AFC");

                // Without debug mode no FBCFG.AFC folder is made; if generation fails, the
                // assertion shows error.
                Assert.True(Generator.GenerateContainer(client, container, false, out error), error);
                Assert.False(Directory.Exists(Path.Combine(cfg.Folder, "FBCFG.AFC")));

                ContainerFiles files = new ContainerFiles(FileContainer.Read(container, Globals.FileContainerVersion));
                Assert.Equal(12, files.Count);

                // Block image: In (Int32), Setting (512-byte string), Out (Int32) = 520 bytes; the
                // cache holds the one external input (4 bytes) and lies before the blocks.
                const uint cache = 4, block = 520, inOffset = 0, outOffset = 516;
                // A1 starts at 4 and A2 at 4 + 520 = 524; the whole image is 4 + 2 × 520 = 1044
                // bytes, which is also the length of DEFIMG.map.
                uint a1Start = cache, a2Start = cache + block;

                SystemIndex index = files["FBSys.bin"].FromBytesTo<SystemIndex>(false);
                Assert.Equal((ushort)cfg.Main.Id, index.ClientId);
                Assert.Equal(2, index.CallTableEntries);
                Assert.Equal(cache + 2 * block, index.FullFunctionBlockImageSize);
                Assert.Equal(2 * TestConfiguration.MemorySize, index.FunctionBlockMemorySize);
                Assert.Equal((uint)files["DEFIMG.map"].Length, index.FullFunctionBlockImageSize);

                // Call table: one entry per block in run order.
                CallTableEntry[] calls = ReadTable<CallTableEntry>(files["CallTable.bin"], CallTableEntry.Size);
                Assert.Equal(new[] { a1Start, a2Start }, calls.Select(c => c.LocalFullImageOffset).ToArray());
                // Block memory is MemorySize per block: A1 at 0, A2 right after it.
                Assert.Equal(new uint[] { 0, (uint)TestConfiguration.MemorySize }, calls.Select(c => c.FBMemOffset).ToArray());
                Assert.All(calls, c => Assert.Equal(TestConfiguration.CatalogId, c.LocalCatalogType));

                // Config: the Gain setting as Single; configs are packed back to back.
                Assert.Equal(BitConverter.GetBytes(2.5f), files["000FBConf.bin"]);
                // Each config is 4 bytes (one Single), so A2's config starts at 4 and the total is
                // 8.
                Assert.Equal(new uint[] { 0, 4 }, calls.Select(c => c.LocalConfigOffset).ToArray());
                Assert.Equal(8u, index.FunctionBlockConfigSize);

                // Internal links: cache -> A1.In, and A1.Out -> A2.In.
                LinkTableInternalInputEntry[] internals = ReadTable<LinkTableInternalInputEntry>(files["IILTAB.bin"], LinkTableInternalInputEntry.Size);
                Assert.Equal(2, index.LinkTableInternalInputEntries);
                // The first link reads from offset 0 (the cache) into A1.In at 4; the second reads
                // from A1.Out at 4 + 516 = 520 into A2.In at 524, with destination block 1 and a
                // 4-byte Int32.
                Assert.Equal(0u, internals[0].SourceLocalFullFunctionBlockImageOffset);
                Assert.Equal(a1Start + inOffset, internals[0].DestinationLocalFullFunctionBlockImageOffset);
                Assert.Equal(a1Start + outOffset, internals[1].SourceLocalFullFunctionBlockImageOffset);
                Assert.Equal(a2Start + inOffset, internals[1].DestinationLocalFullFunctionBlockImageOffset);
                Assert.Equal(1, internals[1].DestinationLocalFunctionBlockId);
                Assert.Equal(ConnectorDataTypes.Int32, internals[1].IODetails.IOType);
                Assert.Equal(4, internals[1].IODetails.IOLength);

                // External input: B1.Out into the cache.
                LinkTableExternalInputEntry input = ReadTable<LinkTableExternalInputEntry>(files["LinkTableExternalInput.dat"], LinkTableExternalInputEntry.Size).Single();
                // The one external input writes that connector's value to cache offset 0.
                Assert.Equal((ushort)cfg.B1["Out", false].IDSimple, input.ConnectorId);
                Assert.Equal(0u, input.DestinationLocalFullFunctionBlockImageOffset);

                // External output (A2.Out to B1) and the visu output and logging of A2.Out.
                LinkTableExternalOutputEntry output = ReadTable<LinkTableExternalOutputEntry>(files["EXOLTAB.bin"], LinkTableExternalOutputEntry.Size).Single();
                Assert.Equal((ushort)a2["Out", false].IDSimple, output.ConnectorId);
                // A2.Out at 524 + 516 = 1040 is both the external output's source and the logged
                // connector's source.
                Assert.Equal(a2Start + outOffset, output.SourceLocalFullFunctionBlockImageOffset);
                Assert.Equal(1, index.LinkTableToExternalOutputVisuEntries);
                Assert.Equal(1, index.ConnectorTableLoggingEnabledEntries);
                ConnectorTableLoggingEnabledEntry logged = ReadTable<ConnectorTableLoggingEnabledEntry>(files["LoggingTable.dat"], ConnectorTableLoggingEnabledEntry.Size).Single();
                Assert.Equal(a2Start + outOffset, logged.SourceLocalFullFunctionBlockImageOffset);
                Assert.Equal(8u, index.ExternalOutputImageSize);

                // Default image: A1's Out default (7) at its place.
                Assert.Equal(7, BitConverter.ToInt32(files["DEFIMG.map"], (int)(a1Start + outOffset)));
            }
        }

        [Fact]
        public void StringValue_EndsWithOneNulWithinItsField()
        {
            DataTypeInformation text = new DataTypeInformation(ConnectorDataTypes.String, ConnectorSubDataTypes.Invalid, 4);
            // A 4-byte field keeps at most 3 characters and a NUL: AB is padded with NULs, and
            // ABCDEF is cut to ABC.
            Assert.Equal(new byte[] { 0x41, 0x42, 0, 0 }, Globals.GetValueData("AB", text));
            Assert.Equal(new byte[] { 0x41, 0x42, 0x43, 0 }, Globals.GetValueData("ABCDEF", text));
        }

        [Fact]
        public void GenerateContainer_DebugMode_WritesFbConfigFolderBesideContainer()
        {
            using (TestConfiguration cfg = new TestConfiguration())
            {
                string error;
                SelraTorClient client = Generator.GetClient(cfg.FileName, cfg.Main.Id, out error);
                string container = Path.Combine(cfg.Folder, "Main.AFC");

                // Debug mode still writes the container, and also the FBCFG.AFC folder beside it.
                Assert.True(Generator.GenerateContainer(client, container, true, out error), error);

                string folder = Path.Combine(cfg.Folder, "FBCFG.AFC");
                Assert.True(File.Exists(container));
                // One config file per block plus FBConf.bin, sorted ordinally so the names
                // starting with digits come first.
                Assert.Equal(new[] { "000FBConf.bin", "001FBConf.bin", "FBConf.bin" },
                    Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray());
            }
        }

        /// <summary>
        /// Waits for the client dialog, notes the preselected client, lets the action work on
        /// the dialog, and gives the client the generator returns.
        /// </summary>
        private static SelraTorClient RequestClientFromUser(TestConfiguration cfg, Action<DlgSelectSelraTorClient, ListBox> user, out string preselected, out string error)
        {
            // Set by the tick handler during the blocking call and copied to the out parameter
            // once the call ends.
            string shownSelection = null;
            // A Windows Forms timer ticks on this thread's message loop, so its handler runs only
            // while the dialog pumps messages during the call below.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                DlgSelectSelraTorClient dialog = Application.OpenForms.OfType<DlgSelectSelraTorClient>().FirstOrDefault();
                // Keeps polling every 100 ms until the dialog exists and is shown.
                if (dialog == null || !dialog.Visible)
                    return;
                // Stopped first so the action runs once, even if the dialog is still open at the
                // next tick.
                timer.Stop();
                ListBox list = (ListBox)dialog.Controls.Find("listClients", true).Single();
                // The client selected when the dialog opened, or null if none; the pick test
                // expects Main, whose id is passed to the generator.
                shownSelection = ((SelraTorClient)list.SelectedItem)?.Name;
                user(dialog, list);
            };
            timer.Start();
            try
            {
                // Main's id goes in as the client to preselect; the second argument is null.
                return Generator.RequestClientFromUser(cfg.FileName, null, cfg.Main.Id, out error);
            }
            finally
            {
                timer.Dispose();
                // By now the tick has recorded the selection, so the out value reflects what the
                // dialog showed.
                preselected = shownSelection;
            }
        }

        [Fact]
        public void RequestClientFromUser_ShowsDialog_ReturnsPickedClient()
        {
            using (TestConfiguration cfg = new TestConfiguration())
            {
                string preselected, error;
                SelraTorClient client = RequestClientFromUser(cfg, (dialog, list) =>
                {
                    // Selects Other by name and presses OK, so the returned client is Other.
                    list.SelectedIndex = list.Items.Cast<SelraTorClient>().ToList().FindIndex(c => c.Name == "Other");
                    ((Button)dialog.Controls.Find("btnOk", true).Single()).PerformClick();
                }, out preselected, out error);

                Assert.Null(error);
                Assert.Equal("Main", preselected);
                Assert.Equal(cfg.Other.Id, client.Id);
                Assert.Equal("Other", client.Name);
            }
        }

        [Fact]
        public void RequestClientFromUser_CancelGivesNoClientAndNoError()
        {
            using (TestConfiguration cfg = new TestConfiguration())
            {
                string preselected, error;
                SelraTorClient client = RequestClientFromUser(cfg, (dialog, list) =>
                    ((Button)dialog.Controls.Find("btnCancel", true).Single()).PerformClick(), out preselected, out error);

                // Cancel gives a null client and a null error, which callers can tell apart from a
                // failure, where error is set.
                Assert.Null(client);
                Assert.Null(error);
            }
        }
    }
}
