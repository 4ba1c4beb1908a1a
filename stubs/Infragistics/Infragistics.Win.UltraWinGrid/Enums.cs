// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid): the enumerations that the parts set
// on the grid, its layout, bands and columns. Members written from the callers; "Default" means "not set".
namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>How the columns fill the grid's width.</summary>
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }

    public enum ScrollBounds { Default, ScrollToLastItem, ScrollToFill }

    public enum ScrollStyle { Default, Immediate }

    /// <summary>How many rows or cells the user may select.</summary>
    public enum SelectType { Default, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }

    /// <summary>FilterRow shows a row under the headers where the user types the filter of each column.</summary>
    public enum FilterUIType { Default, FilterRow }

    /// <summary>Whether a cell may be activated and edited.</summary>
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }

    /// <summary>What a click on a cell does.</summary>
    public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect }

    public enum AllowAddNew { Default, No, Yes }

    public enum FilterOperatorLocation { Default, Hidden }

    public enum FixedRowSortOrder { Default, Sorted, FixOrder }

    /// <summary>What happens to rows that fail the filter: hidden, or only shown differently (greyed).</summary>
    public enum RowFilterAction { Default, HideFilteredOutRows, AppearancesOnly }

    public enum RowFilterMode { Default, AllRowsInBand }

    /// <summary>The operator a filter row cell applies to what is typed in it (Equal: a value picked from a list).</summary>
    public enum FilterOperatorDefaultValue { Default, Equal, Contains }

    /// <summary>What a click on a column header does.</summary>
    public enum HeaderClickAction { Default, SortMulti }

    public enum SpecialRowSeparator { Default, TemplateAddRow, FixedRows }

    /// <summary>OutlookGroupBy lets rows be grouped by column values.</summary>
    public enum ViewStyleBand { Default, OutlookGroupBy }

    public enum ViewStyle { Default, SingleBand }

    public enum RowSizing { Default, AutoFixed, AutoFree }

    /// <summary>The editor of a filter row cell: a drop-down of the column's values, a text box (Default), or none.</summary>
    public enum FilterOperandStyle { Default, None, Combo, DropDownList }

    /// <summary>Actions the code asks the grid to perform (PerformAction).</summary>
    public enum UltraGridAction { ActivateCell, EnterEditMode, EnterEditModeAndDropdown, ExitEditMode, ToggleDropdown }

    public enum FilterClearButtonLocation { Default, Row, Cell, RowAndCell }

    /// <summary>ColumnChooserButton puts a button in the row selector header that lets the user show or hide columns.</summary>
    public enum RowSelectorHeaderStyle { Default, ColumnChooserButton }

    /// <summary>The editor style of a column's cells.</summary>
    public enum ColumnStyle { Default, DropDownList }

    /// <summary>Whether equal adjacent cells of a column are drawn as one (Always) or each on its own (Default).</summary>
    public enum MergedCellStyle { Default, Always }

    public enum RowConnectorStyle { Default, Solid }

    public enum SummaryType { Sum }

    public enum SortIndicator { None, Ascending, Descending }

    public enum ExcludeFromColumnChooser { Default, True }

    public enum PerformAutoSizeType { None, VisibleRows }
}
