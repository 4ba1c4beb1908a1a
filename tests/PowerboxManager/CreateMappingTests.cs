/*
 * Runs Create Mapping from the main window with the TestConfiguration file, once for each answer
 * to the debug question. Each answer is registered before the step that shows its dialog: the .cfg
 * file dialog before the click, and inside the client dialog's handler the output file, the debug
 * box and the result box. The test then waits for the result message and reads the container that
 * was written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Data.Embedded.FileContainer;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator;
using NORREFEN.SelraTor.PowerboxManager;
using NORREFEN.Tests.EmbeddedMappingGenerator;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;
using static NORREFEN.Tests.PowerboxManager.PowerboxManagerUi;

namespace NORREFEN.Tests.PowerboxManager
{
    /// <summary>
    /// Create Mapping from the main window's Debug group: a .cfg and its chosen client give a
    /// .AFC container; with debug information also the FBCFG.AFC folder beside it.
    /// </summary>
    public class CreateMappingTests : IDisposable
    {
        private readonly StandInDevices devices = new StandInDevices();
        private readonly TestConfiguration configuration = new TestConfiguration();
        /// <summary>
        /// Kept as a field so that Dispose can close the window through CloseAfterDevices.
        /// </summary>
        private FrmClusterManager form;

        public void Dispose()
        {
            CloseAfterDevices(form, devices);
            configuration.Dispose();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CreateMappingWritesTheContainerOfTheChosenClient(bool debug)
        {
            UseStandIn(devices);
            form = OpenMainWindow();
            var output = Path.Combine(configuration.Folder, "out", "Main.AFC");
            // The out folder is made first; FBCFG.AFC is later expected beside Main.AFC only when
            // debug is true.
            Directory.CreateDirectory(Path.GetDirectoryName(output));

            var messages = new List<string>();
            AnswerFileDialog(configuration.FileName);
            WhenShown<DlgSelectSelraTorClient>(dialog =>
            {
                var list = (ListBox)dialog.Controls.Find("listClients", true).Single();
                // FindIndex gives -1 when no client is named Main, and SelectedIndex -1 leaves
                // nothing selected.
                list.SelectedIndex = list.Items.Cast<SelraTorClient>().ToList().FindIndex(c => c.Name == "Main");
                // The next dialogs in turn: the container's file, the debug question, the result.
                AnswerFileDialog(output);
                WhenShown<NORREFEN.Helper.GUI.FrmMessageBox>(box =>
                {
                    // Setting DialogResult closes the box with that answer; Yes stands for writing
                    // the debug information.
                    box.DialogResult = debug ? DialogResult.Yes : DialogResult.No;
                    AnswerMessageBox(DialogResult.OK, messages);
                });
                ((Button)dialog.Controls.Find("btnOk", true).Single()).PerformClick();
            });
            Click(form, "CreateMapping");

            // Generation gets 20000 as Pump's second argument.
            Assert.True(Pump(() => messages.Count == 1, 20000));
            Assert.Equal("Mapping was successfully generated.", messages[0]);
            // The container is read with Globals.FileContainerVersion and must hold an entry named
            // FBConf.bin.
            Assert.Contains(FileContainer.Read(output, Globals.FileContainerVersion), e => e.IndexEntry.Name == "FBConf.bin");
            Assert.Equal(debug, Directory.Exists(Path.Combine(Path.GetDirectoryName(output), "FBCFG.AFC")));
        }
    }
}
