/*
 * Checks the main window against devices from StandInDevices. It covers opening, Refresh and Clear
 * of the message list; two devices shown as sorted tiles with their labels; the timeout overlay
 * once the devices stop; starting, stopping and restarting the engine with a configuration picked
 * in FrmStartEngine; and the window without a licence. AddConfig is also used by the other test
 * classes to put a configuration's container, meta file and cfg into a device's cfg: folder. Each
 * test sets form, and Dispose closes it after the devices.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.SelraTor.PowerboxManager;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;
using static NORREFEN.Tests.PowerboxManager.PowerboxManagerUi;

namespace NORREFEN.Tests.PowerboxManager
{
    /// <summary>
    /// The Powerbox Manager's main window against two stand-in devices: the tiles, the message
    /// list, the engine and the timeout overlay.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private readonly StandInDevices devices = new StandInDevices();
        /// <summary>
        /// Stays null in tests that never open the window; CloseAfterDevices then only disposes the
        /// devices.
        /// </summary>
        private FrmClusterManager form;

        public void Dispose()
        {
            // Devices first, so the window still takes replies that are on their way before it is
            // disposed.
            CloseAfterDevices(form, devices);
        }

        /// <summary>
        /// Puts a configuration (container, meta file and cfg of the slot) into a device's cfg: folder.
        /// </summary>
        internal static void AddConfig(string deviceFolder, int slot, string configName, ushort clientId)
        {
            // The slot is padded to three digits, so slot 1 gives "FBCFG001" and slot 2 gives
            // "FBCFG002". The client ID is stored in the meta file.
            var triple = new ConfigTriple("FBCFG" + slot.ToString("D3"), configName, clientId);
            // The folder must already exist, because File.WriteAllText does not create
            // directories.
            var cfg = Path.Combine(deviceFolder, "cfg:");
            triple.SaveMetaData(Path.Combine(cfg, triple.MetaFile));
            // The container and the cfg only hold short fixed texts; these tests check only that
            // the entry exists, and LiveDataTests overwrites the cfg with a real configuration.
            File.WriteAllText(Path.Combine(cfg, triple.ContainerFile), "container");
            File.WriteAllText(Path.Combine(cfg, triple.ConfigFile), "config");
        }

        private string[] Messages()
        {
            var list = Field<UltraListView>(form, "ultraListView");
            // Reads the first sub-item of each list entry; a value that is not a string becomes
            // null.
            return list.Items.Cast<UltraListViewItem>().Select(x => x.SubItemValues[0] as string).ToArray();
        }

        [Fact]
        public void TheWindowOpensBehindTheLicenceAndRefreshAndClearMessagesWork()
        {
            devices.AddDevice("a", "127.0.10.2", "NodeId=12");
            devices.Start();
            UseStandIn(devices);

            // OpenMainWindow sets the licence flag to true, shows the form and pumps messages
            // until its handle exists.
            form = OpenMainWindow();
            Assert.Equal("Powerbox Manager", form.Text);
            Assert.True(Pump(() => Tiles(form).Count == 1));
            // Reaching one tile shows that discovery found the device; the opening message is
            // checked after that.
            Assert.Contains("Waiting for clients...", Messages());

            Click(form, "ClearMessages");
            Assert.Empty(Messages());

            // Refresh restarts the communication: the tile is made anew and the list logs it.
            var before = Tiles(form).Single();
            Click(form, "Refresh");
            // Both conditions are needed: the count alone would also hold while the old tile is
            // still shown.
            Assert.True(Pump(() => Tiles(form).Count == 1 && Tiles(form)[0] != before));
            Assert.True(before.IsDisposed);
            Assert.Contains("Waiting for clients...", Messages());
        }

        [Fact]
        public void TwoDevicesShowAsTwoSortedTilesWithTheirFields()
        {
            // Device b is added first but has the higher address; the order checked below is by
            // address, not by insertion.
            var b = devices.AddDevice("b", "127.0.10.5", "NodeId=13", "OperatingSystem=Powerbox OS 1.9", "EngineState=Stopped");
            // Only a reports a configuration and MILState=On; b serves as the contrast for both.
            var a = devices.AddDevice("a", "127.0.10.4", "NodeId=12", "OperatingSystem=Powerbox OS 2.1", "EngineState=Running", "Configuration=FBCFG001AFC", "MILState=On");
            // Uses client 12, the same as a's NodeId.
            AddConfig(a, 1, "Pumps", 12);
            devices.Start();
            UseStandIn(devices);

            form = OpenMainWindow();
            Assert.True(Pump(() => Tiles(form).Count == 2));
            var tiles = Tiles(form);
            Assert.Equal(new[] { "127.0.10.4", "127.0.10.5" }, tiles.Select(x => x.ClientName));

            var first = tiles[0];
            // The configuration name arrives later than the tile itself, so it is polled; the
            // other labels are read at once.
            Assert.True(Pump(() => Label(first, "ultraLabelConfigurationValue") == "Pumps"));
            Assert.Equal("Powerbox OS 2.1", Label(first, "ultraLabelOSValue"));
            // The expected text comes from the same ConvertClusterId formatting that the tile
            // uses.
            Assert.Equal(NORREFEN.SelraTor.Data.Globals.ConvertClusterId(12), Label(first, "ultraLabelClientIDValue"));
            // No communication group is given for the device, and the tile shows "0".
            Assert.Equal("0", Label(first, "ultraLabelCommunicationGroupValue"));
            Assert.Equal(EngineStates.Running.ToString(), Label(first, "ultraLabelCurrentEngineStateValue"));
            // The MIL panel is polled for a but read at once for b, where it must stay hidden.
            Assert.True(Pump(() => Field<Control>(first, "panelMILState").Visible));

            var second = tiles[1];
            Assert.Equal("Powerbox OS 1.9", Label(second, "ultraLabelOSValue"));
            Assert.Equal(EngineStates.Stopped.ToString(), Label(second, "ultraLabelCurrentEngineStateValue"));
            Assert.False(Field<Control>(second, "panelMILState").Visible);
        }

        [Fact]
        public void ADeviceThatStopsAnsweringGetsTheTimeoutOverlay()
        {
            devices.AddDevice("a", "127.0.10.6", "NodeId=12");
            // The overlay control is fetched once and then polled for visibility.
            var overlay = Field<Control>(OpenOneTile(devices, out form), "overlay");
            Assert.False(overlay.Visible);

            // Stopping the devices with the window still open makes them stop answering;
            // CloseAfterDevices disposes them a second time at the end of the test.
            devices.Dispose();
            // Allows 15 seconds, more than the default 10, for the timeout to be noticed.
            Assert.True(Pump(() => overlay.Visible, 15000));
        }

        [Fact]
        public void StartRestartAndStopTheEngineFromATile()
        {
            var a = devices.AddDevice("a", "127.0.10.8", "NodeId=12", "EngineState=Stopped");
            // Two slots for the same client give FrmStartEngine two entries to choose from.
            AddConfig(a, 1, "Pumps", 12);
            AddConfig(a, 2, "Valves", 12);
            var tile = OpenOneTile(devices, out form);
            // The tile asks for the configurations when it is made; that answer is awaited first.
            Assert.True(Pump(() => Field<System.Collections.Generic.List<ConfigEntry>>(tile, "ConfigEntries") != null));
            // Reads the label again on each call, so the waits below see fresh values.
            Func<string> state = () => Label(tile, "ultraLabelCurrentEngineStateValue");
            Assert.Equal(EngineStates.Stopped.ToString(), state());

            // FrmStartEngine lists the configurations with their client; the second is chosen.
            string[] offered = null;
            // Armed before the click, because the dialog is modal and Click returns only once it
            // closes. The ready check holds back the action until the combo has been filled.
            WhenShown<FrmStartEngine>(dialog =>
            {
                var combo = Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(dialog, "coConfigurations");
                offered = combo.Items.Cast<Infragistics.Win.ValueListItem>().Select(x => x.DisplayText).ToArray();
                // Index 1 is the second entry, Valves from slot 2.
                combo.SelectedIndex = 1;
                Field<Button>(dialog, "btnStart").PerformClick();
            }, dialog => Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(dialog, "coConfigurations").Items.Count > 0);
            Click(tile, "StartEngine");
            Assert.True(Pump(() => state() == EngineStates.Running.ToString()));
            // The count is checked only after the wait, because offered is set inside the dialog's
            // message loop and stays null if the dialog is never handled.
            Assert.Equal(2, offered.Length);
            // StartsWith is used because the text shown also carries the client.
            Assert.StartsWith("Valves", offered[1]);
            Assert.True(Pump(() => Label(tile, "ultraLabelConfigurationValue") == "Valves"));

            Click(tile, "StopEngine");
            Assert.True(Pump(() => state() == EngineStates.Stopped.ToString()));

            Click(tile, "RestartEngine");
            Assert.True(Pump(() => state() == EngineStates.Running.ToString()));
            // After the restart the engine runs the same configuration chosen before, Valves.
            Assert.True(Pump(() => Label(tile, "ultraLabelConfigurationValue") == "Valves"));
        }
        [Fact]
        public void WithoutTheLicenceTheWindowStaysEmpty()
        {
            // The licence flag is static; the finally block sets it back so that later tests start
            // licensed.
            FrmClusterManager.LicenseToUsePlugin = false;
            try
            {
                var messages = new System.Collections.Generic.List<string>();
                // Armed before the form is made, so that the message box about the licence is
                // answered and its text is recorded.
                AnswerMessageBox(DialogResult.OK, messages);
                form = new FrmClusterManager();
                form.Show();
                Assert.True(Pump(() => form.IsHandleCreated));

                Assert.Equal(new[] { "No valid License to use this plugin." }, messages);
                Assert.Equal("Cluster Manager (No valid License)", form.Text);
                // Without the licence, neither the tile panel nor the communication object is
                // created.
                Assert.Null(Field<object>(form, "layoutPanel"));
                Assert.Null(Field<object>(form, "mManagementCommunication"));
            }
            finally
            {
                FrmClusterManager.LicenseToUsePlugin = true;
            }
        }
    }
}
