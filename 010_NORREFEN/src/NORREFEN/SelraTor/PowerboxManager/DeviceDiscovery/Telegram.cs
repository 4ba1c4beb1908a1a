using System.Linq;
using System.Text;

namespace NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery
{
    /// <summary>
    /// A discovery message: a header (signature and 8 bytes) followed by an optional payload whose type depends on
    /// the header command.
    /// </summary>
    internal class Telegram
    {
        internal static readonly Encoding DefaultEncoding = Encoding.UTF8;
        private Header mHeader = new Header();
        private Payload mPayload;

        #region Properties

        public Header Header => mHeader;

        public Payload Payload
        {
            get { return mPayload; }
            set { mPayload = value; }
        }

        #endregion

        internal byte[] GetBytes()
        {
            byte[] headerBytes = Header.GetBytes();
            byte[] payloadBytes;

            if (mPayload != null)
            {
                payloadBytes = mPayload.GetBytes();
            }
            else
            {
                // A telegram without payload, such as a Get, is sent as the header alone.
                payloadBytes = new byte[0];
            }

            return System.Linq.Enumerable.Concat(headerBytes, payloadBytes).ToArray();
        }

        /// <summary>
        /// Returns null when the data is missing, shorter than the header, or when the header or
        /// the payload fails to parse.
        /// </summary>
        internal static Telegram Parse(byte[] data)
        {
            if (data == null)
                return null;

            // At least the header should be there
            if (data.Length < Header.HeaderSize)
                return null;

            // > Create and parse telegram
            Telegram result = new Telegram();
            if (!result.mHeader.Parse(data, 0))
                return null;

            // A get telegram has no payload
            if (result.mHeader.Command == Commands.Get)
                return result;

            // Parse payload
            if (result.mHeader.Command == Commands.GetReply)
                result.mPayload = PayloadGetReply.Parse(data, Header.HeaderSize);
            else
                result.mPayload = Payload.Parse(data, Header.HeaderSize);

            // Any command other than Get requires a valid payload; a malformed one rejects the
            // whole telegram.
            if (result.mPayload == null)
                return null;

            return result;
        }
    }
}
