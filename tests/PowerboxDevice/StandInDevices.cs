/*
 * Runs PowerboxDevice.exe, which lies beside the test assembly, as a child process over device
 * folders kept in a temporary folder. The order of calls is: the constructor, AddDevice for each
 * device, Start, and finally Dispose. The constructor creates the folder and picks two free UDP
 * ports. Start passes the folder, the ports and a loopback broadcast address, and waits for the
 * process to print "ready". Dispose kills the process and deletes the folder. WaitFor polls a
 * condition for tests that wait on the devices.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NORREFEN.Tests.PowerboxDevice
{
    /// <summary>
    /// Starts the Powerbox stand-in (stubs/PowerboxDevice) with devices in a temporary folder, on
    /// loopback addresses and a free VCC and discovery port, and removes it all again.
    /// </summary>
    public sealed class StandInDevices : IDisposable
    {
        private Process process;

        public StandInDevices()
        {
            Folder = Path.Combine(Path.GetTempPath(), "pbx-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Folder);
            // Each port is found by binding to port 0 and reading the port the system chose.
            VccPort = FreeUdpPort();
            DiscoveryPort = FreeUdpPort();
        }

        public string Folder { get; private set; }
        public int VccPort { get; private set; }
        public int DiscoveryPort { get; private set; }
        public static readonly IPAddress BroadcastAddress = IPAddress.Parse("127.255.255.255");

        /// <summary>
        /// Writes a device folder: device.ini with the given values over plain defaults.
        /// </summary>
        public string AddDevice(string name, string address, params string[] values)
        {
            var folder = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.Combine(folder, "cfg:"));
            Directory.CreateDirectory(Path.Combine(folder, "syslog:"));
            var ini = new List<string>
            {
                "Address=" + address, "NodeId=1", "ClusterId=0", "DeviceType=PBX90", "OperatingSystem=Powerbox OS 1.0",
                "EngineState=Stopped", "Configuration=", "MILState=Off", "FNumber=F" + name, "SerialNumber=S" + name,
                "PID=1", "DiscoveryType=15", "Version=1.0", "EPK="
            };
            // Each "Key=Value" replaces the default line with the same key, which is matched
            // together with its '='. For example, "PID=3" removes "PID=1" and is appended at the
            // end. A value without '=' gives an empty key, which matches every line and clears all
            // the defaults.
            foreach (var value in values)
            {
                var key = value.Substring(0, value.IndexOf('=') + 1);
                ini.RemoveAll(x => x.StartsWith(key, StringComparison.Ordinal));
                ini.Add(value);
            }
            File.WriteAllLines(Path.Combine(folder, "device.ini"), ini);
            return folder;
        }

        public void Start()
        {
            var exe = Path.Combine(Path.GetDirectoryName(typeof(StandInDevices).Assembly.Location), "PowerboxDevice.exe");
            var arguments = "\"" + Folder + "\" VccPort=" + VccPort + " BroadcastAddress=" + BroadcastAddress + " DiscoveryPort=" + DiscoveryPort;
            // Under Mono the executable is started through the current runtime, with the
            // executable's path as the first argument. Otherwise it is run directly.
            var info = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + exe + "\" " + arguments)
                : new ProcessStartInfo(exe, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardInput = true;
            process = Process.Start(info);

            string line;
            // ReadLine returns null once the output closes, which happens when the process ends
            // before printing "ready".
            while ((line = process.StandardOutput.ReadLine()) != "ready")
            {
                if (line == null)
                    throw new InvalidOperationException("The Powerbox stand-in did not start.");
            }
            // The remaining output is drained in the background so a full pipe buffer cannot block
            // the process's writes.
            process.StandardOutput.ReadToEndAsync();
        }

        public void Dispose()
        {
            if (process != null && !process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
            // The FTP servers end when the stand-in's end closes their input.
            Thread.Sleep(300);
            // Files may still be in use right after the process ends. An IOException is ignored so
            // Dispose does not throw.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        private static int FreeUdpPort()
        {
            // Disposing the client frees the port again before the process binds it.
            using (var client = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
                return ((IPEndPoint)client.Client.LocalEndPoint).Port;
        }

        /// <summary>
        /// Waits until the condition holds, at most the given time.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            // The condition is checked first, so one that already holds returns at once. After
            // that it is polled every 50 ms, and false is returned once more than the limit has
            // passed, which is about 100 polls at the default of 5000.
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }
    }
}
