// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid): UltraGridBase and UltraGrid, built on
// the framework's DataGridView in virtual mode. The grid binds a DataTable, DataSet, BindingSource or list,
// makes a band with one column per item property, raises InitializeLayout and InitializeRow, follows the
// list's changes, and shows the rows sorted (equal cells merged), filtered (filter row), grouped and summed as the layout says.
// Cells are edited in place (text box, value list drop-down, mask editor, check box) and the edits are
// written to the data source with BeforeCellUpdate/AfterCellUpdate around them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Unlike the Infragistics grid, which is not a DataGridView, this stub derives from
    /// DataGridView. DataGridView members such as CurrentCell, SelectedRows, SelectionMode and the
    /// base Rows and Columns are therefore public too. Rows, DataSource and DataMember are hidden
    /// with new, so a call made through a DataGridView reference reaches the base members instead.
    /// </summary>
    public abstract class UltraGridBase : DataGridView
    {
        enum CellKind { Text, Check, List, Editor, Password, Filter }

        sealed class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
        }

        sealed class Deferral : IDisposable
        {
            readonly UltraGridBase grid;
            public Deferral(UltraGridBase grid) { this.grid = grid; grid.BeginUpdate(); }
            public void Dispose() => grid.EndUpdate();
        }

        readonly UltraGridLayout layout;
        object dataSource;
        string dataMember = "";
        IList list;
        IBindingList notifying;
        List<UltraGridRow> dataRows = new List<UltraGridRow>();
        readonly Dictionary<object, UltraGridRow> rowsByKey = new Dictionary<object, UltraGridRow>(new RefComparer());
        List<UltraGridRow> order = new List<UltraGridRow>();
        readonly RowsCollection rows;
        ColumnFiltersCollection columnFilters = new ColumnFiltersCollection(null);
        UltraGridFilterRow filterRow;
        UltraGridSummaryRow summaryRow;
        readonly List<UltraGridRow> display = new List<UltraGridRow>();
        readonly Dictionary<UltraGridRow, int> displayIndex = new Dictionary<UltraGridRow, int>();
        Dictionary<string, UltraGridGroupByRow> groupCache = new Dictionary<string, UltraGridGroupByRow>();
        readonly HashSet<UltraGridRow> initializing = new HashSet<UltraGridRow>();
        bool modelDirty, sortDirty, displayDirty, grouped;
        int updateCount;
        bool syncing, applying, deferActivation, dragRaised;
        Point mouseDownAt;
        UltraGridRow activeRow;
        UltraGridCell activeCell;
        Control editControl;
        UltraGridCell editCell;
        bool committing;

        protected UltraGridBase()
        {
            layout = new UltraGridLayout(this);
            rows = new RowsCollection(this, true);
            filterRow = new UltraGridFilterRow(this);
            summaryRow = new UltraGridSummaryRow(this);
            Selected = new Selected(this);
            VirtualMode = true;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            ReadOnly = true;
            EditMode = DataGridViewEditMode.EditProgrammatically;
            BackgroundColor = SystemColors.Window;
            ShowCellToolTips = true;
            RowHeadersWidth = 22;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }

        // ------------------------------------------------------------------ events

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        /// <summary>Raised while a cell's value is being changed by the user, before it is written.</summary>
        public event CellEventHandler CellChange;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event CellEventHandler AfterCellUpdate;
        public event CancelableCellEventHandler BeforeCellActivate;
        public event ClickCellEventHandler ClickCell;
        public event DoubleClickRowEventHandler DoubleClickRow;
        /// <summary>Raised when a cell's drop-down list closes.</summary>
        public event CellEventHandler AfterCellListCloseUp;
        public event CancelableCellEventHandler BeforeCellListDropDown;
        public event BeforeSortChangeEventHandler BeforeSortChange;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterExitEditMode;
        public event CancelableRowEventHandler BeforeRowExpanded;
        public event AfterRowFilterChangedEventHandler AfterRowFilterChanged;
        public event CellDataErrorEventHandler CellDataError;
        public event EventHandler AfterRowActivate;
        /// <summary>Raised when the user starts dragging the selected rows.</summary>
        public event CancelEventHandler SelectionDrag;

        // ------------------------------------------------------------------ public members

        public UltraGridLayout DisplayLayout => layout;

        /// <summary>The rows in shown order (group-by rows when grouped).</summary>
        public new RowsCollection Rows => rows;

        public Selected Selected { get; }

        /// <summary>The bound DataTable, DataSet, BindingSource or list.</summary>
        public new object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Bind();
            }
        }

        public new string DataMember
        {
            get => dataMember;
            set
            {
                dataMember = value ?? "";
                if (dataSource != null) Bind();
            }
        }

        public UltraGridRow ActiveRow
        {
            get => activeRow;
            set
            {
                if (value == activeRow) return;
                SetActive(value, activeCell != null && activeCell.Row == value ? activeCell : null, false);
            }
        }

        public UltraGridCell ActiveCell
        {
            get => activeCell;
            set
            {
                if (value == activeCell) return;
                SetActive(value?.Row ?? activeRow, value, false);
            }
        }

        /// <summary>Stops repainting until EndUpdate.</summary>
        public void BeginUpdate() => updateCount++;

        public void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0)
            {
                if (displayDirty) DoDisplay();
                else InvalidateCells();
            }
        }

        /// <summary>Ends the cell edit in progress and commits rows still being added or edited to the data source.</summary>
        public void UpdateData()
        {
            ExitEditMode(false, false);
            foreach (var r in dataRows.ToList()) CommitRow(r);
        }

        /// <summary>Ends the pending edit (or addition) of the row's item, when its values allow it.</summary>
        static void CommitRow(UltraGridRow r)
        {
            if (r?.ListObject is DataRowView drv && (drv.IsEdit || drv.IsNew))
            {
                try { drv.EndEdit(); }
                catch (Exception ex) when (ex is ConstraintException || ex is NoNullAllowedException || ex is ArgumentException) { }
            }
        }

        public bool PerformAction(UltraGridAction action)
        {
            var cell = activeCell ?? CurrentUltraCell();
            switch (action)
            {
                case UltraGridAction.ActivateCell:
                    if (cell == null) return false;
                    if (activeCell != cell) ActiveCell = cell;
                    else MoveGridCurrentCell();
                    return activeCell == cell;
                case UltraGridAction.EnterEditMode:
                    return EnterEditMode(cell, false, false);
                case UltraGridAction.EnterEditModeAndDropdown:
                    return EnterEditMode(cell, true, false);
                case UltraGridAction.ExitEditMode:
                    return ExitEditMode(false, false);
                case UltraGridAction.ToggleDropdown:
                    if (editControl is ComboBox cb)
                    {
                        cb.DroppedDown = !cb.DroppedDown;
                        return true;
                    }
                    return EnterEditMode(cell, true, false);
            }
            return false;
        }

        // ------------------------------------------------------------------ binding

        internal UltraGridBand Band => layout != null && layout.Bands.Count > 0 ? layout.Bands[0] : null;

        internal ColumnFiltersCollection ColumnFilters => columnFilters;

        internal UltraGridCell EditingCell => editCell;

        bool Notifies => notifying != null && notifying.SupportsChangeNotification;

        static object KeyOf(object item) => item is DataRowView drv ? drv.Row : item;

        void Bind()
        {
            ExitEditMode(true, false);
            Unhook();
            updateCount++;
            try { BindCore(); }
            finally { updateCount--; }
            ApplyGridSettings();
            ApplyAllColumns();
            UpdateSortGlyphs();
            modelDirty = true;
            ScheduleDisplay();
        }

        void BindCore()
        {
            list = ResolveList(dataSource, dataMember);
            dataRows = new List<UltraGridRow>();
            order = new List<UltraGridRow>();
            rowsByKey.Clear();
            rows.Inner.Clear();
            groupCache = new Dictionary<string, UltraGridGroupByRow>();
            activeRow = null;
            activeCell = null;
            filterRow = new UltraGridFilterRow(this);
            summaryRow = new UltraGridSummaryRow(this);
            display.Clear();
            displayIndex.Clear();
            syncing = true;
            try
            {
                if (base.Columns.Count > 0) base.RowCount = 0;
                base.Columns.Clear();
            }
            finally { syncing = false; }

            if (list == null)
            {
                layout.Bands.Set(null);
                columnFilters = new ColumnFiltersCollection(null);
                return;
            }

            var band = layout.BandsSerializer.Count > 0 ? layout.BandsSerializer[0] : Band ?? new UltraGridBand("", -1);
            band.Grid = this;
            band.Key = ListName(list);
            int index = 0;
            var columns = new List<UltraGridColumn>();
            foreach (PropertyDescriptor p in ItemProperties(list))
            {
                // List-valued properties are skipped, so only one band is ever built. Infragistics
                // shows such properties and data relations as child bands.
                if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[]))
                    continue;
                columns.Add(new UltraGridColumn(band, p, index++));
            }
            band.Columns.Set(columns);
            band.SortedColumns.Set(Enumerable.Empty<UltraGridColumn>());
            layout.Bands.Set(band);
            band.Summaries.Clear();
            columnFilters = new ColumnFiltersCollection(columns);

            syncing = true;
            try
            {
                foreach (var c in columns)
                {
                    var gc = new DataGridViewTextBoxColumn
                    {
                        Name = c.Key,
                        HeaderText = c.Header.Caption,
                        SortMode = DataGridViewColumnSortMode.Programmatic,
                        ReadOnly = true,
                    };
                    c.GridColumn = gc;
                    base.Columns.Add(gc);
                }
            }
            finally { syncing = false; }

            foreach (var item in list)
            {
                var r = NewRow(item);
                dataRows.Add(r);
                order.Add(r);
            }
            Hook();
            sortDirty = true;
            modelDirty = true;
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(layout));
            foreach (var r in dataRows.ToList())
                FireInitializeRow(r, false);
        }

        static IList ResolveList(object source, string member)
        {
            switch (source)
            {
                case null:
                    return null;
                case DataSet set:
                    var table = string.IsNullOrEmpty(member) ? (set.Tables.Count > 0 ? set.Tables[0] : null) : set.Tables[member];
                    return table?.DefaultView;
                case IListSource ls:
                    return ls.GetList();
                case IList l:
                    return l;
                case IEnumerable e when !(source is string):
                    return new ArrayList(e.Cast<object>().ToList());
            }
            return null;
        }

        static string ListName(IList l)
        {
            if (l is DataView dv) return dv.Table?.TableName ?? "";
            if (l is ITypedList tl) return tl.GetListName(null) ?? "";
            return l.GetType().Name;
        }

        static Type ItemType(IList l)
        {
            foreach (var i in l.GetType().GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                    return i.GetGenericArguments()[0];
            var indexer = l.GetType().GetProperty("Item", new[] { typeof(int) });
            return indexer != null && indexer.PropertyType != typeof(object) ? indexer.PropertyType : null;
        }

        static PropertyDescriptorCollection ItemProperties(IList l)
        {
            if (l is ITypedList tl) return tl.GetItemProperties(null);
            var t = ItemType(l);
            if (t != null && t != typeof(object)) return TypeDescriptor.GetProperties(t);
            if (l.Count > 0 && l[0] != null) return TypeDescriptor.GetProperties(l[0]);
            return PropertyDescriptorCollection.Empty;
        }

        UltraGridRow NewRow(object item)
        {
            var r = new UltraGridRow(this, item);
            var key = KeyOf(item);
            if (key != null && !rowsByKey.ContainsKey(key)) rowsByKey[key] = r;
            return r;
        }

        void Hook()
        {
            notifying = list as IBindingList;
            if (notifying != null) notifying.ListChanged += OnListChanged;
        }

        void Unhook()
        {
            if (notifying != null) notifying.ListChanged -= OnListChanged;
            notifying = null;
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (sender != notifying || IsDisposed) return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { if (sender == notifying) Resync(); }));
                return;
            }
            int i = e.NewIndex;
            switch (e.ListChangedType)
            {
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    Bind();
                    return;
                case ListChangedType.ItemChanged:
                    if (i >= 0 && i < dataRows.Count && i < list.Count && ReferenceEquals(dataRows[i].Key, KeyOf(list[i])))
                    {
                        var r = dataRows[i];
                        r.ListObject = list[i];
                        FireInitializeRow(r, true);
                        if (columnFilters.Active || grouped) modelDirty = true;
                        if (modelDirty) ScheduleDisplay();
                        else InvalidateCells();
                        return;
                    }
                    break;
                case ListChangedType.ItemAdded:
                    if (list.Count == dataRows.Count + 1 && i >= 0 && i <= dataRows.Count)
                    {
                        var item = list[i];
                        var key = KeyOf(item);
                        if (key != null && !rowsByKey.ContainsKey(key))
                        {
                            var r = NewRow(item);
                            dataRows.Insert(i, r);
                            order.Add(r);
                            sortDirty = true;
                            modelDirty = true;
                            FireInitializeRow(r, false);
                            ScheduleDisplay();
                            return;
                        }
                    }
                    break;
                case ListChangedType.ItemDeleted:
                    if (list.Count == dataRows.Count - 1 && i >= 0 && i < dataRows.Count)
                    {
                        Forget(dataRows[i]);
                        dataRows.RemoveAt(i);
                        modelDirty = true;
                        ScheduleDisplay();
                        return;
                    }
                    break;
            }
            Resync();
        }

        /// <summary>Matches the rows to the list again, keeping the row (and place) of each item that is still there.</summary>
        void Resync()
        {
            if (list == null) return;
            var newRows = new List<UltraGridRow>(list.Count);
            var seen = new HashSet<UltraGridRow>();
            var added = new List<UltraGridRow>();
            foreach (var item in list)
            {
                var key = KeyOf(item);
                if (key != null && rowsByKey.TryGetValue(key, out var r) && seen.Add(r))
                    r.ListObject = item;
                else
                {
                    r = NewRow(item);
                    seen.Add(r);
                    added.Add(r);
                }
                newRows.Add(r);
            }
            foreach (var r in dataRows)
                if (!seen.Contains(r)) Forget(r);
            dataRows = newRows;
            // Rows that stay keep their place (sort or move); new rows come last.
            order.RemoveAll(r => !seen.Contains(r));
            order.AddRange(added);
            sortDirty = true;
            modelDirty = true;
            foreach (var r in added) FireInitializeRow(r, false);
            ScheduleDisplay();
        }

        void Forget(UltraGridRow r)
        {
            var key = r.Key;
            if (key != null && rowsByKey.TryGetValue(key, out var known) && known == r) rowsByKey.Remove(key);
            order.Remove(r);
            if (editCell != null && editCell.Row == r) ExitEditMode(true, false);
            if (activeRow == r) { activeRow = null; activeCell = null; }
        }

        void FireInitializeRow(UltraGridRow r, bool reInitialize)
        {
            if (!initializing.Add(r)) return;
            try { InitializeRow?.Invoke(this, new InitializeRowEventArgs(r, reInitialize)); }
            finally { initializing.Remove(r); }
        }

        internal UltraGridRow AddNewRow()
        {
            if (list == null) return null;
            ExitEditMode(false, false);
            object item;
            if (list is IBindingList bl && bl.AllowNew)
            {
                item = bl.AddNew();
                try
                {
                    if (list is ICancelAddNew can) can.EndNew(list.IndexOf(item));
                    if (item is IEditableObject eo) eo.EndEdit();
                }
                catch (Exception ex) when (ex is ConstraintException || ex is NoNullAllowedException) { }
            }
            else
            {
                var t = ItemType(list);
                if (t == null || list.IsFixedSize || list.IsReadOnly) return null;
                item = Activator.CreateInstance(t);
                list.Add(item);
            }
            if (!Notifies) Resync();
            var key = KeyOf(item);
            if (key == null || !rowsByKey.TryGetValue(key, out var row))
            {
                Resync();
                rowsByKey.TryGetValue(key ?? new object(), out row);
            }
            // The new row is returned but not made active, unlike Infragistics, whose AddNew also
            // makes the added row the active row.
            return row;
        }

        internal bool DeleteRow(UltraGridRow r)
        {
            if (!r.IsDataRow || list == null) return false;
            if (editCell != null && editCell.Row == r) ExitEditMode(true, false);
            var item = r.ListObject;
            if (item is DataRowView drv) drv.Delete();
            else if (!list.IsReadOnly && !list.IsFixedSize) list.Remove(item);
            else return false;
            if (!Notifies) Resync();
            return true;
        }

        // ------------------------------------------------------------------ values

        internal object GetCellValue(UltraGridCell cell)
        {
            var item = cell.Row.ListObject;
            if (item == null) return null;
            return cell.Column.Property.GetValue(item);
        }

        internal string GetCellText(UltraGridCell cell) => cell.Column.GetText(GetCellValue(cell), cell.Editor);

        /// <summary>Writes a value to the data source, converted to the column's type where it does not fit.</summary>
        internal void SetCellValue(UltraGridCell cell, object value)
        {
            if (!cell.Row.IsDataRow) return;
            object v;
            try { v = ConvertForColumn(cell, value); }
            catch (Exception ex) when (IsConversionError(ex)) { v = value; }
            Write(cell, v);
        }

        void Write(UltraGridCell cell, object value)
        {
            var item = cell.Row.ListObject;
            if (item is DataRowView drv)
            {
                if (drv.IsNew || drv.IsEdit) drv[cell.Column.Key] = value ?? DBNull.Value;
                else drv.Row[cell.Column.Key] = value ?? DBNull.Value;
            }
            else
            {
                cell.Column.Property.SetValue(item, value is DBNull ? null : value);
                FireInitializeRow(cell.Row, true);
            }
            InvalidateCells();
        }

        static bool IsConversionError(Exception ex) =>
            ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException || ex is NotSupportedException;

        /// <summary>Converts an edited value to the column's data type (empty text is no value).</summary>
        object ConvertForColumn(UltraGridCell cell, object raw)
        {
            bool rowView = cell.Row.ListObject is DataRowView;
            object none = rowView ? DBNull.Value : null;
            var type = cell.Column.DataType;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (raw == null || raw is DBNull) return none;
            if (target == typeof(object) || target.IsInstanceOfType(raw)) return raw;
            if (raw is string s)
            {
                if (s.Length == 0) return target == typeof(string) ? (object)s : none;
                if (target.IsEnum) return Enum.Parse(target, s, true);
                var conv = TypeDescriptor.GetConverter(target);
                if (conv.CanConvertFrom(typeof(string)))
                    return conv.ConvertFromString(null, CultureInfo.CurrentCulture, s);
            }
            if (target.IsEnum) return Enum.ToObject(target, raw);
            if (target == typeof(string)) return Convert.ToString(raw, CultureInfo.CurrentCulture);
            return Convert.ChangeType(raw, target, CultureInfo.CurrentCulture);
        }

        // ------------------------------------------------------------------ model: filter, sort, group

        internal void EnsureModel()
        {
            if (!modelDirty) return;
            modelDirty = false;
            var band = Band;
            if (band == null)
            {
                rows.Inner.Clear();
                grouped = false;
                return;
            }
            bool filtering = columnFilters.Active;
            foreach (var r in order)
                r.IsFilteredOut = filtering && !Passes(r);

            var sorts = band.SortedColumns.ToList();
            if (sortDirty && sorts.Count > 0)
            {
                var indexed = order.Select((r, i) => new KeyValuePair<UltraGridRow, int>(r, i)).ToList();
                indexed.Sort((a, b) =>
                {
                    int c = CompareRows(a.Key, b.Key, sorts);
                    return c != 0 ? c : a.Value.CompareTo(b.Value);
                });
                order = indexed.Select(p => p.Key).ToList();
            }
            sortDirty = false;

            var groupColumns = sorts.Where(c => c.IsGroupByColumn).ToList();
            grouped = groupColumns.Count > 0;
            rows.Inner.Clear();
            if (grouped)
            {
                var cache = new Dictionary<string, UltraGridGroupByRow>();
                rows.Inner.AddRange(Group(order, groupColumns, 0, null, "", cache));
                groupCache = cache;
            }
            else
            {
                foreach (var r in order) r.ParentRow = null;
                rows.Inner.AddRange(order);
            }
            rows.Reindex();
        }

        List<UltraGridRow> Group(List<UltraGridRow> source, List<UltraGridColumn> columns, int level, UltraGridGroupByRow parent, string path, Dictionary<string, UltraGridGroupByRow> cache)
        {
            if (level == columns.Count)
            {
                foreach (var r in source) r.ParentRow = parent;
                return source;
            }
            var column = columns[level];
            var result = new List<UltraGridRow>();
            var groups = new Dictionary<string, List<UltraGridRow>>();
            var firstValue = new Dictionary<string, object>();
            var keys = new List<string>();
            foreach (var r in source)
            {
                var value = r.Cells[column].Value;
                var text = column.GetText(value, null);
                if (!groups.TryGetValue(text, out var members))
                {
                    groups[text] = members = new List<UltraGridRow>();
                    firstValue[text] = value;
                    keys.Add(text);
                }
                members.Add(r);
            }
            foreach (var text in keys)
            {
                string key = path + "\u0001" + column.Key + "\u0002" + text;
                if (!groupCache.TryGetValue(key, out var g) || g.Column != column)
                    g = new UltraGridGroupByRow(this, column, firstValue[text], text);
                cache[key] = g;
                g.ParentRow = parent;
                g.Rows.Inner.Clear();
                g.Rows.Inner.AddRange(Group(groups[text], columns, level + 1, g, key, cache));
                g.Rows.Reindex();
                result.Add(g);
            }
            return result;
        }

        bool Passes(UltraGridRow r)
        {
            foreach (var f in columnFilters)
            {
                if (f.FilterConditions.Count == 0) continue;
                var cell = r.Cells[f.Column];
                var value = cell.Value;
                if (!f.Matches(value, f.Column.GetText(value, cell.Editor))) return false;
            }
            return true;
        }

        int CompareRows(UltraGridRow a, UltraGridRow b, List<UltraGridColumn> sorts)
        {
            foreach (var c in sorts)
            {
                int r = CompareValues(c, a.Cells[c].Value, b.Cells[c].Value);
                if (c.SortIndicator == SortIndicator.Descending) r = -r;
                if (r != 0) return r;
            }
            return 0;
        }

        static int CompareValues(UltraGridColumn column, object x, object y)
        {
            bool xn = x == null || x is DBNull, yn = y == null || y is DBNull;
            if (xn || yn) return xn == yn ? 0 : xn ? -1 : 1;
            if (x.GetType() == y.GetType() && x is IComparable cx)
            {
                try { return cx.CompareTo(y); }
                catch (ArgumentException) { }
            }
            if (IsNumber(x) && IsNumber(y))
                return Convert.ToDouble(x, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(y, CultureInfo.InvariantCulture));
            return string.Compare(column.GetText(x, null), column.GetText(y, null), StringComparison.CurrentCulture);
        }

        static bool IsNumber(object o) =>
            o is int || o is long || o is short || o is byte || o is uint || o is ulong || o is ushort || o is sbyte || o is float || o is double || o is decimal;

        // ------------------------------------------------------------------ notifications from the model objects

        internal void OnLayoutChanged()
        {
            if (applying) return;
            ApplyGridSettings();
            ScheduleDisplay();
        }

        internal void OnRowsChanged()
        {
            modelDirty = true;
            ScheduleDisplay();
        }

        internal void OnExpansionChanged() => ScheduleDisplay();

        internal void OnSortChanged()
        {
            sortDirty = true;
            modelDirty = true;
            UpdateSortGlyphs();
            ScheduleDisplay();
        }

        internal void OnRowsMoved(RowsCollection collection)
        {
            collection.Reindex();
            if (collection == rows && !grouped) order = rows.Inner.ToList();
            ScheduleDisplay();
        }

        internal void OnFilterChanged(ColumnFilter filter)
        {
            modelDirty = true;
            ScheduleDisplay();
            AfterRowFilterChanged?.Invoke(this, new AfterRowFilterChangedEventArgs(filter.Column, filter));
        }

        internal IDisposable DeferDisplay() => new Deferral(this);

        internal Appearance NewAppearance() => layout.NewAppearance();

        internal void InvalidateCells()
        {
            if (updateCount == 0 && IsHandleCreated && !IsDisposed) Invalidate();
        }

        // ------------------------------------------------------------------ display (the DataGridView rows)

        T Resolve<T>(Func<UltraGridOverride, T> get) where T : struct
        {
            var band = Band;
            if (band != null)
            {
                var v = get(band.Override);
                if (!EqualityComparer<T>.Default.Equals(v, default(T))) return v;
            }
            if (layout.BandsSerializer.Count > 0 && layout.BandsSerializer[0] != band)
            {
                var v = get(layout.BandsSerializer[0].Override);
                if (!EqualityComparer<T>.Default.Equals(v, default(T))) return v;
            }
            return get(layout.Override);
        }

        Appearance[] OverrideAppearances(string name) => new[] { layout.Override.Peek(name), Band?.Override.Peek(name) };

        bool FilterRowShown =>
            Band != null && Resolve(o => o.FilterUIType) == FilterUIType.FilterRow && Resolve(o => o.AllowRowFiltering) == DefaultableBoolean.True;

        bool HideFilteredOut => Resolve(o => o.RowFilterAction) != RowFilterAction.AppearancesOnly;

        void ScheduleDisplay()
        {
            displayDirty = true;
            if (updateCount == 0 && !IsDisposed) DoDisplay();
        }

        void EnsureDisplay()
        {
            if (displayDirty && !IsDisposed) DoDisplay();
        }

        void DoDisplay()
        {
            displayDirty = false;
            EnsureModel();
            display.Clear();
            displayIndex.Clear();
            var band = Band;
            if (band != null)
            {
                if (FilterRowShown) Add(filterRow);
                Flatten(rows.Inner, HideFilteredOut);
                if (band.Summaries.Count > 0) Add(summaryRow);
            }

            syncing = true;
            try
            {
                int first = base.RowCount > 0 ? FirstDisplayedScrollingRowIndex : -1;
                int n = base.Columns.Count > 0 ? display.Count : 0;
                if (base.RowCount != n) base.RowCount = n;
                if (n > 0)
                {
                    bool frozen = display[0] is UltraGridFilterRow;
                    if (((base.Rows.GetRowState(0) & DataGridViewElementStates.Frozen) != 0) != frozen)
                        base.Rows[0].Frozen = frozen;
                }
                if (activeRow != null && !displayIndex.ContainsKey(activeRow) && !(activeRow is UltraGridGroupByRow) && !dataRows.Contains(activeRow))
                {
                    activeRow = null;
                    activeCell = null;
                }
                MoveGridCurrentCell();
                if (first >= 0 && first < n && (base.Rows.GetRowState(first) & DataGridViewElementStates.Frozen) == 0)
                {
                    try { FirstDisplayedScrollingRowIndex = first; }
                    catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentException) { }
                }
            }
            finally { syncing = false; }
            InvalidateCells();
        }

        void Add(UltraGridRow r)
        {
            displayIndex[r] = display.Count;
            display.Add(r);
        }

        void Flatten(List<UltraGridRow> list, bool hideFiltered)
        {
            foreach (var r in list)
            {
                if (r is UltraGridGroupByRow g)
                {
                    if (!HasShownRows(g, hideFiltered)) continue;
                    Add(g);
                    if (g.Expanded) Flatten(g.Rows.Inner, hideFiltered);
                }
                else if (!r.Hidden && !(hideFiltered && r.IsFilteredOut))
                    Add(r);
            }
        }

        static bool HasShownRows(UltraGridGroupByRow g, bool hideFiltered) =>
            g.Rows.Inner.Any(r => r is UltraGridGroupByRow c ? HasShownRows(c, hideFiltered) : !r.Hidden && !(hideFiltered && r.IsFilteredOut));

        UltraGridRow DisplayRow(int index) => index >= 0 && index < display.Count ? display[index] : null;

        int DisplayIndexOf(UltraGridRow r) => r != null && displayIndex.TryGetValue(r, out var i) ? i : -1;

        UltraGridColumn ColumnAt(int index)
        {
            var band = Band;
            return band != null && index >= 0 && index < band.Columns.Count ? band.Columns[index] : null;
        }

        /// <summary>The visible columns in the order they are shown.</summary>
        internal List<UltraGridColumn> VisibleColumns()
        {
            var band = Band;
            if (band == null) return new List<UltraGridColumn>();
            return band.Columns.Where(c => !c.Hidden).OrderBy(c => c.GridColumn?.DisplayIndex ?? c.Index).ToList();
        }

        /// <summary>The rows to export or print: group-by rows and the shown data rows under them, whether expanded or not.</summary>
        internal List<UltraGridRow> OutputRows()
        {
            EnsureModel();
            var result = new List<UltraGridRow>();
            void Walk(List<UltraGridRow> list)
            {
                foreach (var r in list)
                {
                    if (r is UltraGridGroupByRow g)
                    {
                        if (!HasShownRows(g, true)) continue;
                        result.Add(g);
                        Walk(g.Rows.Inner);
                    }
                    else if (!r.Hidden && !r.IsFilteredOut)
                        result.Add(r);
                }
            }
            Walk(rows.Inner);
            return result;
        }

        internal int GroupDepth(UltraGridRow r)
        {
            int d = 0;
            for (var p = r.ParentRow; p != null; p = p.ParentRow) d++;
            return d;
        }

        void ApplyGridSettings()
        {
            if (applying) return;
            applying = true;
            try
            {
                bool selectors = Resolve(o => o.RowSelectors) != DefaultableBoolean.False;
                RowHeadersVisible = selectors;
                var click = Resolve(o => o.CellClickAction);
                var mode = click == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect
                    : selectors ? DataGridViewSelectionMode.RowHeaderSelect : DataGridViewSelectionMode.CellSelect;
                if (SelectionMode != mode) SelectionMode = mode;
                var rowSelect = Resolve(o => o.SelectTypeRow);
                MultiSelect = !(rowSelect == SelectType.Single || rowSelect == SelectType.SingleAutoDrag);
                var back = layout.Appearance.BackColor;
                if (!back.IsEmpty)
                {
                    DefaultCellStyle.BackColor = back;
                    BackgroundColor = back;
                }
                if (!layout.Appearance.ForeColor.IsEmpty) DefaultCellStyle.ForeColor = layout.Appearance.ForeColor;
                DefaultCellStyle.WrapMode = Resolve(o => o.CellMultiLine) == DefaultableBoolean.True ? DataGridViewTriState.True : DataGridViewTriState.False;
            }
            finally { applying = false; }
            ApplyAutoFit();
        }

        void ApplyAllColumns()
        {
            var band = Band;
            if (band == null) return;
            foreach (var c in band.Columns) ApplyColumnCore(c);
            ApplyAutoFit();
        }

        internal void ApplyColumn(UltraGridColumn column)
        {
            if (column.GridColumn == null) return;
            ApplyColumnCore(column);
            ApplyAutoFit();
        }

        void ApplyColumnCore(UltraGridColumn c)
        {
            var gc = c.GridColumn;
            if (gc == null) return;
            bool was = applying;
            applying = true;
            try
            {
                gc.HeaderText = c.Header.Caption;
                if (gc.Visible == c.Hidden)
                {
                    if (c.Hidden && editCell != null && editCell.Column == c) ExitEditMode(true, false);
                    gc.Visible = !c.Hidden;
                }
                gc.MinimumWidth = Math.Max(2, c.MinWidth);
            }
            finally { applying = was; }
        }

        void ApplyAutoFit()
        {
            var band = Band;
            if (band == null || applying) return;
            applying = true;
            try
            {
                var style = layout.AutoFitStyle;
                var visible = VisibleColumns();
                foreach (var c in band.Columns)
                {
                    var gc = c.GridColumn;
                    if (gc == null) continue;
                    int w = Math.Max(c.PresetWidth, Math.Max(2, c.MinWidth));
                    if (c.MaxWidth > 0) w = Math.Min(w, Math.Max(c.MaxWidth, gc.MinimumWidth));
                    if (style == AutoFitStyle.ResizeAllColumns)
                    {
                        gc.FillWeight = Math.Max(1, Math.Min(w, 1000));
                        gc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                    else
                    {
                        gc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        gc.Width = w;
                    }
                }
                if (style == AutoFitStyle.ExtendLastColumn && visible.Count > 0)
                    visible[visible.Count - 1].GridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            finally { applying = false; }
        }

        internal void AutoResizeGridColumns(bool sizeHiddenColumns, PerformAutoSizeType type)
        {
            EnsureDisplay();
            var band = Band;
            if (band == null || type == PerformAutoSizeType.None) return;
            foreach (var c in band.Columns)
            {
                var gc = c.GridColumn;
                if (gc == null || (!sizeHiddenColumns && c.Hidden) || gc.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) continue;
                AutoResizeColumn(gc.Index, DataGridViewAutoSizeColumnMode.DisplayedCells);
                int w = gc.Width;
                if (c.MaxWidth > 0 && w > c.MaxWidth) gc.Width = w = c.MaxWidth;
                c.Width = w;
            }
        }

        void UpdateSortGlyphs()
        {
            var band = Band;
            if (band == null) return;
            foreach (var c in band.Columns)
            {
                if (c.GridColumn == null) continue;
                c.GridColumn.HeaderCell.SortGlyphDirection =
                    c.SortIndicator == SortIndicator.Ascending ? SortOrder.Ascending :
                    c.SortIndicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.None;
            }
        }

        // ------------------------------------------------------------------ what each shown cell holds and looks like

        CellKind KindOf(UltraGridCell cell)
        {
            if (cell.IsFilterRowCell) return CellKind.Filter;
            var column = cell.Column;
            if (cell.Editor is CheckEditor) return CellKind.Check;
            if (column.ValueList != null && cell.Editor == null) return CellKind.List;
            if (cell.Editor != null) return CellKind.Editor;
            if (cell.PasswordChar != '\0') return CellKind.Password;
            var t = Nullable.GetUnderlyingType(column.DataType) ?? column.DataType;
            return t == typeof(bool) ? CellKind.Check : CellKind.Text;
        }

        string DisplayText(UltraGridRow r, UltraGridColumn column)
        {
            switch (r)
            {
                case UltraGridFilterRow _:
                    return GetFilterText(column);
                case UltraGridGroupByRow _:
                    return "";
                case UltraGridSummaryRow _:
                    return SummaryText(column);
            }
            var cell = r.Cells[column];
            if (cell.Hidden) return "";
            switch (KindOf(cell))
            {
                case CellKind.Check:
                    return "";
                case CellKind.Password:
                    var text = cell.Text;
                    return new string(cell.PasswordChar, text.Length);
            }
            return cell.Text;
        }

        string SummaryText(UltraGridColumn column)
        {
            var band = Band;
            var summary = band.Summaries.FirstOrDefault(s => s.SourceColumn == column);
            if (summary == null)
                return column == VisibleColumns().FirstOrDefault() ? band.SummaryFooterCaption ?? "" : "";
            var values = new List<decimal>();
            foreach (var r in order)
            {
                if (r.Hidden || r.IsFilteredOut) continue;
                var v = r.Cells[column].Value;
                if (v == null || v is DBNull) continue;
                try { values.Add(Convert.ToDecimal(v, CultureInfo.CurrentCulture)); }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException) { }
            }
            decimal result = values.Sum();
            return summary.SummaryType + " = " + result.ToString(column.Format ?? "G", column.FormatInfo ?? CultureInfo.CurrentCulture);
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            var r = DisplayRow(e.RowIndex);
            var column = ColumnAt(e.ColumnIndex);
            if (r != null && column != null) e.Value = DisplayText(r, column);
        }

        protected override void OnCellToolTipTextNeeded(DataGridViewCellToolTipTextNeededEventArgs e)
        {
            base.OnCellToolTipTextNeeded(e);
            var r = DisplayRow(e.RowIndex);
            var column = ColumnAt(e.ColumnIndex);
            if (r != null && r.IsDataRow && column != null)
            {
                var tip = r.Cells[column].ToolTipText;
                if (!string.IsNullOrEmpty(tip)) e.ToolTipText = tip;
            }
        }

        Font boldFont;

        Font BoldFont
        {
            get
            {
                if (boldFont == null || !boldFont.FontFamily.Equals(Font.FontFamily) || boldFont.Size != Font.Size)
                    boldFont = new Font(Font, FontStyle.Bold);
                return boldFont;
            }
        }

        static Color Blend(Color a, Color b, double share) =>
            Color.FromArgb(255, (int)(a.R * (1 - share) + b.R * share), (int)(a.G * (1 - share) + b.G * share), (int)(a.B * (1 - share) + b.B * share));

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            var r = DisplayRow(e.RowIndex);
            var column = ColumnAt(e.ColumnIndex);
            if (r == null || column == null) return;
            var style = e.CellStyle;
            Color back = Color.Empty, fore = Color.Empty;
            HAlign align = HAlign.Default;
            Font font = null;

            void Take(AppearanceBase a)
            {
                if (a == null) return;
                if (!a.BackColor.IsEmpty) back = a.BackColor;
                if (!a.ForeColor.IsEmpty) fore = a.ForeColor;
                if (a.TextHAlign != HAlign.Default) align = a.TextHAlign;
                var f = a.GetFont(style.Font ?? Font);
                if (f != null && f != (style.Font ?? Font)) font = f;
            }
            void TakeAll(Appearance[] list) { foreach (var a in list) Take(a); }

            UltraGridCell cell = null;
            if (r is UltraGridGroupByRow)
            {
                TakeAll(OverrideAppearances("GroupByRowAppearance"));
                font = BoldFont;
            }
            else if (r is UltraGridSummaryRow)
            {
                back = SystemColors.Control;
                font = BoldFont;
            }
            else if (r is UltraGridFilterRow)
            {
                back = SystemColors.Info;
                fore = SystemColors.InfoText;
            }
            else
            {
                cell = r.PeekCells?.Peek(column);
                TakeAll(OverrideAppearances("RowAppearance"));
                if (e.RowIndex % 2 == 1) TakeAll(OverrideAppearances("RowAlternateAppearance"));
                TakeAll(OverrideAppearances("CellAppearance"));
                Take(column.PeekCellAppearance);
                Take(r.PeekAppearance);
                Take(r.PeekCellAppearance);
                Take(cell?.PeekAppearance);
                var activation = (Activation)Math.Max((int)column.CellActivation, (int)(cell?.Activation ?? Activation.AllowEdit));
                if (r.IsFilteredOut || activation == Activation.Disabled) fore = SystemColors.GrayText;
            }

            if (!back.IsEmpty) style.BackColor = back;
            if (!fore.IsEmpty) style.ForeColor = fore;
            if (font != null) style.Font = font;
            if (align != HAlign.Default)
                style.Alignment = align == HAlign.Center ? DataGridViewContentAlignment.MiddleCenter
                    : align == HAlign.Right ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;

            // Selected and active rows and cells.
            if (Resolve(o => o.SelectedAppearancesEnabled) == DefaultableBoolean.False)
            {
                var overlay = layout.SelectionOverlayColor;
                style.SelectionBackColor = overlay.IsEmpty ? style.BackColor : Blend(style.BackColor, overlay, 0.35);
                style.SelectionForeColor = style.ForeColor;
            }
            if (Resolve(o => o.ActiveAppearancesEnabled) != DefaultableBoolean.False && r == activeRow)
            {
                foreach (var a in OverrideAppearances("ActiveRowAppearance"))
                {
                    if (a == null) continue;
                    if (!a.BackColor.IsEmpty) style.SelectionBackColor = a.BackColor;
                    if (!a.ForeColor.IsEmpty) style.SelectionForeColor = a.ForeColor;
                }
                if (cell != null && cell == activeCell)
                {
                    foreach (var a in OverrideAppearances("ActiveCellAppearance").Concat(new[] { cell.PeekActiveAppearance }))
                    {
                        if (a == null) continue;
                        if (!a.BackColor.IsEmpty) style.SelectionBackColor = a.BackColor;
                        if (!a.ForeColor.IsEmpty) style.SelectionForeColor = a.ForeColor;
                    }
                }
            }
            var selected = cell?.PeekSelectedAppearance;
            if (selected != null)
            {
                if (!selected.BackColor.IsEmpty) style.SelectionBackColor = selected.BackColor;
                if (!selected.ForeColor.IsEmpty) style.SelectionForeColor = selected.ForeColor;
            }
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var r = DisplayRow(e.RowIndex);
            var column = ColumnAt(e.ColumnIndex);
            if (r == null || column == null) return;
            if (r is UltraGridGroupByRow)
            {
                bool sel = (e.State & DataGridViewElementStates.Selected) != 0;
                using (var b = new SolidBrush(sel ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
                    e.Graphics.FillRectangle(b, e.CellBounds);
                using (var p = new Pen(GridColor))
                    e.Graphics.DrawLine(p, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
                e.Handled = true;
                return;
            }
            if (!r.IsDataRow) return;
            var cell = r.Cells[column];
            bool up = MergedWith(e.RowIndex, -1, column), down = MergedWith(e.RowIndex, 1, column);
            if (!cell.Hidden && KindOf(cell) != CellKind.Check && (up || down))
            {
                // Merged cells: the text stands in the first cell only, and no line parts it from the next.
                e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) != 0);
                if (!up) e.PaintContent(e.ClipBounds);
                if (down)
                    using (var b = new SolidBrush(e.CellStyle.BackColor))
                        e.Graphics.FillRectangle(b, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Width - 1, 1);
                e.Handled = true;
                return;
            }
            if (cell.Hidden || KindOf(cell) != CellKind.Check) return;
            e.PaintBackground(e.ClipBounds, true);
            var box = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2, 13, 13);
            var state = CheckEditor.IsChecked(cell.Value) ? ButtonState.Checked : ButtonState.Normal;
            if (!CanEdit(cell)) state |= ButtonState.Inactive;
            ControlPaint.DrawCheckBox(e.Graphics, box, state | ButtonState.Flat);
            e.Handled = true;
        }

        /// <summary>
        /// Whether a data row's cell is shown merged with the one of the data row shown next to it
        /// (step -1 above, 1 below): equal texts merge when MergedCellStyle is Always.
        /// </summary>
        bool MergedWith(int index, int step, UltraGridColumn column)
        {
            if (Resolve(o => o.MergedCellStyle) != MergedCellStyle.Always) return false;
            var a = DisplayRow(index);
            var b = DisplayRow(index + step);
            return a != null && b != null && a.IsDataRow && b.IsDataRow && DisplayText(a, column) == DisplayText(b, column);
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            if (!(DisplayRow(e.RowIndex) is UltraGridGroupByRow g)) return;
            var rect = e.RowBounds;
            if (RowHeadersVisible)
            {
                rect.X += RowHeadersWidth;
                rect.Width -= RowHeadersWidth;
            }
            int indent = 4 + 16 * GroupDepth(g);
            rect.X += indent;
            rect.Width -= indent;
            var text = (g.Expanded ? "\u2212 " : "+ ") + g.Description;
            TextRenderer.DrawText(e.Graphics, text, BoldFont, rect, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        // ------------------------------------------------------------------ activation

        UltraGridCell CurrentUltraCell()
        {
            var cc = CurrentCell;
            if (cc == null) return null;
            var r = DisplayRow(cc.RowIndex);
            var column = ColumnAt(cc.ColumnIndex);
            if (r == null || column == null || !(r.IsDataRow || r.IsFilterRow)) return null;
            return r.Cells[column];
        }

        void SyncActiveFromGrid()
        {
            var cc = CurrentCell;
            var r = cc == null ? null : DisplayRow(cc.RowIndex);
            if (r is UltraGridSummaryRow) return;
            SetActive(r, CurrentUltraCell(), true);
        }

        void SetActive(UltraGridRow row, UltraGridCell cell, bool fromGrid)
        {
            if (row == activeRow && cell == activeCell)
            {
                if (!fromGrid) MoveGridCurrentCell();
                return;
            }
            if (cell != null && cell != activeCell)
            {
                var args = new CancelableCellEventArgs(cell);
                BeforeCellActivate?.Invoke(this, args);
                if (args.Cancel)
                {
                    if (fromGrid) MoveGridCurrentCell();
                    return;
                }
            }
            if (editCell != null && editCell != cell) ExitEditMode(false, false);
            bool rowChanged = row != activeRow;
            if (rowChanged) CommitRow(activeRow);
            activeRow = row;
            activeCell = cell;
            // Also after a handler above redrew the grid (which puts the current cell back on the old active cell).
            MoveGridCurrentCell();
            if (rowChanged) AfterRowActivate?.Invoke(this, EventArgs.Empty);
            InvalidateCells();
        }

        void MoveGridCurrentCell()
        {
            if (activeRow == null) return;
            EnsureDisplay();
            int ri = DisplayIndexOf(activeRow);
            if (ri < 0 || ri >= base.RowCount) return;
            int ci = -1;
            if (activeCell != null && activeCell.Column.GridColumn != null && activeCell.Column.GridColumn.Visible)
                ci = activeCell.Column.GridColumn.Index;
            else if (CurrentCell != null && base.Columns[CurrentCell.ColumnIndex].Visible)
                ci = CurrentCell.ColumnIndex;
            else
                ci = VisibleColumns().Select(c => c.GridColumn.Index).DefaultIfEmpty(-1).First();
            if (ci < 0) return;
            if (CurrentCell != null && CurrentCell.RowIndex == ri && CurrentCell.ColumnIndex == ci) return;
            bool was = syncing;
            syncing = true;
            try { CurrentCell = base[ci, ri]; }
            catch (InvalidOperationException) { }
            finally { syncing = was; }
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (syncing || deferActivation) return;
            SyncActiveFromGrid();
        }

        internal List<UltraGridRow> GetSelectedRows()
        {
            EnsureDisplay();
            var indexes = new SortedSet<int>();
            foreach (DataGridViewRow r in SelectedRows) indexes.Add(r.Index);
            foreach (DataGridViewCell c in SelectedCells) indexes.Add(c.RowIndex);
            return indexes.Select(DisplayRow).Where(r => r != null && (r.IsDataRow || r.IsGroupByRow)).ToList();
        }

        // ------------------------------------------------------------------ mouse and keyboard

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseDownAt = e.Location;
            dragRaised = false;
            if (editControl != null && !editControl.Bounds.Contains(e.Location)) ExitEditMode(false, false);
            // A click on a cell activates it only after ClickCell, so ClickCell sees whether it was active.
            if (e.Button == MouseButtons.Left)
            {
                var hit = HitTest(e.X, e.Y);
                deferActivation = hit.Type == DataGridViewHitTestType.Cell;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left || dragRaised || editControl != null) return;
            var size = SystemInformation.DragSize;
            if (Math.Abs(e.X - mouseDownAt.X) > size.Width || Math.Abs(e.Y - mouseDownAt.Y) > size.Height)
            {
                dragRaised = true;
                if (GetSelectedRows().Count > 0) SelectionDrag?.Invoke(this, new CancelEventArgs());
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (deferActivation && IsHandleCreated)
                BeginInvoke(new Action(FinishDeferredActivation));
        }

        void FinishDeferredActivation()
        {
            if (!deferActivation) return;
            deferActivation = false;
            SyncActiveFromGrid();
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            if (e.RowIndex < 0)
            {
                if (e.ColumnIndex < 0) ShowColumnChooser();
                return;
            }
            var r = DisplayRow(e.RowIndex);
            var column = ColumnAt(e.ColumnIndex);
            if (r is UltraGridGroupByRow g)
            {
                FinishDeferredActivation();
                ToggleExpanded(g);
                return;
            }
            if (r == null || column == null || r is UltraGridSummaryRow)
            {
                FinishDeferredActivation();
                return;
            }
            var cell = r.Cells[column];
            ClickCell?.Invoke(this, new ClickCellEventArgs(cell));
            FinishDeferredActivation();
            if (editCell == cell || activeCell != cell) return;
            if (cell.IsFilterRowCell)
            {
                EnterEditMode(cell, false, false);
                return;
            }
            if (KindOf(cell) == CellKind.Check)
            {
                ToggleCheck(cell);
                return;
            }
            var click = Resolve(o => o.CellClickAction);
            if (click == CellClickAction.Edit || click == CellClickAction.EditAndSelectText)
                EnterEditMode(cell, false, click == CellClickAction.EditAndSelectText);
        }

        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left || e.RowIndex < 0) return;
            var r = DisplayRow(e.RowIndex);
            if (r == null || r is UltraGridSummaryRow || r is UltraGridGroupByRow) return;
            DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(r));
        }

        void ToggleExpanded(UltraGridGroupByRow g)
        {
            // Only expanding raises an event here. Infragistics also raises BeforeRowCollapsed
            // when a row is collapsed, and After events for both.
            if (!g.Expanded)
            {
                var args = new CancelableRowEventArgs(g);
                BeforeRowExpanded?.Invoke(this, args);
                if (args.Cancel) return;
            }
            g.Expanded = !g.Expanded;
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            var column = ColumnAt(e.ColumnIndex);
            if (column == null) return;
            ExitEditMode(false, false);
            if (e.Button == MouseButtons.Right)
            {
                ShowHeaderMenu(column, PointToClient(Cursor.Position));
                return;
            }
            if (e.Button != MouseButtons.Left) return;
            var action = Resolve(o => o.HeaderClickAction);
            var band = column.Band;
            var sorted = band.SortedColumns.ToList();
            var desc = column.SortIndicator == SortIndicator.Ascending;
            if (!(action == HeaderClickAction.SortMulti && (ModifierKeys & Keys.Control) != 0))
                sorted.RemoveAll(c => !c.IsGroupByColumn && c != column);
            ChangeSort(band, sorted.Contains(column) ? sorted : sorted.Concat(new[] { column }).ToList(), column, desc, column.IsGroupByColumn);
        }

        /// <summary>Applies a new sort after BeforeSortChange (which sees the new sort and may cancel it).</summary>
        void ChangeSort(UltraGridBand band, List<UltraGridColumn> newSort, UltraGridColumn changed, bool descending, bool groupBy)
        {
            var before = band.SortedColumns.ToDictionary(c => c, c => (c.SortIndicator, c.IsGroupByColumn));
            var previous = band.SortedColumns.ToList();
            foreach (var c in previous.Except(newSort)) c.SetSort(SortIndicator.None, false);
            if (changed != null)
            {
                if (newSort.Contains(changed)) changed.SetSort(descending ? SortIndicator.Descending : SortIndicator.Ascending, groupBy);
                else changed.SetSort(SortIndicator.None, false);
            }
            var ordered = newSort.Where(c => c.IsGroupByColumn).Concat(newSort.Where(c => !c.IsGroupByColumn)).ToList();
            var proposed = new SortedColumnsCollection(band);
            proposed.Set(ordered);
            var args = new BeforeSortChangeEventArgs(band, proposed);
            BeforeSortChange?.Invoke(this, args);
            if (args.Cancel)
            {
                foreach (var c in band.Columns)
                {
                    if (before.TryGetValue(c, out var s)) c.SetSort(s.Item1, s.Item2);
                    else c.SetSort(SortIndicator.None, false);
                }
                return;
            }
            // No event follows the applied sort, whereas Infragistics raises AfterSortChange after
            // BeforeSortChange.
            band.SortedColumns.Set(ordered);
            OnSortChanged();
        }

        void ShowHeaderMenu(UltraGridColumn column, Point at)
        {
            var band = column.Band;
            var menu = new ContextMenuStrip();
            menu.Items.Add("Sort Ascending", null, (s, a) => ChangeSort(band, Keep(band, column), column, false, column.IsGroupByColumn));
            menu.Items.Add("Sort Descending", null, (s, a) => ChangeSort(band, Keep(band, column), column, true, column.IsGroupByColumn));
            if (column.SortIndicator != SortIndicator.None && !column.IsGroupByColumn)
                menu.Items.Add("Remove Sort", null, (s, a) => ChangeSort(band, band.SortedColumns.Where(c => c != column).ToList(), column, false, false));
            // In this stub, grouping is offered only through this header menu. With
            // OutlookGroupBy, Infragistics shows a group-by box above the grid, and the user drags
            // column headers into it.
            if (layout.ViewStyleBand == ViewStyleBand.OutlookGroupBy && column.AllowGroupBy != DefaultableBoolean.False)
            {
                if (column.IsGroupByColumn)
                    menu.Items.Add("Remove Grouping", null, (s, a) => ChangeSort(band, band.SortedColumns.Where(c => c != column).ToList(), column, false, false));
                else
                    menu.Items.Add("Group By This Column", null, (s, a) =>
                        ChangeSort(band, band.SortedColumns.Where(c => c != column).Concat(new[] { column }).ToList(), column, column.SortIndicator == SortIndicator.Descending, true));
            }
            menu.Closed += (s, a) => BeginInvoke(new Action(menu.Dispose));
            menu.Show(this, at);
        }

        static List<UltraGridColumn> Keep(UltraGridBand band, UltraGridColumn column)
        {
            var list = band.SortedColumns.Where(c => c.IsGroupByColumn || c == column).ToList();
            if (!list.Contains(column)) list.Add(column);
            return list;
        }

        bool ColumnChooserOn =>
            layout.ColumnChooserEnabled == DefaultableBoolean.True || Resolve(o => o.RowSelectorHeaderStyle) == RowSelectorHeaderStyle.ColumnChooserButton;

        /// <summary>The column chooser: a menu that shows or hides each column.</summary>
        void ShowColumnChooser()
        {
            var band = Band;
            if (band == null || !ColumnChooserOn) return;
            // The column chooser here is a drop-down menu of check items at the grid's top left,
            // whereas Infragistics opens a column chooser dialog listing the columns.
            var menu = new ContextMenuStrip();
            foreach (var c in band.Columns)
            {
                if (c.ExcludeFromColumnChooser == ExcludeFromColumnChooser.True) continue;
                var column = c;
                var item = new ToolStripMenuItem(c.Header.Caption) { Checked = !c.Hidden, CheckOnClick = true };
                item.CheckedChanged += (s, a) => column.Hidden = !item.Checked;
                menu.Items.Add(item);
            }
            menu.Closed += (s, a) => BeginInvoke(new Action(menu.Dispose));
            menu.Show(this, new Point(0, ColumnHeadersHeight));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || editControl != null) return;
            var cell = activeCell ?? CurrentUltraCell();
            switch (e.KeyCode)
            {
                case Keys.F2:
                    if (cell != null && EnterEditMode(cell, false, true)) e.Handled = true;
                    break;
                case Keys.F4:
                    if (cell != null && EnterEditMode(cell, true, false)) e.Handled = true;
                    break;
                case Keys.Space:
                    if (cell != null && !cell.IsFilterRowCell && KindOf(cell) == CellKind.Check)
                    {
                        ToggleCheck(cell);
                        e.Handled = true;
                    }
                    break;
                case Keys.Delete:
                    if (Resolve(o => o.AllowDelete) == DefaultableBoolean.True)
                    {
                        // Selected rows are deleted at once, with no BeforeRowsDeleted or
                        // AfterRowsDeleted event and no prompt. Infragistics raises those events
                        // and by default asks the user to confirm the deletion.
                        foreach (var r in GetSelectedRows().Where(r => r.IsDataRow).ToList()) DeleteRow(r);
                        e.Handled = true;
                    }
                    break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || editControl != null || char.IsControl(e.KeyChar)) return;
            var cell = activeCell ?? CurrentUltraCell();
            if (cell == null) return;
            var kind = KindOf(cell);
            if (kind == CellKind.Check || kind == CellKind.List) return;
            if (EnterEditMode(cell, false, false) && editControl is TextBoxBase box)
            {
                box.Text = e.KeyChar.ToString();
                box.SelectionStart = box.TextLength;
                e.Handled = true;
            }
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            ExitEditMode(false, false);
            base.OnScroll(e);
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (applying || syncing) return;
            var column = ColumnAt(e.Column.Index);
            if (column == null) return;
            if (editCell != null) ExitEditMode(false, false);
            if (column.MaxWidth > 0 && e.Column.Width > column.MaxWidth && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
            {
                e.Column.Width = column.MaxWidth;
                return;
            }
            if (e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
            {
                applying = true;
                try { column.Width = e.Column.Width; }
                finally { applying = false; }
            }
        }

        // ------------------------------------------------------------------ editing

        internal bool CanEdit(UltraGridCell cell)
        {
            if (!Enabled || cell == null) return false;
            if (cell.IsFilterRowCell) return FilterRowShown && FilterOperandStyleOf(cell.Column) != FilterOperandStyle.None;
            if (!cell.Row.IsDataRow || cell.Hidden) return false;
            var activation = (Activation)Math.Max((int)cell.Column.CellActivation, (int)cell.Activation);
            if (activation != Activation.AllowEdit) return false;
            if (Resolve(o => o.AllowUpdate) == DefaultableBoolean.False) return false;
            return !cell.Column.Property.IsReadOnly;
        }

        FilterOperandStyle FilterOperandStyleOf(UltraGridColumn column) =>
            column.FilterOperandStyle != FilterOperandStyle.Default ? column.FilterOperandStyle : Resolve(o => o.FilterOperandStyle);

        void ToggleCheck(UltraGridCell cell)
        {
            if (!CanEdit(cell)) return;
            if (activeCell != cell) ActiveCell = cell;
            object newValue = !CheckEditor.IsChecked(cell.Value), stored;
            if (cell.Editor is CheckEditor ce && ce.TryConvert(newValue, out var converted)) newValue = converted;
            try { stored = ConvertForColumn(cell, newValue); }
            catch (Exception ex) when (IsConversionError(ex))
            {
                CellDataError?.Invoke(this, new CellDataErrorEventArgs(cell, ex));
                return;
            }
            CellChange?.Invoke(this, new CellEventArgs(cell));
            var args = new BeforeCellUpdateEventArgs(cell, cell.Editor != null ? newValue : stored);
            BeforeCellUpdate?.Invoke(this, args);
            if (args.Cancel) return;
            Write(cell, stored);
            AfterCellUpdate?.Invoke(this, new CellEventArgs(cell));
        }

        internal bool EnterEditMode(UltraGridCell cell, bool dropDown, bool selectAll)
        {
            if (cell == null) return false;
            if (editCell == cell)
            {
                if (dropDown && editControl is ComboBox open) open.DroppedDown = true;
                return true;
            }
            ExitEditMode(false, false);
            if (!CanEdit(cell)) return false;
            var kind = KindOf(cell);
            if (kind == CellKind.Check) return false;
            EnsureDisplay();
            int ri = DisplayIndexOf(cell.Row);
            var gc = cell.Column.GridColumn;
            if (ri < 0 || gc == null || !gc.Visible) return false;
            var args = new CancelEventArgs();
            BeforeEnterEditMode?.Invoke(this, args);
            if (args.Cancel) return false;
            if (activeCell != cell) ActiveCell = cell;
            if (activeCell != cell) return false;
            if ((base.Rows.GetRowState(ri) & DataGridViewElementStates.Frozen) == 0
                && (ri < FirstDisplayedScrollingRowIndex || ri >= FirstDisplayedScrollingRowIndex + DisplayedRowCount(false)))
            {
                try { FirstDisplayedScrollingRowIndex = ri; }
                catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentException) { }
            }
            var rect = GetCellDisplayRectangle(gc.Index, ri, false);
            if (rect.Width <= 0 || rect.Height <= 0) return false;

            var control = CreateEditControl(cell, kind);
            control.Bounds = rect;
            control.Font = Font;
            foreach (var a in OverrideAppearances("EditCellAppearance"))
            {
                if (a == null) continue;
                if (!a.BackColor.IsEmpty) control.BackColor = a.BackColor;
                if (!a.ForeColor.IsEmpty) control.ForeColor = a.ForeColor;
            }
            editCell = cell;
            editControl = control;
            control.PreviewKeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Tab) e.IsInputKey = true;
            };
            control.KeyDown += OnEditKeyDown;
            control.Leave += (s, e) =>
            {
                // A drop-down list takes the focus while it is open; the edit goes on.
                if (editControl == s && !(s is ComboBox open && open.DroppedDown)) ExitEditMode(false, true);
            };
            if (control is ComboBox combo)
            {
                combo.SelectedIndexChanged += (s, e) => OnEditChanged();
                combo.TextUpdate += (s, e) => OnEditChanged();
                combo.DropDown += (s, e) =>
                {
                    var a = new CancelableCellEventArgs(cell);
                    BeforeCellListDropDown?.Invoke(this, a);
                    if (a.Cancel) BeginInvoke(new Action(() => { if (!combo.IsDisposed) combo.DroppedDown = false; }));
                };
                combo.DropDownClosed += (s, e) => { if (editControl == combo) AfterCellListCloseUp?.Invoke(this, new CellEventArgs(cell)); };
            }
            else
                control.TextChanged += (s, e) => OnEditChanged();
            Controls.Add(control);
            control.Focus();
            if (control is TextBoxBase tb)
            {
                if (selectAll) tb.SelectAll();
                else tb.SelectionStart = tb.TextLength;
            }
            if (dropDown && control is ComboBox cb) cb.DroppedDown = true;
            return true;
        }

        Control CreateEditControl(UltraGridCell cell, CellKind kind)
        {
            var column = cell.Column;
            switch (kind)
            {
                case CellKind.Filter:
                {
                    var operand = FilterOperandStyleOf(column);
                    var text = GetFilterText(column);
                    if (operand == FilterOperandStyle.Combo || operand == FilterOperandStyle.DropDownList)
                    {
                        var combo = new ComboBox
                        {
                            DropDownStyle = operand == FilterOperandStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown,
                            IntegralHeight = false,
                        };
                        combo.Items.Add("");
                        foreach (var t in order.Select(r => r.Cells[column].Text).Where(t => t.Length > 0).Distinct().OrderBy(t => t, StringComparer.CurrentCulture))
                            combo.Items.Add(t);
                        if (operand == FilterOperandStyle.DropDownList) combo.SelectedItem = combo.Items.Contains(text) ? text : "";
                        else combo.Text = text;
                        return combo;
                    }
                    return new TextBox { Text = text, BorderStyle = BorderStyle.FixedSingle };
                }
                case CellKind.List:
                {
                    var style = cell.Style != ColumnStyle.Default ? cell.Style : column.Style;
                    var combo = new ComboBox
                    {
                        DropDownStyle = style == ColumnStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown,
                        IntegralHeight = false,
                    };
                    foreach (var item in column.ValueList.ValueListItems) combo.Items.Add(item);
                    var current = column.ValueList.FindByDataValue(cell.Value);
                    if (current != null) combo.SelectedItem = current;
                    else if (combo.DropDownStyle == ComboBoxStyle.DropDown) combo.Text = cell.Text;
                    return combo;
                }
                case CellKind.Editor:
                    return cell.Editor.CreateEditControl(cell.Value);
                case CellKind.Password:
                    return new TextBox { Text = Convert.ToString(cell.Value, CultureInfo.CurrentCulture), PasswordChar = cell.PasswordChar, BorderStyle = BorderStyle.FixedSingle };
                default:
                    var value = cell.Value;
                    return new TextBox
                    {
                        Text = value is DateTime || value is DBNull || value == null ? cell.Column.GetText(value, null) : Convert.ToString(value, CultureInfo.CurrentCulture),
                        BorderStyle = BorderStyle.FixedSingle,
                        Multiline = Resolve(o => o.CellMultiLine) == DefaultableBoolean.True,
                    };
            }
        }

        void OnEditChanged()
        {
            var cell = editCell;
            if (cell == null) return;
            if (cell.IsFilterRowCell) ApplyFilterFromEditor(cell);
            CellChange?.Invoke(this, new CellEventArgs(cell));
        }

        void OnEditKeyDown(object sender, KeyEventArgs e)
        {
            if (sender != editControl) return;
            if (sender is ComboBox cb && cb.DroppedDown && e.KeyCode != Keys.Escape && e.KeyCode != Keys.Enter) return;
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    if (sender is TextBox tb && tb.Multiline && e.Shift) return;
                    e.Handled = e.SuppressKeyPress = true;
                    ExitEditMode(false, false);
                    break;
                case Keys.Escape:
                    e.Handled = e.SuppressKeyPress = true;
                    ExitEditMode(true, false);
                    break;
                case Keys.Tab:
                    e.Handled = e.SuppressKeyPress = true;
                    var cell = editCell;
                    if (ExitEditMode(false, false)) MoveToNextCell(cell, e.Shift);
                    break;
            }
        }

        void MoveToNextCell(UltraGridCell cell, bool back)
        {
            var columns = VisibleColumns();
            int i = columns.IndexOf(cell.Column) + (back ? -1 : 1);
            if (i >= 0 && i < columns.Count) ActiveCell = cell.Row.Cells[columns[i]];
        }

        /// <summary>Ends editing: writes the edited value (or drops it when cancelled). False while the cell stays in edit mode.</summary>
        internal bool ExitEditMode(bool cancel, bool fromLeave)
        {
            if (editControl == null || committing) return true;
            committing = true;
            var cell = editCell;
            var control = editControl;
            try
            {
                if (!cancel)
                {
                    if (cell.IsFilterRowCell)
                        ApplyFilterFromEditor(cell);
                    else
                    {
                        object value = null, edited = null;
                        bool ok = true;
                        try
                        {
                            edited = ReadEditor(cell, control);
                            value = ConvertForColumn(cell, edited);
                        }
                        catch (Exception ex) when (IsConversionError(ex))
                        {
                            ok = false;
                            var args = new CellDataErrorEventArgs(cell, ex);
                            CellDataError?.Invoke(this, args);
                            if (!fromLeave)
                            {
                                // With RaiseErrorEvent set, this stub shows a message box itself.
                                // Infragistics instead raises the grid's Error event, and its
                                // default handling shows the message.
                                if (args.RaiseErrorEvent)
                                    MessageBox.Show(this, ex.Message, cell.Column.Header.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                if (args.StayInEditMode && !control.IsDisposed)
                                {
                                    control.Focus();
                                    return false;
                                }
                            }
                        }
                        if (ok && !Equals(value, cell.Value))
                        {
                            // An editor hands on the value in its own data type; otherwise the column's.
                            var args = new BeforeCellUpdateEventArgs(cell, cell.Editor != null && edited != null ? edited : value);
                            BeforeCellUpdate?.Invoke(this, args);
                            if (!args.Cancel)
                            {
                                Write(cell, value);
                                AfterCellUpdate?.Invoke(this, new CellEventArgs(cell));
                            }
                        }
                    }
                }
                bool hadFocus = control.ContainsFocus;
                editCell = null;
                editControl = null;
                Controls.Remove(control);
                if (IsHandleCreated) BeginInvoke(new Action(control.Dispose));
                else control.Dispose();
                if (hadFocus && !fromLeave) Focus();
                AfterExitEditMode?.Invoke(this, EventArgs.Empty);
                InvalidateCells();
                return true;
            }
            finally { committing = false; }
        }

        object ReadEditor(UltraGridCell cell, Control control)
        {
            switch (control)
            {
                case ComboBox combo when cell.Column.ValueList != null:
                    if (combo.SelectedItem is ValueListItem item) return item.DataValue;
                    var text = combo.Text;
                    foreach (ValueListItem i in cell.Column.ValueList.ValueListItems)
                        if (string.Equals(i.DisplayText, text, StringComparison.CurrentCultureIgnoreCase)) return i.DataValue;
                    return text;
                default:
                    if (cell.Editor != null && KindOf(cell) == CellKind.Editor)
                        return cell.Editor.GetEditedValue(control);
                    return control.Text;
            }
        }

        // ------------------------------------------------------------------ filter row

        internal string GetFilterText(UltraGridColumn column)
        {
            var f = columnFilters[column];
            return f != null && f.FilterConditions.Count > 0 ? Convert.ToString(f.FilterConditions[0].CompareValue) ?? "" : "";
        }

        /// <summary>Sets a column's filter to the text (empty: no filter), with the layout's default operator.</summary>
        internal void SetFilter(UltraGridColumn column, string text, FilterOperatorDefaultValue? op)
        {
            var f = columnFilters[column];
            if (f == null || GetFilterText(column) == (text ?? "")) return;
            var defaultOp = Resolve(o => o.FilterOperatorDefaultValue);
            // Default and every operator other than Equal become Contains here, while in
            // Infragistics the default operator of a filter row cell is StartsWith.
            if (defaultOp != FilterOperatorDefaultValue.Equal)
                defaultOp = FilterOperatorDefaultValue.Contains;
            f.FilterConditions.Set(string.IsNullOrEmpty(text) ? null : new FilterCondition(op ?? defaultOp, text));
        }

        void ApplyFilterFromEditor(UltraGridCell cell)
        {
            var control = editControl;
            if (control == null) return;
            bool exact = control is ComboBox cb && cb.DropDownStyle == ComboBoxStyle.DropDownList;
            SetFilter(cell.Column, control.Text, exact ? FilterOperatorDefaultValue.Equal : (FilterOperatorDefaultValue?)null);
        }

        // ------------------------------------------------------------------ elements under the mouse

        internal UIElement BuildUIElement()
        {
            EnsureDisplay();
            var root = new UIElement(null, this, ClientRectangle);
            if (base.RowCount == 0) return root;
            var indexes = new List<int>();
            for (int i = 0; i < base.RowCount && (base.Rows.GetRowState(i) & DataGridViewElementStates.Frozen) != 0; i++) indexes.Add(i);
            int first = FirstDisplayedScrollingRowIndex;
            if (first >= 0)
                for (int i = first; i < Math.Min(base.RowCount, first + DisplayedRowCount(true)); i++)
                    if (!indexes.Contains(i)) indexes.Add(i);
            var columns = VisibleColumns();
            foreach (int ri in indexes)
            {
                var r = DisplayRow(ri);
                if (r == null) continue;
                var rowRect = GetRowDisplayRectangle(ri, false);
                if (rowRect.IsEmpty) continue;
                var rowElement = new UIElement(root, r, rowRect);
                if (!(r.IsDataRow || r.IsFilterRow)) continue;
                foreach (var c in columns)
                {
                    var rect = GetCellDisplayRectangle(c.GridColumn.Index, ri, false);
                    if (!rect.IsEmpty) new UIElement(rowElement, r.Cells[c], rect);
                }
            }
            return root;
        }

        // ------------------------------------------------------------------ life cycle

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (displayDirty) DoDisplay();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            // The DataGridView rebinds here and drops its current cell (Mono does so even without a
            // data source, e.g. when a drop-down editor is added); the active cell stays as it was.
            bool was = syncing;
            syncing = true;
            try { base.OnBindingContextChanged(e); }
            finally { syncing = was; }
            if (!was) MoveGridCurrentCell();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!Enabled) ExitEditMode(false, true);
            base.OnEnabledChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (editControl != null)
                {
                    editControl.Dispose();
                    editControl = null;
                    editCell = null;
                }
                Unhook();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The grid control.</summary>
    public class UltraGrid : UltraGridBase
    {
    }
}
