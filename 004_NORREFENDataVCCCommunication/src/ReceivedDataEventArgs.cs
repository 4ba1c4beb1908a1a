/*
 * Carries a received byte array and the sender's IP endpoint to event handlers, both stored
 * exactly as passed.
 */
using System;
using System.Net;

internal class ReceivedDataEventArgs : EventArgs
{
    private byte[] _data;
    private IPEndPoint _remoteEndPoint;

    public byte[] Data => _data;

    public IPEndPoint RemoteEndPoint => _remoteEndPoint;

    public ReceivedDataEventArgs(byte[] data, IPEndPoint remoteEndPoint)
    {
        _data = data;
        _remoteEndPoint = remoteEndPoint;
    }
}
