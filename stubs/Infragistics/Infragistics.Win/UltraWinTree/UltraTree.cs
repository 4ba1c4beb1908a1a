// Stand-in for the Infragistics WinForms controls: UltraTree (Infragistics.Win.UltraWinTree), the
// framework's TreeView showing a tree of UltraTreeNodes. The nodes hold the data (key, text, tag,
// visibility, check state, appearance); the tree shows the visible ones, keeps them sorted when asked,
// and raises AfterCheck for every change of a node's check state, by the user or by code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
    public enum ExpandAllType { Always, OnlyNodesWithChildren }

    public enum NodeStyle { Default, Standard, CheckBox, CheckBoxTriState, OptionButton }

    public enum SortType { Default, None, Ascending, Descending }

    public class Override
    {
        readonly Action changed;
        SortType sort;
        NodeStyle nodeStyle;
        Infragistics.Win.Appearance nodeAppearance;

        internal Override(Action changed) { this.changed = changed; }

        public SortType Sort { get => sort; set { sort = value; changed(); } }

        public NodeStyle NodeStyle { get => nodeStyle; set { nodeStyle = value; changed(); } }

        public object Tag { get; set; }

        public Infragistics.Win.Appearance NodeAppearance
        {
            get
            {
                if (nodeAppearance == null)
                {
                    nodeAppearance = new Infragistics.Win.Appearance();
                    nodeAppearance.Changed += (s, e) => changed();
                }
                return nodeAppearance;
            }
        }

        internal bool HasAppearance => nodeAppearance != null;
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }

        public UltraTreeNode TreeNode { get; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }

        public SelectedNodesCollection NewSelections { get; }
    }

    public delegate void SelectEventHandler(object sender, SelectEventArgs e);

    public class NodeEnumerator : IEnumerator, IDisposable
    {
        readonly List<UltraTreeNode> nodes;
        int index = -1;

        internal NodeEnumerator(List<UltraTreeNode> nodes) { this.nodes = new List<UltraTreeNode>(nodes); }

        public UltraTreeNode Current => nodes[index];

        object IEnumerator.Current => Current;

        public bool MoveNext() => ++index < nodes.Count;

        public void Reset() => index = -1;

        public void Dispose() { }
    }

    public class TreeNodesCollection : IEnumerable
    {
        internal readonly List<UltraTreeNode> List = new List<UltraTreeNode>();
        readonly UltraTree tree;
        readonly UltraTreeNode parent;
        Override over;

        internal TreeNodesCollection(UltraTree tree, UltraTreeNode parent)
        {
            this.tree = tree;
            this.parent = parent;
        }

        internal UltraTree Tree => parent != null ? parent.Control : tree;

        internal UltraTreeNode ParentNode => parent;

        public int Count => List.Count;

        public UltraTreeNode this[int index] => List[index];

        public UltraTreeNode this[string key] => List.Find(n => n.Key == key);

        /// <summary>The settings for all nodes of this collection (sorting).</summary>
        public Override Override => over ?? (over = new Override(() => Tree?.Changed()));

        public UltraTreeNode Add(string key, string text) => Add(new UltraTreeNode(key, text));

        public UltraTreeNode Add(string key) => Add(new UltraTreeNode(key, key));

        public UltraTreeNode Add(UltraTreeNode node)
        {
            if (node.Key != null && Tree?.GetNodeByKey(node.Key) != null)
                throw new ArgumentException("Key already exists: " + node.Key);
            node.ParentNodesCollection = this;
            List.Add(node);
            Tree?.Changed();
            return node;
        }

        public void Remove(UltraTreeNode node)
        {
            if (List.Remove(node))
            {
                node.ParentNodesCollection = null;
                Tree?.Changed();
            }
        }

        public void Clear()
        {
            foreach (var n in List) n.ParentNodesCollection = null;
            List.Clear();
            Tree?.Changed();
        }

        public NodeEnumerator GetEnumerator() => new NodeEnumerator(List);

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraTreeNode : IDisposable
    {
        string text;
        bool visible = true;
        bool expanded;
        CheckState checkedState;
        Override over;
        internal TreeNode View;

        public UltraTreeNode() : this(null, null) { }

        public UltraTreeNode(string key) : this(key, key) { }

        public UltraTreeNode(string key, string text)
        {
            Key = key;
            this.text = text;
            Nodes = new TreeNodesCollection(null, this);
        }

        public string Key { get; }

        public string Text { get => text; set { text = value; if (View != null) View.Text = value; } }

        public object Tag { get; set; }

        public TreeNodesCollection Nodes { get; }

        /// <summary>The collection holding this node (the tree's or the parent's).</summary>
        public TreeNodesCollection ParentNodesCollection { get; internal set; }

        public UltraTreeNode Parent => ParentNodesCollection?.ParentNode;

        /// <summary>The tree the node belongs to.</summary>
        public UltraTree Control => ParentNodesCollection?.Tree;

        public Override Override => over ?? (over = new Override(() => Control?.ShowNode(this)));

        public bool Visible { get => visible; set { if (visible == value) return; visible = value; Control?.Changed(); } }

        public bool Expanded
        {
            get => expanded;
            set
            {
                expanded = value;
                if (View == null) return;
                if (value) View.Expand(); else View.Collapse();
            }
        }

        public bool Selected
        {
            get => View != null && View.TreeView?.SelectedNode == View;
            set { if (View?.TreeView != null) View.TreeView.SelectedNode = value ? View : null; }
        }

        /// <summary>The check state; each change raises the tree's AfterCheck.</summary>
        public CheckState CheckedState
        {
            get => checkedState;
            set
            {
                if (checkedState == value) return;
                checkedState = value;
                Control?.OnNodeChecked(this);
            }
        }

        public void ExpandAll(ExpandAllType type)
        {
            if (type == ExpandAllType.Always || Nodes.Count > 0) Expanded = true;
            foreach (var n in Nodes.List) n.ExpandAll(type);
        }

        public void ExpandAll() => ExpandAll(ExpandAllType.Always);

        public void CollapseAll()
        {
            Expanded = false;
            foreach (var n in Nodes.List) n.CollapseAll();
        }

        public void Dispose()
        {
            ParentNodesCollection?.Remove(this);
        }

        public override string ToString() => text ?? "";
    }

    /// <summary>
    /// Holds at most the one node selected in the TreeView, whereas the real UltraTree can select
    /// several nodes at once, so Count here is only ever 0 or 1.
    /// </summary>
    public class SelectedNodesCollection : IEnumerable
    {
        readonly UltraTree tree;

        internal SelectedNodesCollection(UltraTree tree) { this.tree = tree; }

        UltraTreeNode Node => tree.SelectedNode?.Tag as UltraTreeNode;

        public int Count => Node == null ? 0 : 1;

        public UltraTreeNode this[int index] => index == 0 && Node != null ? Node : throw new ArgumentOutOfRangeException(nameof(index));

        public IEnumerator GetEnumerator()
        {
            if (Node != null) yield return Node;
        }
    }

    /// <summary>
    /// Derives from the WinForms TreeView, which the real UltraTree does not; the TreeView's own
    /// nodes are cleared and built again from the visible UltraTreeNodes after each change.
    /// </summary>
    public class UltraTree : TreeView, ISupportInitialize
    {
        int updating;
        bool dirty, syncing;
        UltraTreeNode hotNode;

        public UltraTree()
        {
            Nodes = new TreeNodesCollection(this, null);
            SelectedNodes = new SelectedNodesCollection(this);
            HideSelection = false;
        }

        public new TreeNodesCollection Nodes { get; }

        public SelectedNodesCollection SelectedNodes { get; }

        /// <summary>Raised after a node's check state changed.</summary>
        public new event NodeEventHandler AfterCheck;

        /// <summary>Raised after a node was expanded.</summary>
        public new event NodeEventHandler AfterExpand;

        /// <summary>Raised after the selection changed.</summary>
        public new event SelectEventHandler AfterSelect;

        /// <summary>The node with the focus (the selected node).</summary>
        public UltraTreeNode ActiveNode
        {
            get => SelectedNode?.Tag as UltraTreeNode;
            set => SelectedNode = value?.View;
        }

        /// <summary>Raised when the mouse moves onto a node; the element's context is the node.</summary>
        public event UIElementEventHandler MouseEnterElement;

        public bool IsUpdating => updating > 0;

        public new void BeginUpdate()
        {
            updating++;
            base.BeginUpdate();
        }

        public new void EndUpdate()
        {
            if (updating > 0) updating--;
            if (updating == 0 && dirty) Rebuild();
            base.EndUpdate();
        }

        public UltraTreeNode GetNodeByKey(string key)
        {
            if (key == null) return null;
            return Find(Nodes, key);
        }

        static UltraTreeNode Find(TreeNodesCollection nodes, string key)
        {
            foreach (var n in nodes.List)
            {
                if (n.Key == key) return n;
                var found = Find(n.Nodes, key);
                if (found != null) return found;
            }
            return null;
        }

        public void ExpandAll(ExpandAllType type)
        {
            foreach (var n in Nodes.List) n.ExpandAll(type);
        }

        public new void ExpandAll() => ExpandAll(ExpandAllType.Always);

        public new void CollapseAll()
        {
            foreach (var n in Nodes.List) n.CollapseAll();
        }

        /// <summary>Sorts the shown nodes again.</summary>
        public void RefreshSort() => Rebuild();

        internal void Changed()
        {
            dirty = true;
            if (updating == 0) Rebuild();
        }

        /// <summary>Builds the TreeView's nodes from the visible UltraTreeNodes, in sorted order.</summary>
        void Rebuild()
        {
            dirty = false;
            var selected = SelectedNode?.Tag as UltraTreeNode;
            syncing = true;
            base.BeginUpdate();
            try
            {
                // CheckBoxes is one switch for the whole TreeView, so a single node with a check
                // box style gives every shown node a check box. Infragistics shows check boxes
                // only on nodes whose style asks for them, and an OptionButton node gets no option
                // button in this stub.
                CheckBoxes = AnyCheckBox(Nodes);
                base.Nodes.Clear();
                Build(Nodes, base.Nodes, SortOf(Nodes));
                foreach (TreeNode v in base.Nodes) RestoreExpansion(v);
                if (selected?.View != null) SelectedNode = selected.View;
            }
            finally
            {
                base.EndUpdate();
                syncing = false;
            }
        }

        static bool AnyCheckBox(TreeNodesCollection nodes)
        {
            foreach (var n in nodes.List)
                if ((n.Override.NodeStyle == NodeStyle.CheckBox || n.Override.NodeStyle == NodeStyle.CheckBoxTriState) || AnyCheckBox(n.Nodes)) return true;
            return false;
        }

        static SortType SortOf(TreeNodesCollection nodes)
        {
            for (var c = nodes; c != null; c = c.ParentNode?.ParentNodesCollection)
                if (c.Override.Sort != SortType.Default) return c.Override.Sort;
            return SortType.None;
        }

        void Build(TreeNodesCollection nodes, TreeNodeCollection target, SortType inherited)
        {
            var sort = nodes.Override.Sort != SortType.Default ? nodes.Override.Sort : inherited;
            var list = new List<UltraTreeNode>(nodes.List);
            if (sort == SortType.Ascending || sort == SortType.Descending)
            {
                var sorted = new List<UltraTreeNode>(list);
                sorted.Sort((a, b) => string.Compare(a.Text, b.Text, StringComparison.CurrentCultureIgnoreCase));
                if (sort == SortType.Descending) sorted.Reverse();
                list = sorted;
            }
            foreach (var n in list)
            {
                n.View = null;
                if (!n.Visible) { Unlink(n.Nodes); continue; }
                var v = new TreeNode(n.Text) { Tag = n };
                n.View = v;
                ShowNode(n);
                target.Add(v);
                Build(n.Nodes, v.Nodes, sort);
            }
        }

        static void Unlink(TreeNodesCollection nodes)
        {
            foreach (var n in nodes.List) { n.View = null; Unlink(n.Nodes); }
        }

        static void RestoreExpansion(TreeNode v)
        {
            var n = (UltraTreeNode)v.Tag;
            if (n.Expanded) v.Expand();
            foreach (TreeNode c in v.Nodes) RestoreExpansion(c);
        }

        /// <summary>Shows a node's check state and appearance on its TreeView node.</summary>
        internal void ShowNode(UltraTreeNode n)
        {
            var v = n.View;
            if (v == null) return;
            bool old = syncing;
            syncing = true;
            // A tri-state node in the Indeterminate state shows as checked. A click, handled in
            // OnAfterCheck, only sets Checked or Unchecked, so the user never reaches
            // Indeterminate here, unlike the real CheckBoxTriState style.
            v.Checked = n.CheckedState != CheckState.Unchecked;
            syncing = old;
            // Only the back colour, the fore colour and the bold flag of the appearance reach the
            // node. An image or text alignment set on the appearance is not shown, as it would be
            // in Infragistics.
            if (n.Override.HasAppearance)
            {
                var a = n.Override.NodeAppearance;
                v.BackColor = a.BackColor;
                if (!a.ForeColor.IsEmpty) v.ForeColor = a.ForeColor;
                var font = a.GetFont(Font);
                v.NodeFont = font == Font ? null : font;
            }
        }

        internal void OnNodeChecked(UltraTreeNode node)
        {
            ShowNode(node);
            AfterCheck?.Invoke(this, new NodeEventArgs(node));
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (syncing || !(e.Node.Tag is UltraTreeNode n)) return;
            n.CheckedState = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (!(e.Node.Tag is UltraTreeNode n)) return;
            SetExpanded(n, true);
            if (!syncing) AfterExpand?.Invoke(this, new NodeEventArgs(n));
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            if (e.Node.Tag is UltraTreeNode n) SetExpanded(n, false);
        }

        static void SetExpanded(UltraTreeNode n, bool value)
        {
            var v = n.View;
            n.View = null;
            n.Expanded = value;
            n.View = v;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (!syncing) AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var node = GetNodeAt(e.Location)?.Tag as UltraTreeNode;
            if (node == hotNode) return;
            hotNode = node;
            // Fires only when the mouse enters a node, with that node as the element's context;
            // the real control raises MouseEnterElement for each UI element the mouse enters, not
            // only for nodes.
            if (node?.View != null)
                MouseEnterElement?.Invoke(this, new UIElementEventArgs(new UIElement(null, node, node.View.Bounds)));
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        /// <summary>Raised when the user starts to drag a node; the dragged node is then the selected one.</summary>
        public event EventHandler SelectionDragStart;

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (e.Item is TreeNode node) SelectedNode = node;
            base.OnItemDrag(e);
            SelectionDragStart?.Invoke(this, EventArgs.Empty);
        }
    }
}
