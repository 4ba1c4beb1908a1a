using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.PowerboxManager;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;
using static NORREFEN.Tests.PowerboxManager.PowerboxManagerUi;

namespace NORREFEN.Tests.PowerboxManager
{
    /// <summary>
    /// Discover Devices (FrmDiscover) against the stand-in devices: the grid lists them, and a new
    /// position is written to the device, after which the communication restarts.
    /// </summary>
    public class DiscoverDevicesTests : IDisposable
    {
        private readonly StandInDevices devices = new StandInDevices();
        private FrmClusterManager form;

        public void Dispose()
        {
            CloseAfterDevices(form, devices);
        }

        [Fact]
        public void DiscoverDevicesListsTheDevicesAndSetsANewPosition()
        {
            // The positions a device can be given: here two on this machine.
            var home = new PBXInformation { Name = "Test home", IP = IPAddress.Parse("127.0.11.2"), PID = 1, ClientId = 1, IsDefault = true };
            var target = new PBXInformation { Name = "Test target", IP = IPAddress.Parse("127.0.11.3"), PID = 7, ClientId = 2 };
            var positions = PBXInformation.SettingsFileName;
            PBXInformation.SettingsFileName = Path.Combine(devices.Folder, "PBXInformation.xml");
            PBXInformation.Infos.Clear();
            PBXInformation.Infos.Add(home);
            PBXInformation.Infos.Add(target);
            try
            {
                var a = devices.AddDevice("a", "127.0.11.2", "NodeId=1", "PID=1", "FNumber=F100", "SerialNumber=S200");
                devices.AddDevice("b", "127.0.11.4", "NodeId=2", "PID=3", "FNumber=F101", "SerialNumber=S201");
                devices.Start();
                UseStandIn(devices);

                form = OpenMainWindow();
                Assert.True(Pump(() => Tiles(form).Count == 2));

                DataTable shown = null;
                bool? changed = null;
                WhenShown<FrmDiscover>(dialog =>
                {
                    var timer = new Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        var table = Field<DataTable>(dialog, "DeviceTable");
                        if (table == null || table.Rows.Count < 2)
                            return;
                        timer.Stop();
                        shown = table.Copy();
                        // The user picks the new allocation in the grid's Location cell.
                        var row = table.Rows.Find("S200");
                        row["Location"] = target;
                        row["LocationChanged"] = true;
                        Field<Button>(dialog, "btnOK").PerformClick();
                    };
                    timer.Start();
                });
                Click(form, "DiscoverDevices");
                Assert.NotNull(shown);

                var rows = shown.Rows.Cast<DataRow>().OrderBy(x => (string)x["Serial Number"]).ToList();
                Assert.Equal(new[] { "PBX", "PBX" }, rows.Select(x => (string)x["Type"]));
                Assert.Equal(new[] { "F100", "F101" }, rows.Select(x => (string)x["F-Number"]));
                Assert.Equal(new[] { "S200", "S201" }, rows.Select(x => (string)x["Serial Number"]));
                // A device at a known position shows it; one at an unknown one the default position.
                Assert.Same(home, rows[0]["Location"]);
                Assert.Same(home, rows[1]["Location"]);

                // The device took the new PID and address, and after the restart its tile shows it there.
                var ini = File.ReadAllLines(Path.Combine(a, "device.ini"));
                Assert.Contains("PID=7", ini);
                Assert.Contains("Address=127.0.11.3", ini);
                Assert.True(Pump(() => Tiles(form).Any(x => x.ClientName == "Test target")));
            }
            finally
            {
                PBXInformation.SettingsFileName = positions;
            }
        }

        [Fact]
        public void DiscoverDevicesListsADeviceThatAnswersOnlyAfterTheFirstPasses()
        {
            PBXInformation.Infos.Clear();
            PBXInformation.Infos.Add(new PBXInformation { Name = "Test home", IP = IPAddress.Parse("127.0.11.6"), PID = 1, IsDefault = true });
            devices.AddDevice("a", "127.0.11.6", "NodeId=1", "SerialNumber=S300");
            UseStandIn(devices);
            form = OpenMainWindow();

            DataTable table = null;
            WhenShown<FrmDiscover>(dialog =>
            {
                // Nothing answers the first passes; the device starts while the dialog is open.
                Pump(() => false, 1500);
                devices.Start();
                Pump(() => (table = Field<DataTable>(dialog, "DeviceTable"))?.Rows.Count == 1);
                dialog.Close();
            });
            Click(form, "DiscoverDevices");
            Assert.Equal("S300", table.Rows.Cast<DataRow>().Single()["Serial Number"]);
        }
    }
}
