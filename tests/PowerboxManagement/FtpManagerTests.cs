/*
 * Runs the FTP manager's windows end to end. FtpFileManagement.ShowFtpManager opens
 * FormConnectionDetails, whose WhenShown handler picks a device, and then FormFtpManager, whose
 * handler works on files through its toolbar while the test reads the device's folder. Dialogs the
 * form raises are answered ahead of time with AnswerFileDialog, AnswerFolderDialog and
 * AnswerMessageBox, and Pump waits for conditions. PBXInformation's settings file name and list
 * are shared state, so the old file name is kept in a field and restored in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using NORREFEN.Data.PowerboxManagement;
using NORREFEN.Data.PowerboxManagement.Ftp;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;
using static NORREFEN.Tests.PowerboxManager.PowerboxManagerUi;

namespace NORREFEN.Tests.PowerboxManagement
{
    /// <summary>
    /// The FTP manager as the main window's tool opens it: the device is chosen in
    /// FormConnectionDetails, then FormFtpManager lists the device's files.
    /// </summary>
    public class FtpManagerTests : IDisposable
    {
        private readonly StandInDevices devices = new StandInDevices();
        /// <summary>
        /// Read when the test instance is made, before a test points SettingsFileName at the
        /// devices' folder.
        /// </summary>
        private readonly string positions = PBXInformation.SettingsFileName;

        public void Dispose()
        {
            devices.Dispose();
            PBXInformation.SettingsFileName = positions;
        }

        [Fact]
        public void TheChosenDevicesFilesAreListed()
        {
            // Points the positions at a file in the devices' folder instead of the shared one;
            // Dispose puts the saved name back.
            PBXInformation.SettingsFileName = Path.Combine(devices.Folder, "PBXInformation.xml");
            PBXInformation.Infos.Clear();
            // Two positions, of which only the second has a device behind it.
            PBXInformation.Infos.Add(new PBXInformation { Name = "Other", IP = IPAddress.Parse("127.0.14.9"), PID = 1, ClientId = 1 });
            PBXInformation.Infos.Add(new PBXInformation { Name = "Test", IP = IPAddress.Parse("127.0.14.2"), PID = 2, ClientId = 2 });
            var device = devices.AddDevice("a", "127.0.14.2");
            File.WriteAllText(Path.Combine(device, "cfg:", "FBCFG001CFG"), "one");
            File.WriteAllText(Path.Combine(device, "cfg:", "FBCFG001AFC"), "two");
            devices.Start();

            string address = null;
            string[] listed = null;
            // LastDeviceAddress names the position without a device, so choosing index 1 means
            // choosing a device other than the last one.
            NORREFEN.Data.PowerboxManagement.Properties.Settings.Default.LastDeviceAddress = "127.0.14.9";
            WhenShown<FormConnectionDetails>(dialog =>
            {
                Field<ComboBox>(dialog, "ultraComboEditor1").SelectedIndex = 1;
                // One click confirms a device other than the last one.
                Field<Button>(dialog, "ultraButton1").PerformClick();
                address = dialog.DeviceAddress;
                // If the click did not end the dialog with OK, closing it here lets ShowFtpManager
                // go on, and the address assertion then reports the outcome.
                if (dialog.DialogResult != DialogResult.OK)
                    dialog.Close();
            });
            // The condition passed with the handler holds only once both device files are in
            // ultraListView.
            WhenShown<FormFtpManager>(dialog =>
            {
                // Names are sorted so the comparison does not depend on the list's order.
                listed = Field<UltraListView>(dialog, "ultraListView").Items.Cast<UltraListViewItem>().Select(x => x.Value.ToString()).OrderBy(x => x).ToArray();
                dialog.Close();
            }, dialog => Field<UltraListView>(dialog, "ultraListView").Items.Count == 2);

            // Runs the whole chain; the values captured by the handlers are checked once it
            // returns.
            FtpFileManagement.ShowFtpManager(null);

            Assert.Equal("127.0.14.2", address);
            Assert.Equal(new[] { "FBCFG001AFC", "FBCFG001CFG" }, listed);
        }

        /// <summary>
        /// Gives the same sorted names as the first test, so callers can wait for an upload or a
        /// delete to show in the list.
        /// </summary>
        private static string[] Listed(FormFtpManager manager)
        {
            return Field<UltraListView>(manager, "ultraListView").Items.Cast<UltraListViewItem>().Select(x => x.Value.ToString()).OrderBy(x => x).ToArray();
        }

        /// <summary>
        /// Selects the items of the names (as a click does) and clicks the tool of the form's menu.
        /// </summary>
        private static void Run(FormFtpManager manager, string tool, params string[] selected)
        {
            // The form takes a tool once its last task (and the listing after it) is done.
            Assert.True(Pump(() => !Field<bool>(manager, "_isBusy")));
            // Sets Selected on the ListViewItem held in UltraListViewItem's non-public View field.
            // Each named item is selected and every other item deselected, so a selection from an
            // earlier tool run does not carry over.
            foreach (var item in Field<UltraListView>(manager, "ultraListView").Items.Cast<UltraListViewItem>())
                ((ListViewItem)typeof(UltraListViewItem).GetField("View", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(item)).Selected = selected.Contains(item.Value.ToString());
            var manager2 = Field<UltraToolbarsManager>(manager, "utm");
            // The toolbars manager's non-public Click(ToolBase) is invoked by reflection with the
            // named tool from Tools, in place of a click on the menu.
            typeof(UltraToolbarsManager).GetMethod("Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(ToolBase) }, null)
                .Invoke(manager2, new object[] { manager2.Tools[tool] });
        }

        [Fact]
        public void FilesAreUploadedDownloadedAndDeletedThroughTheForm()
        {
            PBXInformation.SettingsFileName = Path.Combine(devices.Folder, "PBXInformation.xml");
            PBXInformation.Infos.Clear();
            PBXInformation.Infos.Add(new PBXInformation { Name = "Test", IP = IPAddress.Parse("127.0.14.4"), PID = 1, ClientId = 1 });
            var device = devices.AddDevice("a", "127.0.14.4");
            var cfg = Path.Combine(device, "cfg:");
            File.WriteAllText(Path.Combine(cfg, "FBCFG001CFG"), "old");
            devices.Start();
            var local = Path.Combine(devices.Folder, "local");
            Directory.CreateDirectory(local);
            // The local FBCFG001CFG differs from the device's copy, so the overwrite shows in the
            // device file's text.
            File.WriteAllText(Path.Combine(local, "FBCFG001CFG"), "new");
            File.WriteAllText(Path.Combine(local, "NOTES.TXT"), "notes");
            // This name is 17 characters long, more than the 12 the form accepts.
            File.WriteAllText(Path.Combine(local, "much-too-long.txt"), "long");
            var download = Path.Combine(devices.Folder, "download");
            Directory.CreateDirectory(download);

            var messages = new List<string>();
            WhenShown<FormConnectionDetails>(dialog =>
            {
                var connect = Field<Button>(dialog, "ultraButton1");
                connect.PerformClick();
                // A second click is made only when the first did not close the dialog with OK.
                if (dialog.DialogResult != DialogResult.OK)
                    connect.PerformClick();
            });
            WhenShown<FormFtpManager>(manager =>
            {
                try
                {
                    // A name of more than 12 characters stops the upload.
                    AnswerFileDialog(Path.Combine(local, "much-too-long.txt"));
                    // The box's text is added to messages, which the asserts at the end read.
                    AnswerMessageBox(DialogResult.OK, messages);
                    Run(manager, "ButtonToolUploadFiles");
                    Assert.True(Pump(() => messages.Count == 1), "long name");
                    Assert.False(File.Exists(Path.Combine(cfg, "much-too-long.txt")));

                    // A file the device has is overwritten once the prompt is answered Yes.
                    AnswerFileDialog(Path.Combine(local, "FBCFG001CFG"));
                    AnswerMessageBox(DialogResult.Yes, messages);
                    Run(manager, "ButtonToolUploadFiles");
                    Assert.True(Pump(() => File.ReadAllText(Path.Combine(cfg, "FBCFG001CFG")) == "new"), "overwritten");

                    AnswerFileDialog(Path.Combine(local, "NOTES.TXT"));
                    // No message box is answered for this upload: NOTES.TXT is new on the device,
                    // so no prompt is expected and messages stays at two.
                    Run(manager, "ButtonToolUploadFiles");
                    Assert.True(Pump(() => Listed(manager).Contains("NOTES.TXT")), "uploaded");
                    Assert.Equal("notes", File.ReadAllText(Path.Combine(cfg, "NOTES.TXT")));

                    AnswerFolderDialog(download);
                    // Only NOTES.TXT is selected, and the folder answered just before is where the
                    // form saves it.
                    Run(manager, "ButtonToolDownloadFiles", "NOTES.TXT");
                    Assert.True(Pump(() => File.Exists(Path.Combine(download, "NOTES.TXT")) && File.ReadAllText(Path.Combine(download, "NOTES.TXT")) == "notes"), "downloaded");

                    AnswerMessageBox(DialogResult.Yes, messages);
                    Run(manager, "ButtonToolDeleteFiles", "NOTES.TXT");
                    Assert.True(Pump(() => !Listed(manager).Contains("NOTES.TXT")), "deleted");
                    Assert.False(File.Exists(Path.Combine(cfg, "NOTES.TXT")));
                }
                finally
                {
                    // Closing in finally lets ShowFtpManager return even when an assertion above
                    // fails.
                    manager.Close();
                }
            }, manager => Field<UltraListView>(manager, "ultraListView").Items.Count == 1);

            FtpFileManagement.ShowFtpManager(null);

            // The three texts are the length error, the overwrite question naming the file, and
            // the delete question.
            Assert.Equal(3, messages.Count);
            Assert.Equal("File names must not be longer than 12 characters.", messages[0]);
            Assert.Contains("FBCFG001CFG", messages[1]);
            Assert.Equal("Are you sure?", messages[2]);
        }
    }
}
