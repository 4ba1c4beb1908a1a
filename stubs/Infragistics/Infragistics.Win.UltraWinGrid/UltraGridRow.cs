// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid): the rows of the grid. A data row
// stands for one item of the bound list (ListObject) and reads and writes its values through the grid;
// group-by rows hold the rows that share a value of a group-by column; the filter row holds the filter
// cells. Also the rows collection (sort order, move, expand/collapse) and the selected rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridRow
    {
        Appearance appearance, cellAppearance;
        bool hidden;
        CellsCollection cells;

        internal UltraGridRow(UltraGridBase grid, object listObject)
        {
            Grid = grid;
            ListObject = listObject;
        }

        internal UltraGridBase Grid { get; }

        /// <summary>Identity of the list item (the DataRow behind a DataRowView), kept across list resets.</summary>
        internal object Key => ListObject is DataRowView drv ? drv.Row : ListObject;

        /// <summary>The item of the bound list this row shows.</summary>
        public object ListObject { get; internal set; }

        /// <summary>Position of the row in the rows collection that holds it (sort order).</summary>
        public int Index { get; internal set; } = -1;

        public virtual bool IsDataRow => true;

        public virtual bool IsGroupByRow => false;

        public virtual bool IsFilterRow => false;

        /// <summary>True when the row fails the current column filters.</summary>
        public bool IsFilteredOut { get; internal set; }

        /// <summary>A hidden row is not shown, exported or printed.</summary>
        public bool Hidden
        {
            get => hidden;
            set
            {
                if (hidden == value) return;
                hidden = value;
                Grid.OnRowsChanged();
            }
        }

        public object Tag { get; set; }

        /// <summary>The group-by row holding this row, or null.</summary>
        public UltraGridRow ParentRow { get; internal set; }

        /// <summary>Colours of the whole row.</summary>
        public Appearance Appearance
        {
            get => appearance ?? (appearance = Grid.NewAppearance());
            set { appearance = value; Grid.DisplayLayout.Hook(value); Grid.InvalidateCells(); }
        }

        /// <summary>Colours of the row's cells.</summary>
        public Appearance CellAppearance
        {
            get => cellAppearance ?? (cellAppearance = Grid.NewAppearance());
            set { cellAppearance = value; Grid.DisplayLayout.Hook(value); Grid.InvalidateCells(); }
        }

        internal Appearance PeekAppearance => appearance;
        internal Appearance PeekCellAppearance => cellAppearance;

        /// <summary>The cells of a data row (null for group-by rows).</summary>
        public virtual CellsCollection Cells => cells ?? (cells = new CellsCollection(this));

        internal CellsCollection PeekCells => cells;

        public object GetCellValue(string key) => Cells[key].Value;

        /// <summary>Deletes the item from the data source.</summary>
        public bool Delete(bool displayPrompt) => Grid.DeleteRow(this);

    }

    /// <summary>A row that groups the rows having one value of a group-by column.</summary>
    public class UltraGridGroupByRow : UltraGridRow
    {
        bool expanded;

        internal UltraGridGroupByRow(UltraGridBase grid, UltraGridColumn column, object value, string text) : base(grid, null)
        {
            Column = column;
            Value = value;
            ValueText = text;
            Rows = new RowsCollection(grid);
        }

        public override bool IsDataRow => false;

        public override bool IsGroupByRow => true;

        public override CellsCollection Cells => null;

        public UltraGridColumn Column { get; }

        public object Value { get; }

        internal string ValueText { get; }

        /// <summary>The rows in the group.</summary>
        public RowsCollection Rows { get; }

        public string Description => Column.Header.Caption + ": " + ValueText + " (" + Rows.CountDataRows() + (Rows.CountDataRows() == 1 ? " item)" : " items)");

        public bool Expanded
        {
            get => expanded;
            set
            {
                if (expanded == value) return;
                expanded = value;
                Grid.OnExpansionChanged();
            }
        }
    }

    /// <summary>The row under the headers in which the user types the filter of each column.</summary>
    internal class UltraGridFilterRow : UltraGridRow
    {
        internal UltraGridFilterRow(UltraGridBase grid) : base(grid, null) { }

        public override bool IsDataRow => false;

        public override bool IsFilterRow => true;
    }

    /// <summary>The last row, showing the band's summaries.</summary>
    internal class UltraGridSummaryRow : UltraGridRow
    {
        internal UltraGridSummaryRow(UltraGridBase grid) : base(grid, null) { }

        public override bool IsDataRow => false;
    }

    /// <summary>The cells of a row, made when first asked for, by column key, index or column.</summary>
    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        readonly UltraGridRow row;
        readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row) { this.row = row; }

        ColumnsCollection Columns => row.Grid.Band?.Columns;

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                if (column == null) throw new ArgumentNullException(nameof(column));
                if (!cells.TryGetValue(column, out var cell))
                {
                    cell = row.IsFilterRow ? new UltraGridFilterCell(row, column) : new UltraGridCell(row, column);
                    cells[column] = cell;
                }
                return cell;
            }
        }

        public UltraGridCell this[string key]
        {
            get
            {
                var column = Columns?.Find(key);
                if (column == null) throw new ArgumentException("Key not found: " + key, nameof(key));
                return this[column];
            }
        }

        public bool Exists(string key) => Columns?.Find(key) != null;

        internal UltraGridCell Peek(UltraGridColumn column) => cells.TryGetValue(column, out var c) ? c : null;

        public IEnumerator<UltraGridCell> GetEnumerator()
        {
            if (Columns == null) yield break;
            foreach (var c in Columns) yield return this[c];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The rows of the grid (or of a group-by row) in their shown order.</summary>
    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        readonly UltraGridBase grid;
        readonly List<UltraGridRow> rows = new List<UltraGridRow>();
        readonly bool top;

        internal RowsCollection(UltraGridBase grid, bool top = false)
        {
            this.grid = grid;
            this.top = top;
        }

        List<UltraGridRow> Rows
        {
            get
            {
                if (top) grid.EnsureModel();
                return rows;
            }
        }

        internal List<UltraGridRow> Inner => rows;

        public int Count => Rows.Count;

        public UltraGridRow this[int index] => Rows[index];

        /// <summary>The rows as an array.</summary>
        public object[] All => Rows.Cast<object>().ToArray();

        /// <summary>The filters of the columns (one per column).</summary>
        public ColumnFiltersCollection ColumnFilters => grid.ColumnFilters;

        /// <summary>Every data row under this collection, group-by rows left out.</summary>
        public UltraGridRow[] GetAllNonGroupByRows()
        {
            var list = new List<UltraGridRow>();
            Collect(Rows, list);
            return list.ToArray();
        }

        static void Collect(IEnumerable<UltraGridRow> rows, List<UltraGridRow> into)
        {
            foreach (var r in rows)
            {
                if (r is UltraGridGroupByRow g) Collect(g.Rows.Inner, into);
                else into.Add(r);
            }
        }

        internal int CountDataRows()
        {
            int n = 0;
            foreach (var r in rows) n += r is UltraGridGroupByRow g ? g.Rows.CountDataRows() : 1;
            return n;
        }

        public void ExpandAll(bool recursive) => SetExpanded(Rows, true, recursive);

        public void CollapseAll(bool recursive) => SetExpanded(Rows, false, recursive);

        void SetExpanded(IEnumerable<UltraGridRow> list, bool expanded, bool recursive)
        {
            using (grid.DeferDisplay())
            {
                foreach (var r in list)
                {
                    if (r is UltraGridGroupByRow g)
                    {
                        g.Expanded = expanded;
                        if (recursive) SetExpanded(g.Rows.Inner, expanded, true);
                    }
                }
            }
        }

        /// <summary>Moves a row to another position of this collection.</summary>
        public void Move(UltraGridRow row, int index)
        {
            var list = Rows;
            if (!list.Remove(row)) return;
            index = Math.Max(0, Math.Min(index, list.Count));
            list.Insert(index, row);
            grid.OnRowsMoved(this);
        }

        internal void Reindex()
        {
            for (int i = 0; i < rows.Count; i++) rows[i].Index = i;
        }

        public IEnumerator<UltraGridRow> GetEnumerator() => Rows.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>What the user has selected.</summary>
    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        readonly List<UltraGridRow> rows;

        internal SelectedRowsCollection(List<UltraGridRow> rows) { this.rows = rows; }

        public int Count => rows.Count;

        public IEnumerator<UltraGridRow> GetEnumerator() => rows.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => rows.GetEnumerator();
    }

    public class Selected
    {
        readonly UltraGridBase grid;

        internal Selected(UltraGridBase grid) { this.grid = grid; }

        /// <summary>The selected rows (rows of selected cells included), in shown order.</summary>
        public SelectedRowsCollection Rows => new SelectedRowsCollection(grid.GetSelectedRows());
    }

    /// <summary>A filter condition of a column: an operator and the value typed or picked in the filter row.</summary>
    public class FilterCondition
    {
        public FilterCondition(FilterOperatorDefaultValue comparisonOperator, object compareValue)
        {
            ComparisonOperator = comparisonOperator;
            CompareValue = compareValue;
        }

        public FilterOperatorDefaultValue ComparisonOperator { get; }

        public object CompareValue { get; }

        internal bool Matches(UltraGridColumn column, object value, string text)
        {
            string s = Convert.ToString(CompareValue) ?? "";
            if (s.Length == 0) return true;
            text = text ?? "";
            switch (ComparisonOperator)
            {
                case FilterOperatorDefaultValue.Equal:
                    if (column.RowFilterComparer != null && value != null && !(value is DBNull))
                    {
                        try { return column.RowFilterComparer.Compare(value, CompareValue) == 0; }
                        catch (ArgumentException) { }
                    }
                    return string.Equals(text, s, StringComparison.CurrentCultureIgnoreCase);
                default:
                    return text.IndexOf(s, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
        }
    }

    public class FilterConditionsCollection : IEnumerable<FilterCondition>
    {
        readonly ColumnFilter owner;
        readonly List<FilterCondition> items = new List<FilterCondition>();

        internal FilterConditionsCollection(ColumnFilter owner) { this.owner = owner; }

        public int Count => items.Count;

        public FilterCondition this[int index] => items[index];

        public void Clear()
        {
            if (items.Count == 0) return;
            items.Clear();
            owner.OnChanged();
        }

        internal void Set(FilterCondition condition)
        {
            items.Clear();
            if (condition != null) items.Add(condition);
            owner.OnChanged();
        }

        public IEnumerator<FilterCondition> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The filter of one column: a row passes when it meets every condition.</summary>
    public class ColumnFilter
    {
        internal ColumnFilter(UltraGridColumn column)
        {
            Column = column;
            FilterConditions = new FilterConditionsCollection(this);
        }

        public UltraGridColumn Column { get; }

        public FilterConditionsCollection FilterConditions { get; }

        internal void OnChanged() => Column.Band.Grid?.OnFilterChanged(this);

        internal bool Matches(object value, string text)
        {
            foreach (var c in FilterConditions)
                if (!c.Matches(Column, value, text)) return false;
            return true;
        }
    }

    public class ColumnFiltersCollection : IEnumerable<ColumnFilter>
    {
        readonly List<ColumnFilter> filters = new List<ColumnFilter>();

        internal ColumnFiltersCollection(IEnumerable<UltraGridColumn> columns)
        {
            if (columns != null)
                foreach (var c in columns) filters.Add(new ColumnFilter(c));
        }

        public ColumnFilter this[UltraGridColumn column] => filters.Find(f => f.Column == column);

        /// <summary>Removes every filter condition, so all rows pass.</summary>
        public void ClearAllFilters()
        {
            foreach (var f in filters) f.FilterConditions.Clear();
        }

        internal bool Active => filters.Any(f => f.FilterConditions.Count > 0);

        public IEnumerator<ColumnFilter> GetEnumerator() => filters.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => filters.GetEnumerator();
    }
}
