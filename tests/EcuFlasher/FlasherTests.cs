/*
 * Runs the whole flash sequence that Flasher drives: upload a package's files over FTP, flash them
 * through the Telnet shell, then remove the uploads. The tests run against one device added to
 * StandInDevices at a fixed loopback address. Each test builds firmware.pst with MakePst, choosing
 * the directory the SID gives app.bin, and records every ProgressEventArgs the flasher raises. The
 * checks then read the device's folder directly: which files were flashed where, which uploads are
 * gone, and which operating system device.ini names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using NORREFEN.EcuFlasher;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;

namespace NORREFEN.Tests.EcuFlasher
{
    /// <summary>
    /// The emergency flash as the Powerbox Manager runs it: a .pst, its files uploaded over FTP,
    /// flashed through the device's shell and cleaned up, against the Powerbox stand-in.
    /// </summary>
    public class FlasherTests : IDisposable
    {
        /// <summary>
        /// Loopback address the device is added under; Ftp and Telnet both connect to it.
        /// </summary>
        private const string Address = "127.0.4.2";

        private readonly StandInDevices devices = new StandInDevices();
        private readonly string device;

        public FlasherTests()
        {
            // device holds the path AddDevice returns, used as the folder of that device's files;
            // device.ini starts with PBX90 OS 1.0.
            device = devices.AddDevice("a", Address, "OperatingSystem=PBX90 OS 1.0");
        }

        public void Dispose()
        {
            devices.Dispose();
        }

        /// <summary>
        /// The SID's software part is PBX90 OS 2.0; app.bin goes to the given directory and
        /// lib/boot.bin to boot:.
        /// </summary>
        private string MakePst(string directory)
        {
            var pst = Path.Combine(devices.Folder, "firmware.pst");
            using (var zip = new ZipFile())
            {
                zip.AddEntry("S60/SID.xml",
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                    "<ycore:Sid xmlns:ycore=\"urn:test:ycore\" xmlns:yapp=\"urn:test:yapp\">\n" +
                    "  <yapp:SoftwarePart SID=\"PBX90 OS 2.0\">\n" +
                    "    <ycore:SidFile Name=\"app.bin\" Directory=\"" + directory + "\" />\n" +
                    "    <ycore:SidFile Name=\"lib/boot.bin\" Directory=\"boot:\" />\n" +
                    "  </yapp:SoftwarePart>\n" +
                    "</ycore:Sid>\n", Encoding.UTF8);
                zip.AddEntry("S60/app.bin", Encoding.ASCII.GetBytes("application image"));
                zip.AddEntry("S60/lib/boot.bin", Encoding.ASCII.GetBytes("boot image"));
                zip.Save(pst);
            }
            return pst;
        }

        private void Flash(string pst, List<ProgressEventArgs> progress)
        {
            // Flasher, Telnet, Ftp and parser are disposed in reverse order after Run, whether Run
            // succeeds or throws.
            using (var parser = new PstParser(pst))
            {
                var files = parser.GetFiles();
                using (var ftp = new Ftp(Address, "anonymous", "anonymous@anonymous.example"))
                using (var telnet = new Telnet(Address))
                using (var flasher = new Flasher(new FileUploadProcess(ftp, files), new FlashProcess(telnet, files), new CleanUpProcess(ftp, files)))
                {
                    // The handler is attached before Run so the first 0 percent event is captured.
                    flasher.ProgressChanged += (s, e) => progress.Add(e);
                    // The three processes run in the order they were passed to Flasher: upload,
                    // flash, clean up.
                    flasher.Run();
                }
            }
        }

        [Fact]
        public void APackageIsUploadedFlashedAndCleanedUpWithItsProgress()
        {
            devices.Start();
            var progress = new List<ProgressEventArgs>();

            Flash(MakePst("flash:"), progress);

            // Each state appears in this order, and its percents start at 0, end at 100 and never
            // fall.
            Assert.Equal(new[] { State.Uploading, State.Flashing, State.CleaningUp }, progress.Select(x => x.State).Distinct().ToArray());
            foreach (var state in new[] { State.Uploading, State.Flashing, State.CleaningUp })
            {
                var percents = progress.Where(x => x.State == state).Select(x => x.Percent).ToList();
                Assert.Equal(0, percents.First());
                Assert.Equal(100, percents.Last());
                Assert.Equal(percents.OrderBy(x => x), percents);
            }

            // Flashed files land under the SID directory with their bare names; the lib/ part of
            // boot.bin's name is dropped.
            Assert.Equal("application image", File.ReadAllText(Path.Combine(device, "flash:", "app.bin")));
            Assert.Equal("boot image", File.ReadAllText(Path.Combine(device, "boot:", "boot.bin")));
            // The uploaded copies are gone again.
            Assert.False(File.Exists(Path.Combine(device, "app.bin")));
            Assert.False(File.Exists(Path.Combine(device, "lib", "boot.bin")));
            Assert.False(File.Exists(Path.Combine(device, "SID.xml")));
            // The device runs the new software part.
            Assert.Contains("OperatingSystem=PBX90 OS 2.0", File.ReadAllLines(Path.Combine(device, "device.ini")));
        }

        [Fact]
        public void AFlashTheDeviceRefusesStopsTheRunBeforeTheCleanUp()
        {
            devices.Start();
            var progress = new List<ProgressEventArgs>();

            // ../outside: tries to leave the device folder, so the flash is refused and Run throws
            // with app.bin in its message.
            var ex = Assert.Throws<InvalidOperationException>(() => Flash(MakePst("../outside:"), progress));

            Assert.Contains("app.bin", ex.Message);
            // Clean-up never started, nothing was created outside the device folder, and
            // device.ini still names 1.0.
            Assert.DoesNotContain(progress, x => x.State == State.CleaningUp);
            Assert.False(Directory.Exists(Path.Combine(devices.Folder, "outside:")));
            Assert.Contains("OperatingSystem=PBX90 OS 1.0", File.ReadAllLines(Path.Combine(device, "device.ini")));
        }
    }
}
