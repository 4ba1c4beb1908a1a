/*
 * Joins a header and an optional frame into one byte array, and parses such an array back. The
 * header's protocol version decides how the frame is encoded. The header's FrameLength is taken
 * from the encoded frame before the header itself is written.
 */
using System;
using System.Linq;
using System.Net;

namespace NORREFEN.Data.VCCCommunication
{
    public class Telegram
    {

        public Header Header
        {
            get;
            private set;
        }

        public Frame Frame
        {
            get;
            set;
        }

        public Telegram()
        {
            this.Header = new Header();
        }

        public byte[] GetBytes()
        {
            // Frame
            byte[] frameBytes;
            if (this.Frame != null)
            {
                // The frame is encoded with the version stored in the header, so that version must
                // be set before calling.
                frameBytes = this.Frame.ToBytes(this.Header.ProtocolVersion);
            }
            else
            {
                frameBytes = new byte[0];
            }

            // FrameLength must be set before the header is serialized below. The cast keeps only
            // the low 16 bits of the length.
            this.Header.FrameLength = (UInt16)frameBytes.Length;

            // Build payload (and return it)
            byte[] headerBytes = this.Header.ToBytes();
            byte[] payload = headerBytes.Concat(frameBytes).ToArray();
            return payload;
        }

        public static Telegram Parse(byte[] data, IPAddress senderAddress)
        {
            Telegram telegram = null;
            // The frame begins right after the header.
            if (data == null || data.Length < Header.Length)
            {
                // Input shorter than a header, or null input, gives null instead of throwing.
                return null;
            }

            telegram = new Telegram();
            if (!telegram.Header.FromBytes(data, 0, senderAddress))
            {
                // If the header cannot be read, the whole parse fails with null.
                return null;
            }

            telegram.Frame = Frame.Decode(telegram.Header, data, Header.Length);
            return telegram;
        }
    }
}
