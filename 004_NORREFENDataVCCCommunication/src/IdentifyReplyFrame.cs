/*
 * Identify reply frame: a 32-byte device type field, a 64-byte operating-system field, then the
 * engine-state payload of the base SetEngineStateFrame. Serializing writes the two text fields
 * into a fixed 165-byte buffer and appends the base bytes after them. Parsing reads the text
 * fields and hands the remaining bytes to SetEngineStateFrame.FromBytes, copying its state,
 * configuration name and start time into the new frame.
 */
using System;
using System.Text;

namespace NORREFEN.Data.VCCCommunication
{
    public class IdentifyReplyFrame : SetEngineStateFrame, IDeviceIdentification, IEngineState
    {
        /// <summary>
        /// Parse requires at least this many bytes after the offset. The two text fields take 96
        /// bytes, which leaves 69 for the base payload.
        /// </summary>
        private const int FrameLength = 165;
        private const int DeviceTypeLength = 32;
        private const int OperatingSystemLength = 64;
        private const int ConfigurationNameLength = 64;

        public string DeviceType { get; set; }
        public string OperatingSystem { get; set; }

        public IdentifyReplyFrame()
        {
        }

        internal override byte[] ToBytes(byte protocolVersion)
        {
            byte[] bytes;
            var offset = 0;

            if (protocolVersion != 0x00)
            {
                var baseBytes = base.ToBytes(protocolVersion);
                bytes = new byte[FrameLength];

                var deviceName = Encoding.UTF8.GetBytes(DeviceType);
                // At most 31 bytes are copied, so the last byte of the field stays zero as a
                // terminator and longer text is cut. The offset then advances by the full field
                // width.
                Buffer.BlockCopy(deviceName, 0, bytes, offset, Math.Min(deviceName.Length, DeviceTypeLength - 1));
                offset += DeviceTypeLength;

                var operatingSystem = Encoding.UTF8.GetBytes(OperatingSystem);
                Buffer.BlockCopy(operatingSystem, 0, bytes, offset, Math.Min(operatingSystem.Length, OperatingSystemLength - 1));
                offset += OperatingSystemLength;

                // The base bytes start at offset 96. If they are longer than the 69 bytes left,
                // BlockCopy throws.
                Buffer.BlockCopy(baseBytes, 0, bytes, offset, baseBytes.Length);
            }
            else throw new NotImplementedException("Implement me");

            return bytes;
        }

        internal static IdentifyReplyFrame Parse(byte[] data, byte protocolVersion)
        {
            return Parse(data, 0, protocolVersion);
        }

        internal static IdentifyReplyFrame Parse(byte[] data, int offset, byte protocolVersion)
        {
            if (data == null)
            {
                return null;
            }
            
            bool notValid = (data.Length - offset) < FrameLength;
            if (notValid)
            {
                return null;
            }

            IdentifyReplyFrame retVal = null;

            if (protocolVersion != 0x00)
            {
                retVal = new IdentifyReplyFrame();
                
                // The whole fixed-width field is read, then the trailing NUL padding is stripped.
                retVal.DeviceType = Encoding.UTF8.GetString(data, offset, DeviceTypeLength).TrimEnd('\0');
                offset += DeviceTypeLength;

                retVal.OperatingSystem = Encoding.UTF8.GetString(data, offset, OperatingSystemLength).TrimEnd('\0');
                offset += OperatingSystemLength;
            }
            else throw new NotImplementedException("Implement me");

            // The base fields begin at offset + 96. If they fail to parse, the whole reply is
            // rejected with null.
            var baseFrame = SetEngineStateFrame.FromBytes(data, offset, protocolVersion);
            if (baseFrame != null)
            {
                retVal.EngineState = baseFrame.EngineState;
                retVal.ConfigurationName = baseFrame.ConfigurationName;
                retVal.StartTime = baseFrame.StartTime;
            }
            else return null;

            return retVal;
        }
    }
}
