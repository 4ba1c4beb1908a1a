// Stand-in for the Infragistics WinForms controls: UltraListView (Infragistics.Win.UltraWinListView), the
// framework's ListView in details view showing UltraListViewItems: the main column's value (formatted by
// its DataType/Format), sub-item columns, check boxes, images, sorting on the main column, selection and
// the ItemSelectionChanged event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle { Details, List, Icons, Tiles, Thumbnails }

    public enum Sorting { None, Ascending, Descending }

    public enum AutoFitColumns { None, ResizeAllColumns }

    public enum CheckBoxStyle { None, CheckBox }

    public enum SelectionType { Default, None, Single, Extended }

    public abstract class UltraListViewColumnBase
    {
        internal UltraListView Owner;
        internal ColumnHeader Header = new ColumnHeader();
        Sorting sorting;

        public string Text { get => Header.Text; set => Header.Text = value; }

        public int Width { get => Header.Width; set => Header.Width = value; }

        /// <summary>
        /// Only MainColumn's Sorting takes effect here, because ApplySorting and ItemComparer read
        /// nothing else. A Sorting value set on a sub-item column is stored but ignored, unlike
        /// Infragistics, which sorts by the column it is set on.
        /// </summary>
        public Sorting Sorting { get => sorting; set { sorting = value; Owner?.ApplySorting(); } }

        public Type DataType { get; set; }

        public string Format { get; set; }

        public IFormatProvider FormatProvider { get; set; }

        /// <summary>Sizes the column to its widest text.</summary>
        public void PerformAutoResize()
        {
            if (Owner == null || Owner.IsDisposed || !Owner.IsHandleCreated) return;
            int index = Owner.Columns.IndexOf(Header);
            if (index >= 0) Header.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        internal string FormatValue(object value)
        {
            if (value == null) return "";
            if (!string.IsNullOrEmpty(Format) && value is IFormattable f) return f.ToString(Format, FormatProvider);
            return Convert.ToString(value, FormatProvider);
        }
    }

    public class UltraListViewMainColumn : UltraListViewColumnBase
    {
        internal UltraListViewMainColumn() { }

        public int VisiblePositionInDetailsView { get; set; }
    }

    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
        public UltraListViewSubItemColumn() { }

        public UltraListViewSubItemColumn(string key) { Key = key; Header.Text = key; }

        public string Key { get; set; }
    }

    public class UltraListViewSubItemColumnsCollection : IEnumerable<UltraListViewSubItemColumn>
    {
        readonly UltraListView owner;
        readonly List<UltraListViewSubItemColumn> columns = new List<UltraListViewSubItemColumn>();

        internal UltraListViewSubItemColumnsCollection(UltraListView owner) { this.owner = owner; }

        public int Count => columns.Count;

        public UltraListViewSubItemColumn this[int index] => columns[index];

        public void AddRange(UltraListViewSubItemColumn[] items)
        {
            foreach (var c in items)
            {
                c.Owner = owner;
                columns.Add(c);
                owner.Columns.Add(c.Header);
            }
            owner.RefreshItems();
        }

        public IEnumerator<UltraListViewSubItemColumn> GetEnumerator() => columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => columns.GetEnumerator();
    }

    public class UltraListViewItem
    {
        object value;
        object[] subItemValues;
        Infragistics.Win.Appearance appearance;
        internal UltraListView Owner;
        internal readonly ListViewItem View = new ListViewItem();

        public UltraListViewItem() { View.Tag = this; }

        public UltraListViewItem(object key) : this() { Key = key?.ToString(); }

        public UltraListViewItem(object value, object[] subItemValues) : this()
        {
            this.value = value;
            this.subItemValues = subItemValues;
        }

        public string Key { get; set; }

        public object Tag { get; set; }

        /// <summary>The value shown in the main column.</summary>
        public object Value { get => value; set { this.value = value; Owner?.ShowItem(this); } }

        public object[] SubItemValues => subItemValues;

        public Infragistics.Win.Appearance Appearance
        {
            get
            {
                if (appearance == null)
                {
                    appearance = new Infragistics.Win.Appearance();
                    appearance.Changed += (s, e) => Owner?.ShowItem(this);
                }
                return appearance;
            }
        }

        public CheckState CheckState
        {
            get => View.Checked ? CheckState.Checked : CheckState.Unchecked;
            set => View.Checked = value == CheckState.Checked;
        }

        public bool IsSelected => View.Selected;

        /// <summary>Makes the item the active (focused) one and scrolls it into view.</summary>
        public void Activate()
        {
            View.Focused = true;
            if (Owner != null && Owner.IsHandleCreated) View.EnsureVisible();
        }

        public override string ToString() => value?.ToString() ?? Key ?? "";
    }

    public class UltraListViewItemsCollection : IEnumerable<UltraListViewItem>
    {
        readonly UltraListView owner;

        internal UltraListViewItemsCollection(UltraListView owner) { this.owner = owner; }

        public int Count => owner.BaseItems.Count;

        public UltraListViewItem this[int index] => (UltraListViewItem)owner.BaseItems[index].Tag;

        public UltraListViewItem Add(UltraListViewItem item)
        {
            item.Owner = owner;
            owner.ShowItem(item);
            owner.BaseItems.Add(item.View);
            return item;
        }

        public void Remove(UltraListViewItem item)
        {
            owner.BaseItems.Remove(item.View);
            item.Owner = null;
        }

        public void Clear()
        {
            foreach (var item in this.ToList()) item.Owner = null;
            owner.BaseItems.Clear();
        }

        /// <summary>Checks or unchecks every item.</summary>
        public void SetCheckState(CheckState state)
        {
            foreach (var item in this) item.CheckState = state;
        }

        public IEnumerator<UltraListViewItem> GetEnumerator()
        {
            foreach (ListViewItem v in owner.BaseItems) yield return (UltraListViewItem)v.Tag;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraListViewSelectedItemsCollection : IEnumerable<UltraListViewItem>
    {
        readonly UltraListView owner;

        internal UltraListViewSelectedItemsCollection(UltraListView owner) { this.owner = owner; }

        public int Count => owner.BaseSelectedItems.Count;

        public UltraListViewItem this[int index] => (UltraListViewItem)owner.BaseSelectedItems[index].Tag;

        public void Add(UltraListViewItem item) => item.View.Selected = true;

        public void Clear()
        {
            foreach (ListViewItem v in owner.BaseSelectedItems.Cast<ListViewItem>().ToList()) v.Selected = false;
        }

        public IEnumerator<UltraListViewItem> GetEnumerator()
        {
            foreach (ListViewItem v in owner.BaseSelectedItems) yield return (UltraListViewItem)v.Tag;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraListViewCheckedItemsCollection : IEnumerable<UltraListViewItem>
    {
        readonly UltraListView owner;

        internal UltraListViewCheckedItemsCollection(UltraListView owner) { this.owner = owner; }

        public int Count => this.Count();

        public IEnumerator<UltraListViewItem> GetEnumerator()
        {
            foreach (ListViewItem v in owner.BaseItems)
                if (v.Checked) yield return (UltraListViewItem)v.Tag;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraListViewItemSettings
    {
        readonly UltraListView owner;
        SelectionType selectionType;
        DefaultableBoolean allowEdit;

        internal UltraListViewItemSettings(UltraListView owner) { this.owner = owner; }

        public DefaultableBoolean AllowEdit { get => allowEdit; set { allowEdit = value; owner.LabelEdit = value == DefaultableBoolean.True; } }

        public SelectionType SelectionType
        {
            get => selectionType;
            set { selectionType = value; owner.MultiSelect = value != SelectionType.Single && value != SelectionType.None; }
        }
    }

    public class UltraListViewDetailsViewSettings
    {
        readonly UltraListView owner;
        AutoFitColumns autoFit;
        CheckBoxStyle checkBoxStyle;
        Size imageSize = new Size(16, 16);

        internal UltraListViewDetailsViewSettings(UltraListView owner) { this.owner = owner; }

        public bool AllowColumnMoving { get => owner.AllowColumnReorder; set => owner.AllowColumnReorder = value; }

        public AutoFitColumns AutoFitColumns { get => autoFit; set { autoFit = value; owner.FitColumns(); } }

        public CheckBoxStyle CheckBoxStyle { get => checkBoxStyle; set { checkBoxStyle = value; owner.CheckBoxes = value == CheckBoxStyle.CheckBox; } }

        public bool FullRowSelect { get => owner.FullRowSelect; set => owner.FullRowSelect = value; }

        /// <summary>Size of the item images; an empty size shows none.</summary>
        public Size ImageSize { get => imageSize; set { imageSize = value; owner.RefreshItems(); } }
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public ItemSelectionChangedEventArgs(UltraListViewSelectedItemsCollection selectedItems) { SelectedItems = selectedItems; }

        public UltraListViewSelectedItemsCollection SelectedItems { get; }
    }

    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

    public class UltraListView : ListView, ISupportInitialize
    {
        UltraListViewStyle view;
        readonly ImageList images = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        readonly Dictionary<Image, int> imageIndex = new Dictionary<Image, int>();

        public UltraListView()
        {
            MainColumn = new UltraListViewMainColumn { Owner = this };
            MainColumn.Header.Width = 120;
            Columns.Add(MainColumn.Header);
            SubItemColumns = new UltraListViewSubItemColumnsCollection(this);
            Items = new UltraListViewItemsCollection(this);
            SelectedItems = new UltraListViewSelectedItemsCollection(this);
            CheckedItems = new UltraListViewCheckedItemsCollection(this);
            ItemSettings = new UltraListViewItemSettings(this);
            ViewSettingsDetails = new UltraListViewDetailsViewSettings(this);
            base.View = System.Windows.Forms.View.Details;
            HideSelection = false;
            SmallImageList = images;
            ListViewItemSorter = new ItemComparer(this);
        }

        internal ListViewItemCollection BaseItems => base.Items;

        internal SelectedListViewItemCollection BaseSelectedItems => base.SelectedItems;

        public new event ItemSelectionChangedEventHandler ItemSelectionChanged;

        public UltraListViewMainColumn MainColumn { get; }

        public UltraListViewSubItemColumnsCollection SubItemColumns { get; }

        public new UltraListViewItemsCollection Items { get; }

        public new UltraListViewSelectedItemsCollection SelectedItems { get; }

        public new UltraListViewCheckedItemsCollection CheckedItems { get; }

        public UltraListViewItemSettings ItemSettings { get; }

        public UltraListViewDetailsViewSettings ViewSettingsDetails { get; }

        public new UltraListViewStyle View
        {
            get => view;
            set
            {
                view = value;
                base.View = value == UltraListViewStyle.Details ? System.Windows.Forms.View.Details
                    : value == UltraListViewStyle.List ? System.Windows.Forms.View.List
                    : value == UltraListViewStyle.Tiles ? System.Windows.Forms.View.Tile : System.Windows.Forms.View.LargeIcon;
            }
        }

        /// <summary>Writes the item's texts, sub-items, check and image into its ListViewItem.</summary>
        internal void ShowItem(UltraListViewItem item)
        {
            var v = item.View;
            v.Text = MainColumn.FormatValue(item.Value);
            while (v.SubItems.Count > 1) v.SubItems.RemoveAt(1);
            for (int i = 0; i < SubItemColumns.Count; i++)
            {
                object value = item.SubItemValues != null && i < item.SubItemValues.Length ? item.SubItemValues[i] : null;
                v.SubItems.Add(SubItemColumns[i].FormatValue(value));
            }
            Image image = item.Appearance.ImageValue;
            if (image != null && !ViewSettingsDetails.ImageSize.IsEmpty)
            {
                if (!imageIndex.TryGetValue(image, out int index))
                {
                    images.ImageSize = ViewSettingsDetails.ImageSize;
                    images.Images.Add(image);
                    imageIndex[image] = index = images.Images.Count - 1;
                }
                v.ImageIndex = index;
            }
            else
                v.ImageIndex = -1;
            if (!item.Appearance.ForeColor.IsEmpty) v.ForeColor = item.Appearance.ForeColor;
            if (!item.Appearance.BackColor.IsEmpty) v.BackColor = item.Appearance.BackColor;
        }

        internal void RefreshItems()
        {
            BeginUpdate();
            foreach (var item in Items) ShowItem(item);
            EndUpdate();
            FitColumns();
        }

        internal void ApplySorting()
        {
            if (MainColumn.Sorting != Infragistics.Win.UltraWinListView.Sorting.None) Sort();
        }

        internal void FitColumns()
        {
            if (ViewSettingsDetails == null || ViewSettingsDetails.AutoFitColumns != AutoFitColumns.ResizeAllColumns || Columns.Count == 0) return;
            int total = 0;
            foreach (ColumnHeader c in Columns) total += Math.Max(1, c.Width);
            int available = ClientSize.Width - 4;
            if (available <= 0) return;
            int used = 0;
            for (int i = 0; i < Columns.Count; i++)
            {
                int w = i == Columns.Count - 1 ? available - used : Math.Max(1, Columns[i].Width) * available / total;
                Columns[i].Width = Math.Max(20, w);
                used += Columns[i].Width;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitColumns();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            if (e.Column == 0)
                MainColumn.Sorting = MainColumn.Sorting == Infragistics.Win.UltraWinListView.Sorting.Ascending ? Infragistics.Win.UltraWinListView.Sorting.Descending : Infragistics.Win.UltraWinListView.Sorting.Ascending;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ItemSelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(SelectedItems));
        }

        sealed class ItemComparer : IComparer
        {
            readonly UltraListView owner;

            public ItemComparer(UltraListView owner) { this.owner = owner; }

            public int Compare(object x, object y)
            {
                var sorting = owner.MainColumn.Sorting;
                if (sorting == Infragistics.Win.UltraWinListView.Sorting.None) return 0;
                object a = ((UltraListViewItem)((ListViewItem)x).Tag).Value, b = ((UltraListViewItem)((ListViewItem)y).Tag).Value;
                int result = a is IComparable ca && b != null && a.GetType() == b.GetType() ? ca.CompareTo(b)
                    : string.Compare(a?.ToString(), b?.ToString(), StringComparison.CurrentCultureIgnoreCase);
                return sorting == Infragistics.Win.UltraWinListView.Sorting.Descending ? -result : result;
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
