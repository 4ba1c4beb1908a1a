/*
 * Tests the flashing tools one at a time against local files and servers. PstParser reads a .pst
 * package built on the fly with Ionic.Zip, Zip refuses an entry that would leave its target, Ftp
 * runs against a pyftpdlib server started as a child process, and Telnet talks to a small shell
 * run on a thread. Each instance gets its own temporary folder, created in the constructor and
 * deleted with all its contents by Dispose. xUnit makes a new instance for each test, so tests
 * share no files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ionic.Zip;
using NORREFEN.EcuFlasher;
using Xunit;

namespace NORREFEN.Tests.EcuFlasher
{
    public class EcuFlasherTests : IDisposable
    {
        /// <summary>
        /// h004- plus a random name under the temp path, unique to each test instance.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "h004-" + Path.GetRandomFileName());

        public EcuFlasherTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// SID description with a {0} slot for the first file's name; the second file is always
        /// boot.bin in boot:, and the node is NODE7.
        /// </summary>
        private const string SidXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<ycore:Sid xmlns:ycore=\"urn:test:ycore\" xmlns:yapp=\"urn:test:yapp\">\n" +
            "  <yapp:SoftwarePart SID=\"NODE7\">\n" +
            "    <ycore:SidFile Name=\"{0}\" Directory=\"flash:\" />\n" +
            "    <ycore:SidFile Name=\"boot.bin\" Directory=\"boot:\" />\n" +
            "  </yapp:SoftwarePart>\n" +
            "</ycore:Sid>\n";

        /// <summary>
        /// Always writes package.pst into the test folder: SID.xml under S60/, then each given
        /// entry holding the text "content of" plus its own name, which the read tests compare
        /// against.
        /// </summary>
        private string MakePst(string firstName, params string[] entryNames)
        {
            var pst = Path.Combine(folder, "package.pst");
            using (var zip = new ZipFile())
            {
                // string.Format puts the first file name into the SID; the template has no other
                // braces, so nothing needs escaping.
                zip.AddEntry("S60/SID.xml", string.Format(SidXml, firstName), Encoding.UTF8);
                foreach (var name in entryNames)
                    zip.AddEntry(name, Encoding.ASCII.GetBytes("content of " + name));
                zip.Save(pst);
            }
            return pst;
        }

        [Fact]
        public void PstParserReadsTheFilesOfAPackage()
        {
            // The SID names app.bin and boot.bin, and the archive holds both under S60/.
            var pst = MakePst("app.bin", "S60/app.bin", "S60/boot.bin");

            using (var parser = new PstParser(pst))
            {
                var files = parser.GetFiles();

                // SID.xml comes first, then one file per SidFile in SID order. Target paths lose
                // the S60/ prefix, directories and the node name come from the SID, and each
                // source path points at a readable copy of its entry.
                Assert.Equal(3, files.Count);
                Assert.Equal("SID.xml", files[0].TargetPath);
                Assert.Contains("SoftwarePart SID=\"NODE7\"", File.ReadAllText(files[0].SourcePath));
                Assert.Equal(new[] { "app.bin", "boot.bin" }, files.Skip(1).Select(x => x.TargetPath));
                Assert.Equal(new[] { "flash:", "boot:" }, files.Skip(1).Select(x => x.Directory));
                Assert.All(files.Skip(1), x => Assert.Equal("NODE7", x.NodeName));
                Assert.Equal("content of S60/app.bin", File.ReadAllText(files[1].SourcePath));
                Assert.Equal("content of S60/boot.bin", File.ReadAllText(files[2].SourcePath));
            }
        }

        [Fact]
        public void APackageWhoseSidNamesAFileOutsideItIsRefused()
        {
            // The first SidFile climbs two levels out of the package with ../../; GetFiles refuses
            // it with an InvalidOperationException whose inner exception is an
            // InvalidDataException.
            var pst = MakePst("../../outside.bin", "S60/boot.bin");

            using (var parser = new PstParser(pst))
            {
                var ex = Assert.Throws<InvalidOperationException>(() => parser.GetFiles());
                Assert.IsType<InvalidDataException>(ex.InnerException);
            }
        }

        [Fact]
        public void ZipRefusesAnEntryThatWouldLandOutsideTheTarget()
        {
            var archive = Path.Combine(folder, "evil.zip");
            using (var zip = new ZipFile())
            {
                // Extracted into folder/target, this entry would resolve to folder/evil.txt, so
                // Unzip must throw InvalidDataException and that file must not exist afterwards.
                zip.AddEntry("../evil.txt", Encoding.ASCII.GetBytes("evil"));
                zip.Save(archive);
            }
            var target = Path.Combine(folder, "target");

            Assert.Throws<InvalidDataException>(() => new Zip().Unzip(archive, target));
            Assert.False(File.Exists(Path.Combine(folder, "evil.txt")));
        }

        /// <summary>
        /// Binds port 0 to get a free port number, then releases it for the server to take.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void FtpUploadsCreatesAFolderAndRemovesAgainstALocalServer()
        {
            var root = Path.Combine(folder, "ftproot");
            Directory.CreateDirectory(root);
            var port = FreePort();
            // Debian's python3-pyftpdlib: a user with write rights on the temporary root.
            var python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
            var server = Process.Start(new ProcessStartInfo(python,
                $"-m pyftpdlib -i 127.0.0.1 -p {port} -w -d \"{root}\" -u flasher -P secret")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            // Both streams are redirected and read asynchronously with empty handlers, so the
            // server's output is drained and never fills the pipe.
            server.ErrorDataReceived += (s, e) => { };
            server.OutputDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            server.BeginOutputReadLine();
            try
            {
                // The server needs a moment before it listens; this polls until a connection
                // succeeds.
                WaitForPort(port, server);

                var local = Path.Combine(folder, "app.bin");
                using (var ftp = new Ftp("127.0.0.1:" + port, "flasher", "secret"))
                {
                    // The backslash-separated path creates both levels, fw and s60, under the
                    // root; ExistsDirectory then finds FW despite the different case.
                    ftp.CreatePath(@"fw\s60");
                    Assert.True(Directory.Exists(Path.Combine(root, "fw", "s60")));
                    Assert.True(ftp.ExistsDirectory("FW"));

                    // Later calls work inside fw, so app.bin lands at root/fw/app.bin.
                    ftp.ChangeDirectory("./fw");
                    // Writes 20000 bytes of i mod 256 and uploads them first; the shorter second
                    // content checks that the whole file is replaced, not just its start.
                    File.WriteAllBytes(local, Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray());
                    ftp.UploadFile(local, "app.bin");
                    // A second upload replaces the file.
                    File.WriteAllText(local, "second");
                    ftp.UploadFile(local, "app.bin");
                    Assert.Equal("second", File.ReadAllText(Path.Combine(root, "fw", "app.bin")));
                    Assert.True(ftp.ExistsFile("APP.BIN"));

                    // After removal the file is gone on disk and ExistsFile reports false.
                    ftp.RemoveFile("app.bin");
                    Assert.False(File.Exists(Path.Combine(root, "fw", "app.bin")));
                    Assert.False(ftp.ExistsFile("app.bin"));
                }
            }
            finally
            {
                // Stops the server even when an assertion has failed.
                server.Kill();
                server.WaitForExit();
            }
        }

        private static void WaitForPort(int port, Process server)
        {
            // Up to 100 tries, 100 ms apart (about 10 seconds), failing at once if the server
            // process has ended.
            for (var i = 0; i < 100; i++)
            {
                Assert.False(server.HasExited, "the FTP server did not start");
                try
                {
                    // A successful connect means the server is listening; the client is closed
                    // straight away.
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("the FTP server did not start");
        }

        [Fact]
        public void TelnetSendsACommandAndReadsTheReply()
        {
            // Both the greeting and the reply end with this prompt, and each Read in the test
            // returns the text up to and including it.
            const string Prompt = "PBX90-Shell:\\>";
            string received = null;
            // Telnet always talks to port 23.
            var listener = new TcpListener(IPAddress.Loopback, 23);
            listener.Start();
            // Serves one client: it sends greeting and prompt, reads one line up to LF, echoes
            // that line with a reply and the prompt, then waits for the client to close.
            var shell = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var greeting = Encoding.ASCII.GetBytes("Powerbox shell\r\n" + Prompt);
                    stream.Write(greeting, 0, greeting.Length);
                    var line = new StringBuilder();
                    int value;
                    // Stops at the end of the stream (-1) or at LF; a trailing CR is trimmed
                    // below.
                    while ((value = stream.ReadByte()) >= 0 && value != '\n')
                        line.Append((char)value);
                    received = line.ToString().TrimEnd('\r');
                    var reply = Encoding.ASCII.GetBytes(received + "\r\nno crash dump\r\n" + Prompt);
                    stream.Write(reply, 0, reply.Length);
                    // Blocks until the client disconnects, so the connection stays open while the
                    // test reads the reply.
                    stream.ReadByte();
                }
            });
            shell.Start();
            try
            {
                using (var telnet = new Telnet("127.0.0.1"))
                {
                    Assert.Equal("Powerbox shell\r\n" + Prompt, telnet.Read());
                    telnet.Send("crashdump");
                    Assert.Equal("crashdump\r\nno crash dump\r\n" + Prompt, telnet.Read());
                }
                // Join with a 5-second limit; after it, this thread can read the received value
                // the shell thread wrote.
                Assert.True(shell.Join(5000));
                Assert.Equal("crashdump", received);
            }
            finally
            {
                // Stops the listener on port 23 even if the client failed.
                listener.Stop();
            }
        }
    }
}
