/*
 * Base type for protocol frames, with a dispatcher that turns a received header plus payload bytes
 * into the matching concrete frame. Decode first requires that the bytes after the offset match
 * the header's FrameLength exactly. It then picks a parser from the command code, the command
 * group and the direction, because each command code has one meaning in the data group and another
 * in the management group. Null input, a length mismatch or a combination with no case yields
 * null.
 */
namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Generic frame. Should be derived for concrete frames.
    /// Represents all messages exchanged between VC communication module and various data acquisition software interfaces.
    /// </summary>
    public abstract class Frame
    {
        /// <summary>
        /// Max transfer payload.
        /// </summary>
        public const int MaxSize = 1024;

        /// <summary>
        /// Serializes the payload only. Derived frames choose their field layout and byte order
        /// from protocolVersion.
        /// </summary>
        internal abstract byte[] ToBytes(byte protocolVersion);

        internal static Frame Decode(Header header, byte[] data)
        {
            return
                header != null && data != null 
                    ? Decode(header, data, 0)
                    : null;
        }

        private static bool CheckHeader(Header header, byte[] data, int offset)
        {
            // Equality is exact, so a payload with extra trailing bytes is rejected as well as a
            // short one. For example, 10 bytes read from offset 2 need a FrameLength of 8.
            return data.Length - offset == header.FrameLength;
        }

        internal static Frame Decode(Header header, byte[] data, int offset)
        {
            if (header != null && data != null)
            {
                bool validHeader = CheckHeader(header, data, offset);
                if (!validHeader)
                {
                    return null;
                }

                var isDataExchange = header.CommandGroup == CommandGroups.Data;
                var isManagement = header.CommandGroup == CommandGroups.Management;
                var command = header.Command;
                var replyDirection = header.Direction == Directions.Reply;

                switch (command)
                {
                    // In the data group a heartbeat is decoded in either direction, while the
                    // identify meaning of the same code is decoded only as a management reply.
                    case Commands.HeartbeatOrIdentify when isDataExchange:
                        return HeartbeatFrame.FromRawDataFrame(data, offset, header.ProtocolVersion);
                    case Commands.HeartbeatOrIdentify when isManagement && replyDirection:
                        return IdentifyReplyFrame.Parse(data, offset, header.ProtocolVersion);
                    
                    case Commands.SynchronizationOrSetEngineState when isDataExchange && replyDirection:
                        return SynchronizationReplyFrame.Parse(data, offset, header.ProtocolVersion);
                    // Data transfer in the data group is decoded regardless of direction.
                    case Commands.DataTransferOrGetConfigs when isDataExchange:
                        return SynchronizedDataTransferFrame.FromRawDataFrame(data, offset, header.ProtocolVersion);
                    case Commands.SynchronizationOrSetEngineState when isManagement && replyDirection:
                        // A management reply to a set-engine-state command comes back as a plain
                        // SetEngineStateFrame.
                        return SetEngineStateFrame.FromBytes(data, offset, header.ProtocolVersion);
                    
                    case Commands.DataTransferOrGetConfigs when replyDirection && isManagement:
                        return GetConfigsReplyFrame.GetGetConfigsReplyFrame(data, offset, header.ProtocolVersion);
                    
                    case Commands.LostMessageOrReadErrorLog when isManagement && replyDirection:
                        return ReadErrorLogReplyFrame.GetReadErrorLogReplyFrame(data, offset, header.ProtocolVersion);
                    case Commands.DataRequestOrClearErrorLog when isManagement && replyDirection:
                        return ClearErrorLogFrame.GetClearErrorLogFrame(data, offset, header.ProtocolVersion);
                    case Commands.CommandMessageOrReadMILState when isManagement && replyDirection:
                        return MILStateReplyFrame.GetMILStatesReplyFrame(data, offset, header.ProtocolVersion);
                }

            }

            return null;
        }
    }
}
