// Stand-in for the Infragistics WinForms controls: the ribbon of the toolbars manager (tabs, groups with
// their tools, application menu, quick access toolbar) and the toolbars. They hold what the designers set;
// the manager shows them with WinForms strips.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    public class Ribbon
    {
        readonly UltraToolbarsManager manager;
        bool visible;

        internal Ribbon(UltraToolbarsManager manager)
        {
            this.manager = manager;
            Tabs = new RibbonTabsCollection(this);
            ApplicationMenu = new ApplicationMenu(manager);
            QuickAccessToolbar = new QuickAccessToolbar(manager);
        }

        internal UltraToolbarsManager Manager => manager;

        /// <summary>All tabs of the ribbon.</summary>
        public RibbonTabsCollection Tabs { get; }

        /// <summary>The tabs this form defines (the same tabs; the stand-in merges none).</summary>
        public RibbonTabsCollection NonInheritedRibbonTabs => Tabs;

        public ApplicationMenu ApplicationMenu { get; }

        public QuickAccessToolbar QuickAccessToolbar { get; }

        public FileMenuStyle FileMenuStyle { get; set; }

        public DefaultableBoolean AllowAutoHide { get; set; }

        public bool Visible { get => visible; set { visible = value; manager.Rebuild(); } }

        /// <summary>The tab shown (the first visible one until another is chosen).</summary>
        internal RibbonTab SelectedTab;
    }

    public class ApplicationMenu
    {
        internal ApplicationMenu(UltraToolbarsManager manager) { ToolAreaLeft = new ApplicationMenuArea(manager); }

        public ApplicationMenuArea ToolAreaLeft { get; }
    }

    public class ApplicationMenuArea : IToolOwner
    {
        readonly UltraToolbarsManager manager;

        internal ApplicationMenuArea(UltraToolbarsManager manager)
        {
            this.manager = manager;
            NonInheritedTools = new ToolsCollection(this, false);
        }

        public ToolsCollection NonInheritedTools { get; }

        UltraToolbarsManager IToolOwner.Manager => manager;
    }

    public class QuickAccessToolbar : IToolOwner
    {
        readonly UltraToolbarsManager manager;
        bool visible = true;

        internal QuickAccessToolbar(UltraToolbarsManager manager)
        {
            this.manager = manager;
            NonInheritedTools = new ToolsCollection(this, false);
        }

        public bool Visible { get => visible; set { visible = value; manager.Rebuild(); } }

        public ToolsCollection NonInheritedTools { get; }

        UltraToolbarsManager IToolOwner.Manager => manager;
    }

    public class RibbonTab
    {
        string caption;
        bool visible = true;

        public RibbonTab(string key)
        {
            Key = key;
            Groups = new RibbonGroupsCollection(this);
        }

        public string Key { get; }

        public string Caption { get => caption; set { caption = value; Manager?.Rebuild(); } }

        public bool Visible { get => visible; set { visible = value; Manager?.Rebuild(); } }

        public int MergeOrder { get; set; }

        public object Tag { get; set; }

        public RibbonGroupsCollection Groups { get; }

        internal Ribbon Ribbon;

        internal UltraToolbarsManager Manager => Ribbon?.Manager;
    }

    public class RibbonGroupSettings
    {
        public Infragistics.Win.Appearance Appearance { get; set; } = new Infragistics.Win.Appearance();

        /// <summary>The look of the group when collapsed (its image stands for the group).</summary>
        public Infragistics.Win.Appearance CollapsedAppearance { get; set; } = new Infragistics.Win.Appearance();
    }

    public class RibbonGroup : IToolOwner
    {
        string caption;
        bool visible = true;

        public RibbonGroup(string key)
        {
            Key = key;
            Tools = new ToolsCollection(this, false);
        }

        public string Key { get; }

        public string Caption { get => caption; set { caption = value; Manager?.Rebuild(); } }

        public bool Visible { get => visible; set { visible = value; Manager?.Rebuild(); } }

        public int MergeOrder { get; set; }

        public object Tag { get; set; }

        public RibbonGroupLayoutAlignment LayoutAlignment { get; set; }

        public RibbonGroupSettings Settings { get; } = new RibbonGroupSettings();

        public ToolsCollection Tools { get; }

        internal RibbonTab Tab;

        internal UltraToolbarsManager Manager => Tab?.Manager;

        UltraToolbarsManager IToolOwner.Manager => Manager;
    }

    public class RibbonTabsCollection : IEnumerable<RibbonTab>
    {
        readonly Ribbon ribbon;
        readonly List<RibbonTab> tabs = new List<RibbonTab>();

        internal RibbonTabsCollection(Ribbon ribbon) { this.ribbon = ribbon; }

        public int Count => tabs.Count;

        public RibbonTab this[int index] => tabs[index];

        public RibbonTab this[string key] => tabs.Find(t => t.Key == key) ?? throw new KeyNotFoundException("No ribbon tab with key " + key);

        public bool Exists(string key) => tabs.Exists(t => t.Key == key);

        /// <summary>
        /// A tab whose key is already in the collection is still added in this stub, where
        /// Infragistics rejects a duplicate key; the string indexer and Exists then see only the
        /// first tab with that key.
        /// </summary>
        public RibbonTab Add(RibbonTab tab)
        {
            tab.Ribbon = ribbon;
            tabs.Add(tab);
            ribbon.Manager.Rebuild();
            return tab;
        }

        public void AddRange(RibbonTab[] items)
        {
            foreach (var t in items) Add(t);
        }

        public IEnumerator<RibbonTab> GetEnumerator() => tabs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => tabs.GetEnumerator();
    }

    public class RibbonGroupsCollection : IEnumerable<RibbonGroup>
    {
        readonly RibbonTab tab;
        readonly List<RibbonGroup> groups = new List<RibbonGroup>();

        internal RibbonGroupsCollection(RibbonTab tab) { this.tab = tab; }

        public int Count => groups.Count;

        public RibbonGroup this[int index] => groups[index];

        public RibbonGroup this[string key] => groups.Find(g => g.Key == key) ?? throw new KeyNotFoundException("No ribbon group with key " + key);

        public bool Exists(string key) => groups.Exists(g => g.Key == key);

        /// <summary>
        /// A group whose key is already on the tab is added anyway in this stub, unlike
        /// Infragistics, which rejects a duplicate key; lookups by key then return the first group
        /// with that key.
        /// </summary>
        public RibbonGroup Add(RibbonGroup group)
        {
            group.Tab = tab;
            groups.Add(group);
            tab.Manager?.Rebuild();
            return group;
        }

        public void AddRange(RibbonGroup[] items)
        {
            foreach (var g in items) Add(g);
        }

        public IEnumerator<RibbonGroup> GetEnumerator() => groups.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => groups.GetEnumerator();
    }

    public class UltraToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public GrabHandleStyle GrabHandleStyle { get; set; }
        public DefaultableBoolean UseLargeImages { get; set; }
    }

    public class UltraToolbar : IToolOwner
    {
        string text;
        bool visible = true;

        public UltraToolbar(string key)
        {
            Key = key;
            NonInheritedTools = new ToolsCollection(this, false);
        }

        public string Key { get; }

        public string Text { get => text; set { text = value; Manager?.Rebuild(); } }

        public bool Visible { get => visible; set { visible = value; Manager?.Rebuild(); } }

        public int DockedColumn { get; set; }

        public int DockedRow { get; set; }

        public System.Drawing.Point FloatingLocation { get; set; }

        public System.Drawing.Size FloatingSize { get; set; }

        public UltraToolbarSettings Settings { get; } = new UltraToolbarSettings();

        /// <summary>The tools on the toolbar.</summary>
        public ToolsCollection NonInheritedTools { get; }

        public ToolsCollection Tools => NonInheritedTools;

        internal UltraToolbarsManager Owner;

        internal UltraToolbarsManager Manager => Owner;

        UltraToolbarsManager IToolOwner.Manager => Manager;
    }

    public class ToolbarsCollection : IEnumerable<UltraToolbar>
    {
        readonly UltraToolbarsManager manager;
        readonly List<UltraToolbar> toolbars = new List<UltraToolbar>();

        internal ToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }

        public int Count => toolbars.Count;

        public UltraToolbar this[int index] => toolbars[index];

        public UltraToolbar this[string key] => toolbars.Find(t => t.Key == key) ?? throw new KeyNotFoundException("No toolbar with key " + key);

        public bool Exists(string key) => toolbars.Exists(t => t.Key == key);

        /// <summary>
        /// Toolbars with the same key are both kept in this stub, while Infragistics refuses a
        /// duplicate key; the key indexer then returns only the first match.
        /// </summary>
        public UltraToolbar Add(UltraToolbar toolbar)
        {
            toolbar.Owner = manager;
            toolbars.Add(toolbar);
            manager.Rebuild();
            return toolbar;
        }

        public void AddRange(UltraToolbar[] items)
        {
            foreach (var t in items) Add(t);
        }

        public IEnumerator<UltraToolbar> GetEnumerator() => toolbars.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => toolbars.GetEnumerator();
    }
}
