using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Interfaces;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Container
{
    /// <summary>
    /// Holds the half of an internal link known when the first of its two blocks is processed:
    /// the block id and the image field of that end. The generator completes the link when it
    /// meets the other end, reading the offset resolved here in the meantime.
    /// </summary>
    public class VariableCallTableEntryTempContainer : ISourceImageOffsetContainer, IDestinationImageOffsetContainer
    {
        public VariableCallTableEntryTempContainer(SelraTorVariable variable, CallTableEntryContainer callTableEntry,
            ushort sourceLocalFunctionBlockId, uint sourceLocalFullFunctionBlockImageOffset, ushort connectorId,
            ushort destinationLocalFunctionBlockId, uint destinationLocalFullFunctionBlockImageOffset)
        {
            Variable = variable;
            CallTableEntry = callTableEntry;
            SourceLocalFunctionBlockId = sourceLocalFunctionBlockId;
            SourceLocalFullFunctionBlockImageOffset = sourceLocalFullFunctionBlockImageOffset;
            ConnectorId = connectorId;
            DestinationLocalFunctionBlockId = destinationLocalFunctionBlockId;
            DestinationLocalFullFunctionBlockImageOffset = destinationLocalFullFunctionBlockImageOffset;
        }

        public SelraTorVariable Variable { get; private set; }

        /// <summary>
        /// Call table entry of the block that was processed first.
        /// </summary>
        public CallTableEntryContainer CallTableEntry { get; private set; }

        public ushort ConnectorId { get; private set; }

        public ushort SourceLocalFunctionBlockId { get; private set; }

        public uint SourceLocalFullFunctionBlockImageOffset { get; private set; }

        public ushort DestinationLocalFunctionBlockId { get; private set; }

        public uint DestinationLocalFullFunctionBlockImageOffset { get; private set; }

        public ClassFieldDetails FieldForSourceImageOffset { get; set; }

        public uint SourceBlockImageStart { get; set; }

        public ClassFieldDetails FieldForDestinationImageOffset { get; set; }

        public uint DestinationBlockImageStart { get; set; }

        public void SetSourceLocalFullFunctionBlockId()
        {
            SourceLocalFullFunctionBlockImageOffset = checked(SourceBlockImageStart + (uint)FieldForSourceImageOffset.FieldOffset);
        }

        public void SetDestinationLocalFullFunctionBlockId()
        {
            DestinationLocalFullFunctionBlockImageOffset = checked(DestinationBlockImageStart + (uint)FieldForDestinationImageOffset.FieldOffset);
        }
    }
}
