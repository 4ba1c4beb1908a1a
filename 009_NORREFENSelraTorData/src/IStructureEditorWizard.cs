namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Common type of the wizard libraries that the structure editor loads from its wizards
    /// folder; what a wizard does is told by the interfaces it implements as well
    /// (<see cref="IElementHooks"/>, <see cref="IFunctionBlockCatalogueWizard"/>,
    /// <see cref="ICopyPasteHooks"/>).
    /// </summary>
    public interface IStructureEditorWizard
    {
    }
}
