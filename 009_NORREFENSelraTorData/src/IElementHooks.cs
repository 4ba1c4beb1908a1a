/*
 * Hook contract around element sets: New takes the original and returns a bool, and Saved takes a
 * clone together with its file name.
 */
using System.Drawing;
using NORREFEN.SelraTor.Data.Elements;


namespace NORREFEN.SelraTor.Data
{
    public interface IElementHooks : IStructureEditorWizard
    {
        string Name { get; }
        string Description { get; }
        Image Image { get; }
        bool New(SelraTorElements orginal);
        void Saved(SelraTorElements clone, string fileName);
    }
}
