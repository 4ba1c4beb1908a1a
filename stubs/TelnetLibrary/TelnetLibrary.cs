// Stand-in for the Telnet client library that the ECU flasher (005, NORREFEN.EcuFlasher.Telnet) calls;
// the library is not in the repository and no registry serves it. It has the members Telnet.cs calls,
// written from that caller, and talks to the device shell over the framework's TcpClient: it sends
// command lines, returns the text the shell sends back and answers the shell's Telnet option
// requests (it agrees to suppress go-ahead and refuses every other option).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class TelnetLibrary : IDisposable
{
    private const byte Iac = 255;
    private const byte Will = 251;
    private const byte Wont = 252;
    private const byte Do = 253;
    private const byte Dont = 254;
    private const byte SuppressGoAhead = 3;

    // Read waits this long for the first byte of a reply, then reads until the shell has sent
    // nothing for QuietMilliseconds.
    private const int FirstByteMilliseconds = 2000;
    private const int QuietMilliseconds = 300;

    private readonly TcpClient client;
    private readonly NetworkStream stream;

    public TelnetLibrary(string host, int port)
    {
        client = new TcpClient(host, port);
        stream = client.GetStream();
    }

    /// <summary>Sends a command line (ended by CR LF).</summary>
    public void WriteLine(string command)
    {
        var data = Encoding.ASCII.GetBytes(command + "\r\n");
        stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Returns the text the shell has sent since the last read (echo, output and prompt), without
    /// the Telnet commands in it; empty when nothing arrives.
    /// </summary>
    public string Read()
    {
        var text = new StringBuilder();
        var waited = 0;
        var limit = FirstByteMilliseconds;
        while (waited < limit)
        {
            if (client.Available == 0)
            {
                Thread.Sleep(20);
                waited += 20;
                continue;
            }

            while (client.Available > 0)
                ReadByte(text);
            waited = 0;
            limit = QuietMilliseconds;
        }
        return text.ToString();
    }

    private void ReadByte(StringBuilder text)
    {
        int value = stream.ReadByte();
        if (value < 0)
            throw new IOException("The Telnet connection was closed.");
        if (value != Iac)
        {
            text.Append((char)value);
            return;
        }

        int verb = stream.ReadByte();
        if (verb == Iac)
        {
            text.Append((char)Iac);
            return;
        }
        if (verb != Do && verb != Dont && verb != Will && verb != Wont)
            return;

        int option = stream.ReadByte();
        byte answer;
        if (verb == Do)
            answer = option == SuppressGoAhead ? Will : Wont;
        else if (verb == Will)
            answer = option == SuppressGoAhead ? Do : Dont;
        else
            return;
        stream.Write(new[] { Iac, answer, (byte)option }, 0, 3);
    }

    public void Dispose()
    {
        stream.Dispose();
        client.Close();
    }
}
