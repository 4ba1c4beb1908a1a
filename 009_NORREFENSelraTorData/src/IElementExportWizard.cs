/*
 * Export wizard contract: a name, description and image for display, and Initialize, which hands
 * the wizard the elements.
 */
using System.Drawing;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    public interface IElementExportWizard
    {
        string Description { get; }
        string Name { get; }
        Image Image { get; }
        void Initialize(SelraTorElements elements);

    }
}
