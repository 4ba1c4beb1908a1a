/*
 * Holds the spreadsheet shared by the editor owners and answers the queries common to them: design
 * mode, host control, button and scroll bar styling, and left-click entry into edit mode.
 * Subclasses choose the editor, the value and the appearance.
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpreadsheet.Editors
{
	internal abstract class SpreadsheetEditorOwnerBase : EmbeddableEditorOwnerBase
	{
		private UltraSpreadsheet spreadsheet;

		internal SpreadsheetEditorOwnerBase(UltraSpreadsheet spreadsheet)
		{
			this.spreadsheet = spreadsheet;
		}

		public override bool DesignMode
		{
			get { return this.Spreadsheet.IsDesignMode; }
		}

		public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
		{
			buttonStyle = UIElementButtonStyle.VistaTrackMouseOverButton;
			return true;
		}

		public override Control GetControl(object ownerContext)
		{
			return this.Spreadsheet;
		}

		public override UltraWinScrollBar.ScrollBarViewStyle GetScrollBarViewStyle(object ownerContext)
		{
			return UltraWinScrollBar.ScrollBarViewStyle.Office2007;
		}

		public override UltraWinScrollBar.ScrollBarLook GetScrollBarLook(object ownerContext)
		{
			return this.Spreadsheet.ScrollBarLook;
		}

		public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
		{
			// By the time we are notified, this could now be the 
			// embedded element within the actual element.
			//
			embeddableElem = embeddableElem.HighestLevelEmbeddableElement;

			UltraSpreadsheet spreadsheet = this.Spreadsheet;

			// Only a left button press enters edit mode, and only when the spreadsheet allows the
			// element to take keyboard focus; other buttons do nothing here.
			if (e.MouseArgs.Button == System.Windows.Forms.MouseButtons.Left &&
				spreadsheet.CanSetKeyboardFocusedObject(embeddableElem))
			{
				spreadsheet.EnterEditModeOnEditor(embeddableElem, true);
			}
		}

		internal UltraSpreadsheet Spreadsheet
		{
			get { return this.spreadsheet; }
		}
	}
}
