// Stand-in for the Infragistics WinForms controls: UltraExplorerBar (Infragistics.Win.UltraWinExplorerBar),
// a panel of groups on plain WinForms: each visible group has a header button; the selected group shows
// its container's controls or its items as buttons with their images. Clicking a header selects the group
// and raises GroupClick; clicking an item raises ItemClick with that item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Imitates the explorer bar with plain buttons. Changes to a group's or item's text, a group's
    /// visibility, which groups or items a collection holds, or the selection call Relayout on the
    /// owning bar, when there is one. Relayout removes all child controls and disposes all but the
    /// group containers. It then builds a header button for each visible group. For the selected
    /// group only, it also adds that group's container when the container holds controls, and
    /// otherwise one button per item. Between BeginUpdate and EndUpdate these calls only mark the
    /// bar dirty, and the call that brings the count back to zero lays out once. A header click
    /// selects its group before raising GroupClick, and an item button raises ItemClick with its
    /// item. Of an item's appearances only ImageValue is read, the large one ahead of the small.
    /// </summary>
    public class UltraExplorerBarItemSettings
    {
        public AppearancesCollection AppearancesLarge { get; } = new AppearancesCollection();

        public AppearancesCollection AppearancesSmall { get; } = new AppearancesCollection();
    }

    /// <summary>The appearances of an item in one size.</summary>
    public class AppearancesCollection
    {
        public Infragistics.Win.Appearance Appearance { get; set; } = new Infragistics.Win.Appearance();
    }

    public class UltraExplorerBarItem
    {
        string text;

        public UltraExplorerBarItem() { }

        public UltraExplorerBarItem(string key) { Key = key; }

        public string Key { get; set; }

        public string Text { get => text; set { text = value; Group?.ExplorerBar?.Relayout(); } }

        public object Tag { get; set; }

        public UltraExplorerBarItemSettings Settings { get; } = new UltraExplorerBarItemSettings();

        public UltraExplorerBarGroup Group { get; internal set; }
    }

    public class UltraExplorerBarItemsCollection : IEnumerable<UltraExplorerBarItem>
    {
        readonly UltraExplorerBarGroup group;
        readonly List<UltraExplorerBarItem> items = new List<UltraExplorerBarItem>();

        internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group) { this.group = group; }

        public int Count => items.Count;

        public UltraExplorerBarItem this[int index] => items[index];

        public UltraExplorerBarItem this[string key] => items.Find(i => i.Key == key) ?? throw new ArgumentException("No item with key " + key);

        public bool Exists(string key) => items.Exists(i => i.Key == key);

        public UltraExplorerBarItem Add(UltraExplorerBarItem item)
        {
            item.Group = group;
            items.Add(item);
            group.ExplorerBar?.Relayout();
            return item;
        }

        public UltraExplorerBarItem Add(string key, string text) => Add(new UltraExplorerBarItem(key) { Text = text });

        public void Insert(int index, UltraExplorerBarItem item)
        {
            item.Group = group;
            items.Insert(Math.Max(0, Math.Min(index, items.Count)), item);
            group.ExplorerBar?.Relayout();
        }

        public void Remove(UltraExplorerBarItem item)
        {
            if (items.Remove(item)) { item.Group = null; group.ExplorerBar?.Relayout(); }
        }

        public IEnumerator<UltraExplorerBarItem> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The panel that holds a group's own controls.</summary>
    public class UltraExplorerBarContainerControl : Panel
    {
        public UltraExplorerBarContainerControl() { Dock = DockStyle.Fill; }
    }

    public class UltraExplorerBarGroup
    {
        string text;
        bool visible = true;

        public UltraExplorerBarGroup()
        {
            Items = new UltraExplorerBarItemsCollection(this);
        }

        public UltraExplorerBarGroup(string key) : this() { Key = key; }

        public string Key { get; set; }

        public string Text { get => text; set { text = value; ExplorerBar?.Relayout(); } }

        public object Tag { get; set; }

        public bool Visible { get => visible; set { visible = value; ExplorerBar?.Relayout(); } }

        public UltraExplorerBarItemsCollection Items { get; }

        /// <summary>The panel holding the group's own controls (shown instead of the items).</summary>
        public UltraExplorerBarContainerControl Container { get; set; } = new UltraExplorerBarContainerControl();

        public bool Selected
        {
            get => ExplorerBar != null && ExplorerBar.SelectedGroup == this;
            set { if (value && ExplorerBar != null) ExplorerBar.SelectedGroup = this; }
        }

        public UltraExplorerBar ExplorerBar { get; internal set; }

        public int Index => ExplorerBar?.Groups.IndexOf(this) ?? -1;
    }

    public class UltraExplorerBarGroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        readonly UltraExplorerBar owner;
        readonly List<UltraExplorerBarGroup> groups = new List<UltraExplorerBarGroup>();

        internal UltraExplorerBarGroupsCollection(UltraExplorerBar owner) { this.owner = owner; }

        public int Count => groups.Count;

        public UltraExplorerBarGroup this[int index] => groups[index];

        public UltraExplorerBarGroup this[string key] => groups.Find(g => g.Key == key) ?? throw new ArgumentException("No group with key " + key);

        public bool Exists(string key) => groups.Exists(g => g.Key == key);

        public int IndexOf(UltraExplorerBarGroup group) => groups.IndexOf(group);

        public UltraExplorerBarGroup Add(UltraExplorerBarGroup group) => Insert(groups.Count, group);

        public UltraExplorerBarGroup Add(string key, string text) => Add(new UltraExplorerBarGroup(key) { Text = text });

        public UltraExplorerBarGroup Insert(int index, UltraExplorerBarGroup group)
        {
            group.ExplorerBar = owner;
            groups.Insert(Math.Max(0, Math.Min(index, groups.Count)), group);
            owner.Relayout();
            return group;
        }

        public void Remove(UltraExplorerBarGroup group)
        {
            if (!groups.Remove(group)) return;
            group.ExplorerBar = null;
            owner.Relayout();
        }

        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() => groups.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => groups.GetEnumerator();
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }

        public UltraExplorerBarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }

        public UltraExplorerBarGroup Group { get; }
    }

    public delegate void GroupClickEventHandler(object sender, GroupEventArgs e);

    public class UltraExplorerBar : Control, ISupportInitialize
    {
        UltraExplorerBarGroup selected;
        int updating;
        bool dirty;

        public UltraExplorerBar()
        {
            Groups = new UltraExplorerBarGroupsCollection(this);
            BackColor = SystemColors.Window;
        }

        public UltraExplorerBarGroupsCollection Groups { get; }

        public event ItemClickEventHandler ItemClick;

        public event GroupClickEventHandler GroupClick;

        /// <summary>The group whose container or items are shown (the first visible one when none was chosen).</summary>
        public UltraExplorerBarGroup SelectedGroup
        {
            get
            {
                if (selected != null && selected.ExplorerBar == this && selected.Visible) return selected;
                foreach (var g in Groups) if (g.Visible) return g;
                return null;
            }
            set { selected = value; Relayout(); }
        }

        public UltraExplorerBarGroup ActiveGroup { get => SelectedGroup; set => SelectedGroup = value; }

        public void BeginUpdate() => updating++;

        public void EndUpdate()
        {
            if (updating > 0) updating--;
            if (updating == 0 && dirty) Relayout();
        }

        /// <summary>Shows the headers of the visible groups and the selected group's content.</summary>
        internal void Relayout()
        {
            dirty = true;
            if (updating > 0 || IsDisposed) return;
            dirty = false;
            SuspendLayout();
            var current = SelectedGroup;
            // The containers stay alive between layouts; only the header and item buttons are made anew.
            foreach (Control c in new ArrayList(Controls))
            {
                Controls.Remove(c);
                if (!(c is UltraExplorerBarContainerControl)) c.Dispose();
            }
            var content = new List<Control>();
            foreach (var g in Groups)
            {
                if (!g.Visible) continue;
                var group = g;
                var header = new Button
                {
                    Text = g.Text ?? g.Key,
                    Dock = DockStyle.Top,
                    Height = 26,
                    TextAlign = ContentAlignment.MiddleLeft,
                    FlatStyle = FlatStyle.Flat,
                    Font = new Font(Font, g == current ? FontStyle.Bold : FontStyle.Regular),
                    TabStop = false,
                };
                header.Click += (s, e) =>
                {
                    SelectedGroup = group;
                    GroupClick?.Invoke(this, new GroupEventArgs(group));
                };
                content.Add(header);
                if (g != current) continue;
                if (g.Container != null && g.Container.Controls.Count > 0)
                {
                    g.Container.Dock = DockStyle.Fill;
                    content.Add(g.Container);
                    continue;
                }
                foreach (var item in g.Items)
                {
                    var it = item;
                    var large = it.Settings.AppearancesLarge.Appearance.ImageValue;
                    var image = large ?? it.Settings.AppearancesSmall.Appearance.ImageValue;
                    var button = new Button
                    {
                        Text = it.Text ?? it.Key,
                        Image = image,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        ImageAlign = ContentAlignment.MiddleLeft,
                        TextAlign = ContentAlignment.MiddleLeft,
                        Dock = DockStyle.Top,
                        Height = Math.Max(26, (image?.Height ?? 16) + 8),
                        FlatStyle = FlatStyle.Flat,
                        Padding = new Padding(12, 0, 0, 0),
                    };
                    button.FlatAppearance.BorderSize = 0;
                    button.Click += (s, e) => ItemClick?.Invoke(this, new ItemEventArgs(it));
                    content.Add(button);
                }
            }
            // Docked controls lay out from the last added, so add them in reverse to keep the order top-down.
            for (int i = content.Count - 1; i >= 0; i--) Controls.Add(content[i]);
            ResumeLayout(true);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
