using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Interfaces;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.CANConfguration
{
    /// <summary>
    /// A CAN output signal and the image field (a CAN-Out block input) whose value it sends.
    /// </summary>
    public class OutputSignalEntry : ISourceImageOffsetContainer
    {
        public CANSignal_Out_SIG OutputSignal { get; set; }

        public ClassFieldDetails FieldForSourceImageOffset { get; set; }

        /// <summary>
        /// Start of the block's image.
        /// </summary>
        public uint SourceBlockImageStart { get; set; }

        /// <summary>
        /// Offset of the value in the full image.
        /// </summary>
        public uint SourceLocalFullFunctionBlockImageOffset { get; set; }

        public void SetSourceLocalFullFunctionBlockId()
        {
            SourceLocalFullFunctionBlockImageOffset = checked(SourceBlockImageStart + (uint)FieldForSourceImageOffset.FieldOffset);
        }
    }
}
