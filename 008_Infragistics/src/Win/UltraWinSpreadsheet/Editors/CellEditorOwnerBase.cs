/*
 * Base for cell editor owners: a click never enters edit mode, and key handling asks the
 * spreadsheet's key action mappings for its current state.
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpreadsheet.Editors
{
	internal abstract class CellEditorOwnerBase : SpreadsheetEditorOwnerBase
	{
		internal CellEditorOwnerBase(UltraSpreadsheet spreadsheet)
			: base(spreadsheet)
		{
		}

		public override bool EnterEditModeOnClick(object ownerContext)
		{
			return false;
		}

		public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
		{
			return this.Spreadsheet.KeyActionMappings.IsKeyMapped(keyData, (long)this.Spreadsheet.CurrentState);
		}
	}
}
