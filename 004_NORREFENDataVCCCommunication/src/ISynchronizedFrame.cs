/*
 * Frames implementing this carry a settable ushort sequence number.
 */
namespace NORREFEN.Data.VCCCommunication
{
    public interface ISynchronizedFrame
    {
        ushort SequenceNumber { get; set; }
    }
}
