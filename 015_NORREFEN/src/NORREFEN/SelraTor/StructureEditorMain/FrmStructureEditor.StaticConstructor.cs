/*
 * Fills the editor form's static settings once, before the class is first used: an initialized
 * flag, a text value, a version taken from the elements data, and a limit.
 */
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.StructureEditorMain {
    public partial class FrmStructureEditor : Form {
        static FrmStructureEditor() {
            FrmStructureEditor.IsInitialized = true;
            FrmStructureEditor.ResourceText = "1.0.0.2";
            // Constructs a SelraTorElements instance just to read its FileVersion.
            FrmStructureEditor.AppVersion = new SelraTorElements().FileVersion;
            FrmStructureEditor.Limit = 10;
        }
    }
}
