/*
 * Opens one device tile on the main window with OpenOneTile and runs jobs from the tile's menu
 * against a device whose folder the test fills and reads: deleting configurations, clearing the
 * error log, fetching the syslog zip and downloading configurations. The dialogs of each job are
 * answered ahead with WhenShown and the Answer helpers, Click triggers the menu item, and Pump
 * polls until the device folder or the open forms show the outcome. Dispose closes the window
 * together with the devices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.PowerboxManager;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;
using static NORREFEN.Tests.PowerboxManager.PowerboxManagerUi;

namespace NORREFEN.Tests.PowerboxManager
{
    /// <summary>
    /// The device jobs of a tile's menu against a stand-in device.
    /// </summary>
    public class DeviceJobTests : IDisposable
    {
        private readonly StandInDevices devices = new StandInDevices();
        /// <summary>
        /// Set by OpenOneTile through its out argument, so that Dispose can close the window.
        /// </summary>
        private FrmClusterManager form;

        public void Dispose()
        {
            CloseAfterDevices(form, devices);
        }

        private ClientInformationControl OpenTile()
        {
            var tile = OpenOneTile(devices, out form);
            // The tile asks for the configurations when it is made; that answer is awaited first.
            Assert.True(Pump(() => Field<List<ConfigEntry>>(tile, "ConfigEntries") != null));
            return tile;
        }

        [Fact]
        public void DeleteConfigRemovesTheCheckedTriplesFromTheDevice()
        {
            var a = devices.AddDevice("a", "127.0.12.2", "NodeId=12");
            MainWindowTests.AddConfig(a, 1, "Pumps", 12);
            MainWindowTests.AddConfig(a, 2, "Valves", 12);
            var tile = OpenTile();

            var confirmations = new List<string>();
            // The condition requires both configurations to be listed before the handler checks
            // Pumps.
            WhenShown<FrmDelete>(dialog =>
            {
                var list = Field<UltraListView>(dialog, "lViewFiles");
                // Items are matched through the ConfigEntry in their Tag, not through their text.
                foreach (var item in list.Items.Cast<UltraListViewItem>().Where(x => ((ConfigEntry)x.Tag).ConfigName == "Pumps"))
                    item.CheckState = CheckState.Checked;
                AnswerMessageBox(DialogResult.OK, confirmations);
                Field<Button>(dialog, "btnDelete").PerformClick();
            }, dialog => Field<UltraListView>(dialog, "lViewFiles").Items.Count == 2);
            Click(tile, "DeleteConfig");

            var cfg = Path.Combine(a, "cfg:");
            Assert.True(Pump(() => !File.Exists(Path.Combine(cfg, "FBCFG001AFC"))));
            // Only slot 2's AFC, CFG and VCM files remain, so deleting Pumps removed all three of
            // slot 1's files and not just the AFC the wait looks for.
            Assert.Equal(new[] { "FBCFG002AFC", "FBCFG002CFG", "FBCFG002VCM" }, Directory.GetFiles(cfg).Select(Path.GetFileName).OrderBy(x => x).ToArray());
            // Exactly one message box came up during the delete.
            Assert.Single(confirmations);
        }

        [Fact]
        public void ClearErrorLogEmptiesTheDevicesLog()
        {
            var a = devices.AddDevice("a", "127.0.12.4", "NodeId=12");
            File.WriteAllLines(Path.Combine(a, "errorlog.txt"), new[] { "3;4;2024-01-02T03:04:05Z;100;2;1", "5;6;2024-01-02T03:04:06Z;200;1;0" });
            var tile = OpenTile();

            var results = new List<string>();
            AnswerMessageBox(DialogResult.OK, results);
            Click(tile, "ClearErrorLog");
            Assert.True(Pump(() => results.Count == 1));
            Assert.Equal("Error log successfully cleared.", results[0]);
            // After clearing, the log file still exists but is empty.
            Assert.Equal(string.Empty, File.ReadAllText(Path.Combine(a, "errorlog.txt")));
        }
        [Fact]
        public void GetSyslogZipsTheLogFilesWithTheCrashDump()
        {
            var a = devices.AddDevice("a", "127.0.12.6", "NodeId=12");
            // syslog: holds one .log file and one other file, and the crash dump sits at the
            // device's root.
            File.WriteAllText(Path.Combine(a, "syslog:", "kernel.log"), "kernel started");
            File.WriteAllText(Path.Combine(a, "syslog:", "notes.txt"), "not a log");
            File.WriteAllText(Path.Combine(a, "crashdump.txt"), "crash at 0x1234");
            var tile = OpenTile();
            var zip = Path.Combine(devices.Folder, "syslog.zip");

            AnswerFileDialog(zip);
            Click(tile, "DownloadSyslog");
            // The tile's DownloadSyslog field holds the FrmProgress; requiring it to be disposed
            // shows the job finished, not only that the file appeared.
            Assert.True(Pump(() => File.Exists(zip) && Field<FrmProgress>(tile, "DownloadSyslog").IsDisposed, 20000));

            using (var archive = Ionic.Zip.ZipFile.Read(zip))
            {
                var names = archive.Entries.Select(x => x.FileName).ToList();
                Assert.Contains("crashdump.txt", names);
                Assert.Contains("kernel.log", names);
                Assert.DoesNotContain("notes.txt", names);
                // The dump's content is checked as well as its name.
                using (var reader = new StreamReader(archive["crashdump.txt"].OpenReader()))
                    Assert.Contains("crash at 0x1234", reader.ReadToEnd());
            }
            // The shell erased the crash dump.
            Assert.True(Pump(() => !File.Exists(Path.Combine(a, "crashdump.txt")) || File.ReadAllText(Path.Combine(a, "crashdump.txt")).Length == 0));
        }
        [Fact]
        public void GetSyslogFromADeviceThatIsGoneReportsTheErrorAndClosesTheProgress()
        {
            devices.AddDevice("a", "127.0.12.10", "NodeId=12");
            var tile = OpenTile();
            // The device is gone before its syslog is fetched.
            devices.Dispose();

            var errors = new List<string>();
            AnswerFileDialog(Path.Combine(Path.GetTempPath(), "syslog-gone.zip"));
            AnswerMessageBox(DialogResult.OK, errors);
            Click(tile, "DownloadSyslog");
            // One error message and a disposed progress window are both required, so a failed
            // fetch must also close FrmProgress.
            Assert.True(Pump(() => errors.Count == 1 && Field<FrmProgress>(tile, "DownloadSyslog").IsDisposed, 20000));
        }
        [Fact]
        public void GetConfigDownloadsTheCheckedConfigurationsIntoTheChosenFolder()
        {
            var a = devices.AddDevice("a", "127.0.12.8", "NodeId=12");
            MainWindowTests.AddConfig(a, 1, "Pumps", 12);
            MainWindowTests.AddConfig(a, 2, "Valves", 12);
            // Only the Valves configuration's CFG file gets content, which the download must copy.
            File.WriteAllText(Path.Combine(a, "cfg:", "FBCFG002CFG"), "valves config");
            var tile = OpenTile();
            var folder = Path.Combine(devices.Folder, "download");
            Directory.CreateDirectory(folder);

            WhenShown<FrmDownload>(dialog =>
            {
                var list = Field<UltraListView>(dialog, "lViewFiles");
                foreach (var item in list.Items.Cast<UltraListViewItem>().Where(x => ((ConfigEntry)x.Tag).ConfigName == "Valves"))
                    item.CheckState = CheckState.Checked;
                AnswerFolderDialog(folder);
                Field<Button>(dialog, "btnDownload").PerformClick();
            }, dialog => Field<UltraListView>(dialog, "lViewFiles").Items.Count == 2);
            Click(tile, "DownloadConfig");

            // The file is saved under the configuration's name, not under FBCFG002CFG, and
            // FrmDownload must be closed.
            Assert.True(Pump(() => File.Exists(Path.Combine(folder, "Valves")) && !Application.OpenForms.OfType<FrmDownload>().Any()));
            Assert.Equal("valves config", File.ReadAllText(Path.Combine(folder, "Valves")));
            // Only the checked configuration is saved into the folder.
            Assert.Single(Directory.GetFiles(folder));
        }
    }
}
