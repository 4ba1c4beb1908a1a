/*
 * Wizard contract for function block catalogues: besides a display name, description and image, it
 * holds the configuration file name, the elements, the selected blocks and a changed flag, and
 * ValidateConfig takes an original element set and returns a bool.
 */
using System.Collections.Generic;
using NORREFEN.SelraTor.Data.Elements;
using System.Drawing;

namespace NORREFEN.SelraTor.Data
{
    public interface IFunctionBlockCatalogueWizard : IStructureEditorWizard
    {
        string Name { get; }
        string Description { get; }
        Image Image { get; }
   
        string ConfigurationFileName { get; set; }
        SelraTorElements Elements { get; set; }
        List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }
        bool DataChanged { get; set; }
        bool VisibleInToolBar { get; }
        bool ValidateConfig(SelraTorElements original);
    }
}
