using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NORREFEN.Common.Net;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Receives the UDP datagrams that arrive on a communication port (any local address) on a
    /// background thread and raises DatagramReceived for each. With useMulticast the port is
    /// opened shared and for broadcasts, so every receiver on this machine gets the datagrams sent
    /// to the whole cluster. DatagramReceiverUtility keeps one per port.
    /// </summary>
    internal class DatagramReceiver : IDisposable
    {
        private UdpClient client;
        private Thread receiveThread;

        internal int CommunicationPort { get; private set; }

        internal event EventHandler<DatagramReceivedEventArgs> DatagramReceived;

        internal bool DatagramReceivedHandlersAttached => DatagramReceived != null;

        internal DatagramReceiver(int communicationPort, bool useMulticast)
        {
            CommunicationPort = communicationPort;

            client = new UdpClient();
            if (useMulticast)
            {
                client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                client.EnableBroadcast = true;
            }
            client.Client.Bind(new IPEndPoint(IPAddress.Any, communicationPort));

            receiveThread = new Thread(Receive) { IsBackground = true, Name = "DatagramReceiver " + communicationPort };
            receiveThread.Start();
        }

        private void Receive()
        {
            // Disposed before this thread began.
            var udpClient = client;
            if (udpClient == null)
                return;
            while (true)
            {
                IPEndPoint remoteEndPoint = null;
                byte[] data;
                try
                {
                    data = udpClient.Receive(ref remoteEndPoint);
                }
                catch (SocketException)
                {
                    // Closed by Dispose, or an ICMP error reported for an earlier send.
                    if (client == null)
                        return;
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                DatagramReceived?.Invoke(this, new DatagramReceivedEventArgs(data, remoteEndPoint));
            }
        }

        /// <summary>
        /// Sends a datagram from the receiving socket, so replies sent back to the source address
        /// arrive on the communication port.
        /// </summary>
        internal void Send(byte[] data, IPEndPoint remoteEndPoint)
        {
            client.Send(data, data.Length, remoteEndPoint);
        }

        public void Dispose()
        {
            var udpClient = client;
            client = null;
            udpClient?.Close();
        }
    }
}
