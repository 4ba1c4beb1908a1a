// Stand-in for the Powerbox devices that the Powerbox Manager (010) manages; no such devices exist
// on this machine. Each subfolder of the given folder that holds a device.ini is one device on its
// own loopback address (Address in device.ini, e.g. 127.0.0.2), with its identity, engine state,
// MIL state, configurations (cfg:), error log, connectors, crash dump and syslog (syslog:) in that
// folder. Every device answers the discovery telegrams (Discovery.cs), the VCC cluster protocol
// (Device.cs, with 004's telegram classes), FTP in its folder (PowerboxDeviceFtp.py) and a Telnet
// shell (Shell.cs). Ports and addresses come from PowerboxDevice.exe.config (Settings.cs).
//
//   mono bin/Debug/PowerboxDevice.exe FOLDER [Name=value ...]
//
// It prints "ready" when every device answers, and runs until it is stopped (Ctrl+C or a kill).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PowerboxDevice
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("Usage: PowerboxDevice.exe FOLDER [Name=value ...]  (one subfolder with a device.ini per device)");
                return 1;
            }

            Settings.Load(args.Skip(1));

            var devices = Directory.GetDirectories(args[0])
                .Where(x => File.Exists(Path.Combine(x, Device.IniFileName)))
                .OrderBy(x => x, StringComparer.Ordinal)
                .Select(x => new Device(x))
                .ToList();
            if (devices.Count == 0)
            {
                Console.Error.WriteLine("No device folder (with a device.ini) in " + args[0]);
                return 1;
            }

            foreach (var device in devices)
                device.Start();

            // The cluster broadcasts reach every device through one socket on the broadcast address.
            var broadcasts = new UdpClient();
            broadcasts.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            broadcasts.Client.Bind(new IPEndPoint(Settings.BroadcastAddress, Settings.VccPort));
            new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint remote = null;
                    var data = broadcasts.Receive(ref remote);
                    foreach (var device in devices)
                        device.Handle(data, remote);
                }
            }) { IsBackground = true, Name = "Broadcasts" }.Start();

            new Discovery(devices).Start();

            Console.CancelKeyPress += (s, e) =>
            {
                foreach (var device in devices)
                    device.Stop();
            };

            foreach (var device in devices)
                Console.WriteLine("device " + Path.GetFileName(device.Folder) + " at " + device.Address);
            Console.WriteLine("ready");

            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
