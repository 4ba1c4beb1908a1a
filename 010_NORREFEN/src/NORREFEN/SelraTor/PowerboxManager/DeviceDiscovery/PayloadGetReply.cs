/*
 * Extends the base discovery payload with two strings, Version and EPK. GetBytes writes the base
 * payload bytes first, then each string as a one-byte length followed by its
 * Telegram.DefaultEncoding bytes. Parse reverses this: it reads the base payload at the offset,
 * skips RecordSize bytes, and then reads the two length-prefixed strings. Any shortfall in the
 * data makes Parse return null rather than throw.
 */
namespace NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery
{
    class PayloadGetReply : Payload
    {
        /// <summary>
        /// Parse rejects input with fewer than this many bytes remaining from the offset, before
        /// reading anything.
        /// </summary>
        private static int MinLength = 34;
        
        private static readonly string DefaultVersion = string.Empty;
        private string mVersion = DefaultVersion;

        private static readonly string DefaultEPK = string.Empty;
        private string mEPK = DefaultEPK;

        #region Properties

        public string Version
        {
            get { return mVersion; }
            set
            {
                // Null is rejected so GetBytes can encode without checks; an empty string is
                // allowed and serializes as a single zero length byte.
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value));
                }

                if (value.Length > byte.MaxValue)
                {
                    throw new System.ArgumentOutOfRangeException(nameof(value));
                }

                mVersion = value;
            }
        }

        public string EPK
        {
            get { return mEPK; }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value));
                }

                if (value.Length > byte.MaxValue)
                {
                    throw new System.ArgumentOutOfRangeException(nameof(value));
                }

                mEPK = value;
            }
        }

        #endregion
        internal override byte[] GetBytes()
        {
            // > These are our bytes
            byte[] targetBytes;
            
            // > Get base bytes
            byte[] baseBytes = base.GetBytes();

            byte[] byteVersion = Telegram.DefaultEncoding.GetBytes(mVersion);
            byte[] byteEpk = Telegram.DefaultEncoding.GetBytes(mEPK);

            // The size is the base bytes plus a length byte and text for each string. For example,
            // Version "1.2" and an empty EPK give the base length + 1 + 3 + 1 + 0.
            targetBytes = new byte[baseBytes.Length + 1 + byteVersion.Length + 1 + byteEpk.Length];

            System.Buffer.BlockCopy(baseBytes, 0, targetBytes, 0, baseBytes.Length);
            int bytePosition = baseBytes.Length;

            // > Write version
            targetBytes[bytePosition++] = (byte)byteVersion.Length;
            System.Buffer.BlockCopy(byteVersion, 0, targetBytes, bytePosition, byteVersion.Length);
            bytePosition += byteVersion.Length;

            // > Write epk
            targetBytes[bytePosition++] = (byte)byteEpk.Length;
            System.Buffer.BlockCopy(byteEpk, 0, targetBytes, bytePosition, byteEpk.Length);

            // > Return created bytes
            return targetBytes;
        }

        /// <summary>
        /// Returns null for null data, too few bytes, a failed base parse, or a length prefix that
        /// runs past the end. Only FNumber and SerialNumber are taken from the base parse.
        /// </summary>
        internal static PayloadGetReply Parse(byte[] data, int offset)
        {
            if (data == null)
                return null;

            if (data.Length - offset < MinLength)
                return null;

            // Payload
            Payload payload = Payload.Parse(data, offset);
            if (payload == null)
                return null;
            // The offset now points at the Version length byte that follows the base payload.
            offset += RecordSize;

            PayloadGetReply result = new PayloadGetReply()
            {
                FNumber = payload.FNumber,
                SerialNumber = payload.SerialNumber
            };

            //  Version
            byte len = data[offset++];
            // The check needs len + 1 bytes so that EPK's length byte is still available after the
            // version text. For example, len 3 needs at least 4 remaining bytes.
            if (data.Length - offset < len + 1)
                return null;
            result.mVersion = Telegram.DefaultEncoding.GetString(data, offset, len);
            offset += len;

            // EPK
            len = data[offset++];
            if (data.Length - offset < len)
                return null;
            // EPK is the last field; any bytes after it are ignored.
            result.mEPK = Telegram.DefaultEncoding.GetString(data, offset, len);

            return result;
        }

    }
}
