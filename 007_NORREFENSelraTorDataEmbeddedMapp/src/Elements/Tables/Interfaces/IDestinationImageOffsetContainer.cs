namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Interfaces
{
    /// <summary>
    /// An entry whose destination lies in a field of a dynamically built image class. Once that
    /// class is built and the field's offset known, SetDestinationLocalFullFunctionBlockId turns
    /// the block's image start plus the field offset into the entry's destination offset.
    /// </summary>
    public interface IDestinationImageOffsetContainer
    {
        ClassFieldDetails FieldForDestinationImageOffset { get; set; }

        void SetDestinationLocalFullFunctionBlockId();
    }
}
