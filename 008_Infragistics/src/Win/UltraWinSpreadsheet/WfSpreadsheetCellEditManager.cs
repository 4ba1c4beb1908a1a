/*
 * Binds the shared edit-cell manager to the Windows Forms control, with the control's
 * FormattedLinkEditor as the editor. On entering edit mode it turns the cell value into editor
 * text, puts the editor into edit mode and sets vertical distribution. It then queues any initial
 * typed text or selects everything. Formatted strings, and formats that call for it, become
 * formatted markup; other values use plain edit text. Clipboard and history commands go to the
 * editor and then resync the formula text box, and other commands fall back to the base font
 * handling. It also measures the preferred editor width in unzoomed units, turns caret positioning
 * into a synthesized mouse down, and reads undo and redo availability from editor state flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Controls.Grids.Core;
using Infragistics.Documents.Excel;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinSpreadsheet.UIElements;

namespace Infragistics.Win.UltraWinSpreadsheet
{
	internal class WfSpreadsheetCellEditManager : SpreadsheetCellEditManager<FormattedLinkEditor>
	{
		#region Member Variables

		private readonly UltraSpreadsheet _control ;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// The base receives the control's Implementation as its spreadsheet, and the control
		/// itself is kept for Windows Forms work.
		/// </summary>
		internal WfSpreadsheetCellEditManager( UltraSpreadsheet control)
			: base(control.Implementation)
		{
			_control = control ;
		}

		#endregion // Constructor

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Casts the owner's render cache to WfSpreadsheetRenderCache, so any other cache type
		/// throws InvalidCastException here.
		/// </summary>
		internal Font GetBaseFont()
		{
			WfSpreadsheetRenderCache renderCache = (WfSpreadsheetRenderCache)this.SheetManager.OwnerState.RenderCache;
			return renderCache.GetWinFormsTextMetricsProviderFont(this.EditInfo.Format);
		}

		internal void UpdateEditModeFontInternal()
		{
			this.UpdateEditModeFont();
		}

		#endregion // Internal Methods

		#region Protected Methods

		#region CanExecuteCommandOverride

		protected override bool CanExecuteCommandOverride(SpreadsheetCommandType command, FormattedLinkEditor editor)
		{
			return base.CanExecuteCommandOverride(command, editor);
		}

		#endregion // CanExecuteCommandOverride

		#region ExecuteCommandOverride

		/// <summary>
		/// Each of the five editor actions is followed by a resync of the formula text box so it
		/// matches the edited text. Undo and redo reach this method without command events, as the
		/// base ExecuteCommand suppresses them.
		/// </summary>
		protected override bool ExecuteCommandOverride(SpreadsheetCommandType command, FormattedLinkEditor editor)
		{
			switch (command)
			{
				case SpreadsheetCommandType.Undo:
					editor.PerformAction(FormattedLinkEditorAction.Undo, false, false);
					this.Control.SynchFormulaTextBoxToCellSelectionifNeeded();
					return true;

				case SpreadsheetCommandType.Redo:
					editor.PerformAction(FormattedLinkEditorAction.Redo, false, false);
					this.Control.SynchFormulaTextBoxToCellSelectionifNeeded();
					return true;

				case SpreadsheetCommandType.Cut:
					editor.PerformAction(FormattedLinkEditorAction.Cut, false, false);
					this.Control.SynchFormulaTextBoxToCellSelectionifNeeded();
					return true;

				case SpreadsheetCommandType.Copy:
					editor.PerformAction(FormattedLinkEditorAction.Copy, false, false);
					this.Control.SynchFormulaTextBoxToCellSelectionifNeeded();
					return true;

				case SpreadsheetCommandType.Paste:
					editor.PerformAction(FormattedLinkEditorAction.Paste, false, false);
					this.Control.SynchFormulaTextBoxToCellSelectionifNeeded();
					return true;

				default:
					return base.ExecuteCommandOverride(command, editor);
			}
		}

		#endregion // ExecuteCommandOverride

		/// <summary>
		/// Edit mode is possible only once the control's window handle exists.
		/// </summary>
		protected override bool IsCapableOfEditMode
		{
			get
			{
				return this._control.IsHandleCreated;
			}
		}

		protected override void OnEnteredEditMode(string initialText, bool disableArrowKeyNavigation, bool skipShiftFocus, bool preserveStateForIme)
		{
			SpreadsheetCell editCell = this.EditCell;
			object val = this.SheetManager.GetCellValue(editCell);

			// A formatted string keeps its runs by turning into a formatted text document and then
			// markup for the editor, at the current zoom.
			FormattedString fmtStr = val as FormattedString;
			if (fmtStr != null)
			{
				var textAlignment = this.EditInfo.ValueInfo.HorizontalAlignment.ToIGTextAlignment();
				var editInfo = this.EditInfo;
				var doc = fmtStr.CreateFormattedTextDocument(textAlignment, editInfo.Format, editInfo.IsVisitedHyperlink);
				string formattedText = SpreadsheetUtilities.CreateFormattedText(doc, this.Control.Workbook, textAlignment, editInfo.Format.VerticalAlignmentResolved, this.SheetManager.ZoomLevel, true);

				// update control value
				this.Control.CellValue = formattedText;
			}
			else
			{
				// Non-formatted values use their edit text for the worksheet and format. A format
				// that ShouldUseFormattedTextForStringValue flags still goes through markup.
				string stringVal = val.GetEditText(this.SheetManager.Worksheet, this.EditInfo.Format);

				if (WfSpreadsheetRenderCache.ShouldUseFormattedTextForStringValue(this.EditInfo.Format))
				{
					var textAlignment = this.EditInfo.ValueInfo.HorizontalAlignment.ToIGTextAlignment();
					var editInfo = this.EditInfo;
					var doc = stringVal.CreateFormattedTextDocument(this.Control.Workbook, textAlignment, editInfo.Format, editInfo.IsVisitedHyperlink);
					string formattedText = SpreadsheetUtilities.CreateFormattedText(doc, this.Control.Workbook, textAlignment, editInfo.Format.VerticalAlignmentResolved, this.SheetManager.ZoomLevel, true);

					// update control value
					this.Control.CellValue = formattedText;
				}
				else
				{
					this.Control.CellValue = stringVal;
				}
			}

			// Focus moves into the editor unless the caller asked to skip the focus shift.
			this.Control.EnsureCellEditorInEditMode(!skipShiftFocus);

			FormattedTextUIElement element = this.Control.GetFormattedTextElementForTheInPlaceEditor();
			if (element != null)
			{
				VerticalCellAlignment verticalAlignment = this.EditInfo.ValueInfo.VerticalAlignment;

				switch (verticalAlignment)
				{
					case VerticalCellAlignment.Automatic:
					case VerticalCellAlignment.Top:
					case VerticalCellAlignment.Center:
					case VerticalCellAlignment.Bottom:
					{
						SpreadsheetUtilities.ConvertToVAlign(verticalAlignment);
						// Automatic, top, center and bottom clear any distribution; only justify
						// and distributed set one.
						element.VerticalDistribution = null;

						break;
					}

					case VerticalCellAlignment.Justify:
						element.VerticalDistribution = Infragistics.Win.FormattedLinkLabel.VerticalDistribution.Justified;
						break;

					case VerticalCellAlignment.Distributed:
						element.VerticalDistribution = Infragistics.Win.FormattedLinkLabel.VerticalDistribution.Distributed;
						break;
				}
			}

			if (initialText != null)
			{
				// BeginInvoke defers applying the typed text until the current message is
				// processed, after the editor has entered edit mode.
				this.Control.BeginInvoke(
					new SetInitialCellTextAfterEnteringEditModeDelegate(this.Control.SetInitialCellTextAfterEnteringEditMode),
					initialText);
			}
			else if (!preserveStateForIme)
			{
				FormattedLinkEditor editor;
				// With no initial text and no IME state to keep, selecting everything makes the
				// next keystroke replace the whole value.
				if (this.TryGetEditor(out editor))
				{
					editor.PerformAction(FormattedLinkEditorAction.SelectAll, false, false);
				}
			}
		}

		protected override void OnBringEditCellIntoView()
		{
		}

		/// <summary>
		/// Example: the editor reports 104 px, minus 4 for insets gives 100. At zoom 1.25 that is
		/// 80, and with left and right indents of 2 and 0 the result is 82.
		/// </summary>
		protected override double CalculatePreferredEditorWidth()
		{
			// Get total pixel size of contents visible in the editor.
			UltraSpreadsheet control = this.Control;
			Size size = control.CellEditor.GetSize(control.CellEditorOwner, control.cellEditorOwnerContext, false, true, false);
			// Subtract extra pixels added for border and padding insets.
			size.Width -= 4;

			// Divide pixels by zoom level to get unzoomed size in logical pixels units.
			double unzoomedWidth = size.Width / this.SheetManager.ZoomLevel;
			// Add indent values to width.
			unzoomedWidth += this.EditInfo.ValueInfo.LeftIndent + this.EditInfo.ValueInfo.RightIndent;

			return unzoomedWidth;
		}

		protected override bool CanEnterEditMode(SpreadsheetPane pane)
		{
			return true;
		}

		protected override EditModeWorkbookFont CreateEditFont()
		{
			return new WfEditModeWorkbookFont(this);
		}

		protected override ISpreadsheetEditorValue GetCurrentValueOverride()
		{
			UltraSpreadsheet control = this.Control;
			return new SpreadsheetEditorValue(control.CellEditor, control.CellEditorOwner, control.cellEditorOwnerContext, this.EditInfo.Format, this.GetBaseFont(), this.SheetManager.ZoomLevel);
		}

		protected override void OnExitedEditMode()
		{
			this.Control.CellEditor.ExitEditMode(true, false);
		}

		#endregion // Protected Methods

		#region Internal Methods

		internal override void Initialize()
		{
		}

		internal override void InitializeNotInEditCellValue()
		{
		}

		internal override void OnCellEditModeChanged()
		{
		}

		/// <summary>
		/// The point is relative to the scroll region panel. Adding the panel's origin and rounding
		/// away from zero gives editor coordinates; for example, 10.5 plus 20 is 30.5, which rounds
		/// to 31. A single left-button press is then sent to the element under that point. If that
		/// element requests capture, the control element captures the mouse for it.
		/// </summary>
		internal override void PositionCaret(PointF relativePt, bool captureMouse)
		{
			UltraSpreadsheetUIElement mainElement = this._control.UIElement;

			if (mainElement == null || mainElement.Disposed)
				return;

			// Brings the element tree up to date before it is hit-tested.
			mainElement.VerifyChildElements();

			SpreadsheetPane paneForEditor = PaneForEditor;
			if (paneForEditor == null)
				return;

			var scrollRegionElement = paneForEditor.Panel;
			if (scrollRegionElement == null)
				return;

			FormattedLinkEditor editor;
			if (!this.TryGetEditor(out editor))
				return;

			FormattedLinkEmbeddableUIElement editorElement = editor.ElementBeingEdited;
			if (editorElement == null)
				return;

			int relativeX = (int)Math.Round((double)(relativePt.X + scrollRegionElement.Rect.X), MidpointRounding.AwayFromZero);
			int relativeY = (int)Math.Round((double)(relativePt.Y + scrollRegionElement.Rect.Y), MidpointRounding.AwayFromZero);

			UIElement hitTestElement = editorElement.ElementFromPoint(new Point(relativeX, relativeY));

			if (hitTestElement != null)
			{
				MouseEventArgs mEvent = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, relativeX, relativeY, 0);
				UIElement uiElementCaptureState = null;
				hitTestElement.OnMouseDown(mEvent, false, ref uiElementCaptureState);

				if (uiElementCaptureState != null)
					mainElement.ControlElement.CaptureMouseForElement(uiElementCaptureState);
			}
		}

		/// <summary>
		/// Outside edit mode the formula box shows the active cell's text; during editing it is
		/// left unchanged.
		/// </summary>
		internal override void UpdateFormulaText()
		{
			if (!this.Control.IsInEditMode)
			{
				this.Control.FormulaTextBoxValue = this.GetActiveCellTextForFormulaBar();
			}
		}

		#endregion // Internal Methods

		#region SetInitialCellTextAfterEnteringEditModeDelegate

		delegate void SetInitialCellTextAfterEnteringEditModeDelegate(string initialText);

		#endregion  // SetInitialCellTextAfterEnteringEditModeDelegate

		#endregion // Methods

		#region Properties

		public UltraSpreadsheet Control
		{
			get { return _control; }
		}

		#region Base Class Overrides

		/// <summary>
		/// Redo is possible only with an editor whose state includes the CanRedo flag; CanUndo
		/// below tests CanUndo the same way.
		/// </summary>
		internal override bool CanRedo
		{
			get 
			{
				FormattedLinkEditor editor;
				return this.TryGetEditor(out editor) && (editor.CurrentState & FormattedLinkEditorState.CanRedo) == FormattedLinkEditorState.CanRedo; 
			}
		}

		internal override bool CanUndo
		{
			get 
			{
				FormattedLinkEditor editor;
				return this.TryGetEditor(out editor) && (editor.CurrentState & FormattedLinkEditorState.CanUndo) == FormattedLinkEditorState.CanUndo; 
			}
		}

		/// <summary>
		/// The control's cell editor; if it is null, TryGetEditor fails and all editor commands are
		/// unavailable.
		/// </summary>
		protected override FormattedLinkEditor Editor
		{
			get { return this._control.CellEditor; }
		}
		#endregion

		#endregion // Properties
	}
}
