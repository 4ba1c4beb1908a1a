/*
 * Flashes a device from a .pst built in the test, once starting from the ribbon's EmergencyFlash
 * and once from the tile's Flash item. The .pst is a zip whose S60/SID.xml names a software part
 * and its file, with the file's bytes also under S60. While the flash runs, a timer records the
 * State of every open FrmProgress. The test then checks the result message, the file in the
 * device's flash: folder, the new operating system line in device.ini, and that Flashing... was
 * seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.PowerboxManager;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;
using static NORREFEN.Tests.PowerboxManager.PowerboxManagerUi;

namespace NORREFEN.Tests.PowerboxManager
{
    /// <summary>
    /// Emergency Flash from the ribbon (the device is chosen in FormConnectionDetails) and from a
    /// tile: a .pst is picked, and FrmProgress shows the flasher's states while the device is flashed.
    /// </summary>
    public class EmergencyFlashTests : IDisposable
    {
        private readonly StandInDevices devices = new StandInDevices();
        /// <summary>
        /// Saved when the instance is made so that Dispose can restore the shared settings file
        /// name.
        /// </summary>
        private readonly string positions = PBXInformation.SettingsFileName;
        private FrmClusterManager form;

        public void Dispose()
        {
            CloseAfterDevices(form, devices);
            PBXInformation.SettingsFileName = positions;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EmergencyFlashFlashesTheChosenDeviceWithProgress(bool fromTile)
        {
            PBXInformation.SettingsFileName = Path.Combine(devices.Folder, "PBXInformation.xml");
            PBXInformation.Infos.Clear();
            PBXInformation.Infos.Add(new PBXInformation { Name = "Test", IP = IPAddress.Parse("127.0.15.2"), PID = 1, ClientId = 1 });
            // The device starts with an operating system string other than the one the SID names,
            // so the device.ini check after the flash shows the change.
            var device = devices.AddDevice("a", "127.0.15.2", "NodeId=1", "OperatingSystem=PBX90 OS 1.0");
            var pst = Path.Combine(devices.Folder, "firmware.pst");
            using (var zip = new ZipFile())
            {
                // The SidFile entry names app.bin and flash:, matching the device path the test
                // reads after the flash.
                zip.AddEntry("S60/SID.xml",
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                    "<ycore:Sid xmlns:ycore=\"urn:test:ycore\" xmlns:yapp=\"urn:test:yapp\">\n" +
                    "  <yapp:SoftwarePart SID=\"PBX90 OS 2.0\">\n" +
                    "    <ycore:SidFile Name=\"app.bin\" Directory=\"flash:\" />\n" +
                    "  </yapp:SoftwarePart>\n" +
                    "</ycore:Sid>\n", Encoding.UTF8);
                zip.AddEntry("S60/app.bin", Encoding.ASCII.GetBytes("application image"));
                zip.Save(pst);
            }
            OpenOneTile(devices, out form);

            // The connection dialog is answered only when the flash starts from the ribbon.
            if (!fromTile)
                WhenShown<NORREFEN.Data.PowerboxManagement.FormConnectionDetails>(dialog =>
                {
                    var connect = Field<Button>(dialog, "ultraButton1");
                    connect.PerformClick();
                    if (dialog.DialogResult != DialogResult.OK)
                        connect.PerformClick();
                });
            AnswerFileDialog(pst);
            var states = new List<string>();
            var watch = new Timer { Interval = 20 };
            // Each distinct State is added once, in the order it is first seen.
            watch.Tick += (s, e) =>
            {
                foreach (var progress in Application.OpenForms.OfType<FrmProgress>())
                    if (progress.State != null && !states.Contains(progress.State))
                        states.Add(progress.State);
            };
            watch.Start();
            var result = new List<string>();
            AnswerMessageBox(DialogResult.OK, result);

            if (fromTile)
                Click(Tiles(form)[0], "Flash");
            else
                Click(form, "EmergencyFlash");
            // The flash gets up to 30000 as Pump's second argument.
            Assert.True(Pump(() => result.Count == 1, 30000));
            watch.Stop();

            // StartsWith lets the result message carry more text after this sentence.
            Assert.StartsWith("Firmware update was completed successfully.", result[0]);
            Assert.Equal("application image", File.ReadAllText(Path.Combine(device, "flash:", "app.bin")));
            Assert.Contains("OperatingSystem=PBX90 OS 2.0", File.ReadAllLines(Path.Combine(device, "device.ini")));
            Assert.Contains("Flashing...", states);
        }
    }
}
