// Stand-in for the discovery side of the Powerbox devices (stubs/PowerboxDevice), written from the
// discovery classes of the Powerbox Manager (010 DeviceDiscovery): a telegram is a header (the
// signature, command byte, device type byte, PID high byte first, four IPv4 bytes) and a payload
// (F-number and serial number, 16 zero-padded bytes each; a get reply adds the version and the EPK,
// each after a length byte). Commands: 0 get (type 0 = all), 1 get reply, 2 set location (the
// header carries the new PID and IP, the payload names the device), 3 set reply. Requests come to
// the discovery group and port of the settings; replies go back to the sender.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PowerboxDevice
{
    internal class Discovery
    {
        private const byte Get = 0, GetReply = 1, Set = 2, SetReply = 3;
        private const int FieldLength = 16;

        private readonly List<Device> devices;
        private readonly byte[] signature = Encoding.UTF8.GetBytes(Settings.DiscoverySignature);
        private UdpClient client;

        internal Discovery(List<Device> devices)
        {
            this.devices = devices;
        }

        private int HeaderLength => signature.Length + 8;

        internal void Start()
        {
            var group = Settings.DiscoveryGroup;
            client = new UdpClient();
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            if (IsMulticast(group))
            {
                client.Client.Bind(new IPEndPoint(IPAddress.Any, Settings.DiscoveryPort));
                client.JoinMulticastGroup(group);
            }
            else
            {
                client.Client.Bind(new IPEndPoint(group, Settings.DiscoveryPort));
            }
            new Thread(Receive) { IsBackground = true, Name = "Discovery" }.Start();
        }

        private static bool IsMulticast(IPAddress address)
        {
            var first = address.GetAddressBytes()[0];
            return first >= 224 && first <= 239;
        }

        private void Receive()
        {
            while (true)
            {
                IPEndPoint remote = null;
                var data = client.Receive(ref remote);
                try
                {
                    Handle(data, remote);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Discovery: " + ex);
                }
            }
        }

        private void Handle(byte[] data, IPEndPoint remote)
        {
            if (data.Length < HeaderLength || !data.Take(signature.Length).SequenceEqual(signature))
                return;

            var position = signature.Length;
            var command = data[position];
            var type = data[position + 1];
            var pid = (ushort)((data[position + 2] << 8) + data[position + 3]);
            var ip = new IPAddress(data.Skip(position + 4).Take(4).ToArray());

            if (command == Get)
            {
                foreach (var device in devices.Where(x => type == 0 || type == x.DiscoveryType))
                {
                    var payload = Payload(device)
                        .Concat(Text(device.Version))
                        .Concat(Text(device.EPK));
                    Reply(GetReply, device, payload, remote);
                }
            }
            else if (command == Set && data.Length >= HeaderLength + 2 * FieldLength)
            {
                var fNumber = Field(data, HeaderLength);
                var serialNumber = Field(data, HeaderLength + FieldLength);
                foreach (var device in devices.Where(x => x.FNumber == fNumber && x.SerialNumber == serialNumber && (type == 0 || type == x.DiscoveryType)))
                {
                    device.Relocate(pid, ip);
                    Reply(SetReply, device, Payload(device), remote);
                }
            }
        }

        private void Reply(byte command, Device device, IEnumerable<byte> payload, IPEndPoint remote)
        {
            var header = signature
                .Concat(new[] { command, device.DiscoveryType, (byte)(device.PID >> 8), (byte)device.PID })
                .Concat(device.Address.GetAddressBytes());
            var telegram = header.Concat(payload).ToArray();
            client.Send(telegram, telegram.Length, remote);
        }

        private static byte[] Payload(Device device)
        {
            var payload = new byte[2 * FieldLength];
            var fNumber = Encoding.UTF8.GetBytes(device.FNumber);
            var serialNumber = Encoding.UTF8.GetBytes(device.SerialNumber);
            Buffer.BlockCopy(fNumber, 0, payload, 0, Math.Min(fNumber.Length, FieldLength));
            Buffer.BlockCopy(serialNumber, 0, payload, FieldLength, Math.Min(serialNumber.Length, FieldLength));
            return payload;
        }

        private static IEnumerable<byte> Text(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            return new[] { (byte)bytes.Length }.Concat(bytes);
        }

        private static string Field(byte[] data, int offset)
        {
            return Encoding.UTF8.GetString(data, offset, FieldLength).TrimEnd('\0');
        }
    }
}
