// Stand-in for the Infragistics WinForms controls: UltraToolbarsManager and UltraToolbarsDockArea
// (Infragistics.Win.UltraWinToolbars). The manager shows its ribbon and toolbars with the framework's
// strips in the top dock area of its container: a MenuStrip with the application menu and the ribbon tabs,
// a ToolStrip with the groups of the chosen tab, and one ToolStrip per toolbar. Popup menu tools set as a
// control's context menu show as a ContextMenuStrip on right-click. A click on a tool raises the tool's and
// the manager's ToolClick with that tool; state buttons toggle; combo, text and colour tools change their
// values; the shortcut keys of the tools fire them while the container's window is active; hidden or
// disabled tools show hidden or disabled.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Turns the ribbon, the toolbars and the tools into WinForms strips, and keeps those strips in
    /// step with the tools' shared properties. A dock area that is given a manager joins its
    /// DockAreas list and asks it to rebuild. Rebuild only marks the manager dirty while
    /// initialization runs, or while the container has no window or is already rebuilding. Build
    /// throws the old strips away and makes new rows. While it does, it records every item under
    /// its tool key in views, so that UpdateViews and Apply can later copy text, state and images
    /// onto each item that shows that key. The first build that succeeds also registers the manager
    /// as a message filter for the shortcut keys, and Dispose removes that filter.
    /// </summary>
    public class UltraToolbarsDockArea : Control
    {
        DockedPosition dockedPosition;
        UltraToolbarsManager manager;

        public UltraToolbarsDockArea()
        {
            // An area shows only once the manager puts strips into it.
            Visible = false;
        }

        public DockedPosition DockedPosition
        {
            get => dockedPosition;
            set
            {
                dockedPosition = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom
                    : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get => manager;
            set
            {
                manager?.DockAreas.Remove(this);
                manager = value;
                if (manager != null && !manager.DockAreas.Contains(this)) manager.DockAreas.Add(this);
                manager?.Rebuild();
            }
        }

        /// <summary>
        /// This property and InitialResizeAreaExtent are only stored, and nothing in this stub
        /// reads them.
        /// </summary>
        public AlphaBlendMode AlphaBlendMode { get; set; }

        public int InitialResizeAreaExtent { get; set; }

        /// <summary>Fits the area's height to the strips it holds.</summary>
        internal void FitToContent()
        {
            // The strips in the area are all shown; their own Visible reads false while the area is hidden.
            int height = 0;
            foreach (Control c in Controls) height += c.Height;
            Visible = height > 0;
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = height;
        }
    }

    public class UltraToolbarsManager : Component, ISupportInitialize, IMessageFilter
    {
        readonly Dictionary<string, List<ToolStripItem>> views = new Dictionary<string, List<ToolStripItem>>();
        readonly Dictionary<Control, string> contextMenus = new Dictionary<Control, string>();
        readonly List<ToolStrip> strips = new List<ToolStrip>();
        Control container;
        UltraToolbarsDockArea ownTopArea;
        int initializing;
        bool dirty, filtering, updating;

        public UltraToolbarsManager()
        {
            Tools = new ToolsCollection(new RootOwner(this), true);
            Toolbars = new ToolbarsCollection(this);
            Ribbon = new Ribbon(this);
        }

        public UltraToolbarsManager(IContainer container) : this() { container?.Add(this); }

        internal readonly List<UltraToolbarsDockArea> DockAreas = new List<UltraToolbarsDockArea>();

        /// <summary>The root tools, one per key.</summary>
        public ToolsCollection Tools { get; }

        public ToolbarsCollection Toolbars { get; }

        public Ribbon Ribbon { get; }

        public event ToolClickEventHandler ToolClick;

        public event ToolKeyPressEventHandler ToolKeyPress;

        /// <summary>The control (form or user control) whose edges hold the toolbars.</summary>
        public Control DockWithinContainer
        {
            get => container;
            set
            {
                if (container != null) container.HandleCreated -= OnContainerHandleCreated;
                container = value;
                if (container != null) container.HandleCreated += OnContainerHandleCreated;
                Rebuild();
            }
        }

        /// <summary>
        /// This property, DesignerFlags and the style and behaviour settings below are only stored,
        /// and nothing in this stub reads them. In Infragistics, settings such as Style,
        /// LockToolbars and ShowFullMenusDelay change how the toolbars look or act.
        /// </summary>
        public Type DockWithinContainerBaseType { get; set; }

        public int DesignerFlags { get; set; }

        public bool Office2007UICompatibility { get; set; }

        public AlphaBlendMode AlphaBlendMode { get; set; }

        public DefaultableBoolean AlwaysShowMenusExpanded { get; set; }

        public bool LockToolbars { get; set; }

        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }

        public int ShowFullMenusDelay { get; set; }

        public ToolbarStyle Style { get; set; }

        public bool AutoGenerateKeyTips { get; set; }

        /// <summary>Shows the tools again (the stand-in merges no child toolbars).</summary>
        public void RefreshMerge() => Rebuild();

        /// <summary>Shows the popup menu tool of the key when the control (or a control on it) is right-clicked.</summary>
        public void SetContextMenuUltra(Control control, string key)
        {
            if (control == null) return;
            bool known = contextMenus.ContainsKey(control);
            if (string.IsNullOrEmpty(key)) { contextMenus.Remove(control); return; }
            contextMenus[control] = key;
            if (!known) Hook(control, control);
        }

        void Hook(Control target, Control owner)
        {
            target.MouseUp += (s, e) =>
            {
                if (e.Button != MouseButtons.Right || !contextMenus.TryGetValue(owner, out string key)) return;
                if (target != owner && target.ContextMenuStrip != null) return;
                if (Tools.Find(key) is PopupMenuTool menu)
                    ShowPopup(menu, target.PointToScreen(e.Location));
            };
            target.ControlAdded += (s, e) => Hook(e.Control, owner);
            foreach (Control child in target.Controls) Hook(child, owner);
        }

        void OnContainerHandleCreated(object sender, EventArgs e) => Rebuild();

        void ISupportInitialize.BeginInit() => initializing++;

        void ISupportInitialize.EndInit()
        {
            if (initializing > 0) initializing--;
            Rebuild();
        }

        /// <summary>Builds the strips anew from the ribbon, the toolbars and the tools.</summary>
        internal void Rebuild()
        {
            dirty = true;
            // The strips are made once the container has its window, when the designer code has run.
            if (initializing > 0 || container == null || !container.IsHandleCreated || container.IsDisposed || updating) return;
            dirty = false;
            updating = true;
            try { Build(); }
            finally { updating = false; }
            if (!filtering)
            {
                Application.AddMessageFilter(this);
                filtering = true;
            }
        }

        /// <summary>
        /// Only the top area is ever filled: each visible toolbar is placed there, whatever its
        /// docked position. Infragistics places each toolbar in the dock area of its own position.
        /// </summary>
        UltraToolbarsDockArea TopArea()
        {
            var area = DockAreas.FirstOrDefault(a => a.DockedPosition == DockedPosition.Top && a.Parent != null);
            if (area != null) return area;
            if (ownTopArea == null)
            {
                ownTopArea = new UltraToolbarsDockArea { DockedPosition = DockedPosition.Top };
                ownTopArea.ToolbarsManager = this;
                container.Controls.Add(ownTopArea);
            }
            return ownTopArea;
        }

        void Build()
        {
            var area = TopArea();
            area.SuspendLayout();
            foreach (var s in strips)
            {
                s.Parent?.Controls.Remove(s);
                s.Dispose();
            }
            strips.Clear();
            views.Clear();

            var rows = new List<ToolStrip>();
            if (Ribbon.Visible)
            {
                var tabs = Ribbon.Tabs.Where(t => t.Visible).ToList();
                if (Ribbon.SelectedTab == null || !tabs.Contains(Ribbon.SelectedTab)) Ribbon.SelectedTab = tabs.FirstOrDefault();
                // The ribbon is imitated by a MenuStrip whose items are the application menu and
                // the tabs. A second strip holds the groups of the selected tab. Infragistics
                // paints its own ribbon, with tab headers and an application menu button.
                var header = new MenuStrip { Dock = DockStyle.Top, Stretch = true };
                var appTools = Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools;
                if (appTools.Count > 0)
                {
                    var file = new ToolStripMenuItem("File");
                    AddMenuItems(file.DropDownItems, appTools);
                    header.Items.Add(file);
                }
                foreach (var tab in tabs)
                {
                    var t = tab;
                    var item = new ToolStripMenuItem(tab.Caption ?? tab.Key) { Checked = tab == Ribbon.SelectedTab, CheckState = tab == Ribbon.SelectedTab ? CheckState.Checked : CheckState.Unchecked };
                    item.Click += (s, e) => { Ribbon.SelectedTab = t; Rebuild(); };
                    header.Items.Add(item);
                }
                if (Ribbon.QuickAccessToolbar.Visible)
                    foreach (var tool in Ribbon.QuickAccessToolbar.NonInheritedTools)
                        header.Items.Add(CreateItem(tool, false, false));
                rows.Add(header);

                var groups = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32), Stretch = true };
                if (Ribbon.SelectedTab != null)
                {
                    bool first = true;
                    foreach (var group in Ribbon.SelectedTab.Groups.Where(g => g.Visible))
                    {
                        if (!first) groups.Items.Add(new ToolStripSeparator());
                        first = false;
                        groups.Items.Add(new ToolStripLabel(group.Caption ?? group.Key) { ForeColor = SystemColors.GrayText, Enabled = true });
                        foreach (var tool in group.Tools)
                        {
                            if (tool.InstanceProps.IsFirstInGroup && groups.Items.Count > 0 && !(groups.Items[groups.Items.Count - 1] is ToolStripLabel))
                                groups.Items.Add(new ToolStripSeparator());
                            groups.Items.Add(CreateItem(tool, tool.InstanceProps.PreferredSizeOnRibbon == RibbonToolSize.Large || tool.InstanceProps.MinimumSizeOnRibbon == RibbonToolSize.Large, false));
                        }
                    }
                }
                rows.Add(groups);
            }
            foreach (var toolbar in Toolbars.Where(t => t.Visible))
            {
                bool large = toolbar.Settings.UseLargeImages == DefaultableBoolean.True;
                var strip = new ToolStrip
                {
                    Dock = DockStyle.Top,
                    Text = toolbar.Text,
                    GripStyle = toolbar.Settings.GrabHandleStyle == GrabHandleStyle.None ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible,
                    ImageScalingSize = large ? new Size(32, 32) : new Size(16, 16),
                };
                foreach (var tool in toolbar.NonInheritedTools)
                {
                    if (tool.InstanceProps.IsFirstInGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    strip.Items.Add(CreateItem(tool, large, false));
                }
                rows.Add(strip);
            }
            // Docked strips lay out from the last added, so add them in reverse to keep the order top-down.
            for (int i = rows.Count - 1; i >= 0; i--)
            {
                strips.Add(rows[i]);
                area.Controls.Add(rows[i]);
                rows[i].SizeChanged += (s, e) => area.FitToContent();
            }
            foreach (var key in views.Keys.ToList()) UpdateViews(key);
            area.ResumeLayout(true);
            area.FitToContent();
        }

        void AddMenuItems(ToolStripItemCollection items, ToolsCollection tools)
        {
            foreach (var tool in tools)
            {
                if (tool.InstanceProps.IsFirstInGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(CreateItem(tool, false, true));
            }
        }

        /// <summary>Makes the WinForms item that shows one tool instance.</summary>
        ToolStripItem CreateItem(ToolBase tool, bool large, bool inMenu)
        {
            ToolStripItem item;
            switch (tool)
            {
                case PopupMenuTool popup:
                    {
                        ToolStripDropDownItem drop = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
                        drop.DropDownItems.Add(new ToolStripSeparator());
                        drop.DropDownOpening += (s, e) =>
                        {
                            var root = (PopupMenuTool)popup.Root;
                            drop.DropDownItems.Clear();
                            if (!root.RaiseBeforeToolDropdown() || (root != popup && !popup.RaiseBeforeToolDropdown()))
                            {
                                drop.DropDown.Close();
                                return;
                            }
                            AddMenuItems(drop.DropDownItems, root.Tools);
                            foreach (ToolStripItem i in drop.DropDownItems) Apply(i);
                            root.OpenDropDown = drop.DropDown;
                        };
                        drop.DropDownClosed += (s, e) =>
                        {
                            var root = (PopupMenuTool)popup.Root;
                            if (root.OpenDropDown != drop.DropDown) return;
                            root.OpenDropDown = null;
                            root.RaiseAfterToolCloseup();
                            if (root != popup) popup.RaiseAfterToolCloseup();
                        };
                        item = drop;
                        break;
                    }
                case ComboBoxTool combo:
                    {
                        var box = new ToolStripComboBox { DropDownStyle = combo.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown };
                        var list = ((ComboBoxTool)combo.Root).ValueList;
                        foreach (ValueListItem v in list.ValueListItems) box.Items.Add(v.DisplayText ?? v.DataValue?.ToString() ?? "");
                        box.SelectedIndexChanged += (s, e) => { if (!updating && box.SelectedIndex >= 0) ((ComboBoxTool)combo.Root).Select(box.SelectedIndex); };
                        box.TextUpdate += (s, e) => { if (!updating) combo.Text = box.Text; };
                        box.KeyPress += (s, e) => ToolKeyPress?.Invoke(this, new ToolKeyPressEventArgs(combo, e.KeyChar));
                        item = box;
                        break;
                    }
                case TextBoxTool text:
                    {
                        var box = new ToolStripTextBox();
                        box.TextChanged += (s, e) => { if (!updating) text.Text = box.Text; };
                        box.KeyPress += (s, e) => ToolKeyPress?.Invoke(this, new ToolKeyPressEventArgs(text, e.KeyChar));
                        item = box;
                        break;
                    }
                case ProgressBarTool _:
                    item = new ToolStripProgressBar();
                    break;
                case PopupColorPickerTool picker:
                    {
                        var button = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
                        button.Click += (s, e) =>
                        {
                            using (var dialog = new ColorDialog { Color = picker.SelectedColor })
                                if (dialog.ShowDialog(container?.FindForm()) == DialogResult.OK)
                                    picker.SelectedColor = dialog.Color;
                        };
                        item = button;
                        break;
                    }
                default:
                    {
                        item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
                        item.Click += (s, e) => Click(tool);
                        break;
                    }
            }
            item.Tag = new ItemInfo(tool, large, inMenu);
            if (!views.TryGetValue(tool.Key, out var list2)) views[tool.Key] = list2 = new List<ToolStripItem>();
            list2.Add(item);
            return item;
        }

        sealed class ItemInfo
        {
            public ItemInfo(ToolBase tool, bool large, bool inMenu) { Tool = tool; Large = large; InMenu = inMenu; }
            public ToolBase Tool { get; }
            public bool Large { get; }
            public bool InMenu { get; }
        }

        /// <summary>Clicks a tool: toggles a state button, then raises the tool's and the manager's ToolClick.</summary>
        void Click(ToolBase tool)
        {
            var root = tool.Root;
            if (!root.SharedPropsInternal.Enabled) return;
            if (tool is StateButtonTool state) state.Checked = !state.Checked;
            var args = new ToolClickEventArgs(tool, null);
            root.RaiseToolClick(args);
            if (root != tool) tool.RaiseToolClick(args);
            ToolClick?.Invoke(this, args);
        }

        /// <summary>Shows the current shared properties and state of a key on all its items.</summary>
        internal void UpdateViews(string key)
        {
            if (key == null || !views.TryGetValue(key, out var items)) return;
            bool old = updating;
            updating = true;
            try
            {
                foreach (var item in items) Apply(item);
            }
            finally { updating = old; }
            foreach (var area in DockAreas) area.FitToContent();
        }

        void Apply(ToolStripItem item)
        {
            if (!(item.Tag is ItemInfo info)) return;
            var tool = info.Tool;
            var root = tool.Root;
            var props = root.SharedPropsInternal;
            bool old = updating;
            updating = true;
            try
            {
                item.Text = props.Text;
                item.ToolTipText = props.ToolTipText;
                item.Enabled = props.Enabled;
                item.Visible = props.Visible;
                var image = (info.Large ? props.AppearancesLarge.Image : null) ?? props.AppearancesSmall.Image ?? props.AppearancesLarge.Image;
                if (!(item is ToolStripControlHost) && !(item is ToolStripProgressBar))
                {
                    item.Image = image;
                    item.DisplayStyle = image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
                    item.TextImageRelation = info.Large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                    item.ImageScaling = ToolStripItemImageScaling.None;
                }
                switch (item)
                {
                    case ToolStripMenuItem menu:
                        menu.ShortcutKeyDisplayString = props.Shortcut == Shortcut.None ? null : TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)props.Shortcut);
                        if (root is StateButtonTool s1) menu.Checked = s1.Checked;
                        if (root is PopupColorPickerTool p1) menu.Image = Swatch(p1.SelectedColor);
                        break;
                    case ToolStripButton button:
                        if (root is StateButtonTool s2) button.Checked = s2.Checked;
                        if (root is PopupColorPickerTool p2) { button.Image = Swatch(p2.SelectedColor); button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText; }
                        break;
                    case ToolStripComboBox box:
                        var combo = (ComboBoxTool)root;
                        if (box.SelectedIndex != combo.SelectedIndex && combo.SelectedIndex < box.Items.Count) box.SelectedIndex = combo.SelectedIndex;
                        if (combo.SelectedIndex < 0 && box.Text != combo.Text) box.Text = combo.Text;
                        break;
                    case ToolStripTextBox text:
                        if (text.Text != ((TextBoxTool)root).Text) text.Text = ((TextBoxTool)root).Text;
                        break;
                    case ToolStripProgressBar bar:
                        var progress = (ProgressBarTool)root;
                        bar.Maximum = Math.Max(1, progress.Maximum);
                        bar.Value = Math.Min(bar.Maximum, progress.Value);
                        break;
                }
            }
            finally { updating = old; }
        }

        static Image Swatch(Color color)
        {
            var bmp = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bmp))
            {
                using (var b = new SolidBrush(color.IsEmpty ? Color.Transparent : color)) g.FillRectangle(b, 1, 1, 14, 14);
                g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
            }
            return bmp;
        }

        /// <summary>Shows a popup menu tool's menu at a screen point.</summary>
        internal void ShowPopup(PopupMenuTool menu, Point screen)
        {
            if (!menu.RaiseBeforeToolDropdown()) return;
            var strip = new ContextMenuStrip();
            AddMenuItems(strip.Items, menu.Tools);
            foreach (ToolStripItem i in strip.Items) Apply(i);
            menu.OpenDropDown = strip;
            strip.Closed += (s, e) =>
            {
                if (menu.OpenDropDown == strip) menu.OpenDropDown = null;
                menu.RaiseAfterToolCloseup();
                // The items of a closed menu no longer show their tools.
                foreach (var list in views.Values) foreach (ToolStripItem i in strip.Items) list.Remove(i);
                strip.BeginInvoke((Action)strip.Dispose);
            };
            strip.Show(screen);
        }

        /// <summary>The tools of a key placed in ribbon groups, toolbars, menus and the application menu.</summary>
        internal List<ToolBase> FindInstances(string key)
        {
            var result = new List<ToolBase>();
            void Scan(IEnumerable<ToolBase> tools)
            {
                foreach (var t in tools)
                {
                    if (t.Key == key) result.Add(t);
                    if (t is PopupMenuTool p && t.IsRoot) Scan(p.Tools);
                }
            }
            foreach (var tab in Ribbon.Tabs) foreach (var g in tab.Groups) Scan(g.Tools);
            foreach (var tb in Toolbars) Scan(tb.NonInheritedTools);
            Scan(Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools);
            Scan(Ribbon.QuickAccessToolbar.NonInheritedTools);
            foreach (var t in Tools) if (t is PopupMenuTool p) Scan(p.Tools);
            return result;
        }

        /// <summary>Fires the tool whose shortcut was pressed while the container's window is active.</summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104;
            if ((m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) || container == null || container.IsDisposed || !container.Visible) return false;
            var keys = (Keys)(int)(long)m.WParam | Control.ModifierKeys;
            if (keys == Keys.None) return false;
            var form = container.FindForm();
            bool active = container.ContainsFocus || (container is Form && Form.ActiveForm == form);
            if (!active) return false;
            foreach (var tool in Tools)
            {
                var props = tool.SharedPropsInternal;
                if (props.Shortcut == Shortcut.None || (Keys)props.Shortcut != keys || !props.Enabled || !props.Visible) continue;
                Click(tool);
                return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (filtering) Application.RemoveMessageFilter(this);
                filtering = false;
                foreach (var s in strips) s.Dispose();
                strips.Clear();
            }
            base.Dispose(disposing);
        }

        sealed class RootOwner : IToolOwner
        {
            readonly UltraToolbarsManager manager;

            public RootOwner(UltraToolbarsManager manager) { this.manager = manager; }

            public UltraToolbarsManager Manager => manager;
        }
    }
}
