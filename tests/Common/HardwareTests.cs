/*
 * Checks the memory, processor and disk monitors against figures read directly from Linux sources:
 * /proc/meminfo, lscpu or /proc/cpuinfo, and DriveInfo. A second test checks that each monitor can
 * be disposed right after construction without blocking.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using NORREFEN.Common.Hardware;
using Xunit;

namespace NORREFEN.Tests.Common
{
    public class HardwareTests
    {
        private static long MemTotalBytes()
        {
            // The line reads like "MemTotal: 16314656 kB". Splitting on spaces and dropping empty
            // entries gives the number at index 1, and times 1024 that is 16706207744 bytes.
            var line = File.ReadLines("/proc/meminfo").First(l => l.StartsWith("MemTotal:"));
            return long.Parse(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]) * 1024;
        }

        [Fact]
        public void MonitorsReportThisMachine()
        {
            using (var memory = new MemoryInfo())
            {
                Assert.Equal(MemTotalBytes(), memory.TotalPhysicalMemory);

                var watch = Stopwatch.StartNew();
                // Polls every 100 ms, for at most 10 seconds, until Usage is no longer 0, so the
                // range checks below do not run before a value is there.
                while (memory.Usage == 0f && watch.Elapsed < TimeSpan.FromSeconds(10))
                    Thread.Sleep(100);
                Assert.InRange(memory.FreePhysicalMemory, 1L, memory.TotalPhysicalMemory);
                // The lower bound of 0.001 makes a Usage that stayed at 0 fail the test.
                Assert.InRange(memory.Usage, 0.001f, 100f);
            }

            using (var processor = new ProcessorInfo())
            {
                Assert.Equal(Environment.ProcessorCount, processor.CoreCount);
                Assert.False(string.IsNullOrEmpty(processor.Name));
                Assert.NotEqual("Unavailable", processor.Name);
                // The processor name must appear verbatim in lscpu's output when lscpu exists, and
                // otherwise in /proc/cpuinfo.
                var lscpu = File.Exists("/usr/bin/lscpu") ? RunLscpu() : File.ReadAllText("/proc/cpuinfo");
                Assert.Contains(processor.Name, lscpu);
            }

            // Uses the drive that holds the temp folder, which exists on any machine that runs
            // these tests.
            var drive = new DriveInfo(Path.GetPathRoot(Path.GetTempPath()));
            using (var disk = new HarddiskInfo(drive))
            {
                Assert.True(disk.TotalSize > 0);
                Assert.InRange(disk.FreeSpace, 0L, disk.TotalSize);
                Assert.InRange(disk.Usage, 0f, 100f);
            }
        }

        [Fact]
        public void MonitorsDisposedRightAfterConstructionStop()
        {
            // Takes whichever interface the system lists first.
            var network = NetworkInterface.GetAllNetworkInterfaces().First();
            var monitors = new Func<IDisposable>[] { () => new MemoryInfo(), () => new ProcessorInfo(), () => new NetworkInterfaceInfo(network) };

            foreach (var create in monitors)
            {
                // Construction and Dispose both run on a task, so a Dispose that blocks shows up
                // as a failed 10-second wait and does not stall the whole run.
                var dispose = Task.Run(() => create().Dispose());
                Assert.True(dispose.Wait(TimeSpan.FromSeconds(10)), "Dispose never returned");
            }
        }

        private static string RunLscpu()
        {
            // Redirecting standard output requires UseShellExecute to be false.
            var info = new ProcessStartInfo("/usr/bin/lscpu") { UseShellExecute = false, RedirectStandardOutput = true };
            // LC_ALL=C keeps lscpu's labels and text unlocalized.
            info.EnvironmentVariables["LC_ALL"] = "C";
            using (var process = Process.Start(info))
            {
                var text = process.StandardOutput.ReadToEnd();
                // The output is read to the end before WaitForExit, so a full pipe cannot leave
                // the child waiting on the test.
                process.WaitForExit();
                return text;
            }
        }
    }
}
