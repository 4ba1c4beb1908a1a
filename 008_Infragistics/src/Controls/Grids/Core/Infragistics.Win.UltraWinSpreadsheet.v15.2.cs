namespace Infragistics.Controls.Grids.Core {
    using System;
    using Infragistics.Portable.Runtime;
    
    
    [WidgetAttribute()]
    [WFWidgetAttribute("UltraSpreadsheetState")]
    [Flags()]
    internal enum SpreadsheetStates : long {
        
        HasWorkbook = 1,
        
        HasWorksheet = 2,
        
        HasMultiplePanes = 4,
        
        HasFrozenPanes = 8,
        
        HasScrollLock = 16,
        
        IsInEndMode = 32,
        
        IsInNormalSelectionMode = 64,
        
        IsInExtendedSelectionMode = 128,
        
        IsInAddToSelectionMode = 256,
        
        IsInEditMode = 512,
        
        CanUndo = 1024,
        
        CanRedo = 2048,
        
        EnterKeyNavigation = 4096,
        
        IsPreviousWorksheetTabOutOfView = 8192,
        
        IsNextWorksheetTabOutOfView = 16384,
        
        HasRowScrollRegionSplit = 32768,
        
        HasColumnScrollRegionSplit = 65536,
        
        HasMultipleSelectedWorksheets = 131072,
        
        HasRowsSelected = 262144,
        
        HasColumnsSelected = 524288,
        
        IsWorkbookProtected = 1048576,
        
        IsWorksheetProtected = 2097152,
        
        IsNavigatingUnlockedCellsOnly = 4194304,
        
        IsFormatCellsProtected = 8388608,
        
        IsFormatColumnsProtected = 16777216,
        
        IsFormatRowsProtected = 33554432,
        
        IsInsertColumnsProtected = 67108864,
        
        IsInsertRowsProtected = 134217728,
        
        IsDeleteColumnsProtected = 268435456,
        
        IsDeleteRowsProtected = 536870912,
        
        ArrowKeysNavigateWithinCell = 1073741824,
        
        /// <summary>
        /// 2147483648 is 2^31, one past int.MaxValue, so this flag only exists because the enum is
        /// long-based.
        /// </summary>
        IsInNameBox = 2147483648,
        
        /// <summary>
        /// 4294967296 is 2^32, the first flag past the 32-bit range; a new flag should take the
        /// next power of two, 8589934592.
        /// </summary>
        IsRenamingWorksheet = 4294967296,
        
        /// <summary>
        /// -1 in two's complement sets every bit, so All also covers any flag added later; test for
        /// a single flag with a mask, not by comparing to All.
        /// </summary>
        All = -1,
    }
}


namespace Infragistics.Controls.Primitives {
    using System;
    
    
    /// <summary>
    /// NoAmount sits in the middle (value 2) between the decrements and the increments, so code
    /// that compares values by order keeps working only if this order is kept.
    /// </summary>
    internal enum ScrollInfoAmount {
        
        LargeDecrement,
        
        SmallDecrement,
        
        NoAmount,
        
        LargeIncrement,
        
        SmallIncrement,
    }
    
    
    internal enum ScrollInfoOrientation {
        
        Horizontal,
        
        Vertical,
    }
    
    
    internal interface IPlatformScrollBarAdapter {
        
        double GetValue();
        
        /// <summary>
        /// Takes every range value in a single call, so they can be set together instead of one
        /// setter at a time.
        /// </summary>
        void Initialize(double minimum, double maximum, double viewportSize, double value, double largeChange, double smallChange);
        
        void SetMinimum(double value);
        
        void SetMaximum(double value);
        
        void SetViewportSize(double value);
        
        void SetValue(double value);
        
        void SetLargeChange(double value);
        
        void SetSmallChange(double value);
        
        void SetIsEnabled(bool value);
        
        void SetIsVisible(bool value);
        
        /// <summary>
        /// The callback receives the new scroll value as a double.
        /// </summary>
        void SetOnValueChangeCallback(System.Action<double> callback);
    }
    
    
    internal enum RenderLayerType {
        
        Background,
        
        Borders,
        
        Foreground,
        
        Image,
        
        ImageBackground,
    }
    
    
    /// <summary>
    /// Layers register and unregister themselves through this container; a layer that is added
    /// should be removed again with the same instance.
    /// </summary>
    internal interface IElementLayerContainer<TControl>
            where TControl : class {
        
        /// <summary>
        /// Used by an ElementLayerPanel to add itself as a child.
        /// </summary>
        void AddChild(ElementLayerPanel<TControl> layer);
        
        /// <summary>
        /// Removes the given ElementLayerPanel as a child.
        /// </summary>
        void RemoveChild(ElementLayerPanel<TControl> layer);
    }
    
    
    internal enum ScrollInfoBarVisibility {
        
        Disabled,
        
        Auto,
        
        Hidden,
        
        Visible,
    }
    
    
    internal interface IScrollInfoProvider {
        
        ScrollInfo ScrollInfo { get; }
    }
}


namespace Infragistics.Controls.Grids.Core {
    using System;
    using Infragistics.Portable.Runtime;
    
    
    internal enum SpreadsheetPaneRowColumnSizingMode {
        
        /// <summary>
        /// The default mode in which size is controlled by panes
        /// </summary>
        Fill,
        
        /// <summary>
        /// The custom sizing mode where size is controlled based on header items
        /// </summary>
        SizeToItems,
        
        /// <summary>
        /// The custom size mode where the size is calculated based on the Workbook's range
        /// </summary>
        SizeToExtent,
    }
    
    
    /// <summary>
    /// Keys for the brushes and pens used to draw the sheet, headers, tabs and input messages; the
    /// members take implicit values, so a lookup table indexed by value needs the same order.
    /// </summary>
    internal enum SpreadsheetResourceId {
        
        CellSelectionFill,
        
        CellSelectionInnerBorder,
        
        CellSelectionOuterBorder,
        
        CellSelectionDragBorder,
        
        CellSelectionDragBorderInHeader,
        
        CellSelectionHandleFill,
        
        CellSelectionHandleBorder,
        
        SelectAllBackground,
        
        SelectAllTriangleFill,
        
        SelectAllTriangleHotTrackFill,
        
        SelectAllTriangleSelectedFill,
        
        RowHeaderBackground,
        
        RowHeaderSelectedBackground,
        
        RowHeaderWithSelectedCellsBackground,
        
        RowHeaderHotTrackBackground,
        
        RowHeaderForeground,
        
        RowHeaderSelectedForeground,
        
        RowHeaderWithSelectedCellsForeground,
        
        RowHeaderHotTrackForeground,
        
        RowHeaderBorder,
        
        RowHeaderSelectedBorder,
        
        RowHeaderWithSelectedCellsBorder,
        
        RowHeaderHotTrackBorder,
        
        RowHeaderHotTrackSelectedForeground,
        
        ColumnHeaderBackground,
        
        ColumnHeaderSelectedBackground,
        
        ColumnHeaderWithSelectedCellsBackground,
        
        ColumnHeaderHotTrackBackground,
        
        ColumnHeaderForeground,
        
        ColumnHeaderSelectedForeground,
        
        ColumnHeaderWithSelectedCellsForeground,
        
        ColumnHeaderHotTrackForeground,
        
        ColumnHeaderHotTrackSelectedForeground,
        
        ColumnHeaderBorder,
        
        ColumnHeaderSelectedBorder,
        
        ColumnHeaderWithSelectedCellsBorder,
        
        ColumnHeaderHotTrackBorder,
        
        MultiSelectActiveCellBorder,
        
        AutomaticGridline,
        
        ResizeColumnLine,
        
        ResizeRowLine,
        
        TabItemActiveForeground,
        
        TabItemActiveBackground,
        
        TabItemSelectedForeground,
        
        TabItemSelectedBackground,
        
        TabItemHotTrackForeground,
        
        TabItemHotTrackBackground,
        
        TabItemBackground,
        
        TabItemForeground,
        
        SelectedTabHighlight,
        
        TabAreaBackground,
        
        TabAreaBorder,
        
        AddSheetButtonForeground,
        
        AddSheetButtonDisabledForeground,
        
        AddSheetButtonHotTrackForeground,
        
        TabScrollButtonForeground,
        
        TabScrollButtonDisabledForeground,
        
        TabScrollButtonHotTrackForeground,
        
        TabAreaSplitterForeground,
        
        SheetPaneSplitterBackground,
        
        SheetPaneSplitterPreview,
        
        InputMessageBorder,
        
        InputMessageBackground,
        
        InputMessageForeground,
        
        InvalidDataBorder,
    }
    
    
    internal enum SpreadsheetSelectionContextMenuArea {
        
        Column,
        
        Row,
        
        Cell,
    }
    
    
    internal enum SpreadsheetToolTipType {
        
        ClippedValue,
        
        InvalidDateTime,
        
        HyperlinkDefault,
        
        Hyperlink,
    }
    
    
    /// <summary>
    /// Names the kind of change an undo or redo entry records.
    /// </summary>
    internal enum SpreadsheetTransactionOperation {
        
        EditCell,
        
        ClearCellContents,
        
        ResizeRow,
        
        ResizeColumn,
        
        MergeCells,
        
        Zoom,
        
        Bold,
        
        Italic,
        
        Strikethrough,
        
        WrapText,
        
        FormatCells,
        
        FontSize,
        
        JustifyAlignment,
        
        LeftAlignment,
        
        RightAlignment,
        
        CenterAlignment,
        
        TopAlignment,
        
        BottomAlignment,
        
        MiddleAlignment,
        
        Font,
        
        Underline,
        
        Borders,
        
        Delete,
        
        InsertCells,
        
        InsertRows,
        
        InsertColumns,
        
        Paste,
        
        Cut,
        
        ClearCellFormats,
        
        RemoveHyperlinks,
        
        ClearHyperlinks,
        
        Hyperlink,
    }
    
    /// <summary>
    /// Member for member this has the same names and order as the public
    /// SpreadsheetUserPromptTrigger, so both enums give each trigger the same value from 0 to 27;
    /// add or reorder members in both together.
    /// </summary>
    [WidgetAttribute()]
    internal enum SpreadsheetUserPromptTrigger {
        
        ClearCellContentError,
        
        FormulaParseError,
        
        EditError,
        
        InvalidWorksheetName,
        
        ConflictingWorksheetName,
        
        DeletingWorksheets,
        
        InvalidCommandForOverlappingSelections,
        
        InvalidCommandForMultipleSelections,
        
        InvalidCommandForMixedCellSelections,
        
        InvalidNameBoxValue,
        
        PasteCellRangeSize,
        
        PasteMultipleSourceAndTargetRanges,
        
        PasteInvalidSourceRanges,
        
        PasteInvalidSheetCount,
        
        PasteError,
        
        PasteIntersectsMergedCells,
        
        IntersectsMergedCells,
        
        CopyInvalidRanges,
        
        General,
        
        TableChangeWithMultipleSelectedSheets,
        
        InvalidHyperlinkAddress,
        
        InvalidHyperlinkReference,
        
        InvalidProtectedWorksheetChange,
        
        NoSingleAllowedEditRange,
        
        InvalidArrayFormulaLockedState,
        
        ChangePartOfDataTable,
        
        DeletingLockedColumnCells,
        
        DeletingLockedRowCells,
    }
    
    
    internal enum SpreadsheetZoomOperation {
        
        ZoomIn,
        
        ZoomOut,
        
        ZoomToSelection,
        
        ZoomTo100,
    }
    
    [Flags()]
    internal enum WorkbookSerializationLoadCategories {
        
        Values = 1,
        
        Formulas = 2,
        
        /// <summary>
        /// Stored as a bit like the real categories, but it changes how Formulas are loaded rather
        /// than naming data to load.
        /// </summary>
        SkipFormulasFromMultipleSourceRanges = 4,
        
        ColumnWidths = 8,
        
        NumberFormat = 16,
        
        Alignment = 32,
        
        Borders = 64,
        
        Font = 128,
        
        Fill = 256,
        
        Protection = 512,
        
        Style = 1024,
        
        UseSourceTheme = 2048,
        
        MergedCells = 4096,
        
        TableFormatting = 8192,
        
        RowHeights = 16384,
        
        IncludeColumnWidthsWithColumnSelection = 32768,
        
        IncludeRowHeightsWithRowSelection = 65536,
        
        Hyperlinks = 131072,
        
        Validation = 262144,
        
        /// <summary>
        /// AllGroup is every category except ColumnWidths (8), UseSourceTheme (2048) and RowHeights
        /// (16384), but it does include SkipFormulasFromMultipleSourceRanges (4): 505847 =
        /// 262144+131072+65536+32768+8192+4096+1024+512+256+128+64+32+16+4+2+1.
        /// </summary>
        AllGroup = 505847,
        
        /// <summary>
        /// Values | Formulas, 1 + 2 = 3.
        /// </summary>
        FormulasGroup = 3,
        
        /// <summary>
        /// Values alone, equal to Values (1).
        /// </summary>
        ValuesGroup = 1,
        
        /// <summary>
        /// Formatting only, with no values, formulas, merged cells, table formatting, hyperlinks or
        /// validation: NumberFormat, Alignment, Borders, Font, Fill, Protection, Style and both
        /// Include...WithSelection flags, 16+32+64+128+256+512+1024+32768+65536 = 100336.
        /// </summary>
        FormatsGroup = 100336,
        
        /// <summary>
        /// Validation alone, equal to Validation (262144).
        /// </summary>
        ValidationGroup = 262144,
        
        /// <summary>
        /// AllGroup with SkipFormulasFromMultipleSourceRanges taken out and UseSourceTheme put in:
        /// 505847 - 4 + 2048 = 507891.
        /// </summary>
        AllUsingSourceThemeGroup = 507891,
        
        /// <summary>
        /// AllGroup without Borders (64) and without SkipFormulasFromMultipleSourceRanges (4):
        /// 505847 - 64 - 4 = 505779.
        /// </summary>
        AllExceptBordersGroup = 505779,
        
        /// <summary>
        /// AllGroup plus ColumnWidths (8), minus SkipFormulasFromMultipleSourceRanges (4) and
        /// IncludeRowHeightsWithRowSelection (65536): 505847 + 8 - 4 - 65536 = 440315.
        /// </summary>
        KeepSourceColumnWidthsGroup = 440315,
        
        /// <summary>
        /// Formulas, values and number format: 3 | 16 = 19.
        /// </summary>
        FormulasAndNumberFormatGroup = FormulasGroup | NumberFormat,
        
        /// <summary>
        /// Values and number format: 1 | 16 = 17.
        /// </summary>
        ValuesAndNumberFormatGroup = ValuesGroup | NumberFormat,
    }
    
    
    internal enum WorkbookSerializationLoadError {
        
        WorksheetCountMismatch,
        
        MultipleSourceAndTargetRanges,
        
        CellRangeMismatch,
        
        MissingSelectionInfo,
        
        TablesWithMultipleWorksheets,
        
        IntersectsMergedCell,
        
        MultipleTargetRanges,
    }
}
namespace Infragistics.Win.UltraWinSpreadsheet {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    using Infragistics.Controls.Grids.Core;
    
    
    internal enum CachedImages {
        
        NameBoxSplitterImage,
        
        formulabar_cancel_button_disabled,
        
        formulabar_cancel_button_hottracked,
        
        formulabar_cancel_button_normal,
        
        formulabar_enter_button_disabled,
        
        formulabar_enter_button_hottracked,
        
        formulabar_enter_button_normal,
        
        FormulaBar_Collapse,
        
        FormulaBar_Expand,
        
        ContextMenu_Copy,
        
        ContextMenu_Cut,
        
        ContextMenu_Delete,
        
        ContextMenu_OpenHyperlink,
        
        ContextMenu_Paste,
        
        ContextMenu_RemoveHyperlinks,
    }
    
    /// <summary>
    /// Defines the different buttons that are in the Formula Bar
    /// </summary>
    /// <seealso cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.ButtonsArea"/>
    /// <seealso cref="T:Infragistics.Win.TriStateButtonBase"/>
    public enum FormulaBarButtonType {
        
        /// <summary>
        /// The button used for canceling the change in the formula text box
        /// </summary>
        /// <seealso cref="F:Infragistics.Win.UltraWinSpreadsheet.FormulaBarButtonType.Enter"/>
        Cancel,
        
        /// <summary>
        /// The button used for applying the changes in the formula text box
        /// </summary>
        /// <seealso cref="F:Infragistics.Win.UltraWinSpreadsheet.FormulaBarButtonType.Cancel"/>
        Enter,
    }
    
    /// <summary>
    /// Used in <see cref="M:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.ResetAppearance(Infragistics.Win.UltraWinSpreadsheet.FormulaBarPropertyIds)"/> to specify which objects' properties to reset.
    /// </summary>
    public enum FormulaBarPropertyIds {
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.Appearance"/>
        /// </summary>
        Appearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.NameBoxAppearance"/>
        /// </summary>
        NameBoxAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.NameBoxSplitterAppearance"/>
        /// </summary>
        NameBoxSplitterAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.ButtonsAreaAppearance"/>
        /// </summary>
        ButtonsAreaAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.ButtonAppearance"/>
        /// </summary>
        ButtonAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.ButtonHotTrackingAppearance"/>
        /// </summary>
        ButtonHotTrackingAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.CancelButtonAppearance"/>
        /// </summary>
        CancelButtonAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.CancelButtonHotTrackingAppearance"/>
        /// </summary>
        CancelButtonHotTrackingAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.EnterButtonAppearance"/>
        /// </summary>
        EnterButtonAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.EnterButtonHotTrackingAppearance"/>
        /// </summary>
        EnterButtonHotTrackingAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.FormulaTextBoxAppearance"/>
        /// </summary>
        FormulaTextBoxAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.Visible"/>
        /// </summary>
        Visible,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.BorderStyle"/>
        /// </summary>
        BorderStyle,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.BorderStyleNameBox"/>
        /// </summary>
        BorderStyleNameBox,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.BorderStyleButtonsArea"/>
        /// </summary>
        BorderStyleButtonsArea,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.BorderStyleFormulaTextBox"/>
        /// </summary>
        BorderStyleFormulaTextBox,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.HeightInLines"/>
        /// </summary>
        HeightInLines,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.Expanded"/>
        /// </summary>
        Expanded,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.FormulaBarPanel.NameBoxWidth"/>
        /// </summary>
        NameBoxWidth,
    }
    
    /// <summary>
    /// None (0) is the default, taken when nothing in the control has keyboard focus.
    /// </summary>
    internal enum KeyboardFocusedObject {
        
        None,
        
        NameBox,
        
        FormulaTextBox,
        
        Cell,
        
        TabItem,
    }
    
    /// <summary>
    /// Used in <see cref="M:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.ResetAppearance(Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.PropertyIds)"/> to specify which objects' properties to reset.
    /// </summary>
    public enum PropertyIds {
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.None"/>
        /// </summary>
        None,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.Appearance"/>
        /// </summary>
        Appearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.NameBoxAppearance"/>
        /// </summary>
        NameBoxAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.NameBoxSplitterAppearance"/>
        /// </summary>
        NameBoxSplitterAppearance,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.Appearances"/>
        /// </summary>
        Appearances,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.ImageList"/>
        /// </summary>
        ImageList,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.ImageTransparentColor"/>
        /// </summary>
        ImageTransparentColor,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.GesturesEnabled"/>
        /// </summary>
        GesturesEnabled,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.FormulaBar"/>
        /// </summary>
        FormulaBar,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.BorderStyle"/>
        /// </summary>
        BorderStyle,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.SpreadsheetLook"/>
        /// </summary>
        SpreadsheetLook,
        
        /// <summary>
        /// Property ID for <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.ScrollBarLook"/>
        /// </summary>
        ScrollBarLook,
    }
    
    /// <summary>
    /// Used in <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.EditMode"/> and <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.CellEditMode"/>
    /// to indicate which keys will be mapped for for navigating within the active cell (while in edit mode).
    /// </summary>
    /// <seealso cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.EditMode"/>
    public enum SpreadsheetCellEditMode {
        
        /// <summary>
        /// Indicates that the spreadsheet is currently not in edit mode.
        /// </summary>
        NotInEditMode,
        
        /// <summary>
        /// Indicates that the left and right arrow keys will move between cells.
        /// </summary>
        ArrowKeysNavigateBetweenCells,
        
        /// <summary>
        /// Indicates that the left and right arrow keys will exit edit mode and move between cells.
        /// </summary>
        ArrowKeysNavigateInCell,
    }
    /// <summary>
    /// Single sides are powers of two; OutsideBorder, InsideBorder and AllBorder are combinations,
    /// so test a value with a mask, since a combined value is not equal to any one side.
    /// </summary>
    [Flags()]
    public enum SpreadsheetCellRangeBorders {
        
        /// <summary>
        /// Left border.
        /// </summary>
        LeftBorder = 1,
        
        /// <summary>
        /// Top border.
        /// </summary>
        TopBorder = 2,
        
        /// <summary>
        /// Right border.
        /// </summary>
        RightBorder = 4,
        
        /// <summary>
        /// Bottom border.
        /// </summary>
        BottomBorder = 8,
        
        /// <summary>
        /// Horizontal borders inside the range (applies to selection borders only).
        /// </summary>
        InsideHorizontal = 16,
        
        /// <summary>
        /// Vertical borders inside the range (applies to selection borders only).
        /// </summary>
        InsideVertical = 32,
        
        /// <summary>
        /// Diagonal borders moving down from top left to bottom right (applies to selection border only).
        /// </summary>
        DiagonalDown = 64,
        
        /// <summary>
        /// Diagonal borders moving up from bottom left to top right (applies to selection border only).
        /// </summary>
        DiagonalUp = 128,
        
        /// <summary>
        /// Outside borders of the range.
        /// </summary>
        OutsideBorder = 15,
        
        /// <summary>
        /// Inside horizontal and vertical borders, but not diagonal.
        /// </summary>
        InsideBorder = 48,
        
        /// <summary>
        /// All outside and inside borders, but not diagonal.
        /// </summary>
        AllBorder = 63,
    }
    
    /// <summary>
    /// Indicates how the cell selection will be affected by the next selection action. Also accessible via <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.CellSelectionMode"/>.
    /// </summary>
    public enum SpreadsheetCellSelectionMode {
        
        /// <summary>
        /// Indicates that the selection options pressed will select one cell at a time.
        /// </summary>
        Normal,
        
        /// <summary>
        /// Indicates that the spreadsheet is extending the selection through the selection options pressed, or using the mouse to select.
        /// </summary>
        ExtendSelection,
        
        /// <summary>
        /// Indicates adding more isolated selections to the already selected cells, or if using the mouse, you can use CTRL + mouse click to select multi cells.
        /// </summary>
        AddToSelection,
    }
    
    /// <summary>
    /// Used in <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.EditModeValidationError"/> and <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.CellEditModeValidationError"/>
    /// to indicate the action to take when an edit error occurs.
    /// </summary>
    /// <seealso cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.EditModeValidationError"/>
    public enum SpreadsheetEditModeValidationErrorAction {
        
        /// <summary>
        /// Displays a prompt to alert the user to the edit error, and allows the user to
        /// indicate how the error should be handled.
        /// </summary>
        ShowPrompt,
        
        /// <summary>
        /// The cell stays in edit mode.
        /// </summary>
        StayInEditMode,
        
        /// <summary>
        /// Invalid changes are reverted and the cell exits edit mode.
        /// </summary>
        RevertChange,
        
        /// <summary>
        /// The invalid change is still committed to the cell cache.
        /// </summary>
        AcceptChange,
    }
    
    public enum SpreadsheetEnterKeyNavigationDirection {
        
        /// <summary>
        /// Down is 0, the default direction for an unset value.
        /// </summary>
        Down,
        
        Right,
        
        Up,
        
        Left,
    }
    
    /// <summary>
    /// Represents conditions which will cause a prompt to be displayed to the user.
    /// Indicates which conditions should be handled in UserPrompt event
    /// instead of having a default prompt displayed to the user. Also see
    /// <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.SupressUserPromptTriggers"/>.
    /// </summary>
    public enum SpreadsheetUserPromptTrigger {
        
        ClearCellContentError,
        
        FormulaParseError,
        
        EditError,
        
        InvalidWorksheetName,
        
        ConflictingWorksheetName,
        
        DeletingWorksheets,
        
        InvalidCommandForOverlappingSelections,
        
        InvalidCommandForMultipleSelections,
        
        InvalidCommandForMixedCellSelections,
        
        InvalidNameBoxValue,
        
        PasteCellRangeSize,
        
        PasteMultipleSourceAndTargetRanges,
        
        PasteInvalidSourceRanges,
        
        PasteInvalidSheetCount,
        
        PasteError,
        
        PasteIntersectsMergedCells,
        
        IntersectsMergedCells,
        
        CopyInvalidRanges,
        
        General,
        
        TableChangeWithMultipleSelectedSheets,
        
        InvalidHyperlinkAddress,
        
        InvalidHyperlinkReference,
        
        InvalidProtectedWorksheetChange,
        
        NoSingleAllowedEditRange,
        
        InvalidArrayFormulaLockedState,
        
        ChangePartOfDataTable,
        
        DeletingLockedColumnCells,
        
        DeletingLockedRowCells,
    }
    
    /// <summary>
    /// None is 0, the value with no flags set; HotTracking is the only real bit.
    /// </summary>
    [Flags()]
    internal enum States {
        
        None = 0,
        
        HotTracking = 1,
    }
    
    /// <summary>
    /// Defines the types of buttons that can appear in <see cref="P:Infragistics.Win.UltraWinSpreadsheet.TabAreaPanel.LeftMultiButton"/>,
    /// <see cref="P:Infragistics.Win.UltraWinSpreadsheet.TabAreaPanel.RightMultiButton"/> or in the supplemental buttons.
    /// </summary>
    /// <seealso cref="M:Infragistics.Win.UltraWinSpreadsheet.ITabAreaButtonProvider.GetButton(Infragistics.Win.UltraWinSpreadsheet.TabAreaButtonType)"/>
    public enum TabAreaButtonType {
        
        /// <summary>
        /// A button that navigates to a previous worksheet tab.
        /// </summary>
        ScrollPrevious,
        
        /// <summary>
        /// A button that navigates to a subsequent worksheet tab.
        /// </summary>
        ScrollNext,
        
        /// <summary>
        /// A button that selects the first tab that is out of view, before the first displayed tab.
        /// </summary>
        ActivatePreviousOutOfView,
        
        /// <summary>
        /// A button that selects the first tab that is out of view, after the last displayed tab.
        /// </summary>
        ActivateNextOutOfView,
        
        /// <summary>
        /// A button that inserts and activates a new worksheet.
        /// </summary>
        AddSheet,
    }
    
    /// <summary>
    /// Represents an Action that <see cref="T:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet"/> can perform. Used in <see cref="M:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.PerformAction(Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction)"/>
    /// and <see cref="M:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.PerformAction(Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction,System.Boolean)"/> and <see cref="!:ActionNeedsHandling"/>.
    /// </summary>
    public enum UltraSpreadsheetAction {
        
        /// <summary>
        /// If there are multiple panes, activates the previous pane.
        /// </summary>
        ActivatePreviousPane,
        
        /// <summary>
        /// If there are multiple panes, activates the next pane.
        /// </summary>
        ActivateNextPane,
        
        /// <summary>
        /// Activates the next selected cell towards the right.
        /// </summary>
        CellInSelectionRight,
        
        /// <summary>
        /// Activates the next selected cell towards the left.
        /// </summary>
        CellInSelectionLeft,
        
        /// <summary>
        /// Activates the next selected cell towards to top.
        /// </summary>
        CellInSelectionAbove,
        
        /// <summary>
        /// Activates the next selected cell towards the bottom.
        /// </summary>
        CellInSelectionBelow,
        
        /// <summary>
        /// Activates the cell to the right, which could be one that is out of view.
        /// </summary>
        CellRight,
        
        /// <summary>
        /// Activates the cell to the left, which could be one that is out of view.
        /// </summary>
        CellLeft,
        
        /// <summary>
        /// Activates the cell to the above, which could be one that is out of view.
        /// </summary>
        CellAbove,
        
        /// <summary>
        /// Activates the cell to the below, which could be one that is out of view.
        /// </summary>
        CellBelow,
        
        /// <summary>
        /// Navigates to the next cell with any data in it towards the left.
        /// </summary>
        CellWithDataLeft,
        
        /// <summary>
        /// Navigates to the next cell with any data in it towards the right.
        /// </summary>
        CellWithDataRight,
        
        /// <summary>
        /// Navigates to the next cell with any data in it towards the top.
        /// </summary>
        CellWithDataAbove,
        
        /// <summary>
        /// Navigates to the next cell with any data in it towards the bottom.
        /// </summary>
        CellWithDataBelow,
        
        /// <summary>
        /// Navigates to edge of the last sequence of contiguous cells that all have data.
        /// </summary>
        EdgeCellWithDataLeft,
        
        /// <summary>
        /// Navigates to edge of the last sequence of contiguous cells that all have data.
        /// </summary>
        EdgeCellWithDataRight,
        
        /// <summary>
        /// Navigates to edge of the last sequence of contiguous cells that all have data.
        /// </summary>
        EdgeCellWithDataAbove,
        
        /// <summary>
        /// Navigates to edge of the last sequence of contiguous cells that all have data.
        /// </summary>
        EdgeCellWithDataBelow,
        
        /// <summary>
        /// Activates the cell one page size below the active cell.
        /// </summary>
        CellPageBelow,
        
        /// <summary>
        /// Activates the cell one page size above the active cell.
        /// </summary>
        CellPageAbove,
        
        /// <summary>
        /// Activates the cell one page size to the right of the active cell.
        /// </summary>
        CellPageRight,
        
        /// <summary>
        /// Activates the cell one page size to the left of the active cell.
        /// </summary>
        CellPageLeft,
        
        /// <summary>
        /// Scrolls the view to the left by a cell column.
        /// </summary>
        ScrollLeft,
        
        /// <summary>
        /// Scrolls the view to the right by a cell column.
        /// </summary>
        ScrollRight,
        
        /// <summary>
        /// Scrolls the view up by a cell row.
        /// </summary>
        ScrollUp,
        
        /// <summary>
        /// Scrolls the view down by a cell row.
        /// </summary>
        ScrollDown,
        
        /// <summary>
        /// Scrolls the view left by one page.
        /// </summary>
        ScrollPageLeft,
        
        /// <summary>
        /// Scrolls the view right by one page.
        /// </summary>
        ScrollPageRight,
        
        /// <summary>
        /// Scrolls the view up by one page.
        /// </summary>
        ScrollPageAbove,
        
        /// <summary>
        /// Scrolls the view down by one page.
        /// </summary>
        ScrollPageBelow,
        
        /// <summary>
        /// Activates the cell that is all the way to the left in the active row, even if that cell is out of view.
        /// </summary>
        FirstCellInRow,
        
        /// <summary>
        /// Activates the left-most top-most cell in the view.
        /// </summary>
        FirstCellInView,
        
        /// <summary>
        /// Activates the first cell in the first row of the active worksheet.
        /// </summary>
        FirstCellInWorksheet,
        
        /// <summary>
        /// Activates the first cell in the active row that is not within a scrolling exclusion region.
        /// </summary>
        FirstScrollableCellInRow,
        
        /// <summary>
        /// Activates the first cell with column index 0 outside of any scrolling exclusion region.
        /// </summary>
        FirstScrollableCellInWorksheet,
        
        /// <summary>
        /// Activates the right-most bottom-most cell in the view.
        /// </summary>
        LastCellInView,
        
        /// <summary>
        /// Enters the End navigation mode. While in this mode, pressing an arrow key will
        /// initiate navigation to the next cell with any data in it, just like pressing <see cref="F:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction.CellWithDataRight"/> (left, up and down).
        /// Other actions such as selecting cells, navigating to cells with data, etc will also compliment the End navigation mode.
        /// This mode is exited when pressing any other key or an action that moves the active cell or extends the
        /// selection.
        /// </summary>
        /// <seealso cref="F:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction.ExitEndMode"/>
        EnterEndMode,
        
        /// <summary>
        /// Exits the End navigation mode. While in this mode, pressing an arrow key will
        /// initiate navigation to the next cell with any data in it, just like pressing <see cref="F:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction.CellWithDataRight"/> (left, up and down).
        /// Other actions such as selecting cells, navigating to cells with data, etc will also compliment the End navigation mode.
        /// This mode is exited when pressing any other key or an action that moves the active cell or extends the
        /// selection.
        /// </summary>
        /// <seealso cref="F:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction.EnterEndMode"/>
        ExitEndMode,
        
        /// <summary>
        /// Activates the cell that is defined as the end of the last used range in the worksheet.
        /// </summary>
        LastUsedCell,
        
        /// <summary>
        /// Activates the cell at column index of the end of the last used range in the worksheet
        /// among the cells within the active row.
        /// </summary>
        LastUsedCellInRow,
        
        /// <summary>
        /// Selects the current region around the active cell. A selection is the set of
        /// cells with any data in them that are contiguous with the active cell, either in
        /// the row steam or the column stream, but not diagonally.
        /// </summary>
        SelectCurrentRegion,
        
        /// <summary>
        /// Selects the next cell towards to the right.
        /// </summary>
        SelectCellRight,
        
        /// <summary>
        /// Selects the next cell towards to the left.
        /// </summary>
        SelectCellLeft,
        
        /// <summary>
        /// Selects the next cell towards the top.
        /// </summary>
        SelectCellAbove,
        
        /// <summary>
        /// Selects the next cell towards the bottom.
        /// </summary>
        SelectCellBelow,
        
        /// <summary>
        /// Selects the cell to the left with any data in it.
        /// </summary>
        SelectCellWithDataLeft,
        
        /// <summary>
        /// Selects the cell to the right with any data in it.
        /// </summary>
        SelectCellWithDataRight,
        
        /// <summary>
        /// Selects the cell above with any data in it.
        /// </summary>
        SelectCellWithDataAbove,
        
        /// <summary>
        /// Selects the cell below with any data in it.
        /// </summary>
        SelectCellWithDataBelow,
        
        /// <summary>
        /// Selects the left-most end of the last sequence of contiguous cells that all have data.
        /// </summary>
        SelectEdgeCellWithDataLeft,
        
        /// <summary>
        /// Selects the right-most end of the last sequence of contiguous cells that all have data.
        /// </summary>
        SelectEdgeCellWithDataRight,
        
        /// <summary>
        /// Selects the top-most end of the last sequence of contiguous cells that all have data.
        /// </summary>
        SelectEdgeCellWithDataAbove,
        
        /// <summary>
        /// Selects the bottom-most end of the last sequence of contiguous cells that all have data.
        /// </summary>
        SelectEdgeCellWithDataBelow,
        
        /// <summary>
        /// Selects the cell one page size below the active cell.
        /// </summary>
        SelectCellPageBelow,
        
        /// <summary>
        /// Selects the cell one page size above the active cell.
        /// </summary>
        SelectCellPageAbove,
        
        /// <summary>
        /// Selects the cell one page size to the right of the active cell.
        /// </summary>
        SelectCellPageRight,
        
        /// <summary>
        /// Selects the cell one page size to the left of the active cell.
        /// </summary>
        SelectCellPageLeft,
        
        /// <summary>
        /// Selects the cell that is all the way to the left in the active row, even if that cell is out of view.
        /// </summary>
        SelectFirstCellInRow,
        
        /// <summary>
        /// Selects the left-most top-most cell in the view.
        /// </summary>
        SelectFirstCellInView,
        
        /// <summary>
        /// Selects the first cell in the first row of the active worksheet.
        /// </summary>
        SelectFirstCellInWorksheet,
        
        /// <summary>
        /// Selects the first cell in the active row that is not within a scrolling exclusion region.
        /// </summary>
        SelectFirstScrollableCellInRow,
        
        /// <summary>
        /// Selects the first cell with column index 0 outside of any scrolling exclusion region.
        /// </summary>
        SelectFirstScrollableCellInWorksheet,
        
        /// <summary>
        /// Selects the right-most bottom-most cell in the view.
        /// </summary>
        SelectLastCellInView,
        
        /// <summary>
        /// Selects the cell that is defined as the end of the last used range in the worksheet.
        /// </summary>
        SelectLastUsedCell,
        
        /// <summary>
        /// Selects the cell at column index of the end of the last used range in the worksheet
        /// among the cells within the active row.
        /// </summary>
        SelectLastUsedCellInRow,
        
        /// <summary>
        /// Selects all the cells in all active rows.
        /// </summary>
        SelectRows,
        
        /// <summary>
        /// Selects all the cells in all active columns.
        /// </summary>
        SelectColumns,
        
        /// <summary>
        /// Selects all the cells in the active worksheet.
        /// </summary>
        SelectAllCells,
        
        /// <summary>
        /// Switches back to normal selection mode.
        /// </summary>
        SwitchToNormalSelectionMode,
        
        /// <summary>
        /// After switching to extended selection mode, pressing shift and then any of the
        /// selection actions will keep adding to the currently selected cells through holding down the shift key.
        /// </summary>
        SwitchToExtendSelectionMode,
        
        /// <summary>
        /// When pressing ctrl + any of the selection actions (or using the mouse), the
        /// selection operation will be added to the currently selected cell, without
        /// having to hold down the Control key to add to the selection. The selection mode
        /// is then returned to normal after the current selection operation. Note, if you're
        /// performing actions from the UI, and would like to go back to this mode after
        /// going into extend or addtoselection modes, <see cref="F:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction.SwitchToNormalSelectionMode"/> will need to be performed.
        /// </summary>
        SwitchToAddToSelectionMode,
        
        /// <summary>
        /// Activates the left-most top-most cell among the selected cells that is also currently visible in the viewport.
        /// </summary>
        FirstCellInViewWithinSelection,
        
        /// <summary>
        /// Activates the right-most bottom-most cell among the selected cells that is also currently visible in the viewport.
        /// </summary>
        LastCellInViewWithinSelection,
        
        /// <summary>
        /// Enters edit mode.
        /// </summary>
        EnterEditMode,
        
        /// <summary>
        /// Enters the edit mode and clears the cell value.
        /// </summary>
        EnterEditModeAndClearValue,
        
        /// <summary>
        /// Ends the editing session and updates the active cell value. Typing Return when in edit mode will end the
        /// editing session and update the active cell with the text already entered. If you
        /// have selected multiple cells, everything in those selected cells will be cleared,
        /// and only the selected cells will receive the new data.
        /// </summary>
        ExitEditModeAndUpdateActiveCell,
        
        /// <summary>
        /// Ends the editing session and updates the selected cells' values. Typing Return when in edit mode will end the
        /// editing session and update the active cell with the text already entered. If you
        /// have selected multiple cells, the text you entered will be applied to all
        /// selected cells.
        /// </summary>
        ExitEditModeAndUpdateSelectedCells,
        
        /// <summary>
        /// Ends the editing and creates an array formula. Typing CTRL+SHIFT+Return when
        /// in edit mode will end the editing session and update the active cell with
        /// the formula text already entered. The active cell must be part of a range where
        /// all the cells in the range are selected.
        /// </summary>
        ExitEditModeAndCreateArrayFormula,
        
        /// <summary>
        /// Exits edit mode. Typing escape when in edit mode will end the editing session without
        /// modifying any data.
        /// </summary>
        ExitEditModeAndDiscardChanges,
        
        /// <summary>
        /// Clear whatever was typed in the cell. Pressing <see cref="F:System.Windows.Forms.Keys.Delete"/> or <see cref="F:System.Windows.Forms.Keys.Back"/>
        /// when in edit mode (and <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.EditMode"/> is set to <see cref="F:Infragistics.Win.UltraWinSpreadsheet.SpreadsheetCellEditMode.NotInEditMode"/>) will end the editing session
        /// without modifying any data in the first selected cell, and will then clear
        /// whatever you had typed in the cell.
        /// </summary>
        ClearContents,
        
        /// <summary>
        /// Selects the range of cells that constitute an array formula. Pressing ctrl + / will
        /// select the entire array range provided the active cell is a member of an array
        /// formula.
        /// </summary>
        SelectCurrentArray,
        
        /// <summary>
        /// When selecting multiple cells, pressing CTRL+ALT+RIGHT will cycle through the
        /// selection ranges towards the right..
        /// </summary>
        CellInNextSelectionRange,
        
        /// <summary>
        /// When selecting multiple cells, pressing CTRL+ALT+LEFT will cycle through the selection ranges to left..
        /// </summary>
        CellInPreviousSelectionRange,
        
        /// <summary>
        /// Allows you to move the active cell and have the control modify the selection
        /// range so that only cells visible in the UI viewport are selected. The selection range is limited from the
        /// active cell to the last cell visible in the UI viewport. Pressing ctrl + SHIFT
        /// will put the selection mode into AddToSelectionMode after the current selection operation.
        /// </summary>
        SelectVisibleCellsOnly,
        
        /// <summary>
        /// Allows you to move the active cell and have the control modify the selection
        /// range so that only the active cell is selected. The active cell is the current
        /// cell enabled for entering or editing data. Pressing ctrl + BACKSPACE will put the selection mode into AddToSelectionMode after the current selection operation.
        /// </summary>
        SelectActiveCellOnly,
        
        /// <summary>
        /// Redo the previous action performed on the active worksheet, which must have been performed via <see cref="T:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
        /// The actions that can be performed via <see cref="T:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet"/> name are listed in <see cref="T:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction"/>.
        /// </summary>
        Redo,
        
        /// <summary>
        /// Undo the previous action performed on the active worksheet, which must have been performed via <see cref="T:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
        /// The actions that can be performed via <see cref="T:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet"/> name are listed in <see cref="T:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction"/>.
        /// </summary>
        Undo,
        
        /// <summary>
        /// Sets the active navigation direction after pressing Enter while not in edit mode to be the same as the last navigation direction after Enter.  This action activates Enter Key Navigation mode <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.EnterKeyNavigation"/>.
        /// </summary>
        EnterKeyNavigation,
        
        /// <summary>
        /// Implicit value; actions are numbered by position, so new actions belong at the end to
        /// keep existing values stable.
        /// </summary>
        ShiftEnterKeyNavigation,
        
        HideColumns,
        
        UnhideColumns,
        
        HideRows,
        
        UnhideRows,
        
        AutoFitRowHeight,
        
        AutoFitColumnWidth,
        
        /// <summary>
        /// If one or more row of cells is selected the cells in each row that are in contiguous cells are merged.
        /// </summary>
        /// <seealso cref="F:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction.MergeCellsAndCenter"/>
        MergeCellsAcross,
        
        /// <summary>
        /// Merges the currently selected cells into a single cell.
        /// </summary>
        /// <seealso cref="F:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction.MergeCellsAcross"/>
        /// <seealso cref="F:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction.MergeCellsAndCenter"/>
        MergeCells,
        
        /// <summary>
        /// Merges the currently selected cells into a single cell and centers the value.
        /// </summary>
        /// <seealso cref="F:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetAction.MergeCellsAcross"/>
        MergeCellsAndCenter,
        
        /// <summary>
        /// Unmerges any cells that are in a merged range for the current selection.
        /// </summary>
        UnmergeCells,
        
        /// <summary>
        /// Adds and Activates a new worksheet tab.
        /// </summary>
        AddNewWorksheet,
        
        /// <summary>
        /// Adds and Activates a new worksheet tab before selected worksheet tab.
        /// </summary>
        InsertNewWorksheets,
        
        /// <summary>
        /// Activates the worksheet tab next to the active one.
        /// </summary>
        ActivateNextWorksheet,
        
        /// <summary>
        /// Activates the worksheet tab previous to the active one.
        /// </summary>
        ActivatePreviousWorksheet,
        
        /// <summary>
        /// Selects and activates the next worksheet tab.
        /// </summary>
        ActivateAndSelectNextWorksheet,
        
        /// <summary>
        /// Selects and activates the previous worksheet tab.
        /// </summary>
        ActivateAndSelectPreviousWorksheet,
        
        /// <summary>
        /// Scrolls the worksheet tab right by one tab.
        /// </summary>
        ScrollNextWorksheet,
        
        /// <summary>
        /// Scrolls the worksheet tab left by one tab.
        /// </summary>
        ScrollPreviousWorksheet,
        
        /// <summary>
        /// Scrolls to the worksheet tab area to the very first tab.
        /// </summary>
        ScrollToFirstWorksheet,
        
        /// <summary>
        /// Scrolls to the worksheet tab area to the very last tab.
        /// </summary>
        ScrollToLastWorksheet,
        
        /// <summary>
        /// Activates the first worksheet tab out of the tab area before the tab area.
        /// </summary>
        ActivatePreviousOutOfViewWorksheet,
        
        /// <summary>
        /// Activates the first worksheet tab out of the tab area after the tab area.
        /// </summary>
        ActivateNextOutOfViewWorksheet,
        
        /// <summary>
        /// Selects all worksheets.
        /// </summary>
        SelectAllWorksheets,
        
        /// <summary>
        /// Unselects all but the active worksheet. The sheet activation remains the same.
        /// </summary>
        UnselectWorksheets,
        
        RenameWorksheet,
        
        DeleteWorksheets,
        
        /// <summary>
        /// Zooms into the content.
        /// </summary>
        ZoomIn,
        
        /// <summary>
        /// Zooms out of the content.
        /// </summary>
        ZoomOut,
        
        /// <summary>
        /// Zooms into the content the selection area.
        /// </summary>
        ZoomToSelection,
        
        /// <summary>
        /// Sets the zoom level to 100%.
        /// </summary>
        ZoomTo100,
        
        /// <summary>
        /// Toggles the formatting of the currently selected cells' text between bold and normal.
        /// </summary>
        ToggleBold,
        
        /// <summary>
        /// Toggles the formatting of the currently selected cells' text between Italic and normal.
        /// </summary>
        ToggleItalic,
        
        /// <summary>
        /// Toggles the formatting of the currently selected cells' text between StrikeThrough and normal.
        /// </summary>
        ToggleStrikeThrough,
        
        /// <summary>
        /// Toggles the wrap text setting for the currently selected cells.
        /// </summary>
        ToggleWrapText,
        
        /// <summary>
        /// Increments the indentation for any selected cells' content.
        /// </summary>
        IncreaseIndentation,
        
        /// <summary>
        /// Decrements the indentation for any selected cells' content.
        /// </summary>
        DecreaseIndentation,
        
        /// <summary>
        /// Increments the text size for the currently selected cells.
        /// </summary>
        IncreaseFontSize,
        
        /// <summary>
        /// Decrements the text size for the currently selected cells.
        /// </summary>
        DecreaseFontSize,
        
        /// <summary>
        /// Horizontally centers the contents of the currently selected cells.
        /// </summary>
        AlignHorizontalCenter,
        
        /// <summary>
        /// Horizontally justifies the contents of the currently selected cells.
        /// </summary>
        AlignHorizontalJustify,
        
        /// <summary>
        /// Aligns the contents to the left of the currently selected cells.
        /// </summary>
        AlignHorizontalLeft,
        
        /// <summary>
        /// Aligns the contents to the right of the currently selected cells.
        /// </summary>
        AlignHorizontalRight,
        
        /// <summary>
        /// Vertically aligns the contents at the top of the currently selected cells.
        /// </summary>
        AlignVerticalTop,
        
        /// <summary>
        /// Vertically aligns the contents at the middle of the currently selected cells.
        /// </summary>
        AlignVerticalMiddle,
        
        /// <summary>
        /// Vertically aligns the contents at the bottom of the currently selected cells.
        /// </summary>
        AlignVerticalBottom,
        
        /// <summary>
        /// Pane and split actions; their effect shows in HasMultiplePanes, HasFrozenPanes and the
        /// scroll region split state flags.
        /// </summary>
        ToggleSplitPanes,
        
        ToggleFreezePanes,
        
        FreezeFirstRow,
        
        FreezeFirstColumn,
        
        RemoveColumnScrollRegionSplit,
        
        SnapColumnScrollRegionSplit,
        
        RemoveRowScrollRegionSplit,
        
        SnapRowScrollRegionSplit,
        
        RemoveScrollRegionSplits,
        
        SnapScrollRegionSplits,
        
        DeleteRows,
        
        InsertRows,
        
        DeleteColumns,
        
        InsertColumns,
        
        Cut,
        
        Copy,
        
        Paste,
        
        ToggleCellEditMode,
        
        InsertCellsShiftRight,
        
        InsertCellsShiftDown,
        
        DeleteCellsShiftLeft,
        
        DeleteCellsShiftUp,
        
        InsertCells,
        
        DeleteCells,
        
        /// <summary>
        /// Clears the number formatting, alignment and font formatting of the currently selected cells.
        /// </summary>
        ClearFormats,
        
        /// <summary>
        /// Toggles whether to display formulas as text in selected cells, or to
        /// display calculated results. Note: not all formulas support this. Only those which
        /// were created in Excel or persisted to xlsx format and read back in may preserve and
        /// allow this operation.
        /// </summary>
        ToggleShowFormulasInCells,
        
        /// <summary>
        /// Toggles the formatting of the currently selected cells' text between Underline and normal.
        /// </summary>
        ToggleUnderline,
        
        /// <summary>
        /// Toggles the formatting of the currently selected cells' text between DoubleUnderline and normal.
        /// </summary>
        ToggleDoubleUnderline,
        
        /// <summary>
        /// Toggles the formatting of the currently selected cells' text between Superscript and normal.
        /// </summary>
        ToggleSuperscript,
        
        /// <summary>
        /// Toggles the formatting of the currently selected cells' text between Subscript and normal.
        /// </summary>
        ToggleSubscript,
        
        OpenHyperlink,
        
        RemoveHyperlinks,
        
        ClearHyperlinks,
        
        /// <summary>
        /// Goes with IsNavigatingUnlockedCellsOnly, used when only unlocked cells can be navigated.
        /// </summary>
        FirstUnlockedCell,
        
        LastUnlockedCell,
        
        ResetNameBoxWidth,
        
        CircleInvalidData,
        
        ClearValidationCircles,
        
        /// <summary>
        /// Cancels renaming the active worksheet.
        /// </summary>
        CancelRenameWorksheet,
        
        /// <summary>
        /// Commit the new name for the active worksheet.
        /// </summary>
        CommitRenameWorksheet,
    }
    
    /// <summary>
    /// Numbered implicitly from 0, so inserting a member renumbers every later event id and
    /// EventCount.
    /// </summary>
    public enum UltraSpreadsheetEventIds {
        
        /// <summary>
        /// Notifies when the mouse pointer enters some element within the control. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.MouseEnterElement"/> event.
        /// </summary>
        MouseEnterElement,
        
        /// <summary>
        /// Notifies when the mouse pointer leaves some element within the control. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.MouseLeaveElement"/> event.
        /// </summary>
        MouseLeaveElement,
        
        /// <summary>
        /// Notifies that the control is querying the application to check which gestures should be enabled. Takes place when control comes to focus and the gestures need to be checked to determine whether to turn them on. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.GestureQueryStatus"/> event.
        /// </summary>
        GestureQueryStatus,
        
        /// <summary>
        /// Notifies that a gesture is about to start in the logical tree. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.GestureStarting"/> event.
        /// </summary>
        GestureStarting,
        
        /// <summary>
        /// Notifies that a Pan gesture has been detected and the control takes care of scrolling the content. The event is raised after the scrolling in order to notify the application. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.PanGesture"/> event.
        /// </summary>
        PanGesture,
        
        /// <summary>
        /// Notifies that a Zoom gesture has been detected but before the control does the zoom. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.ZoomGesture"/> event.
        /// </summary>
        ZoomGesture,
        
        /// <summary>
        /// Notifies that a Rotate gesture has been detected. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.RotateGesture"/> event.
        /// </summary>
        RotateGesture,
        
        /// <summary>
        /// Notifies that a Press and Tap gesture has been detected. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.PressAndTapGesture"/> event.
        /// </summary>
        PressAndTapGesture,
        
        /// <summary>
        /// Notifies that a Two Finger Tap gesture has been detected. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.TwoFingerTapGesture"/> event.
        /// </summary>
        TwoFingerTapGesture,
        
        /// <summary>
        /// Notifies that a Press and Hold gesture has been detected. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.PressAndHoldGesture"/> event.
        /// </summary>
        PressAndHoldGesture,
        
        /// <summary>
        /// Notifies that a gesture has been completed. Triggered by the <see cref="E:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.GestureCompleted"/> event.
        /// </summary>
        GestureCompleted,
        
        /// <summary>
        /// This is a dummy that shows the count of events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        EventCount,
    }
    
    /// <summary>
    /// Flags defining certain states of the spreadsheet which can be queried via <see cref="M:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.GetState(Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheetState)"/>
    /// or <see cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.State"/>
    /// </summary>
    [Flags()]
    public enum UltraSpreadsheetState : long {
        
        /// <summary>
        /// A workbook is set
        /// </summary>
        HasWorkbook = 1,
        
        /// <summary>
        /// A worksheet is set
        /// </summary>
        HasWorksheet = 2,
        
        /// <summary>
        /// The active worksheet has multiple panes
        /// </summary>
        HasMultiplePanes = 4,
        
        /// <summary>
        /// The active worksheet has frozen panes
        /// </summary>
        HasFrozenPanes = 8,
        
        /// <summary>
        /// The Scroll Lock is turned on
        /// </summary>
        HasScrollLock = 16,
        
        /// <summary>
        /// The End Mode is ON
        /// </summary>
        IsInEndMode = 32,
        
        /// <summary>
        /// The Selection Mode is Normal
        /// </summary>
        IsInNormalSelectionMode = 64,
        
        /// <summary>
        /// The Selection Mode is Extend
        /// </summary>
        IsInExtendedSelectionMode = 128,
        
        /// <summary>
        /// The Selection Mode is Add to Selection
        /// </summary>
        IsInAddToSelectionMode = 256,
        
        /// <summary>
        /// The spreadsheet is in Edit Mode
        /// </summary>
        IsInEditMode = 512,
        
        /// <summary>
        /// The operation in Undo History can be undone.
        /// </summary>
        CanUndo = 1024,
        
        /// <summary>
        /// The operation in Undo History can be redone.
        /// </summary>
        CanRedo = 2048,
        
        /// <summary>
        /// The Enter Key Navigation mode is set
        /// </summary>
        /// <seealso cref="P:Infragistics.Win.UltraWinSpreadsheet.UltraSpreadsheet.EnterKeyNavigation"/>
        EnterKeyNavigation = 4096,
        
        IsPreviousWorksheetTabOutOfView = 8192,
        
        IsNextWorksheetTabOutOfView = 16384,
        
        HasRowScrollRegionSplit = 32768,
        
        HasColumnScrollRegionSplit = 65536,
        
        HasMultipleSelectedWorksheets = 131072,
        
        HasRowsSelected = 262144,
        
        HasColumnsSelected = 524288,
        
        IsWorkbookProtected = 1048576,
        
        IsWorksheetProtected = 2097152,
        
        IsNavigatingUnlockedCellsOnly = 4194304,
        
        IsFormatCellsProtected = 8388608,
        
        IsFormatColumnsProtected = 16777216,
        
        IsFormatRowsProtected = 33554432,
        
        IsInsertColumnsProtected = 67108864,
        
        IsInsertRowsProtected = 134217728,
        
        IsDeleteColumnsProtected = 268435456,
        
        IsDeleteRowsProtected = 536870912,
        
        ArrowKeysNavigateWithinCell = 1073741824,
        
        /// <summary>
        /// 2^31 and 2^32 below need the long base type; these values mirror the internal
        /// SpreadsheetStates.
        /// </summary>
        IsInNameBox = 2147483648,
        
        IsRenamingWorksheet = 4294967296,
        
        /// <summary>
        /// -1 sets every bit of the long, including flags above bit 31; it matches All in the
        /// internal state enum.
        /// </summary>
        All = -1,
    }
}
