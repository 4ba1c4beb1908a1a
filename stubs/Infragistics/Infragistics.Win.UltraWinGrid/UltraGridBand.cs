// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid): a band (the columns of one list of
// the data source) with its override settings, sort and group-by columns and summaries.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridBand
    {
        string summaryFooterCaption;

        /// <summary>A band as the designer makes it: its settings apply once data is bound.</summary>
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            Override = new UltraGridOverride(() => Grid?.OnLayoutChanged(), () => Grid?.InvalidateCells());
            Columns = new ColumnsCollection(this);
            SortedColumns = new SortedColumnsCollection(this);
            Summaries = new SummarySettingsCollection(this);
        }

        internal UltraGridBase Grid { get; set; }

        public string Key { get; internal set; }

        public UltraGridOverride Override { get; }

        public ColumnsCollection Columns { get; }

        /// <summary>The columns the rows are sorted (and grouped) by, in order.</summary>
        public SortedColumnsCollection SortedColumns { get; }

        public SummarySettingsCollection Summaries { get; }

        /// <summary>Text in the first cell of the summary row.</summary>
        public string SummaryFooterCaption
        {
            get => summaryFooterCaption;
            set { summaryFooterCaption = value; Grid?.OnRowsChanged(); }
        }

        /// <summary>Adds a row to the data source and returns it.</summary>
        public UltraGridRow AddNew() => Grid?.AddNewRow();
    }

    /// <summary>Sort columns of a band. Adding a column sorts the rows by it; with groupBy the rows are also grouped.</summary>
    public class SortedColumnsCollection : IEnumerable<UltraGridColumn>
    {
        readonly UltraGridBand band;
        readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();

        internal SortedColumnsCollection(UltraGridBand band) { this.band = band; }

        public int Count => columns.Count;

        public int Add(string key, bool descending) => Add(band.Columns[key], descending, false);

        public int Add(UltraGridColumn column, bool descending) => Add(column, descending, false);

        public int Add(UltraGridColumn column, bool descending, bool groupBy)
        {
            if (column == null) throw new ArgumentNullException(nameof(column));
            columns.Remove(column);
            column.SetSort(descending ? SortIndicator.Descending : SortIndicator.Ascending, groupBy);
            // Group-by columns come before the plain sort columns.
            int index = groupBy ? columns.FindLastIndex(c => c.IsGroupByColumn) + 1 : columns.Count;
            columns.Insert(index, column);
            band.Grid?.OnSortChanged();
            return index;
        }

        public void Remove(UltraGridColumn column)
        {
            if (columns.Remove(column))
            {
                column.SetSort(SortIndicator.None, false);
                band.Grid?.OnSortChanged();
            }
        }

        internal bool Contains(UltraGridColumn column) => columns.Contains(column);

        internal void Set(IEnumerable<UltraGridColumn> sorted)
        {
            columns.Clear();
            columns.AddRange(sorted);
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() => columns.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => columns.GetEnumerator();
    }

    /// <summary>A summary: a value computed over the shown rows of a column, shown in the summary row.</summary>
    public class SummarySettings
    {
        internal SummarySettings(string key, SummaryType type, UltraGridColumn column)
        {
            Key = key;
            SummaryType = type;
            SourceColumn = column;
        }

        public string Key { get; }
        public SummaryType SummaryType { get; }
        public UltraGridColumn SourceColumn { get; }
    }

    public class SummarySettingsCollection : IEnumerable<SummarySettings>
    {
        readonly UltraGridBand band;
        readonly List<SummarySettings> items = new List<SummarySettings>();

        internal SummarySettingsCollection(UltraGridBand band) { this.band = band; }

        public int Count => items.Count;

        public SummarySettings Add(string key, SummaryType type, UltraGridColumn column)
        {
            if (column == null) throw new ArgumentNullException(nameof(column));
            items.RemoveAll(s => s.Key == key);
            var s = new SummarySettings(key, type, column);
            items.Add(s);
            band.Grid?.OnRowsChanged();
            return s;
        }

        internal void Clear() => items.Clear();

        public IEnumerator<SummarySettings> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
