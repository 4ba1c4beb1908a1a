/*
 * Builds the two static tables behind the spreadsheet's keyboard commands and hands them to the
 * CommandsHelper base constructor. GetCommandWrappers pairs each command with a key, a required
 * modifier set, a disallowed modifier set, and required and disallowed SpreadsheetStates masks.
 * GetMinimumStates gives commands a second, gesture-free pair of disallowed and required masks. A
 * single gesture such as End, Enter, Escape, Home or an arrow key often appears in several
 * wrappers, and these masks are what tell those entries apart. All masks are widened to long, and
 * AddDefinitions adds the InNameBox bit to every definition's disallowed mask.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Infragistics.Controls.Primitives;


namespace Infragistics.Controls.Grids.Core
{
    /// <summary>
    /// Describes the valid commands (or actions) that can be executed on UltraSpreadsheet.
    /// </summary>
    internal class SpreadsheetCommandsHelper : CommandsHelper<SpreadsheetCommandType>
    {
        #region NONPUBLIC
        /// <summary>
        /// The value is 2^31, one more than int.MaxValue, and is kept as a long like the other
        /// masks. AddDefinitions ORs it into the disallowed mask of every definition built in
        /// GetMinimumStates. The wrappers built by Add never receive it, so only the definitions
        /// carry this bit.
        /// </summary>
        private const long InNameBox = 2147483648L;

        #region Constructor

        #region SpreadsheetCommandHelper

		/// <summary>
		/// Initializes a new instance of the <see cref="SpreadsheetCommandsHelper"/> class. 
		/// </summary>
		internal SpreadsheetCommandsHelper() :
            base(GetCommandWrappers(), GetMinimumStates())
        {

        }


        #endregion // SpreadsheetCommandHelper

        #endregion // Constructor

        #region GetMinimumStates
        /// <summary>
        /// Returns a new array of CommandDefinition entries, one per command argument across the
        /// AddDefinitions calls below, in call order. Each call gives a group of commands the same
        /// disallowed and required masks, so one group lists every condition those commands share.
        /// A state of (SpreadsheetStates)0 adds no bits. The first group uses the raw values 8 and
        /// 4 cast to SpreadsheetStates, and they enter the masks as those plain bit values. A
        /// command listed in two groups would get two separate definitions.
        /// </summary>
        internal static CommandDefinition[] GetMinimumStates()
        {
            // Definitions are only appended, never merged or deduplicated, so the returned array
            // has exactly as many entries as command arguments passed to AddDefinitions.
            List<CommandDefinition> states = new List<CommandDefinition>();

            // Push in state needed for activate next pane
            AddDefinitions(states,
                (SpreadsheetStates)8,
                (SpreadsheetStates)4, 
                SpreadsheetCommandType.ActivateNextPane,
                SpreadsheetCommandType.ActivatePreviousPane);

            // Snap column scroll region split
            AddDefinitions(states,
                SpreadsheetStates.HasFrozenPanes,
                SpreadsheetStates.HasColumnScrollRegionSplit,
                SpreadsheetCommandType.SnapColumnScrollRegionSplit);

            // Snap row scroll region split
            AddDefinitions(states,
                SpreadsheetStates.HasFrozenPanes,
                SpreadsheetStates.HasRowScrollRegionSplit,
                SpreadsheetCommandType.SnapRowScrollRegionSplit);

            // Snap scroll region splits
            AddDefinitions(states,
                SpreadsheetStates.HasFrozenPanes,
                SpreadsheetStates.HasMultiplePanes,
                SpreadsheetCommandType.SnapScrollRegionSplits);

            // Remove column scroll region split
            AddDefinitions(states,
                (SpreadsheetStates)0,
                SpreadsheetStates.HasColumnScrollRegionSplit,
                SpreadsheetCommandType.RemoveColumnScrollRegionSplit);

            // Remove row scroll region split
            AddDefinitions(states,
                (SpreadsheetStates)0,
                SpreadsheetStates.HasRowScrollRegionSplit,
                SpreadsheetCommandType.RemoveRowScrollRegionSplit);

            // Remove scroll region splits
            AddDefinitions(states,
                (SpreadsheetStates)0,
                SpreadsheetStates.HasMultiplePanes,
                SpreadsheetCommandType.RemoveScrollRegionSplits);

            // Cell Navigation
            AddDefinitions(states,
                (SpreadsheetStates)0,
                SpreadsheetStates.HasWorksheet,
                // Cell in Selection
                SpreadsheetCommandType.CellInSelectionAbove,
                SpreadsheetCommandType.CellInSelectionBelow,
                SpreadsheetCommandType.CellInSelectionRight,
                SpreadsheetCommandType.CellInSelectionLeft,
                SpreadsheetCommandType.EnterKeyNavigation,
                SpreadsheetCommandType.ShiftEnterKeyNavigation, 
                SpreadsheetCommandType.FirstCellInViewWithinSelection,
                SpreadsheetCommandType.LastCellInViewWithinSelection,
                // Select Cell with Data
                SpreadsheetCommandType.SelectCellRight,
                SpreadsheetCommandType.SelectCellLeft,
                SpreadsheetCommandType.SelectCellAbove,
                SpreadsheetCommandType.SelectCellBelow,
                SpreadsheetCommandType.SelectCellWithDataLeft,
                SpreadsheetCommandType.SelectCellWithDataRight,
                SpreadsheetCommandType.SelectCellWithDataAbove,
                SpreadsheetCommandType.SelectCellWithDataBelow,
                // Select Edge Cell with Data
                SpreadsheetCommandType.SelectEdgeCellWithDataLeft,
                SpreadsheetCommandType.SelectEdgeCellWithDataRight,
                SpreadsheetCommandType.SelectEdgeCellWithDataAbove,
                SpreadsheetCommandType.SelectEdgeCellWithDataBelow,
                // Select Cell + Page
                SpreadsheetCommandType.SelectCellPageBelow,
                SpreadsheetCommandType.SelectCellPageAbove,
                SpreadsheetCommandType.SelectCellPageRight,
                SpreadsheetCommandType.SelectCellPageLeft,

                // Select First Cell in Row/View/Worksheet
                SpreadsheetCommandType.SelectFirstCellInRow,
                SpreadsheetCommandType.SelectFirstCellInView,
                SpreadsheetCommandType.SelectFirstCellInWorksheet,
                // Select Last Cell in View/Worksheet
                SpreadsheetCommandType.SelectLastCellInView,
                SpreadsheetCommandType.SelectLastUsedCell,
                // Select Last Cell in Row
                SpreadsheetCommandType.SelectLastUsedCellInRow,

                // Select current region
                SpreadsheetCommandType.SelectCurrentRegion,
                // Select all cells on the worksheet
                SpreadsheetCommandType.SelectAllCells,


                // Select current array
                SpreadsheetCommandType.SelectCurrentArray,
                // Select visible cells only
                SpreadsheetCommandType.SelectVisibleCellsOnly,

                // Next/Previous range
                SpreadsheetCommandType.CellInNextSelectionRange,
                SpreadsheetCommandType.CellInPreviousSelectionRange,

                // Select Active Cell only
                SpreadsheetCommandType.SelectActiveCellOnly,

                // First/Last Unlocked Cell
                SpreadsheetCommandType.FirstUnlockedCell,
                SpreadsheetCommandType.LastUnlockedCell,

                // Select Columns/Rows
                SpreadsheetCommandType.SelectColumns,
                SpreadsheetCommandType.SelectRows
                );

            // AutoFitRowHeight is blocked by IsFormatRowsProtected, while AutoFitColumnWidth in
            // the next group is blocked by IsFormatColumnsProtected. Neither group lists
            // IsInEditMode or IsRenamingWorksheet, so edit mode and worksheet renaming do not
            // disallow them through this table. Both still require HasWorksheet and, like every
            // definition, fail while the InNameBox bit is set.
            AddDefinitions(states,
                SpreadsheetStates.IsFormatRowsProtected,
                SpreadsheetStates.HasWorksheet,
                // AutoFit Row Height
                SpreadsheetCommandType.AutoFitRowHeight);

            // The only difference from the row group above is the protection flag:
            // IsFormatColumnsProtected replaces IsFormatRowsProtected.
            AddDefinitions(states,
                SpreadsheetStates.IsFormatColumnsProtected,
                SpreadsheetStates.HasWorksheet,
                // AutoFit Column Width
                SpreadsheetCommandType.AutoFitColumnWidth);

            // Cut, Copy and Paste are blocked only by IsRenamingWorksheet, plus the InNameBox bit,
            // and they require HasWorksheet. Unlike most editing groups below, they do not list
            // IsInEditMode, so edit mode does not disallow them here. Their Ctrl+X, Ctrl+C and
            // Ctrl+V wrappers add no state limits of their own.
            AddDefinitions(states,
                SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Cut/Copy/Paste
                SpreadsheetCommandType.Cut,
                SpreadsheetCommandType.Copy,
                SpreadsheetCommandType.Paste);

            // Font style toggles and font size steps are disallowed by IsFormatCellsProtected or
            // IsRenamingWorksheet. The mask is the bitwise OR of both flags, so either bit alone
            // rules these commands out. IsInEditMode is left out of this mask, whereas the
            // alignment, wrap and indent group further down includes it.
            AddDefinitions(states,
                SpreadsheetStates.IsFormatCellsProtected| SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Apply/remove styles
                SpreadsheetCommandType.ToggleBold,
                SpreadsheetCommandType.ToggleItalic,
                SpreadsheetCommandType.ToggleStrikeThrough,
                SpreadsheetCommandType.ToggleDoubleUnderline,
                SpreadsheetCommandType.ToggleUnderline,
                SpreadsheetCommandType.ToggleSubscript,
                SpreadsheetCommandType.ToggleSuperscript,
                // Decrease font size
                SpreadsheetCommandType.DecreaseFontSize,
                // Increase font size
                SpreadsheetCommandType.IncreaseFontSize);

            // Inserting cells, deleting cells and the show-formulas toggle are disallowed in edit
            // mode or while renaming a worksheet. No protection flag appears in this group. The
            // shift-down, shift-up, shift-right and shift-left variants further down add
            // IsWorksheetProtected.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Insert cells
                SpreadsheetCommandType.InsertCells,
                // Delete cells
                SpreadsheetCommandType.DeleteCells,
                // Show formulas in cells
                SpreadsheetCommandType.ToggleShowFormulasInCells);

            // Alignment, wrap and indentation commands combine three disallowed flags: edit mode,
            // format-cells protection and renaming. For example, with only IsFormatCellsProtected
            // set, AlignHorizontalLeft is disallowed here while Cut from the earlier group is not.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsFormatCellsProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Set horizontal alignment style
                SpreadsheetCommandType.AlignHorizontalCenter,
                SpreadsheetCommandType.AlignHorizontalJustify,
                SpreadsheetCommandType.AlignHorizontalLeft,
                SpreadsheetCommandType.AlignHorizontalRight,
                // Set vertical alignment style
                SpreadsheetCommandType.AlignVerticalBottom,
                SpreadsheetCommandType.AlignVerticalMiddle,
                // Toggle wrap text style
                SpreadsheetCommandType.ToggleWrapText,
                // Set vertical alignment style
                SpreadsheetCommandType.AlignVerticalTop,
                // Decrease/increase indentation
                SpreadsheetCommandType.DecreaseIndentation,
                SpreadsheetCommandType.IncreaseIndentation);

            // InsertRows is disallowed when HasColumnsSelected is set, while InsertColumns in the
            // next group is disallowed by HasRowsSelected. The same crossing holds for DeleteRows
            // and DeleteColumns below. Each of these four commands also has its own protection
            // flag, IsInsertRowsProtected here, together with edit mode and renaming.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasColumnsSelected | SpreadsheetStates.IsInsertRowsProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Insert rows
                SpreadsheetCommandType.InsertRows);

            // This is the counterpart of InsertRows: the selection flag is HasRowsSelected and the
            // protection flag is IsInsertColumnsProtected.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasRowsSelected | SpreadsheetStates.IsInsertColumnsProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Insert columns
                SpreadsheetCommandType.InsertColumns);

            // Same shape as InsertRows, but checked against IsDeleteRowsProtected; a columns
            // selection still rules the command out.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasColumnsSelected | SpreadsheetStates.IsDeleteRowsProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Delete rows
                SpreadsheetCommandType.DeleteRows);

            // Same shape as InsertColumns, but checked against IsDeleteColumnsProtected; a rows
            // selection rules the command out.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasRowsSelected | SpreadsheetStates.IsDeleteColumnsProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Delete columns
                SpreadsheetCommandType.DeleteColumns);

            // Shift-down insert and shift-up delete follow the row commands' selection rule and
            // are barred when HasColumnsSelected is set. They use the whole-worksheet
            // IsWorksheetProtected flag instead of a row-specific protection flag.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasColumnsSelected | SpreadsheetStates.IsWorksheetProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Insert cells and shift down
                SpreadsheetCommandType.InsertCellsShiftDown,
                // Delete cells and shift up
                SpreadsheetCommandType.DeleteCellsShiftUp);

            // Shift-right insert and shift-left delete follow the column commands' rule and are
            // barred when HasRowsSelected is set. Like the previous group, they use
            // IsWorksheetProtected.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasRowsSelected | SpreadsheetStates.IsWorksheetProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Insert cells and shift right
                SpreadsheetCommandType.InsertCellsShiftRight,
                // Delete cells and shift left
                SpreadsheetCommandType.DeleteCellsShiftLeft);

            // Zoom, pane split and freeze, and hyperlink clearing commands are disallowed in edit
            // mode or while renaming, and they require HasWorksheet. No protection flag applies to
            // them in this table.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Zoom in/out
                SpreadsheetCommandType.ZoomIn,
                SpreadsheetCommandType.ZoomOut,
                SpreadsheetCommandType.ZoomTo100,
                SpreadsheetCommandType.ZoomToSelection,
                // Toggle split panes
                SpreadsheetCommandType.ToggleSplitPanes,
                // Toggle freeze panes
                SpreadsheetCommandType.ToggleFreezePanes,
                // Freeze first column
                SpreadsheetCommandType.FreezeFirstColumn,
                // Freeze first row
                SpreadsheetCommandType.FreezeFirstRow,
                // Clear/Remove hyperlinks
                SpreadsheetCommandType.ClearHyperlinks,
                SpreadsheetCommandType.RemoveHyperlinks
                );

            // Hiding and unhiding columns is disallowed by IsFormatColumnsProtected, the same flag
            // that gates AutoFitColumnWidth, plus edit mode and renaming. Their Ctrl+0 and
            // Ctrl+Shift+0 wrappers carry no states, so these masks are the only state conditions
            // attached to them.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsFormatColumnsProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Hide/Unhide columns
                SpreadsheetCommandType.HideColumns,
                SpreadsheetCommandType.UnhideColumns);

            // Hiding and unhiding rows mirrors the column group, using IsFormatRowsProtected. The
            // matching gestures are Ctrl+9 and Ctrl+Shift+9, which have no wrapper states.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsFormatRowsProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Hide/Unhide rows
                SpreadsheetCommandType.HideRows,
                SpreadsheetCommandType.UnhideRows);

            // Merge commands are gated by the whole-worksheet IsWorksheetProtected flag, not by
            // the format-cells flag the style groups use.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsWorksheetProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Merge and center / merge across
                SpreadsheetCommandType.MergeCellsAndCenter,
                SpreadsheetCommandType.MergeCellsAcross,
                // Merge cells
                SpreadsheetCommandType.MergeCells,
                // Unmerge cells
                SpreadsheetCommandType.UnmergeCells);

            // Plain cell navigation commands require only HasWorksheet and are disallowed by
            // nothing beyond InNameBox. The conditions that choose among them for a given key are
            // kept in their wrapper masks in GetCommandWrappers. Those conditions include scroll
            // lock, end mode and extended selection.
            AddDefinitions(states, (SpreadsheetStates)0, SpreadsheetStates.HasWorksheet,
                // Cell navigation
                SpreadsheetCommandType.CellAbove,
                SpreadsheetCommandType.CellBelow,
                SpreadsheetCommandType.CellLeft,
                SpreadsheetCommandType.CellRight,

                // Next/Previous cell with data
                SpreadsheetCommandType.CellWithDataAbove,
                SpreadsheetCommandType.CellWithDataBelow,
                SpreadsheetCommandType.CellWithDataLeft,
                SpreadsheetCommandType.CellWithDataRight,

                // Go to first/last cell with data
                SpreadsheetCommandType.EdgeCellWithDataAbove,
                SpreadsheetCommandType.EdgeCellWithDataBelow,
                SpreadsheetCommandType.EdgeCellWithDataLeft,
                SpreadsheetCommandType.EdgeCellWithDataRight,

                // Go to cell page
                SpreadsheetCommandType.CellPageLeft,
                SpreadsheetCommandType.CellPageRight,
                SpreadsheetCommandType.CellPageAbove,
                SpreadsheetCommandType.CellPageBelow,

                // First/Last cell in view
                SpreadsheetCommandType.FirstCellInView,
                SpreadsheetCommandType.LastCellInView,

                // First cell in row
                SpreadsheetCommandType.FirstCellInRow,
                // First cell in worksheet
                SpreadsheetCommandType.FirstCellInWorksheet);

            // Scroll commands likewise require only HasWorksheet here. Their wrappers require
            // HasScrollLock, which is what sends an arrow or page key to scrolling instead of to
            // moving the active cell.
            AddDefinitions(states, (SpreadsheetStates)0, SpreadsheetStates.HasWorksheet,
                // Scroll
                SpreadsheetCommandType.ScrollUp,
                SpreadsheetCommandType.ScrollDown,
                SpreadsheetCommandType.ScrollLeft,
                SpreadsheetCommandType.ScrollRight,
                SpreadsheetCommandType.ScrollPageLeft,
                SpreadsheetCommandType.ScrollPageRight,
                SpreadsheetCommandType.ScrollPageAbove,
                SpreadsheetCommandType.ScrollPageBelow);

            // EnterEndMode is barred once IsInEndMode is set, and the next group makes ExitEndMode
            // require that flag. For any given state, at most one of the two passes this table.
            // The End wrappers for both commands share key and modifiers, so this pair of masks is
            // what lets one End press act as a toggle. Neither command requires a worksheet.
            AddDefinitions(states,
                SpreadsheetStates.IsInEndMode,
                (SpreadsheetStates)0,
                SpreadsheetCommandType.EnterEndMode);

            // Add's exitEndMode option creates extra ExitEndMode wrappers next to navigation
            // commands. Those wrappers pass this check only while end mode is on and the InNameBox
            // bit is clear.
            AddDefinitions(states,
                (SpreadsheetStates)0,
                SpreadsheetStates.IsInEndMode,
                SpreadsheetCommandType.ExitEndMode);

            // Worksheet-level operations require HasWorkbook rather than HasWorksheet. They are
            // disallowed by IsWorkbookProtected, edit mode and renaming. RenameWorksheet is in
            // this group, so once a rename is under way, RenameWorksheet itself is disallowed by
            // IsRenamingWorksheet.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsWorkbookProtected | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorkbook,
                // Add new worksheet
                SpreadsheetCommandType.AddNewWorksheet,
                // Insert new worksheets
                SpreadsheetCommandType.InsertNewWorksheets,
                // Delete worksheets
                SpreadsheetCommandType.DeleteWorksheets,
                // Rename worksheet
                SpreadsheetCommandType.RenameWorksheet);

            // Switching the active worksheet and selecting all worksheets require only
            // HasWorksheet. Their Ctrl+PageUp and Ctrl+PageDown wrappers, with or without Shift,
            // add no state limits.
            AddDefinitions(states, (SpreadsheetStates)0, SpreadsheetStates.HasWorksheet,
                // Activate worksheet
                SpreadsheetCommandType.ActivateNextWorksheet,
                SpreadsheetCommandType.ActivatePreviousWorksheet,
                SpreadsheetCommandType.ActivateAndSelectNextWorksheet,
                SpreadsheetCommandType.ActivateAndSelectPreviousWorksheet,
                // Select all worksheets
                SpreadsheetCommandType.SelectAllWorksheets);

            // UnselectWorksheets requires HasMultipleSelectedWorksheets, while the next group
            // lists that same flag as disallowed. With several sheets selected, UnselectWorksheets
            // can pass but OpenHyperlink and the validation-circle commands cannot.
            AddDefinitions(states, (SpreadsheetStates)0, SpreadsheetStates.HasMultipleSelectedWorksheets,
                // Unselect worksheets
                SpreadsheetCommandType.UnselectWorksheets);

            // Besides multiple selected worksheets, edit mode and renaming also bar these three
            // commands.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.HasMultipleSelectedWorksheets | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Open hyperlink
                SpreadsheetCommandType.OpenHyperlink,
                // Circle/Clear Validation Circles
                SpreadsheetCommandType.CircleInvalidData,
                SpreadsheetCommandType.ClearValidationCircles);

            // The required mask here is the OR of HasWorksheet and
            // IsPreviousWorksheetTabOutOfView, so it carries two bits instead of one. The
            // following group pairs HasWorksheet with IsNextWorksheetTabOutOfView for the commands
            // that move the other way.
            AddDefinitions(states, (SpreadsheetStates)0, SpreadsheetStates.HasWorksheet | SpreadsheetStates.IsPreviousWorksheetTabOutOfView,
                SpreadsheetCommandType.ScrollPreviousWorksheet,
                // Go to first worksheet
                SpreadsheetCommandType.ScrollToFirstWorksheet,
                // Activate previous out-of-view worksheet
                SpreadsheetCommandType.ActivatePreviousOutOfViewWorksheet);

            AddDefinitions(states, (SpreadsheetStates)0, SpreadsheetStates.HasWorksheet | SpreadsheetStates.IsNextWorksheetTabOutOfView,
                SpreadsheetCommandType.ScrollNextWorksheet,
                // Go to last worksheet
                SpreadsheetCommandType.ScrollToLastWorksheet,
                // Activate next out-of-view worksheet
                SpreadsheetCommandType.ActivateNextOutOfViewWorksheet);

            // Entering edit mode and clearing contents are disallowed while already in edit mode,
            // and the next group requires IsInEditMode for ToggleCellEditMode and the exit
            // commands. F2 is bound both to EnterEditMode and to ToggleCellEditMode. Escape is
            // bound both to ExitEditModeAndDiscardChanges and to CancelRenameWorksheet. None of
            // these wrappers carries states, so only the masks in this table differ between them.
            AddDefinitions(states,
                SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.HasWorksheet,
                // Enter edit mode
                SpreadsheetCommandType.EnterEditMode,
                // Enter edit mode and clear value of cell
                SpreadsheetCommandType.EnterEditModeAndClearValue, 
                // Clear contents
                SpreadsheetCommandType.ClearContents);

            // Exit edit mode and discard changes
            // Exit edit mode and update active cell
            // Exit edit mode and update selected cells
            // Exit edit mode and create array formula
            AddDefinitions(states,
                (SpreadsheetStates)0,
                SpreadsheetStates.IsInEditMode,
                SpreadsheetCommandType.ToggleCellEditMode, 
                SpreadsheetCommandType.ExitEditModeAndDiscardChanges,
                SpreadsheetCommandType.ExitEditModeAndUpdateActiveCell,
                SpreadsheetCommandType.ExitEditModeAndUpdateSelectedCells, 
                SpreadsheetCommandType.ExitEditModeAndCreateArrayFormula);


            // Each of the three selection-mode switches is disallowed only while its own target
            // mode is already active, and none requires a worksheet here. Outside extended mode,
            // the plain F8 entry for SwitchToExtendSelectionMode passes. Inside that mode,
            // SwitchToExtendSelectionMode is barred, while the F8 entry for
            // SwitchToNormalSelectionMode requires IsInExtendedSelectionMode. As a result, F8
            // alternates between the two modes.
            AddDefinitions(states, 
                SpreadsheetStates.IsInNormalSelectionMode, 
                (SpreadsheetStates)0, 
                SpreadsheetCommandType.SwitchToNormalSelectionMode);

            AddDefinitions(states, 
                SpreadsheetStates.IsInExtendedSelectionMode, 
                (SpreadsheetStates)0, 
                SpreadsheetCommandType.SwitchToExtendSelectionMode);

            AddDefinitions(states, 
                SpreadsheetStates.IsInAddToSelectionMode, 
                (SpreadsheetStates)0, 
                SpreadsheetCommandType.SwitchToAddToSelectionMode);


            // Undo and Redo require CanUndo and CanRedo respectively and are barred while
            // renaming. The Ctrl+Z and Ctrl+Y wrappers add nothing further, so a cleared CanUndo
            // flag alone disables Undo.
            AddDefinitions(states, 
                SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.CanUndo, 
                SpreadsheetCommandType.Undo);

            AddDefinitions(states, 
                SpreadsheetStates.IsRenamingWorksheet,
                SpreadsheetStates.CanRedo, 
                SpreadsheetCommandType.Redo);

            // Cancelling and committing a worksheet rename require IsRenamingWorksheet and no
            // worksheet. They share Escape and Enter with the edit-mode exit commands, which
            // instead require IsInEditMode.
            AddDefinitions(states, 
                (SpreadsheetStates)0,
                SpreadsheetStates.IsRenamingWorksheet, 
                SpreadsheetCommandType.CancelRenameWorksheet, 
                SpreadsheetCommandType.CommitRenameWorksheet);

            // ToArray copies the list into an array sized to the entries added. Each call to
            // GetMinimumStates builds a new, separate list and array.
            return states.ToArray();
        }

        /// <summary>
        /// Appends one CommandDefinition per command, all with the same two masks. The enum masks
        /// are widened to long, which leaves room for the InNameBox bit that every definition added
        /// here gets in its disallowed mask. If no commands are passed, params supplies an empty
        /// array and nothing is added.
        /// </summary>
        private static void AddDefinitions(List<CommandDefinition> definitions, SpreadsheetStates disallowed, SpreadsheetStates required, params SpreadsheetCommandType[] commands)
        {
            // Casting a combined flags value keeps each set bit in place; (SpreadsheetStates)0
            // becomes 0.
            long disallowedState = (long)disallowed;
            long requiredState = (long)required;

            // Ignore commands while editing the name box
            disallowedState |= InNameBox;

            // Both masks are computed once per call and shared by every definition it adds, so
            // entries from one group differ only in their command.
            foreach (var cmd in commands)
            {
                definitions.Add(new CommandDefinition(cmd, disallowedState, requiredState));
            }
        }




        #endregion // GetMinimumStates

        #region GetCommandWrappers

        /// <summary>
        /// Returns a new array of CommandWrapper entries in the order the Add calls appear. Each
        /// extra ExitEndMode entry created by exitEndMode: true follows directly after its own
        /// command's entry. Each entry ties a command to one key, an exact modifier set, and
        /// required and disallowed SpreadsheetStates masks. Every call here passes null for the
        /// disallowed modifiers, so Add derives them from the required modifier.
        /// </summary>
        internal static CommandWrapper[] GetCommandWrappers()
        {
            var wrappers = new List<CommandWrapper>();

            // Positional arguments fill Add's parameters in order, so the single state in these
            // first four calls is the required mask, and the disallowed mask keeps its default of
            // zero. Shift+F8 maps to SwitchToAddToSelectionMode when a worksheet exists, and to
            // SwitchToNormalSelectionMode when IsInAddToSelectionMode is set. The definitions bar
            // SwitchToAddToSelectionMode in that mode, so the key alternates between the two
            // modes.
            Add(wrappers, SpreadsheetCommandType.SwitchToAddToSelectionMode,
                Keys.F8,
                Keys.Shift, 
                null,
                SpreadsheetStates.HasWorksheet);

            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.F8,
                Keys.Shift, 
                null,
                SpreadsheetStates.IsInAddToSelectionMode);

            // Plain F8 pairs the same way with extended selection: SwitchToExtendSelectionMode
            // from a worksheet, and SwitchToNormalSelectionMode once IsInExtendedSelectionMode is
            // set. With Keys.None as the modifier, Add derives a disallowed set of Alt, Control
            // and Shift. That set separates these entries from the Shift+F8 ones.
            Add(wrappers, SpreadsheetCommandType.SwitchToExtendSelectionMode,
                Keys.F8,
                Keys.None, 
                null,
                SpreadsheetStates.HasWorksheet);

            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.F8,
                Keys.None, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode);

            // Escape returns to normal selection mode except in edit mode or while renaming. In
            // those states, Escape belongs to ExitEditModeAndDiscardChanges and
            // CancelRenameWorksheet, whose wrappers carry no states of their own.
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.Escape,
                Keys.None,
                null, 
                (SpreadsheetStates)0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);

            // In add-to-selection mode, each Shift+navigation key (the arrows, PageUp, PageDown,
            // Home and End) also maps to SwitchToNormalSelectionMode. The same gestures carry
            // selection commands further down, such as SelectCellLeft for Shift+Left, so one press
            // can match both a mode switch and a selection entry. All eight entries are excluded
            // when arrow keys navigate within the cell or a worksheet is being renamed.
            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.Up,
                Keys.Shift,
                null,
                SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.Down,
                Keys.Shift,
                null,
                SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.Left,
                Keys.Shift,
                null,
                SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.Right,
                Keys.Shift,
                null,
                SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.PageUp,
                Keys.Shift,
                null,
                SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.PageDown,
                Keys.Shift,
                null,
                SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.Home,
                Keys.Shift,
                null,
                SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SwitchToNormalSelectionMode,
                Keys.End,
                Keys.Shift,
                null,
                SpreadsheetStates.IsInAddToSelectionMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Plain End enters end mode unless scroll lock, extended or add-to selection,
            // unlocked-only navigation, in-cell arrow navigation or renaming is active. Several of
            // those states have their own plain End entry: LastCellInView under scroll lock,
            // SelectLastUsedCellInRow in extended mode, and LastUnlockedCell for unlocked-only
            // navigation.
            Add(wrappers, SpreadsheetCommandType.EnterEndMode,
                Keys.End,
                Keys.None, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsInAddToSelectionMode | SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // ExitEndMode on plain End excludes fewer states than EnterEndMode above. It leaves
            // out add-to selection, unlocked-only navigation and in-cell navigation, so those
            // states do not stop End from leaving end mode. The definitions separate the two
            // entries by barring EnterEndMode and requiring IsInEndMode for ExitEndMode.
            Add(wrappers, SpreadsheetCommandType.ExitEndMode,
                Keys.End,
                Keys.None, 
            null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsRenamingWorksheet);

            // Shift+End toggles end mode in the same way and is not excluded by either selection
            // mode. Both Shift+End entries have identical masks, so only IsInEndMode, through the
            // definitions, separates them.
            Add(wrappers, SpreadsheetCommandType.EnterEndMode,
                Keys.End,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ExitEndMode,
                Keys.End,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // The editing and rename entries from here down to ClearContents pass zero for both
            // state masks, so their state conditions come only from GetMinimumStates. Backspace
            // maps to EnterEditModeAndClearValue, and Shift+Backspace maps to SelectActiveCellOnly
            // further down. Their derived disallowed modifiers differ: Alt, Control and Shift for
            // plain Backspace, but only Alt and Control for the Shift variant.
            Add(wrappers, SpreadsheetCommandType.EnterEditMode,
                Keys.F2,
                Keys.None, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.EnterEditModeAndClearValue,
                Keys.Back,
                Keys.None, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ExitEditModeAndDiscardChanges,
                Keys.Escape,
                Keys.None, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            // Ctrl+Enter and Ctrl+Shift+Enter are distinct gestures. The first has derived
            // disallowed modifiers of Alt and Shift, the second only Alt. Holding Shift therefore
            // moves a press from the update-selected-cells exit to the array-formula exit.
            Add(wrappers, SpreadsheetCommandType.ExitEditModeAndUpdateSelectedCells,
                Keys.Enter,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ExitEditModeAndCreateArrayFormula,
                Keys.Enter,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            // Plain Enter exits edit mode by updating the active cell unless the
            // EnterKeyNavigation state is set. With that state, the EnterKeyNavigation entry near
            // the end of this method takes the key. Keys.Return there has the same value as
            // Keys.Enter in Windows Forms.
            Add(wrappers, SpreadsheetCommandType.ExitEditModeAndUpdateActiveCell,
                Keys.Enter,
                Keys.None, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.EnterKeyNavigation);

            Add(wrappers, SpreadsheetCommandType.ToggleCellEditMode,
                Keys.F2,
                Keys.None, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.CancelRenameWorksheet,
                Keys.Escape,
                Keys.None, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            // A worksheet rename commits on Enter or Tab, alone or with Shift or Control. Six
            // entries are needed because each derived disallowed set excludes every modifier not
            // required.
            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet,
                Keys.Enter,
                Keys.None, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet,
                Keys.Enter,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet,
                Keys.Enter,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet,
                Keys.Tab,
                Keys.None, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet,
                Keys.Tab,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.CommitRenameWorksheet,
                Keys.Tab,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);


            // Delete clears contents; the definition bars this in edit mode and while renaming.
            Add(wrappers, SpreadsheetCommandType.ClearContents,
                Keys.Delete,
                Keys.None, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            // Plain arrows move the active cell only when none of the listed states is set. Each
            // excluded state sends the same key elsewhere. HasScrollLock goes to ScrollLeft and
            // its siblings. IsInEndMode goes to EdgeCellWithData entries that also exit end mode.
            // IsInExtendedSelectionMode goes to SelectCell entries. With
            // ArrowKeysNavigateWithinCell set, no arrow-key entry in this table applies.
            Add(wrappers, SpreadsheetCommandType.CellLeft,
                Keys.Left,
                Keys.None, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.CellRight,
                Keys.Right,
                Keys.None, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.CellAbove,
                Keys.Up,
                Keys.None, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.CellBelow,
                Keys.Down,
                Keys.None, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Shift+arrow extends the selection by one cell. Unlike the plain-arrow moves, it does
            // not exclude extended selection mode, so it behaves the same in that mode. In end
            // mode, Shift+arrow goes to the SelectEdgeCellWithData entries instead.
            Add(wrappers, SpreadsheetCommandType.SelectCellLeft,
                Keys.Left,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellRight,
                Keys.Right,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellAbove,
                Keys.Up,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellBelow,
                Keys.Down,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // In extended selection mode, a plain arrow selects rather than moves. These four
            // entries require that mode and otherwise keep the Shift+arrow exclusions.
            Add(wrappers, SpreadsheetCommandType.SelectCellLeft,
                Keys.Left,
                Keys.None, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellRight,
                Keys.Right,
                Keys.None, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellAbove,
                Keys.Up,
                Keys.None, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellBelow,
                Keys.Down,
                Keys.None, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Ctrl+arrow jumps to the edge of the data region. Under scroll lock, Ctrl+arrow maps
            // to the ScrollPage entries instead. In extended mode, it maps to
            // SelectEdgeCellWithData.
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataLeft,
                Keys.Left,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataRight,
                Keys.Right,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataAbove,
                Keys.Up,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataBelow,
                Keys.Down,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Ctrl+Shift+arrow selects to the data edge and is excluded only by in-cell arrow
            // navigation and renaming. Unlike Ctrl+arrow, it is not diverted by scroll lock.
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataLeft,
                Keys.Left,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataRight,
                Keys.Right,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataAbove,
                Keys.Up,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataBelow,
                Keys.Down,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataLeft,
                Keys.Left,
                Keys.Control, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataRight,
                Keys.Right,
                Keys.Control, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataAbove,
                Keys.Up,
                Keys.Control, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataBelow,
                Keys.Down,
                Keys.Control, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Tab moves within the selection unless navigation is restricted to unlocked cells. In
            // that case, the later Tab entries map to CellRight and CellLeft instead. Shift+Tab
            // mirrors this leftward.
            Add(wrappers, SpreadsheetCommandType.CellInSelectionRight,
                Keys.Tab,
                Keys.None,
                null,
                (SpreadsheetStates)0, SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.CellInSelectionLeft,
                Keys.Tab,
                Keys.Shift,
                null,
                (SpreadsheetStates)0, SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.IsRenamingWorksheet);

            // Ctrl+Alt+Right and Ctrl+Alt+Left step between selection ranges; their derived
            // disallowed modifier is Shift alone.
            Add(wrappers, SpreadsheetCommandType.CellInNextSelectionRange,
                Keys.Right,
                Keys.Control | Keys.Alt,
                null,
                (SpreadsheetStates)0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.CellInPreviousSelectionRange, 
                Keys.Left,
                Keys.Control | Keys.Alt,
                null,
                (SpreadsheetStates)0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Ctrl with the Oem2 key selects the current array. Like the other selection shortcuts
            // near it, it is excluded in edit mode and while renaming.
            Add(wrappers, SpreadsheetCommandType.SelectCurrentArray,
                Keys.Oem2,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectVisibleCellsOnly,
                Keys.Oem1, // ';'
                Keys.Alt, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);

            // exitEndMode: true makes Add append a second entry that binds Shift+Backspace to
            // ExitEndMode with the same masks. One gesture therefore both selects only the active
            // cell and can leave end mode.
            Add(wrappers, SpreadsheetCommandType.SelectActiveCellOnly,
                Keys.Back,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            // Ctrl+grave toggles formula display with no wrapper states; the definition bars it in
            // edit mode and while renaming.
            Add(wrappers, SpreadsheetCommandType.ToggleShowFormulasInCells,
                Keys.Oemtilde, // grave accent
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            // Ctrl+Space selects columns and Shift+Space selects rows. Ctrl+Shift+Space is a
            // separate gesture, bound to SelectCurrentRegion further down.
            Add(wrappers, SpreadsheetCommandType.SelectColumns,
                Keys.Space,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectRows,
                Keys.Space,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.Undo,
                Keys.Z,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.Redo,
                Keys.Y,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            // Bold, italic and underline each have two gestures, a digit key and a letter key with
            // Control, so each command appears twice in the wrapper array. Strikethrough has only
            // Ctrl+5.
            Add(wrappers, SpreadsheetCommandType.ToggleBold,
                Keys.D2,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ToggleBold,
                Keys.B,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ToggleItalic,
                Keys.D3,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ToggleItalic,
                Keys.I,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ToggleUnderline,
                Keys.D4,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ToggleUnderline,
                Keys.U,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ToggleStrikeThrough,
                Keys.D5,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.Cut,
                Keys.X,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.Copy,
                Keys.C,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.Paste,
                Keys.V,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ActivateNextWorksheet,
                Keys.PageDown,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ActivatePreviousWorksheet,
                Keys.PageUp,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ActivateAndSelectNextWorksheet,
                Keys.PageDown,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.ActivateAndSelectPreviousWorksheet,
                Keys.PageUp,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            // InsertNewWorksheets has two gestures, Shift+F11 and Alt+Shift+F1. Its definition
            // requires HasWorkbook rather than a worksheet.
            Add(wrappers, SpreadsheetCommandType.InsertNewWorksheets,
                Keys.F11,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.InsertNewWorksheets,
                Keys.F1,
                Keys.Alt | Keys.Shift, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            // Ctrl+0 and Ctrl+Shift+0 hide and unhide columns, and Ctrl+9 and Ctrl+Shift+9 do the
            // same for rows. Adding Shift changes the derived disallowed modifiers from Alt and
            // Shift to Alt alone, which keeps each pair distinct.
            Add(wrappers, SpreadsheetCommandType.HideColumns,
                Keys.D0,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.UnhideColumns,
                Keys.D0,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.HideRows,
                Keys.D9,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            Add(wrappers, SpreadsheetCommandType.UnhideRows,
                Keys.D9,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, (SpreadsheetStates)0);

            // PageDown and PageUp move the active cell a page down or up, and with Alt a page
            // right or left. The excluded states mirror the plain arrows, except for end mode,
            // which these entries do not list.
            Add(wrappers, SpreadsheetCommandType.CellPageBelow,
                Keys.PageDown,
                Keys.None, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.CellPageAbove,
                Keys.PageUp,
                Keys.None, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.CellPageLeft,
                Keys.PageUp,
                Keys.Alt, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.CellPageRight,
                Keys.PageDown,
                Keys.Alt, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Shift adds selection to the page moves. The entries after these give the same
            // selection in extended mode without Shift.
            Add(wrappers, SpreadsheetCommandType.SelectCellPageBelow,
                Keys.PageDown,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellPageAbove,
                Keys.PageUp,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellPageLeft,
                Keys.PageUp,
                Keys.Shift | Keys.Alt, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellPageRight,
                Keys.PageDown,
                Keys.Shift | Keys.Alt, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellPageBelow,
                Keys.PageDown,
                Keys.None, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellPageAbove,
                Keys.PageUp,
                Keys.None, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellPageLeft,
                Keys.PageUp,
                Keys.Alt, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCellPageRight,
                Keys.PageDown,
                Keys.Alt, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Ctrl+Home and plain Home are split on HasFrozenPanes. Without that flag they go to
            // FirstCellInWorksheet and FirstCellInRow; with it they go to the FirstScrollableCell
            // entries that require the flag. Plain Home also yields to scroll lock
            // (FirstCellInView), end mode (LastUsedCell) and unlocked-only navigation
            // (FirstUnlockedCell).
            Add(wrappers, SpreadsheetCommandType.FirstCellInWorksheet,
                Keys.Home,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.FirstCellInRow,
                Keys.Home,
                Keys.None, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.FirstScrollableCellInWorksheet,
                Keys.Home,
                Keys.Control, 
                null,
                SpreadsheetStates.HasFrozenPanes
                , SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.FirstScrollableCellInRow,
                Keys.Home,
                Keys.None, 
                null,
                SpreadsheetStates.HasFrozenPanes
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.IsNavigatingUnlockedCellsOnly | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // The selecting Home variants follow the same frozen-pane split, once with Shift and
            // once in extended mode without it. The frozen-pane, extended-mode entries require
            // HasFrozenPanes and IsInExtendedSelectionMode together in one mask.
            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInWorksheet,
                Keys.Home,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInRow,
                Keys.Home,
                Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInWorksheet,
                Keys.Home,
                Keys.Control, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInRow,
                Keys.Home,
                Keys.None, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInWorksheet,
                Keys.Home,
                Keys.Control | Keys.Shift, 
                null,
                SpreadsheetStates.HasFrozenPanes
                , SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInRow,
                Keys.Home,
                Keys.Shift, 
                null,
                SpreadsheetStates.HasFrozenPanes
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInWorksheet,
                Keys.Home,
                Keys.Control, 
                null,
                SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectFirstScrollableCellInRow,
                Keys.Home,
                Keys.None, 
                null,
                SpreadsheetStates.HasFrozenPanes | SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.FirstUnlockedCell,
                Keys.Home,
                Keys.None, 
                null,
                SpreadsheetStates.IsNavigatingUnlockedCellsOnly, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.LastUnlockedCell,
                Keys.End,
                Keys.None, 
                null,
                SpreadsheetStates.IsNavigatingUnlockedCellsOnly, SpreadsheetStates.HasScrollLock | SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // With unlocked-only navigation, Tab and Shift+Tab map to CellRight and CellLeft
            // instead of the in-selection moves.
            Add(wrappers, SpreadsheetCommandType.CellRight,
                Keys.Tab,
                Keys.None,
                null,
                SpreadsheetStates.IsNavigatingUnlockedCellsOnly, SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.CellLeft,
                Keys.Tab,
                Keys.Shift,
                null,
                SpreadsheetStates.IsNavigatingUnlockedCellsOnly, SpreadsheetStates.IsRenamingWorksheet);

            // Ctrl+End goes to the last used cell, and Ctrl+Shift+End selects up to it. In
            // extended mode, plain Ctrl+End also selects, and plain End selects to the last used
            // cell in the row.
            Add(wrappers, SpreadsheetCommandType.LastUsedCell,
                Keys.End,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.IsInExtendedSelectionMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCell,
                Keys.End,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCell,
                Keys.End,
                Keys.Control, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCellInRow,
                Keys.End,
                Keys.None, 
                null,
                SpreadsheetStates.IsInExtendedSelectionMode
                , SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Ctrl+A and Ctrl+Shift+Space both select the current region and are barred in edit
            // mode and while renaming.
            Add(wrappers, SpreadsheetCommandType.SelectCurrentRegion,
                Keys.A,
                Keys.Control, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectCurrentRegion,
                Keys.Space,
                Keys.Control | Keys.Shift, 
                null,
                (SpreadsheetStates)0, SpreadsheetStates.IsInEditMode | SpreadsheetStates.IsRenamingWorksheet);

            // Under scroll lock, arrows scroll by one step, while Ctrl+arrows, PageUp, PageDown,
            // Alt+PageUp and Alt+PageDown scroll by a page, instead of moving the active cell. The
            // plain-arrow scroll entries exclude end mode, which passes those arrows to the
            // edge-of-data entries. The page scrolls do not exclude end mode.
            Add(wrappers, SpreadsheetCommandType.ScrollLeft,
                Keys.Left,
                Keys.None, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollRight,
                Keys.Right,
                Keys.None, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollUp,
                Keys.Up,
                Keys.None, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollDown,
                Keys.Down,
                Keys.None, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollPageLeft,
                Keys.Left,
                Keys.Control, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollPageRight,
                Keys.Right,
                Keys.Control, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollPageAbove,
                Keys.Up,
                Keys.Control, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollPageBelow,
                Keys.Down,
                Keys.Control, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollPageBelow,
                Keys.PageDown,
                Keys.None, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollPageAbove,
                Keys.PageUp,
                Keys.None, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollPageLeft,
                Keys.PageUp,
                Keys.Alt, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.ScrollPageRight,
                Keys.PageDown,
                Keys.Alt, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // Under scroll lock, Home and End go to the first and last cell in view, and with
            // Shift they select to them. Only the Home entries exclude end mode. With both scroll
            // lock and end mode on, plain Home goes to LastUsedCell while plain End still maps
            // here.
            Add(wrappers, SpreadsheetCommandType.FirstCellInView,
                Keys.Home,
                Keys.None, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.LastCellInView,
                Keys.End,
                Keys.None, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectFirstCellInView,
                Keys.Home,
                Keys.Shift, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.IsInEndMode | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            Add(wrappers, SpreadsheetCommandType.SelectLastCellInView,
                Keys.End,
                Keys.Shift, 
                null,
                SpreadsheetStates.HasScrollLock, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet);

            // In end mode, plain arrows jump to the edge of the data, and exitEndMode: true adds
            // an ExitEndMode entry on the same arrow directly after each one. For example, End
            // followed by Left yields an EdgeCellWithDataLeft entry and an ExitEndMode entry, both
            // requiring IsInEndMode with identical masks.
            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataLeft,
                Keys.Left,
                Keys.None, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataRight,
                Keys.Right,
                Keys.None, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataAbove,
                Keys.Up,
                Keys.None, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            Add(wrappers, SpreadsheetCommandType.EdgeCellWithDataBelow,
                Keys.Down,
                Keys.None, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            // In end mode, Home goes to the last used cell and Enter to the last used cell in the
            // row, each with a paired ExitEndMode entry. Enter here shares its key with the
            // edit-exit and rename-commit entries, which the definitions separate by edit and
            // rename state.
            Add(wrappers, SpreadsheetCommandType.LastUsedCell,
                Keys.Home,
                Keys.None, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            Add(wrappers, SpreadsheetCommandType.LastUsedCellInRow,
                Keys.Enter,
                Keys.None, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            // Shift+arrow in end mode selects to the data edge and ends end mode. Unlike the
            // plain-arrow end-mode entries above, these exclude scroll lock.
            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataLeft,
                Keys.Left,
                Keys.Shift, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataRight,
                Keys.Right,
                Keys.Shift, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataAbove,
                Keys.Up,
                Keys.Shift, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            Add(wrappers, SpreadsheetCommandType.SelectEdgeCellWithDataBelow,
                Keys.Down,
                Keys.Shift, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.HasScrollLock | SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            // In end mode, Shift+Home selects to the last used cell and Shift+Enter to the last
            // used cell in the row, again paired with ExitEndMode.
            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCell,
                Keys.Home,
                Keys.Shift, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            Add(wrappers, SpreadsheetCommandType.SelectLastUsedCellInRow,
                Keys.Enter,
                Keys.Shift, 
                null,
                SpreadsheetStates.IsInEndMode, SpreadsheetStates.ArrowKeysNavigateWithinCell | SpreadsheetStates.IsRenamingWorksheet, exitEndMode: true);

            // When EnterKeyNavigation is set, plain Enter maps here, matching the exclusion on the
            // edit-mode Enter entry. End mode and renaming keep Enter for LastUsedCellInRow and
            // CommitRenameWorksheet.
            Add(wrappers, SpreadsheetCommandType.EnterKeyNavigation,
                Keys.Return,
                Keys.None, 
                null,
                SpreadsheetStates.EnterKeyNavigation, SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsRenamingWorksheet);

            // Under EnterKeyNavigation, Shift+Enter maps to ShiftEnterKeyNavigation; in end mode,
            // Shift+Enter selects to the last used cell in the row instead.
            Add(wrappers, SpreadsheetCommandType.ShiftEnterKeyNavigation,
                Keys.Return,
                Keys.Shift,
                null,
                SpreadsheetStates.EnterKeyNavigation, SpreadsheetStates.IsInEndMode | SpreadsheetStates.IsRenamingWorksheet);

            // The returned array keeps insertion order, and each call builds a new list and array.
            return wrappers.ToArray();
        }
        #endregion // GetCommandWrappers

        /// <summary>
        /// Adds one CommandWrapper, plus a second one for ExitEndMode when exitEndMode is true. For
        /// both modifiers and states, the parameter order is required before disallowed, and
        /// callers rely on that order positionally. CommandWrapper itself receives disallowed
        /// states before required ones.
        /// </summary>
        private static void Add(List<CommandWrapper> wrappers, SpreadsheetCommandType cmd, Keys key, Keys requiredModifier = Keys.None, Keys? disallowedModifiers = null, SpreadsheetStates requiredStates = (SpreadsheetStates)0, SpreadsheetStates disallowedStates = (SpreadsheetStates)0, bool exitEndMode = false)
        {
            // The ?? operator binds more loosely than & and |, so with null the disallowed set is
            // Alt, Control and Shift minus the required modifiers. For example, a required Control
            // | Shift leaves only Alt disallowed, and Keys.None leaves all three disallowed. A
            // non-null argument replaces this default entirely, even when it is Keys.None.
            Keys disallowed = disallowedModifiers ?? (Keys.Alt | Keys.Control | Keys.Shift) & ~requiredModifier;
            // The enum masks are widened to long and passed as disallowed then required, the same
            // order CommandDefinition receives from AddDefinitions. The KeyGesture carries only
            // the required modifiers, and the disallowed set is passed alongside it.
            wrappers.Add(new CommandWrapper(cmd, (long)disallowedStates, (long)requiredStates, new KeyGesture(key, requiredModifier), disallowed));
            // The recursive call omits exitEndMode, so that argument defaults to false and
            // recursion stops after one level. The ExitEndMode entry copies the key, the modifiers
            // and both state masks exactly, and is added after the main entry.
            if (exitEndMode)
                Add(wrappers, SpreadsheetCommandType.ExitEndMode, key, requiredModifier, disallowedModifiers, requiredStates, disallowedStates);
        }

        #endregion // NONPUBLIC
    }

}
