// Stand-in for the Infragistics WinForms controls: UltraTabControl (Infragistics.Win.UltraWinTabControl),
// the framework's TabControl whose pages are UltraTabPageControls attached to UltraTabs. Selecting a tab
// raises SelectedTabChanged with the previous tab; a middle click on a tab raises TabClosing and, unless
// cancelled, closes the tab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>The page that holds one tab's controls.</summary>
    public class UltraTabPageControl : TabPage
    {
        public UltraTabPageControl() { UseVisualStyleBackColor = true; }

        public UltraTab Tab { get; internal set; }
    }

    /// <summary>The page of controls shared by all tabs (kept by the control, not shown as a tab).</summary>
    public class UltraTabSharedControlsPage : Panel
    {
        public UltraTabSharedControlsPage() { }
    }

    public class UltraTab
    {
        string text, toolTipText;
        UltraTabPageControl page;

        public UltraTab() { }

        public UltraTab(string key) { Key = key; }

        public string Key { get; set; }

        public object Tag { get; set; }

        public string Text { get => text; set { text = value; if (page != null) page.Text = value; } }

        public string ToolTipText { get => toolTipText; set { toolTipText = value; if (page != null) page.ToolTipText = value; } }

        public UltraTabPageControl TabPage
        {
            get => page;
            set
            {
                page = value;
                if (page == null) return;
                page.Tab = this;
                page.Text = text;
                page.ToolTipText = toolTipText;
            }
        }

        /// <summary>The tab control holding the tab.</summary>
        public UltraTabControl TabControl { get; internal set; }

        public int Index => TabControl?.Tabs.IndexOf(this) ?? -1;

        /// <summary>Whether the tab is the selected one; set, it selects the tab.</summary>
        public bool Selected
        {
            get => TabControl != null && TabControl.SelectedTab == this;
            set { if (value && TabControl != null) TabControl.SelectedTab = this; }
        }
    }

    public class UltraTabsCollection : IEnumerable<UltraTab>
    {
        readonly UltraTabControl owner;
        readonly List<UltraTab> tabs = new List<UltraTab>();

        internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }

        public int Count => tabs.Count;

        public UltraTab this[int index] => tabs[index];

        /// <summary>
        /// A key that no tab has gives null in this stub, unlike Infragistics, whose key indexer
        /// throws instead of returning null.
        /// </summary>
        public UltraTab this[string key] => tabs.Find(t => t.Key == key);

        public int IndexOf(UltraTab tab) => tabs.IndexOf(tab);

        /// <summary>
        /// A tab whose key is already in the collection is still added in this stub, where
        /// Infragistics rejects a duplicate key; the string indexer then finds only the first tab
        /// with that key.
        /// </summary>
        public UltraTab Add(UltraTab tab)
        {
            if (tab.TabPage == null) tab.TabPage = new UltraTabPageControl();
            tab.TabControl = owner;
            tabs.Add(tab);
            owner.ShowPage(tab.TabPage);
            return tab;
        }

        public UltraTab Add(string key, string text) => Add(new UltraTab(key) { Text = text });

        public void Remove(UltraTab tab)
        {
            if (!tabs.Remove(tab)) return;
            owner.HidePage(tab.TabPage);
            tab.TabControl = null;
        }

        public IEnumerator<UltraTab> GetEnumerator() => tabs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => tabs.GetEnumerator();
    }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab previousSelectedTab, UltraTab tab)
        {
            PreviousSelectedTab = previousSelectedTab;
            Tab = tab;
        }

        public UltraTab PreviousSelectedTab { get; }

        public UltraTab Tab { get; }
    }

    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    public class TabClosingEventArgs : CancelEventArgs
    {
        public TabClosingEventArgs(UltraTab tab, TabCloseReason reason)
        {
            Tab = tab;
            Reason = reason;
        }

        public UltraTab Tab { get; }

        public TabCloseReason Reason { get; }
    }

    public delegate void TabClosingEventHandler(object sender, TabClosingEventArgs e);

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        UltraTab previous;
        int updating;

        public UltraTabControl()
        {
            Tabs = new UltraTabsCollection(this);
            ShowToolTips = true;
        }

        public UltraTabsCollection Tabs { get; }

        /// <summary>The page shared by all tabs, if the designer added one.</summary>
        public UltraTabSharedControlsPage SharedControlsPage { get; private set; }

        public event SelectedTabChangedEventHandler SelectedTabChanged;

        public event TabClosingEventHandler TabClosing;

        public new UltraTab SelectedTab
        {
            get => (base.SelectedTab as UltraTabPageControl)?.Tab;
            set { if (value?.TabPage != null && TabPages.Contains(value.TabPage)) base.SelectedTab = value.TabPage; }
        }

        public UltraTab ActiveTab { get => SelectedTab; set => SelectedTab = value; }

        public void BeginUpdate()
        {
            if (updating++ == 0) SuspendLayout();
        }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0) ResumeLayout();
        }

        internal void ShowPage(UltraTabPageControl page)
        {
            if (!TabPages.Contains(page)) TabPages.Add(page);
            // Keep the pages in the order of the tabs.
            for (int i = 0; i < Tabs.Count; i++)
                if (TabPages.IndexOf(Tabs[i].TabPage) != i)
                {
                    TabPages.Remove(Tabs[i].TabPage);
                    TabPages.Insert(i, Tabs[i].TabPage);
                }
            if (TabPages.Count == 1) OnSelectedIndexChanged(EventArgs.Empty);
        }

        internal void HidePage(UltraTabPageControl page)
        {
            if (TabPages.Contains(page)) TabPages.Remove(page);
            if (TabPages.Count == 0) OnSelectedIndexChanged(EventArgs.Empty);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var tab = SelectedTab;
            if (tab == previous) return;
            var old = previous;
            previous = tab;
            SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(old, tab));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Middle) return;
            for (int i = 0; i < TabCount; i++)
                if (GetTabRect(i).Contains(e.Location) && TabPages[i] is UltraTabPageControl page && page.Tab != null)
                {
                    CloseTab(page.Tab, TabCloseReason.MiddleClick);
                    break;
                }
        }

        void CloseTab(UltraTab tab, TabCloseReason reason)
        {
            var args = new TabClosingEventArgs(tab, reason);
            TabClosing?.Invoke(this, args);
            if (!args.Cancel && tab.TabControl == this) Tabs.Remove(tab);
        }

        protected override Control.ControlCollection CreateControlsInstance() => new TabControls(this);

        /// <summary>Takes the page controls the designer or code adds: a page shows once its tab is added,
        /// the shared page is kept aside.</summary>
        sealed class TabControls : TabControl.ControlCollection
        {
            readonly UltraTabControl owner;

            public TabControls(UltraTabControl owner) : base(owner) { this.owner = owner; }

            public override void Add(Control value)
            {
                // The shared page is stored but never added to the control, so its controls are
                // not shown on any tab, unlike Infragistics, which shows the shared controls on
                // every tab.
                if (value is UltraTabSharedControlsPage shared) { owner.SharedControlsPage = shared; return; }
                if (value is UltraTabPageControl page && (page.Tab == null || page.Tab.TabControl != owner)) return;
                base.Add(value);
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
