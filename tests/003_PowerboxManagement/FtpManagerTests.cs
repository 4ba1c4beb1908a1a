using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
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
        private readonly string positions = PBXInformation.SettingsFileName;

        public void Dispose()
        {
            devices.Dispose();
            PBXInformation.SettingsFileName = positions;
        }

        [Fact]
        public void TheChosenDevicesFilesAreListed()
        {
            PBXInformation.SettingsFileName = Path.Combine(devices.Folder, "PBXInformation.xml");
            PBXInformation.Infos.Clear();
            PBXInformation.Infos.Add(new PBXInformation { Name = "Other", IP = IPAddress.Parse("127.0.14.9"), PID = 1, ClientId = 1 });
            PBXInformation.Infos.Add(new PBXInformation { Name = "Test", IP = IPAddress.Parse("127.0.14.2"), PID = 2, ClientId = 2 });
            var device = devices.AddDevice("a", "127.0.14.2");
            File.WriteAllText(Path.Combine(device, "cfg:", "FBCFG001CFG"), "one");
            File.WriteAllText(Path.Combine(device, "cfg:", "FBCFG001AFC"), "two");
            devices.Start();

            string address = null;
            string[] listed = null;
            WhenShown<FormConnectionDetails>(dialog =>
            {
                Field<ComboBox>(dialog, "ultraComboEditor1").SelectedIndex = 1;
                // A device other than the last one is confirmed with a second click.
                var connect = Field<Button>(dialog, "ultraButton1");
                connect.PerformClick();
                if (dialog.DialogResult != DialogResult.OK)
                    connect.PerformClick();
                address = dialog.DeviceAddress;
            });
            WhenShown<FormFtpManager>(dialog =>
            {
                listed = Field<UltraListView>(dialog, "ultraListView").Items.Cast<UltraListViewItem>().Select(x => x.Value.ToString()).OrderBy(x => x).ToArray();
                dialog.Close();
            }, dialog => Field<UltraListView>(dialog, "ultraListView").Items.Count == 2);

            FtpFileManagement.ShowFtpManager(null);

            Assert.Equal("127.0.14.2", address);
            Assert.Equal(new[] { "FBCFG001AFC", "FBCFG001CFG" }, listed);
        }
    }
}
