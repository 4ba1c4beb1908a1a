// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid): the grid's DisplayLayout (bands,
// override settings, group-by box, selection overlay) and the Override settings that the grid reads when it
// shows, selects, sorts, filters and edits rows. Pure look settings are kept and not drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridLayout
    {
        readonly UltraGridBase grid;
        Appearance appearance;
        AutoFitStyle autoFitStyle;
        DefaultableBoolean captionVisible;

        internal UltraGridLayout(UltraGridBase grid)
        {
            this.grid = grid;
            Bands = new BandsCollection(this);
            BandsSerializer = new BandsSerializerCollection();
            Override = new UltraGridOverride(() => grid.OnLayoutChanged(), () => grid.InvalidateCells());
            GroupByBox = new GroupByBox();
        }

        internal UltraGridBase Grid => grid;

        /// <summary>The bands of the bound data; empty until a data source is set.</summary>
        public BandsCollection Bands { get; }

        /// <summary>Bands set up in the designer; their settings apply to the bound band with the same index.</summary>
        public BandsSerializerCollection BandsSerializer { get; }

        public UltraGridOverride Override { get; }

        public GroupByBox GroupByBox { get; }

        /// <summary>Base appearance of the grid (back and fore colour of all cells).</summary>
        public Appearance Appearance
        {
            get => appearance ?? (appearance = NewAppearance());
            set { appearance = value; Hook(value); grid.OnLayoutChanged(); }
        }

        public AutoFitStyle AutoFitStyle
        {
            get => autoFitStyle;
            set { autoFitStyle = value; grid.OnLayoutChanged(); }
        }

        public UIElementBorderStyle BorderStyle { get; set; }

        public DefaultableBoolean CaptionVisible
        {
            get => captionVisible;
            set => captionVisible = value;
        }

        /// <summary>When True the row selector header offers the column chooser.</summary>
        public DefaultableBoolean ColumnChooserEnabled { get; set; }

        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public Color RowConnectorColor { get; set; }
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyle ViewStyle { get; set; }

        /// <summary>OutlookGroupBy lets the user group rows by a column (header menu).</summary>
        public ViewStyleBand ViewStyleBand { get; set; }

        /// <summary>Colour laid over selected rows and cells.</summary>
        public Color SelectionOverlayColor { get; set; }
        public Color SelectionOverlayBorderColor { get; set; }
        public int SelectionOverlayBorderThickness { get; set; }

        /// <summary>The element of the whole grid, with one child element per cell on screen (context: the cell).</summary>
        public UIElement UIElement => grid.BuildUIElement();

        /// <summary>Sizes the visible columns to their content.</summary>
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType)
        {
            grid.AutoResizeGridColumns(sizeHiddenColumns, autoSizeType);
        }

        internal Appearance NewAppearance()
        {
            var a = new Appearance();
            Hook(a);
            return a;
        }

        internal void Hook(AppearanceBase a)
        {
            if (a != null)
                a.Changed += (s, e) => grid.InvalidateCells();
        }
    }

    /// <summary>Settings shared by the bands of a layout, or set for one band (band.Override).</summary>
    public class UltraGridOverride
    {
        readonly Action changed, repaint;
        readonly Dictionary<string, Appearance> appearances = new Dictionary<string, Appearance>();
        DefaultableBoolean allowDelete, allowRowFiltering, allowUpdate, rowSelectors, selectedAppearancesEnabled, activeAppearancesEnabled, cellMultiLine;
        AllowAddNew allowAddNew;
        CellClickAction cellClickAction;
        FilterUIType filterUIType;
        RowFilterAction rowFilterAction;
        SelectType selectTypeRow, selectTypeCell;
        HeaderClickAction headerClickAction;
        RowSelectorHeaderStyle rowSelectorHeaderStyle;
        int rowSelectorWidth;

        internal UltraGridOverride(Action changed, Action repaint)
        {
            this.changed = changed;
            this.repaint = repaint;
        }

        T Set<T>(ref T field, T value) { field = value; changed?.Invoke(); return value; }

        Appearance GetAppearance(string name)
        {
            if (!appearances.TryGetValue(name, out var a))
            {
                a = new Appearance();
                a.Changed += (s, e) => repaint?.Invoke();
                appearances[name] = a;
            }
            return a;
        }

        void SetAppearance(string name, Appearance value)
        {
            if (value != null) value.Changed += (s, e) => repaint?.Invoke();
            appearances[name] = value;
            repaint?.Invoke();
        }

        internal Appearance Peek(string name) => appearances.TryGetValue(name, out var a) ? a : null;

        public DefaultableBoolean AllowDelete { get => allowDelete; set => Set(ref allowDelete, value); }
        public DefaultableBoolean AllowRowFiltering { get => allowRowFiltering; set => Set(ref allowRowFiltering, value); }
        public DefaultableBoolean AllowUpdate { get => allowUpdate; set => Set(ref allowUpdate, value); }
        public AllowAddNew AllowAddNew { get => allowAddNew; set => Set(ref allowAddNew, value); }
        public CellClickAction CellClickAction { get => cellClickAction; set => Set(ref cellClickAction, value); }
        public DefaultableBoolean CellMultiLine { get => cellMultiLine; set => Set(ref cellMultiLine, value); }
        public int CellPadding { get; set; }
        public FilterUIType FilterUIType { get => filterUIType; set => Set(ref filterUIType, value); }
        public FilterClearButtonLocation FilterClearButtonLocation { get; set; }
        public FilterOperandStyle FilterOperandStyle { get; set; }
        public FilterOperatorDefaultValue FilterOperatorDefaultValue { get; set; }
        public FilterOperatorLocation FilterOperatorLocation { get; set; }
        public FixedRowSortOrder FixedRowSortOrder { get; set; }
        public HeaderClickAction HeaderClickAction { get => headerClickAction; set => Set(ref headerClickAction, value); }
        public HeaderStyle HeaderStyle { get; set; }
        public MergedCellStyle MergedCellStyle { get => mergedCellStyle; set { mergedCellStyle = value; repaint?.Invoke(); } }
        MergedCellStyle mergedCellStyle;
        public RowFilterAction RowFilterAction { get => rowFilterAction; set => Set(ref rowFilterAction, value); }
        public RowFilterMode RowFilterMode { get; set; }
        public DefaultableBoolean RowSelectors { get => rowSelectors; set => Set(ref rowSelectors, value); }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get => rowSelectorHeaderStyle; set => Set(ref rowSelectorHeaderStyle, value); }
        public HeaderStyle RowSelectorStyle { get; set; }
        public int RowSelectorWidth { get => rowSelectorWidth; set => Set(ref rowSelectorWidth, value); }
        public RowSizing RowSizing { get; set; }
        public SelectType SelectTypeCell { get => selectTypeCell; set => Set(ref selectTypeCell, value); }
        public SelectType SelectTypeRow { get => selectTypeRow; set => Set(ref selectTypeRow, value); }
        public SpecialRowSeparator SpecialRowSeparator { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleRowSelector { get; set; }

        /// <summary>False: selected rows and cells keep their own colours (the overlay colour marks them).</summary>
        public DefaultableBoolean SelectedAppearancesEnabled { get => selectedAppearancesEnabled; set => Set(ref selectedAppearancesEnabled, value); }
        /// <summary>False: the active row and cell keep their own colours.</summary>
        public DefaultableBoolean ActiveAppearancesEnabled { get => activeAppearancesEnabled; set => Set(ref activeAppearancesEnabled, value); }

        public Appearance ActiveCellAppearance { get => GetAppearance(nameof(ActiveCellAppearance)); set => SetAppearance(nameof(ActiveCellAppearance), value); }
        public Appearance ActiveRowAppearance { get => GetAppearance(nameof(ActiveRowAppearance)); set => SetAppearance(nameof(ActiveRowAppearance), value); }
        public Appearance CardAreaAppearance { get => GetAppearance(nameof(CardAreaAppearance)); set => SetAppearance(nameof(CardAreaAppearance), value); }
        public Appearance CellAppearance { get => GetAppearance(nameof(CellAppearance)); set => SetAppearance(nameof(CellAppearance), value); }
        /// <summary>Colours of the cell being edited.</summary>
        public Appearance EditCellAppearance { get => GetAppearance(nameof(EditCellAppearance)); set => SetAppearance(nameof(EditCellAppearance), value); }
        public Appearance GroupByRowAppearance { get => GetAppearance(nameof(GroupByRowAppearance)); set => SetAppearance(nameof(GroupByRowAppearance), value); }
        public Appearance HeaderAppearance { get => GetAppearance(nameof(HeaderAppearance)); set => SetAppearance(nameof(HeaderAppearance), value); }
        public Appearance RowAlternateAppearance { get => GetAppearance(nameof(RowAlternateAppearance)); set => SetAppearance(nameof(RowAlternateAppearance), value); }
        public Appearance RowAppearance { get => GetAppearance(nameof(RowAppearance)); set => SetAppearance(nameof(RowAppearance), value); }
        public Appearance TemplateAddRowAppearance { get => GetAppearance(nameof(TemplateAddRowAppearance)); set => SetAppearance(nameof(TemplateAddRowAppearance), value); }
        public Appearance TemplateAddRowCellAppearance { get => GetAppearance(nameof(TemplateAddRowCellAppearance)); set => SetAppearance(nameof(TemplateAddRowCellAppearance), value); }
    }

    /// <summary>The area above the grid where group-by columns are listed (look settings only).</summary>
    public class GroupByBox
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BandLabelAppearance { get; set; } = new Appearance();
        public Appearance PromptAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        readonly UltraGridLayout layout;
        readonly List<UltraGridBand> bands = new List<UltraGridBand>();

        internal BandsCollection(UltraGridLayout layout) { this.layout = layout; }

        public int Count => bands.Count;

        public UltraGridBand this[int index] => bands[index];

        /// <summary>
        /// Keeps at most one band, the one for the bound list, so child lists never get bands of
        /// their own; the Infragistics grid keeps one band for each level of hierarchical data.
        /// </summary>
        internal void Set(UltraGridBand band)
        {
            bands.Clear();
            if (band != null) bands.Add(band);
        }

        public IEnumerator<UltraGridBand> GetEnumerator() => bands.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => bands.GetEnumerator();
    }

    /// <summary>The designer's bands (kept until a data source is bound).</summary>
    public class BandsSerializerCollection : IEnumerable<UltraGridBand>
    {
        readonly List<UltraGridBand> bands = new List<UltraGridBand>();

        public int Count => bands.Count;

        public UltraGridBand this[int index] => bands[index];

        public void Add(UltraGridBand band) => bands.Add(band);

        public IEnumerator<UltraGridBand> GetEnumerator() => bands.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => bands.GetEnumerator();
    }
}
