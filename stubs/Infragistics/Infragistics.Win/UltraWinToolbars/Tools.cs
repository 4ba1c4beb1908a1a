// Stand-in for the Infragistics WinForms controls: the tools of the toolbars manager
// (Infragistics.Win.UltraWinToolbars). A tool in the manager's Tools collection is the root tool of its
// key; tools of the same key placed in ribbon groups, toolbars and menus are its instances and share the
// root's SharedProps (caption, enabled, visible, shortcut, images, tag) and state (checked, value, colour).
// Every change is shown at once on the manager's WinForms items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>Something that holds tools (manager, ribbon group, toolbar, menu, application menu area).</summary>
    internal interface IToolOwner
    {
        UltraToolbarsManager Manager { get; }
    }

    public class AppearancesSet
    {
        readonly Action changed;
        Infragistics.Win.Appearance appearance;

        internal AppearancesSet(Action changed) { this.changed = changed; }

        public Infragistics.Win.Appearance Appearance
        {
            get
            {
                if (appearance == null) Appearance = new Infragistics.Win.Appearance();
                return appearance;
            }
            set
            {
                if (appearance != null) appearance.Changed -= OnChanged;
                appearance = value;
                if (appearance != null) appearance.Changed += OnChanged;
                changed();
            }
        }

        internal Image Image => appearance?.ImageValue;

        void OnChanged(object sender, EventArgs e) => changed();
    }

    /// <summary>The properties all instances of a tool share.</summary>
    public class SharedProps
    {
        readonly ToolBase tool;
        string caption, toolTipText;
        bool enabled = true, visible = true;
        Shortcut shortcut;

        internal SharedProps(ToolBase tool)
        {
            this.tool = tool;
            AppearancesLarge = new AppearancesSet(Changed);
            AppearancesSmall = new AppearancesSet(Changed);
        }

        void Changed() => tool.ShowChanges();

        public string Caption { get => caption; set { caption = value; Changed(); } }

        public bool Enabled { get => enabled; set { enabled = value; Changed(); } }

        public bool Visible { get => visible; set { visible = value; Changed(); } }

        public Shortcut Shortcut { get => shortcut; set { shortcut = value; Changed(); } }

        public string ToolTipText { get => toolTipText; set { toolTipText = value; Changed(); } }

        /// <summary>Tool tip text with formatting marks; the stand-in shows it as plain text.</summary>
        public string ToolTipTextFormatted
        {
            get => toolTipText;
            set => ToolTipText = value == null ? null : System.Text.RegularExpressions.Regex.Replace(value, "<[^>]*>", "");
        }

        public AppearancesSet AppearancesLarge { get; }

        public AppearancesSet AppearancesSmall { get; }

        public int MergeOrder { get; set; }

        public object Tag { get; set; }

        /// <summary>The instances of the tool in ribbon groups, toolbars and menus.</summary>
        public ToolInstancesCollection ToolInstances => new ToolInstancesCollection(tool.Manager?.FindInstances(tool.Key) ?? new List<ToolBase>());

        internal string Text => caption ?? tool.Key;
    }

    public class ToolInstancesCollection : IEnumerable<ToolBase>
    {
        readonly List<ToolBase> tools;

        internal ToolInstancesCollection(List<ToolBase> tools) { this.tools = tools; }

        public int Count => tools.Count;

        public ToolBase this[int index] => tools[index];

        public ToolBase this[string key] => tools.Find(t => t.Key == key) ?? throw new KeyNotFoundException(key);

        public bool Exists(string key) => tools.Exists(t => t.Key == key);

        public IEnumerator<ToolBase> GetEnumerator() => tools.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => tools.GetEnumerator();
    }

    /// <summary>The properties of one placement of a tool.</summary>
    public class InstanceProps
    {
        readonly ToolBase tool;
        bool isFirstInGroup;
        RibbonToolSize preferred, minimum;
        ToolDisplayStyle displayStyle;

        internal InstanceProps(ToolBase tool) { this.tool = tool; }

        public bool IsFirstInGroup { get => isFirstInGroup; set { isFirstInGroup = value; tool.Manager?.Rebuild(); } }

        public RibbonToolSize PreferredSizeOnRibbon { get => preferred; set { preferred = value; tool.Manager?.Rebuild(); } }

        public RibbonToolSize MinimumSizeOnRibbon { get => minimum; set { minimum = value; tool.Manager?.Rebuild(); } }

        public ToolDisplayStyle DisplayStyle { get => displayStyle; set { displayStyle = value; tool.Manager?.Rebuild(); } }
    }

    public abstract class ToolBase
    {
        protected ToolBase(string key)
        {
            Key = key;
            SharedPropsInternal = new SharedProps(this);
            InstanceProps = new InstanceProps(this);
        }

        public string Key { get; }

        public object Tag { get; set; }

        /// <summary>The properties shared by all instances: those of the root tool of this key.</summary>
        public SharedProps SharedProps => Root.SharedPropsInternal;

        /// <summary>This tool's own shared properties (set on root tools by the designers).</summary>
        public SharedProps SharedPropsInternal { get; }

        public InstanceProps InstanceProps { get; }

        /// <summary>The ribbon group holding this instance, or null.</summary>
        public RibbonGroup OwningRibbonGroup => ParentCollection?.Owner as RibbonGroup;

        /// <summary>Raised when this tool is clicked.</summary>
        public event ToolClickEventHandler ToolClick;

        internal ToolsCollection ParentCollection;

        internal UltraToolbarsManager Manager => ParentCollection?.Owner?.Manager;

        internal bool IsRoot => ParentCollection != null && ParentCollection.IsRoot;

        /// <summary>The root tool of this key in the manager (this tool when it is the root or has none).</summary>
        internal ToolBase Root
        {
            get
            {
                if (IsRoot) return this;
                var manager = Manager;
                var root = manager?.Tools.Find(Key);
                return root != null && root.GetType() == GetType() ? root : this;
            }
        }

        internal void RaiseToolClick(ToolClickEventArgs e) => ToolClick?.Invoke(this, e);

        /// <summary>Shows a change of shared properties or state on all items of this key.</summary>
        internal void ShowChanges() => Manager?.UpdateViews(Key);
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    public class StateButtonTool : ToolBase
    {
        bool isChecked;

        public StateButtonTool(string key) : base(key) { }

        /// <summary>The state, shared by all instances; each click toggles it.</summary>
        public bool Checked
        {
            get => ((StateButtonTool)Root).isChecked;
            set
            {
                var root = (StateButtonTool)Root;
                if (root.isChecked == value) return;
                root.isChecked = value;
                root.ShowChanges();
            }
        }
    }

    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(new MenuOwner(this), false); }

        /// <summary>The tools of the menu.</summary>
        public ToolsCollection Tools { get; }

        public event BeforeToolDropdownEventHandler BeforeToolDropdown;

        public event ToolDropdownEventHandler AfterToolCloseup;

        internal ToolStripDropDown OpenDropDown;

        /// <summary>The tools shown in the menu: the root menu's.</summary>
        internal ToolsCollection MenuTools => ((PopupMenuTool)Root).Tools;

        /// <summary>Shows the menu at the mouse position.</summary>
        public void DropDown()
        {
            var manager = Manager;
            if (manager == null) return;
            manager.ShowPopup((PopupMenuTool)Root, Cursor.Position);
        }

        /// <summary>Closes the menu if it is open.</summary>
        public void ClosePopup()
        {
            var root = (PopupMenuTool)Root;
            root.OpenDropDown?.Close();
            if (root != this) OpenDropDown?.Close();
        }

        internal bool RaiseBeforeToolDropdown()
        {
            var args = new BeforeToolDropdownEventArgs(this);
            BeforeToolDropdown?.Invoke(this, args);
            return !args.Cancel;
        }

        internal void RaiseAfterToolCloseup() => AfterToolCloseup?.Invoke(this, new ToolDropdownEventArgs(this));

        sealed class MenuOwner : IToolOwner
        {
            readonly PopupMenuTool menu;

            public MenuOwner(PopupMenuTool menu) { this.menu = menu; }

            public UltraToolbarsManager Manager => menu.Manager;
        }
    }

    public class TextBoxTool : ToolBase
    {
        string text = "";

        public TextBoxTool(string key) : base(key) { }

        /// <summary>Raised when the value changes (typed or set).</summary>
        public event ToolEventHandler ToolValueChanged;

        /// <summary>The text, shared by all instances.</summary>
        public string Text
        {
            get => ((TextBoxTool)Root).text;
            set
            {
                var root = (TextBoxTool)Root;
                if (root.text == (value ?? "")) return;
                root.text = value ?? "";
                root.OnTextSet();
                root.ShowChanges();
                if (!root.Quiet) root.RaiseValueChanged();
            }
        }

        internal virtual void OnTextSet() { }

        /// <summary>Set while a combo writes its selected item's text, which raises no event of its own.</summary>
        internal bool Quiet;

        internal void RaiseValueChanged() => ToolValueChanged?.Invoke(this, new ToolEventArgs(this));
    }

    public class ComboBoxTool : TextBoxTool
    {
        ValueList valueList;
        int selectedIndex = -1;

        public ComboBoxTool(string key) : base(key) { }

        public Infragistics.Win.DropDownStyle DropDownStyle { get; set; }

        /// <summary>The items of the drop-down list.</summary>
        public ValueList ValueList
        {
            get
            {
                var root = (ComboBoxTool)Root;
                if (root.valueList == null) root.ValueList = new ValueList();
                return root.valueList;
            }
            set
            {
                var root = (ComboBoxTool)Root;
                if (root.valueList != null) root.valueList.ItemsChanged -= root.OnItemsChanged;
                root.valueList = value;
                if (value != null) value.ItemsChanged += root.OnItemsChanged;
                root.selectedIndex = -1;
                root.Manager?.Rebuild();
            }
        }

        void OnItemsChanged(object sender, EventArgs e) => Manager?.Rebuild();

        /// <summary>Index of the selected item; set, it shows the item and raises ToolValueChanged.</summary>
        public int SelectedIndex
        {
            get => ((ComboBoxTool)Root).selectedIndex;
            set
            {
                var root = (ComboBoxTool)Root;
                int count = root.valueList?.ValueListItems.Count ?? 0;
                if (value < -1 || value >= count) throw new ArgumentOutOfRangeException(nameof(value));
                root.Select(value);
            }
        }

        /// <summary>The selected item's data value, or the typed text when no item is selected.</summary>
        public object Value
        {
            get
            {
                var root = (ComboBoxTool)Root;
                return root.selectedIndex >= 0 ? root.valueList.ValueListItems[root.selectedIndex].DataValue : (object)root.Text;
            }
            set
            {
                var root = (ComboBoxTool)Root;
                var item = root.valueList?.FindByDataValue(value);
                if (item != null) root.Select(IndexOf(root.valueList, item));
                else Text = value?.ToString();
            }
        }

        static int IndexOf(ValueList list, ValueListItem item)
        {
            for (int i = 0; i < list.ValueListItems.Count; i++)
                if (ReferenceEquals(list.ValueListItems[i], item)) return i;
            return -1;
        }

        internal void Select(int index)
        {
            if (selectedIndex == index) return;
            selectedIndex = index;
            if (index >= 0) SetTextOnly(valueList.ValueListItems[index].DisplayText ?? "");
            ShowChanges();
            RaiseValueChanged();
        }

        void SetTextOnly(string value)
        {
            Quiet = true;
            try { Text = value; }
            finally { Quiet = false; }
        }

        internal override void OnTextSet()
        {
            // Typed or set text that is not the selected item's drops the selection.
            if (!Quiet && selectedIndex >= 0 && valueList.ValueListItems[selectedIndex].DisplayText != Text)
                selectedIndex = valueList.FindStringExact(Text);
        }
    }

    public class PopupColorPickerTool : ToolBase
    {
        Color selectedColor = Color.Empty;

        public PopupColorPickerTool(string key) : base(key) { }

        public event ToolEventHandler ToolValueChanged;

        /// <summary>The colour, shared by all instances; picking one raises ToolValueChanged.</summary>
        public Color SelectedColor
        {
            get => ((PopupColorPickerTool)Root).selectedColor;
            set
            {
                var root = (PopupColorPickerTool)Root;
                if (root.selectedColor == value) return;
                root.selectedColor = value;
                root.ShowChanges();
                root.ToolValueChanged?.Invoke(root, new ToolEventArgs(root));
            }
        }
    }

    public class ProgressBarTool : ToolBase
    {
        int value, maximum = 100;

        public ProgressBarTool(string key) : base(key) { }

        public int Maximum
        {
            get => ((ProgressBarTool)Root).maximum;
            set { var root = (ProgressBarTool)Root; root.maximum = value; root.ShowChanges(); }
        }

        public int Value
        {
            get => ((ProgressBarTool)Root).value;
            set { var root = (ProgressBarTool)Root; root.value = Math.Max(0, Math.Min(root.maximum, value)); root.ShowChanges(); }
        }
    }

    public class ToolsCollection : IEnumerable<ToolBase>
    {
        readonly List<ToolBase> tools = new List<ToolBase>();

        internal ToolsCollection(IToolOwner owner, bool isRoot)
        {
            Owner = owner;
            IsRoot = isRoot;
        }

        internal IToolOwner Owner { get; }

        internal bool IsRoot { get; }

        public int Count => tools.Count;

        public ToolBase this[int index] => tools[index];

        public ToolBase this[string key] => Find(key) ?? throw new KeyNotFoundException("No tool with key " + key);

        internal ToolBase Find(string key) => tools.Find(t => t.Key == key);

        public bool Exists(string key) => Find(key) != null;

        public ToolBase Add(ToolBase tool)
        {
            if (IsRoot && Exists(tool.Key)) throw new ArgumentException("A tool with key " + tool.Key + " exists already.");
            tool.ParentCollection = this;
            tools.Add(tool);
            Owner.Manager?.Rebuild();
            return tool;
        }

        public void AddRange(ToolBase[] items)
        {
            foreach (var t in items) Add(t);
        }

        public void Remove(ToolBase tool)
        {
            if (!tools.Remove(tool)) return;
            tool.ParentCollection = null;
            Owner.Manager?.Rebuild();
        }

        public void Clear()
        {
            foreach (var t in tools) t.ParentCollection = null;
            tools.Clear();
            Owner.Manager?.Rebuild();
        }

        public IEnumerator<ToolBase> GetEnumerator() => tools.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => tools.GetEnumerator();
    }
}
