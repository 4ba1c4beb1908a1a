/*
 * Routes spreadsheet commands to the in-place cell editor while a cell is being edited. The sealed
 * CanExecuteCommand and ExecuteCommand first get the editor through TryGetEditor, which fails
 * outside edit mode or when the abstract Editor property yields null, and only then hand off to
 * the virtual overrides. ExecuteCommand wraps the override in the spreadsheet's executing and
 * executed events, except for undo and redo, which always run without events. The base
 * ExecuteCommandOverride toggles or steps properties of the active selection's font. Subclasses
 * handle editor-specific commands and fall back to it for the rest.
 */
using System;
using Infragistics.Controls;
using Infragistics.Shared;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// An abstract class that describes the operations to be carried out when executing commands on the edit cell in the spreadsheet.
	/// </summary>
	/// <typeparam name="TEditor">Type of the editor.</typeparam>
	internal abstract class SpreadsheetCellEditManager<TEditor> : SpreadsheetCellEditManager where TEditor : class
	{
		#region Constructor

		internal SpreadsheetCellEditManager(Spreadsheet spreadsheet)
			: base(spreadsheet)
		{
		}

		#endregion // Constructor

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Without an editor no command is offered, so false is returned before the override is
		/// consulted.
		/// </summary>
		internal sealed override bool CanExecuteCommand(SpreadsheetCommandType command)
		{
			TEditor editor;
			if (!this.TryGetEditor(out editor))
				return false;

			return this.CanExecuteCommandOverride(command, editor);
		}

		/// <summary>
		/// Returns true when the command ran or an executing handler cancelled it. Returns false
		/// when there is no editor or the override did not handle the command, and then no executed
		/// event is raised.
		/// </summary>
		internal sealed override bool ExecuteCommand(SpreadsheetCommandType command, bool canRaiseCommandEvents = true)
		{
			TEditor editor;
			if (!this.TryGetEditor(out editor))
				return false;

			switch (command)
			{
				// Undo and redo never raise the executing or executed events, even when the caller
				// asked for them.
				case SpreadsheetCommandType.Undo:
				case SpreadsheetCommandType.Redo:
					canRaiseCommandEvents = false;
					break;
			}

			if (canRaiseCommandEvents)
			{
				// The event arguments carry a null cell and the editor, because the command acts
				// on the editor and not on a worksheet cell.
				SpreadsheetCommandExecutingEventArgs executingEvent = new SpreadsheetCommandExecutingEventArgs(command, (SpreadsheetCell)null, editor);
				this.Spreadsheet.OnCommandExecuting(executingEvent);

				// A cancelled command reports true, so callers treat it as handled, and the
				// override never runs.
				if (executingEvent.Cancel)
					return true;
			}

			if (!ExecuteCommandOverride( command, editor))
				return false;

			if (canRaiseCommandEvents)
			{
				SpreadsheetCommandExecutedEventArgs executedEvent = new SpreadsheetCommandExecutedEventArgs(command, (SpreadsheetCell)null, editor);
				this.Spreadsheet.OnCommandExecuted(executedEvent);
			}

			return true;
		}

		#endregion // Internal Methods

		#region Protected Methods

		#region CanExecuteCommandOverride

		/// <summary>
		/// In edit mode wrap text and indentation are turned down, as ExecuteCommandOverride cannot
		/// run them; every other command is offered once an editor is found, and subclasses can
		/// narrow it.
		/// </summary>
		protected virtual bool CanExecuteCommandOverride(SpreadsheetCommandType command, TEditor editor)
		{
			if (this.Spreadsheet.IsInEditMode)
			{
				switch (command)
				{
					// Other commands, such as the clipboard and history commands that subclasses
					// run, keep the true result below.
					default:
						break;

					case SpreadsheetCommandType.ToggleWrapText:
					case SpreadsheetCommandType.IncreaseIndentation:
					case SpreadsheetCommandType.DecreaseIndentation:
						return false;

					case SpreadsheetCommandType.ToggleBold:
					case SpreadsheetCommandType.ToggleItalic:
					case SpreadsheetCommandType.ToggleStrikeThrough:
					case SpreadsheetCommandType.IncreaseFontSize:
					case SpreadsheetCommandType.DecreaseFontSize:
					case SpreadsheetCommandType.ToggleUnderline:
					case SpreadsheetCommandType.ToggleDoubleUnderline:
					case SpreadsheetCommandType.ToggleSuperscript:
					case SpreadsheetCommandType.ToggleSubscript:
						return true;
				}
			}

			return true;
		}

		#endregion // CanExecuteCommandOverride

		#region ExecuteCommandOverride

		/// <summary>
		/// Each font case changes one property of the font returned by
		/// ActiveSelectionCellRangeFormat and returns true. Wrap text, indentation and any unlisted
		/// command fall through to false, so ExecuteCommand reports failure and skips the executed
		/// event.
		/// </summary>
		protected virtual bool ExecuteCommandOverride(SpreadsheetCommandType command, TEditor editor)
		{
			if (this.Spreadsheet.IsInEditMode)
			{
				Infragistics.Documents.Excel.IWorkbookFont editFont = this.Spreadsheet.ActiveSelectionCellRangeFormat.Font;

				switch (command)
				{
					default:
					case SpreadsheetCommandType.ToggleWrapText:
					case SpreadsheetCommandType.IncreaseIndentation:
					case SpreadsheetCommandType.DecreaseIndentation:
						break;

					case SpreadsheetCommandType.ToggleBold:
						// Only True becomes False; any other value, including a defaulted one,
						// becomes True. So a font that inherits bold is set explicitly to bold on
						// the first toggle.
						editFont.Bold = editFont.Bold == Infragistics.Documents.Excel.ExcelDefaultableBoolean.True ? Infragistics.Documents.Excel.ExcelDefaultableBoolean.False : Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
						return true;

					case SpreadsheetCommandType.ToggleItalic:
						editFont.Italic = editFont.Italic == Infragistics.Documents.Excel.ExcelDefaultableBoolean.True ? Infragistics.Documents.Excel.ExcelDefaultableBoolean.False : Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
						return true;

					case SpreadsheetCommandType.ToggleStrikeThrough:
						editFont.Strikeout = editFont.Strikeout == Infragistics.Documents.Excel.ExcelDefaultableBoolean.True ? Infragistics.Documents.Excel.ExcelDefaultableBoolean.False : Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
						return true;

					case SpreadsheetCommandType.IncreaseFontSize:
						// The stepping rule lives in SpreadsheetUtilities.ChangeFontSize; true
						// means a larger size and false a smaller one, and the result replaces
						// Height directly.
						editFont.Height = SpreadsheetUtilities.ChangeFontSize( editFont.Height, true);
						return true;

					case SpreadsheetCommandType.DecreaseFontSize:
						editFont.Height = SpreadsheetUtilities.ChangeFontSize( editFont.Height, false);
						return true;

					case SpreadsheetCommandType.ToggleSubscript:
						// The subscript toggle clears only its own style. A font that is
						// superscript becomes subscript, not None, and the superscript case below
						// mirrors this.
						editFont.SuperscriptSubscriptStyle = editFont.SuperscriptSubscriptStyle == Infragistics.Documents.Excel.FontSuperscriptSubscriptStyle.Subscript ? Infragistics.Documents.Excel.FontSuperscriptSubscriptStyle.None : Infragistics.Documents.Excel.FontSuperscriptSubscriptStyle.Subscript;
						return true;

					case SpreadsheetCommandType.ToggleSuperscript:
						editFont.SuperscriptSubscriptStyle = editFont.SuperscriptSubscriptStyle == Infragistics.Documents.Excel.FontSuperscriptSubscriptStyle.Superscript ? Infragistics.Documents.Excel.FontSuperscriptSubscriptStyle.None : Infragistics.Documents.Excel.FontSuperscriptSubscriptStyle.Superscript;
						return true;

					case SpreadsheetCommandType.ToggleDoubleUnderline:
						// Both underline toggles pass whether the active cell should use
						// accounting underline, so the helper can pick the accounting or plain
						// variant.
						editFont.UnderlineStyle = SpreadsheetUtilities.ToggleDouble(editFont.UnderlineStyle, this.Spreadsheet.ShouldUseAccountUnderlineForActiveCell());
						return true;

					case SpreadsheetCommandType.ToggleUnderline:
						editFont.UnderlineStyle = SpreadsheetUtilities.ToggleSingle(editFont.UnderlineStyle, this.Spreadsheet.ShouldUseAccountUnderlineForActiveCell());
						return true;
				}
			}

			return false;
		}

		#endregion // ExecuteCommandOverride

		#endregion // Protected Methods

		#region Private Methods

		/// <summary>
		/// Fails in two cases: outside edit mode, where the out value is null, and when Editor
		/// returns null.
		/// </summary>
		internal bool TryGetEditor(out TEditor editor)
		{
			if (!this.Spreadsheet.IsInEditMode)
			{
				editor = null;
				return false;
			}
			
			editor = this.Editor;
			return editor != null;
		}

		#endregion // Private Methods

		#endregion // Methods

		#region Properties

		#region Protected Properties

		/// <summary>
		/// Supplies the platform editor; a null value makes every command unavailable.
		/// </summary>
		protected abstract TEditor Editor { get; }

		#endregion // Protected Properties

		#endregion // Properties
	}
}
