namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Interfaces
{
    /// <summary>
    /// An entry whose source lies in a field of a dynamically built image class. Once that class
    /// is built and the field's offset known, SetSourceLocalFullFunctionBlockId turns the block's
    /// image start plus the field offset into the entry's source offset.
    /// </summary>
    public interface ISourceImageOffsetContainer
    {
        ClassFieldDetails FieldForSourceImageOffset { get; set; }

        void SetSourceLocalFullFunctionBlockId();
    }
}
