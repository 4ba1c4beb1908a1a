// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid): a column of a band, bound to one
// property of the list items, with its caption, visibility, widths, display format, drop-down value list,
// editor style, activation and sort state; and the band's column collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridColumn
    {
        bool hidden;
        int width = 100, minWidth, maxWidth;
        string format;
        IFormatProvider formatInfo;
        ValueList valueList;
        ColumnStyle style;
        Activation cellActivation;
        Appearance cellAppearance;

        internal UltraGridColumn(UltraGridBand band, PropertyDescriptor property, int index)
        {
            Band = band;
            Property = property;
            Key = property.Name;
            Index = index;
            Header = new ColumnHeader(this);
        }

        internal PropertyDescriptor Property { get; }

        internal System.Windows.Forms.DataGridViewColumn GridColumn { get; set; }

        UltraGridBase Grid => Band.Grid;

        void Changed() => Grid?.ApplyColumn(this);

        public UltraGridBand Band { get; }

        public string Key { get; }

        internal int Index { get; }

        internal Type DataType => Property.PropertyType;

        public ColumnHeader Header { get; }

        public bool Hidden
        {
            get => hidden;
            set { hidden = value; Changed(); }
        }

        public int Width
        {
            get => GridColumn?.Width ?? width;
            set { width = value; Changed(); }
        }

        internal int PresetWidth => width;

        public int MinWidth
        {
            get => minWidth;
            set { minWidth = value; Changed(); }
        }

        /// <summary>Largest width the user may drag the column to (0: no limit).</summary>
        public int MaxWidth
        {
            get => maxWidth;
            set { maxWidth = value; Changed(); }
        }

        /// <summary>Format string for the values (IFormattable.ToString(Format, FormatInfo)).</summary>
        public string Format
        {
            get => format;
            set { format = value; Grid?.InvalidateCells(); }
        }

        public IFormatProvider FormatInfo
        {
            get => formatInfo;
            set { formatInfo = value; Grid?.InvalidateCells(); }
        }

        /// <summary>The items a cell drops down; values show as the item's display text.</summary>
        public ValueList ValueList
        {
            get => valueList;
            set { valueList = value; Grid?.InvalidateCells(); }
        }

        public ColumnStyle Style
        {
            get => style;
            set { style = value; Grid?.InvalidateCells(); }
        }

        /// <summary>Activation of every cell of the column (a cell's own Activation can only restrict it further).</summary>
        public Activation CellActivation
        {
            get => cellActivation;
            set { cellActivation = value; Grid?.InvalidateCells(); }
        }

        public Appearance CellAppearance
        {
            get
            {
                if (cellAppearance == null)
                {
                    cellAppearance = new Appearance();
                    cellAppearance.Changed += (s, e) => Grid?.InvalidateCells();
                }
                return cellAppearance;
            }
            set { cellAppearance = value; if (value != null) value.Changed += (s, e) => Grid?.InvalidateCells(); Grid?.InvalidateCells(); }
        }

        internal Appearance PeekCellAppearance => cellAppearance;

        /// <summary>False keeps the user from grouping rows by this column.</summary>
        public DefaultableBoolean AllowGroupBy { get; set; }

        /// <summary>The editor of this column's filter row cell; None: the column cannot be filtered.</summary>
        public FilterOperandStyle FilterOperandStyle { get; set; }

        /// <summary>Compares cell values when the filter row compares for equality (else text is compared).</summary>
        public IComparer RowFilterComparer { get; set; }

        public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }

        /// <summary>Ascending or Descending sorts the rows by this column (added to the band's sort columns).</summary>
        public SortIndicator SortIndicator
        {
            get => sortIndicator;
            set
            {
                if (value == SortIndicator.Ascending || value == SortIndicator.Descending)
                    Band.SortedColumns.Add(this, value == SortIndicator.Descending, IsGroupByColumn);
                else
                {
                    Band.SortedColumns.Remove(this);
                    sortIndicator = value;
                }
            }
        }
        SortIndicator sortIndicator;

        /// <summary>True when the rows are grouped by this column.</summary>
        public bool IsGroupByColumn { get; private set; }

        internal void SetSort(SortIndicator indicator, bool groupBy)
        {
            sortIndicator = indicator;
            IsGroupByColumn = groupBy && indicator != SortIndicator.None;
        }

        /// <summary>The value as text, as the grid shows it: value list text, else formatted with Format.</summary>
        internal string GetText(object value, EmbeddableEditorBase editor)
        {
            if (value == null || value is DBNull) return "";
            if (valueList != null)
            {
                var item = valueList.FindByDataValue(value);
                if (item != null) return item.DisplayText;
            }
            if (editor != null) return editor.GetText(value);
            if (!string.IsNullOrEmpty(format) && value is IFormattable f)
            {
                try { return f.ToString(format, formatInfo); }
                catch (FormatException) { }
            }
            return formatInfo != null ? Convert.ToString(value, formatInfo) : value.ToString();
        }

        public override string ToString() => Key;
    }

    /// <summary>The header of a column: its caption.</summary>
    public class ColumnHeader
    {
        readonly UltraGridColumn column;
        string caption;

        internal ColumnHeader(UltraGridColumn column) { this.column = column; }

        /// <summary>The header text (the column key until set).</summary>
        public string Caption
        {
            get => caption ?? column.Key;
            set { caption = value; column.Band.Grid?.ApplyColumn(column); }
        }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        readonly UltraGridBand band;
        readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();

        internal ColumnsCollection(UltraGridBand band) { this.band = band; }

        public int Count => columns.Count;

        public UltraGridColumn this[int index] => columns[index];

        /// <summary>The column with the key (case-insensitive); throws when there is none.</summary>
        public UltraGridColumn this[string key]
        {
            get
            {
                var c = Find(key);
                if (c == null) throw new ArgumentException("Key not found: " + key, nameof(key));
                return c;
            }
        }

        public bool Exists(string key) => Find(key) != null;

        internal UltraGridColumn Find(string key) =>
            columns.Find(c => c.Key == key) ?? columns.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));

        internal void Set(IEnumerable<UltraGridColumn> newColumns)
        {
            columns.Clear();
            columns.AddRange(newColumns);
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() => columns.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => columns.GetEnumerator();
    }
}
