// Stand-in for MindFusion diagramming: the item collections of a diagram and its selection, as the
// Structure Editor (parts 013-015) uses them. Written from those callers; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace MindFusion.Diagramming
{
    /// <summary>A list of items; the diagram's own lists tell the diagram about every change.</summary>
    public class DiagramItemCollectionBase<T> : Collection<T> where T : class
    {
        internal Action<T> Added;
        internal Action<T> Removed;
        internal Func<T, bool> Adding;

        public DiagramItemCollectionBase() { }
        public DiagramItemCollectionBase(IEnumerable<T> items) { foreach (var i in items) Items.Add(i); }

        protected override void InsertItem(int index, T item)
        {
            if (item == null || Contains(item)) return;
            if (Adding != null && !Adding(item)) return;
            base.InsertItem(index, item);
            Added?.Invoke(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            Removed?.Invoke(item);
        }

        protected override void SetItem(int index, T item)
        {
            RemoveAt(index);
            Insert(index, item);
        }

        protected override void ClearItems()
        {
            while (Count > 0) RemoveAt(Count - 1);
        }

        public void AddRange(IEnumerable<T> items) { foreach (var i in items.ToList()) Add(i); }
        public T[] ToArray() => this.ToList().ToArray();
        public T GetAt(int index) => this[index];
    }

    public class DiagramNodeCollection : DiagramItemCollectionBase<DiagramNode>
    {
        public DiagramNodeCollection() { }
        public DiagramNodeCollection(IEnumerable<DiagramNode> nodes) : base(nodes) { }
        public DiagramNodeCollection Clone() => new DiagramNodeCollection(this);
    }

    public class DiagramLinkCollection : DiagramItemCollectionBase<DiagramLink>
    {
        public DiagramLinkCollection() { }
        public DiagramLinkCollection(IEnumerable<DiagramLink> links) : base(links) { }
        public DiagramLinkCollection Clone() => new DiagramLinkCollection(this);
    }

    public class DiagramItemCollection : DiagramItemCollectionBase<DiagramItem>
    {
        public DiagramItemCollection() { }
        public DiagramItemCollection(IEnumerable<DiagramItem> items) : base(items) { }
        public DiagramItemCollection Clone() => new DiagramItemCollection(this);
    }

    public class GroupCollection : DiagramItemCollectionBase<Group>
    {
    }

    /// <summary>The selected items of a diagram.</summary>
    public class Selection
    {
        private readonly Diagram _diagram;
        private readonly DiagramItemCollection _items = new DiagramItemCollection();

        internal Selection(Diagram diagram) { _diagram = diagram; }

        public DiagramNodeCollection Nodes => new DiagramNodeCollection(_items.OfType<DiagramNode>());
        public DiagramLinkCollection Links => new DiagramLinkCollection(_items.OfType<DiagramLink>());
        public DiagramItemCollection Items => new DiagramItemCollection(_items);
        public MindFusion.Drawing.Pen Pen { get; set; } = new MindFusion.Drawing.Pen(Color.Black);
        public bool AllowMultipleSelection { get; set; } = true;

        public bool Contains(DiagramItem item) => _items.Contains(item);

        public bool AddItem(DiagramItem item)
        {
            if (item == null || _items.Contains(item)) return false;
            if (!AllowMultipleSelection) ClearSilently();
            _items.Add(item);
            item.SetSelectedFlag(true);
            if (_diagram.ActiveItem == null) _diagram.ActiveItem = item;
            _diagram.OnSelectionChanged();
            return true;
        }

        public bool RemoveItem(DiagramItem item)
        {
            if (!_items.Remove(item)) return false;
            item.SetSelectedFlag(false);
            if (_diagram.ActiveItem == item) _diagram.ActiveItem = _items.LastOrDefault();
            _diagram.OnSelectionChanged();
            return true;
        }

        public void Clear()
        {
            if (_items.Count == 0) return;
            ClearSilently();
            _diagram.OnSelectionChanged();
        }

        void ClearSilently()
        {
            foreach (var i in _items) i.SetSelectedFlag(false);
            _items.Clear();
            _diagram.ActiveItem = null;
        }

        /// <summary>Selects exactly the given items.</summary>
        public void Change(IEnumerable<DiagramItem> items)
        {
            ClearSilently();
            foreach (var i in items)
                if (i != null && !_items.Contains(i)) { _items.Add(i); i.SetSelectedFlag(true); }
            _diagram.ActiveItem = _items.LastOrDefault();
            _diagram.OnSelectionChanged();
        }

        public RectangleF Bounds
        {
            get
            {
                if (_items.Count == 0) return RectangleF.Empty;
                var r = _items[0].GetBounds();
                foreach (var i in _items.Skip(1)) r = RectangleF.Union(r, i.GetBounds());
                return r;
            }
        }
    }

    /// <summary>Creates items and adds them to the diagram.</summary>
    public class Factory
    {
        private readonly Diagram _diagram;
        internal Factory(Diagram diagram) { _diagram = diagram; }

        public ShapeNode CreateShapeNode(RectangleF bounds)
        {
            var node = new ShapeNode(_diagram) { Bounds = bounds };
            _diagram.Nodes.Add(node);
            return node;
        }

        public ShapeNode CreateShapeNode(float x, float y, float width, float height) => CreateShapeNode(new RectangleF(x, y, width, height));

        public TableNode CreateTableNode(RectangleF bounds)
        {
            var node = new TableNode(_diagram) { Bounds = bounds };
            _diagram.Nodes.Add(node);
            return node;
        }

        public TableNode CreateTableNode(float x, float y, float width, float height) => CreateTableNode(new RectangleF(x, y, width, height));

        public DiagramLink CreateDiagramLink(DiagramNode origin, DiagramNode destination) => Add(new DiagramLink(_diagram, origin, destination));

        public DiagramLink CreateDiagramLink(DiagramNode origin, int originRow, DiagramNode destination, int destinationRow)
            => Add(new DiagramLink(_diagram, origin, destination) { OriginIndex = originRow, DestinationIndex = destinationRow });

        public DiagramLink CreateDiagramLink(DiagramNode origin, DiagramNode destination, int destinationRow)
            => Add(new DiagramLink(_diagram, origin, destination) { DestinationIndex = destinationRow });

        public DiagramLink CreateDiagramLink(DiagramNode origin, int originRow, DiagramNode destination)
            => Add(new DiagramLink(_diagram, origin, destination) { OriginIndex = originRow });

        public DiagramLink CreateDiagramLink(PointF origin, DiagramNode destination) => Add(new DiagramLink(_diagram, origin, destination));

        public DiagramLink CreateDiagramLink(DiagramNode origin, PointF destination) => Add(new DiagramLink(_diagram, origin, destination));

        /// <summary>A group whose master is the node; the node's SubordinateGroup.</summary>
        public Group CreateGroup(DiagramNode master) => _diagram.CreateGroup(master);

        DiagramLink Add(DiagramLink link)
        {
            _diagram.Links.Add(link);
            return link;
        }
    }
}
