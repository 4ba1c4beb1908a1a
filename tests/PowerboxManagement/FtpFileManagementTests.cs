/*
 * Drives the static FtpFileManagement calls against devices from StandInDevices. Files written
 * into a device's folder before Start are listed, uploaded, downloaded and deleted over FTP, and
 * each result is checked against the disk. Each test instance gets a fresh temporary folder, made
 * in the constructor and deleted with the devices in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using NORREFEN.Data.PowerboxManagement.Ftp;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;

namespace NORREFEN.Tests.PowerboxManagement
{
    /// <summary>
    /// The FTP access to a device (FtpFileManagement) against a stand-in device's FTP server.
    /// </summary>
    public class FtpFileManagementTests : IDisposable
    {
        private readonly StandInDevices devices = new StandInDevices();
        /// <summary>
        /// A random name under the temp path keeps each test instance's local files apart.
        /// </summary>
        private readonly string local = Path.Combine(Path.GetTempPath(), "ftp-" + Path.GetRandomFileName());

        public FtpFileManagementTests()
        {
            Directory.CreateDirectory(local);
        }

        public void Dispose()
        {
            devices.Dispose();
            // The true argument removes the folder together with the files the tests downloaded
            // into it.
            Directory.Delete(local, true);
        }

        [Fact]
        public void FilesAreListedUploadedDownloadedAndDeleted()
        {
            var device = devices.AddDevice("a", "127.0.13.2");
            // The file is written into the device's cfg: folder before Start, so the first listing
            // holds exactly this name.
            File.WriteAllText(Path.Combine(device, "cfg:", "FBCFG001.CFG"), "one");
            devices.Start();
            const string host = "127.0.13.2";

            // ListFiles yields bare file names, not paths.
            Assert.Equal(new[] { "FBCFG001.CFG" }, FtpFileManagement.ListFiles(host, "cfg:"));

            var source = Path.Combine(local, "NEW.CFG");
            File.WriteAllText(source, "two");
            Assert.True(FtpFileManagement.UploadFile(host, "cfg:", "FBCFG002.CFG", source));
            Assert.Equal("two", File.ReadAllText(Path.Combine(device, "cfg:", "FBCFG002.CFG")));

            var target1 = Path.Combine(local, "1.CFG");
            var target2 = Path.Combine(local, "2.CFG");
            // The two arrays pair by position: the first remote name goes to target1, the second
            // to target2.
            Assert.True(FtpFileManagement.DownloadFiles(host, "cfg:", new[] { "FBCFG001.CFG", "FBCFG002.CFG" }, new[] { target1, target2 }));
            Assert.Equal("one", File.ReadAllText(target1));
            Assert.Equal("two", File.ReadAllText(target2));

            Assert.True(FtpFileManagement.DeleteFiles(host, "cfg:", new[] { "FBCFG001.CFG" }));
            Assert.True(FtpFileManagement.DeleteFile(host, "cfg:", "FBCFG002.CFG"));
            // After the batch delete and the single delete, the existing folder lists as empty,
            // not as the null that stands for a missing folder.
            Assert.Empty(FtpFileManagement.ListFiles(host, "cfg:"));
        }

        [Fact]
        public void FailuresAreReportedAsResults()
        {
            devices.AddDevice("a", "127.0.13.4");
            devices.Start();
            const string host = "127.0.13.4";

            // A folder the device lacks lists as null, a file it lacks neither downloads nor deletes.
            Assert.Null(FtpFileManagement.ListFiles(host, "nothing:"));
            Assert.False(FtpFileManagement.DownloadFile(host, "cfg:", "NONE.CFG", Path.Combine(local, "NONE.CFG")));
            Assert.False(FtpFileManagement.DeleteFiles(host, "cfg:", new[] { "NONE.CFG" }));
            // An empty folder name throws instead of giving a result, unlike the failures above.
            Assert.Throws<ArgumentNullException>(() => FtpFileManagement.ListFiles(host, ""));
        }
    }
}
