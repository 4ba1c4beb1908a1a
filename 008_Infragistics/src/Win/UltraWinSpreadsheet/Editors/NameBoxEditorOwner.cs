/*
 * Supplies the name box editor with its editor, value, element and appearance, all taken from the
 * owning spreadsheet. The value comes from the spreadsheet implementation. The element is found by
 * walking the control's element tree. Appearance is resolved first by the formula bar and then by
 * the base for whatever is left. The value list is created on first use and reused after that.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSpreadsheet.UIElements;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Core;

namespace Infragistics.Win.UltraWinSpreadsheet.Editors
{
	internal class NameBoxEditorOwner : SpreadsheetEditorOwnerBase
	{
		#region Member Variables

		private ValueList valueList;

		#endregion // Member Variables

		#region Constructor
		internal NameBoxEditorOwner(UltraSpreadsheet spreadsheet)
			: base(spreadsheet)
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region EnterEditModeOnClick

		public override bool EnterEditModeOnClick(object ownerContext)
		{
			return false;
		}

		#endregion // EnterEditModeOnClick

		#region GetEditor

		public override EmbeddableEditorBase GetEditor(object ownerContext)
		{
			return this.Spreadsheet.NameBoxEditor;
		}

		#endregion // GetEditor

		#region GetEditorElement

		public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
		{
			UIElement mainUIElement = ((IUltraControlElement)(this.Spreadsheet)).MainUIElement;
			if (mainUIElement == null)
				return null;

			// Two-step search: first the name box element under the control's main element, then
			// the editor's own element type inside it; if either step finds nothing, the result is
			// null.
			mainUIElement = mainUIElement.GetDescendant(typeof(NameBoxUIElement)) as EmbeddableUIElementBase;
			if (mainUIElement == null)
				return null;

			Type editorType = this.GetEditor(ownerContext).GetEmbeddableElementType();
			return mainUIElement.GetDescendant(editorType) as EmbeddableUIElementBase;
		}

		#endregion // GetEditorElement

		#region GetValue

		public override object GetValue(object ownerContext)
		{
			return this.Spreadsheet.Implementation.NameBoxValue;
		}

		#endregion // GetValue

		#region GetValueList

		public override IValueList GetValueList(object ownerContext)
		{
			return this.ValueList;
		}

		#endregion // GetValueList		

		#region IsKeyMapped

		public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
		{
			// Only a bare Tab is claimed here; Shift+Tab carries a modifier bit, so it fails this
			// equality and falls through to the base check.
			if (keyData == Keys.Tab)
				return true;

			return base.IsKeyMapped(keyData, element);
		}

		#endregion // IsKeyMapped

		#region IsMultiLine

		public override bool IsMultiLine(object ownerContext)
		{
			return false;
		}

		#endregion // IsMultiLine

		#region ResolveAppearance

		public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			// Only the Text and Main areas take the formula bar's name box appearance, with hot
			// tracking as the only state passed; other areas go straight to the base.
			if (area == EmbeddableEditorArea.Text || EmbeddableEditorArea.Main == area)
			{
				States states = States.None;
				
				if (hotTracking)
					states = States.HotTracking;

				this.Spreadsheet.FormulaBar.ResolveNameBoxAppearance(ref appearance, ref requestedProps, states);
			}

			return base.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
		}

		#endregion // ResolveAppearance

		#endregion // Base Class Overrides

		#region Properties

		#region ValueList

		public ValueList ValueList
		{
			get
			{
				// Created lazily and then cached, so every GetValueList call returns the same
				// instance.
				if (this.valueList == null)
				{
					this.valueList = new ValueList();
				}

				return this.valueList;
			}
		}

		#endregion // ValueList
		#endregion //Properties
	}
}
