namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Reply to a clear-error-log request: one byte, 1 when the node cleared its error log and 0
    /// when it failed.
    /// </summary>
    public class ClearErrorLogFrame : Frame
    {
        public const int Length = 1;

        public bool Success { get; set; }

        internal override byte[] ToBytes(byte protocolVersion)
        {
            return new byte[] { Success ? (byte)1 : (byte)0 };
        }

        internal static ClearErrorLogFrame GetClearErrorLogFrame(byte[] data, int offset, byte protocolVersion)
        {
            if (data == null || data.Length - offset < Length)
                return null;

            return new ClearErrorLogFrame { Success = data[offset] == 1 };
        }
    }
}
