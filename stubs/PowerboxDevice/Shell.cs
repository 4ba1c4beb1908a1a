// Stand-in for the Telnet shell of a Powerbox device (stubs/PowerboxDevice): greets with the prompt
// that the callers wait for, and answers each command line with its echo, the output of the command
// (Device.Execute: crashdump, crashdump_erase, syslog_flush, flash) and the prompt again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PowerboxDevice
{
    internal class Shell
    {
        internal const string Prompt = @"PBX90-Shell:\>";
        private const byte Iac = 255;

        private readonly Device device;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;

        internal Shell(Device device)
        {
            this.device = device;
        }

        internal void Start(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            var current = listener;
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = current.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "Shell client" }.Start();
                }
            }) { IsBackground = true, Name = "Shell " + address }.Start();
        }

        internal void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (var client in clients)
                    client.Close();
                clients.Clear();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (var stream = client.GetStream())
                {
                    Write(stream, "Powerbox PBX90 shell\r\n" + Prompt);
                    var line = new StringBuilder();
                    int value;
                    while ((value = stream.ReadByte()) >= 0)
                    {
                        if (value == Iac)
                        {
                            // A Telnet option request of the client: its verb and option are skipped.
                            stream.ReadByte();
                            stream.ReadByte();
                            continue;
                        }
                        if (value == '\r')
                            continue;
                        if (value != '\n')
                        {
                            line.Append((char)value);
                            continue;
                        }

                        var command = line.ToString().Trim();
                        line.Clear();
                        var output = device.Execute(command);
                        Write(stream, command + "\r\n" + (output.Length > 0 ? output.Replace("\r\n", "\n").Replace("\n", "\r\n") + "\r\n" : string.Empty) + Prompt);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                lock (clients)
                    clients.Remove(client);
            }
        }

        private static void Write(Stream stream, string text)
        {
            var data = Encoding.ASCII.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }
    }
}
