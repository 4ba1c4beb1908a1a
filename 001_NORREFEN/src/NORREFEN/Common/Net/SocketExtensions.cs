/*
 * Packs the keep-alive on/off flag, idle time and probe interval into one buffer and applies it
 * through the socket's IOControl; the TcpClient overload passes its underlying Client socket.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace NORREFEN.Common.Net
{
    public static class SocketExtensions
    {
        public static void SetSocketKeepAliveValues(this Socket socket, bool active, int keepAliveTime, int keepAliveInterval)
        {
            uint dummy = 0;  //lenth = 4
            // Three 4-byte slots, 12 bytes in all, filled at offsets 0, 4 and 8.
            byte[] inOptionValues = new byte[Marshal.SizeOf(dummy)*3];

            BitConverter.GetBytes((uint) (active ? 1 : 0)).CopyTo(inOptionValues, 0);
            // The unchecked int-to-uint cast wraps negative values, so -1 is written as
            // 4294967295.
            BitConverter.GetBytes((uint) keepAliveTime).CopyTo(inOptionValues, Marshal.SizeOf(dummy));
            BitConverter.GetBytes((uint) keepAliveInterval).CopyTo(inOptionValues, Marshal.SizeOf(dummy)*2);

            socket.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
        }

        public static void SetSocketKeepAliveValues(this TcpClient client, bool active, int keepAliveTime, int keepAliveInterval)
        {
            SetSocketKeepAliveValues(client.Client, active, keepAliveTime, keepAliveInterval);
        }
    }
}
