using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
    /// Represents one or more cell ranges, including an active cell range and an optional active single cell within that range.
    /// </summary>
    ///
    public class SpreadsheetSelection : Portable.Runtime.IWidgetExternalObject
    {
        #region Base Class Overrides

        #region ActiveCell

        /// <summary>
        /// Gets an active single cell within the active cell range.
        /// </summary>
        public SpreadsheetCell ActiveCell
        {
            // A new wrapper is built on every read, so two reads never return the same instance;
            // compare cells by their contents, not by reference.
            get { return new SpreadsheetCell(this.Implementation.ActiveCell); }
        }

        #endregion // ActiveCell

        #region ActiveCellRangeIndex

        /// <summary>
        /// Gets the index of the active range in the spreadsheet's <see cref="SpreadsheetSelection.CellRanges"/> collection.
        /// </summary>
        public Int32 ActiveCellRangeIndex
        {
            get { return this.Implementation.ActiveCellRangeIndex; }
        }

        #endregion //ActiveCellRangeIndex

        #region Implementation

        /// <summary>
        /// The wrapper holds no selection state of its own; every member forwards to this object,
        /// so both always agree.
        /// </summary>
        internal readonly Infragistics.Controls.Grids.Core.SpreadsheetSelection _implementation;

        internal Infragistics.Controls.Grids.Core.SpreadsheetSelection Implementation
        {
            get { return this._implementation; }
        }

        #endregion

        #region Methods

        #region AddActiveCellRange

        /// <summary>
        /// Adds a cell range to the spreadsheet's <see cref="SpreadsheetSelection.CellRanges"/> collection and makes it the active range.
        /// </summary>
        /// <param name="range">The cell range.</param>
        /// <param name="activeCell">The active cell.</param>
        /// <param name="extendRangeForMergedCells">Specify if the cell ranges should be expanded to fully include merged cells.</param>
        public Boolean AddActiveCellRange(SpreadsheetCellRange range, SpreadsheetCell activeCell, Boolean extendRangeForMergedCells = true)
        {
            // Both arguments are dereferenced here, so a null range or active cell throws
            // NullReferenceException before the core selection is touched.
            return this.Implementation.AddActiveCellRange(range.Implementation, activeCell.Implementation, extendRangeForMergedCells);
        }

        #endregion //AddActiveCellRange

        #region AddCellRange

        /// <summary>
        /// Adds a cell range to the spreadsheet's <see cref="SpreadsheetSelection.CellRanges"/> collection.
        /// </summary>
        /// <param name="range">The cell range.</param>
        /// <param name="extendRangeForMergedCells">Specify if the cell ranges should be expanded to fully include merged cells.</param>
        public void AddCellRange(SpreadsheetCellRange range, Boolean extendRangeForMergedCells = true)
        {
            // A null range throws NullReferenceException here, before anything is added.
            this.Implementation.AddCellRange(range.Implementation, extendRangeForMergedCells);
        }

        #endregion //AddCellRange

        #region ClearCellRanges

        /// <summary>
        /// Clears the cell ranges in the spreadsheet's <see cref="SpreadsheetSelection.CellRanges"/> collection
        /// and ensures that a valid <see cref="SpreadsheetSelection.ActiveCell"/> is maintained.
        /// </summary>
        /// <remarks>
        /// <p class="body">When cell range selection is cleared a single cell within the <see cref="SpreadsheetWorksheet.WorksheetView"/>'s <see cref="WorksheetView.VisibleRect"/> is selected. That cell will be the cell marked as the <see cref="SpreadsheetSelection.ActiveCell"/></p>
        /// </remarks>
        /// <returns><b>true</b> if cell ranges are cleared, otherwise <b>false</b>.</returns>
        public Boolean ClearCellRanges()
        {
            return this.Implementation.ClearCellRanges();
        }

        #endregion //ClearCellRanges

        #region ReplaceActiveCellRange

        /// <summary>
        /// Replaces the active range, at index <see cref="ActiveCellRangeIndex"/> in the spreadsheet's <see cref="SpreadsheetSelection.CellRanges"/> collection. Makes it the active range.
        /// </summary>
        /// <param name="range">The cell range.</param>
        /// <param name="activeCell">The active cell.</param>
        /// <param name="extendRangeForMergedCells">Specify if the cell range should be expanded to fully include merged cells.</param>
        public Boolean ReplaceActiveCellRange(SpreadsheetCellRange range, SpreadsheetCell activeCell, Boolean extendRangeForMergedCells = true)
        {
            return this.Implementation.ReplaceActiveCellRange(range.Implementation, activeCell.Implementation, extendRangeForMergedCells);
        }

        #endregion //ReplaceActiveCellRange

        #region ResetSelection

        /// <summary>
        /// <p class="body">Clears the cell ranges in the spreadsheet's <see cref="SpreadsheetSelection.CellRanges"/> collection,
        /// adds a new cell range, and sets an active cell.</p>
        /// <p class="note"><b>Note:</b> When clearing the cell ranges collection a single cell will be selected.
        /// It will be set to the <see cref="SpreadsheetWorksheet.WorksheetView"/>'s <see cref="WorksheetView.VisibleRect"/> in order to ensure that <see cref="SpreadsheetSelection.ActiveCell"/> is in a valid state.
        /// This temporary active cell will be set to the new cell range and reset to the new active cell. This means that the active cell selection may change twice within this operation.</p>
        /// </summary>
        /// <param name="range">The cell range.</param>
        /// <param name="activeCell">The active cell.</param>
        /// <param name="extendRangeForMergedCells">Specify if the cell range should be expanded to fully include merged cells.</param>
        ///
        /// <returns><b>true</b> if the selection has changed to the new selection, otherwise <b>false</b>.</returns>
        public bool ResetSelection(SpreadsheetCellRange range, SpreadsheetCell activeCell, Boolean extendRangeForMergedCells = true)
        {
            return this.Implementation.ResetSelection(range.Implementation, activeCell.Implementation, extendRangeForMergedCells);
        }

        /// <summary>
        /// <p class="body">Clears the cell ranges in the spreadsheet's <see cref="SpreadsheetSelection.CellRanges"/> collection,
        /// adds new cell ranges, and sets activeCell.</p>
        /// <p class="note"><b>Note:</b> When clearing the cell ranges collection a single cell will be selected.
        /// It will be set to the <see cref="SpreadsheetWorksheet.WorksheetView"/>'s <see cref="WorksheetView.VisibleRect"/> in order to ensure that <see cref="SpreadsheetSelection.ActiveCell"/> is in a valid state.
        /// This temporary active cell will be set to the new cell range and reset to the new active cell. This means that the active cell selection may change twice within this operation.</p>
        /// </summary>
        /// <param name="ranges">The cell ranges.</param>
        /// <param name="activeCell">The active cell.</param>
        /// <param name="newActiveRangeIndex">The new value for
        /// <see cref="SpreadsheetSelection.ActiveCellRangeIndex"/>.</param>
        /// <param name="extendRangeForMergedCells">Specify if the cell ranges should be expanded to fully include merged cells.</param>
        ///
        /// <returns><b>true</b> if the selection has changed to the new selection, otherwise <b>false</b>.</returns>
        public bool ResetSelection(SpreadsheetCellRange[] ranges, SpreadsheetCell activeCell, int newActiveRangeIndex, Boolean extendRangeForMergedCells = true)
        {
            // Each wrapper is mapped to its core range in order, so newActiveRangeIndex refers to
            // the same position in both arrays; a null element or null array fails inside the
            // conversion.
            return this.Implementation.ResetSelection(Portable.Runtime.WidgetUtilities.Convert(ranges, r => r.Implementation), activeCell.Implementation, newActiveRangeIndex, extendRangeForMergedCells);
        }

        #endregion //ResetSelection

        #region SetActiveCell

        /// <summary>
        /// Sets an active single cell within the cell range.
        /// </summary>
        /// <param name="cell">A single cell.</param>
        /// <param name="rangeIndex">(Optional) A cell range index corresponding to the <see cref="CellRanges"/> property. The new active cell will be the cell range's cell at index <paramref name="rangeIndex"/> .</param>
        ///
        /// <returns><b>true</b> if the activeCell was set, otherwise <b>false</b>.</returns>
        public Boolean SetActiveCell(SpreadsheetCell cell, System.Nullable<int> rangeIndex = default)
        {
            // Passing null for rangeIndex leaves the choice of range to the core selection; a
            // value selects an entry of CellRanges by position.
            return this.Implementation.SetActiveCell(cell.Implementation, rangeIndex);
        }

        #endregion //SetActiveCell

        #region Reset

        /// <summary>
        /// Resets the object to its default state.
        /// </summary>
        public virtual void Reset()
        {
        }

        #endregion //Reset

        #region IWidgetExternalObject members

        /// <summary>
        /// Lets shared runtime helpers reach the core object behind this wrapper without exposing
        /// it publicly.
        /// </summary>
        object Infragistics.Portable.Runtime.IWidgetExternalObject.InternalObject
        {
            get { return this.Implementation; }
        }

        #endregion //IWidgetExternalObject members

        #endregion//Methods
        #endregion // Base Class Overrides

        #region CellRanges

        /// <summary>
        /// Adapts the core range list to wrapper items, so reads and writes through CellRanges go
        /// straight to the core list.
        /// </summary>
        private Collections.AdapterNotifyCollection<SpreadsheetCellRange, Infragistics.Controls.Grids.Core.SpreadsheetCellRange> _cellRanges;

        /// <summary>
        /// Gets a collection of the <see cref="SpreadsheetCellRange"/> instances.
        /// </summary>
        public System.Collections.Generic.IList<SpreadsheetCellRange> CellRanges
        {
            get { return this._cellRanges; }
        }

        #endregion // CellRanges

        #region Constructor

        internal SpreadsheetSelection(Infragistics.Controls.Grids.Core.SpreadsheetSelection impl)
        {
            this._implementation = impl;
            // The back-link must be set before anything else, so that runtime helpers mapping core
            // objects to wrappers find this instance instead of creating a second one.
            impl.ExternalObject = this;

            // Runs after the back-link is set; the collection it builds reads Implementation,
            // which must already be assigned.
            this.OnCreateImplementation();
        }

        #endregion // Constructor

        #region OnCreateImplementation

        private void OnCreateImplementation()
        {
            // Called only once, from the constructor; a second call would replace the collection
            // handed out to callers.
            System.Diagnostics.Debug.Assert(this._cellRanges == null);

            this._cellRanges = new Collections.AdapterNotifyCollection<
                SpreadsheetCellRange,
                Infragistics.Controls.Grids.Core.SpreadsheetCellRange>(
                    this.Implementation.CellRanges,
                    i => new SpreadsheetCellRange(i),
                    w => w.Implementation);
        }

        #endregion // OnCreateImplementation
    }
}
