// Stand-in for MindFusion diagramming: Diagram, the model that holds nodes, links and groups, draws
// them and raises the item events, as the Structure Editor (parts 013-015) uses it; DiagramEx
// (part 014) subclasses it. Written from those callers; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    public class Diagram : Component
    {
        private readonly List<DiagramItem> _zOrder = new List<DiagramItem>();
        private RectangleF _bounds = new RectangleF(0, 0, 210, 297);
        private int _updateLevel;

        public Diagram()
        {
            Selection = new Selection(this);
            Factory = new Factory(this);
            Nodes = new DiagramNodeCollection { Added = OnNodeAdded, Removed = OnNodeRemoved };
            Links = new DiagramLinkCollection { Added = OnLinkAdded, Removed = OnLinkRemoved, Adding = l => AllowSelfLoops || l.Origin == null || l.Origin != l.Destination };
            Groups = new GroupCollection { Removed = g => g.Release() };
        }

        #region contents

        public DiagramNodeCollection Nodes { get; }
        public DiagramLinkCollection Links { get; }
        public GroupCollection Groups { get; }
        /// <summary>All items in drawing (Z) order.</summary>
        public DiagramItemCollection Items => new DiagramItemCollection(_zOrder);
        public Selection Selection { get; }
        public Factory Factory { get; }
        public DiagramItem ActiveItem { get; set; }

        void OnNodeAdded(DiagramNode node)
        {
            node.Parent = this;
            _zOrder.Add(node);
            SortItems();
            node.OnAdd();
            node.UpdateLinks();
            ExtendBounds(node.Bounds);
            NodeAdded?.Invoke(this, new NodeEventArgs(node));
            Invalidate();
        }

        void OnNodeRemoved(DiagramNode node)
        {
            foreach (var l in node.incoming.Concat(node.outgoing).Distinct().ToList()) Links.Remove(l);
            node.OnRemove();
            Selection.RemoveItem(node);
            _zOrder.Remove(node);
            foreach (var g in Groups.Where(g => g.MainItem == node).ToList()) Groups.Remove(g);
            if (ActiveItem == node) ActiveItem = null;
            node.Parent = null;
            NodeDeleted?.Invoke(this, new NodeEventArgs(node));
            if (RouteLinks && (RoutingOptions.TriggerRerouting & RerouteLinks.DeletedNodes) != 0)
                foreach (var l in Links.Where(l => l.AutoRoute).ToList()) l.Route();
            Invalidate();
        }

        void OnLinkAdded(DiagramLink link)
        {
            link.Parent = this;
            link.AttachToNodes();
            _zOrder.Add(link);
            SortItems();
            if (link.ControlPoints.Count < 2)
            {
                if (link.AutoRoute && RouteLinks && link.Origin != null && link.Destination != null) link.Route();
                else link.UpdateEnds();
            }
            LinkAdded?.Invoke(this, new LinkEventArgs(link));
            Invalidate();
        }

        void OnLinkRemoved(DiagramLink link)
        {
            link.OnRemove();
            Selection.RemoveItem(link);
            _zOrder.Remove(link);
            if (ActiveItem == link) ActiveItem = null;
            link.Parent = null;
            LinkDeleted?.Invoke(this, new LinkEventArgs(link));
            Invalidate();
        }

        internal void SortItems()
        {
            // stable by insertion within the same ZIndex
            var order = _zOrder.Select((item, i) => new { item, i }).OrderBy(x => x.item.ZIndex).ThenBy(x => x.i).Select(x => x.item).ToList();
            _zOrder.Clear();
            _zOrder.AddRange(order);
        }

        internal bool IsBelow(DiagramItem a, DiagramItem b) => _zOrder.IndexOf(a) < _zOrder.IndexOf(b);

        public void ClearAll()
        {
            Selection.Clear();
            Links.Clear();
            Nodes.Clear();
            Groups.Clear();
            Invalidate();
        }

        public void Clear() => ClearAll();

        /// <summary>Ties a node to another so it follows it.</summary>
        public Group CreateGroup(DiagramNode master)
        {
            var g = master.SubordinateGroup ?? new Group(master);
            master.SubordinateGroup = g;
            if (!Groups.Contains(g)) Groups.Add(g);
            return g;
        }

        #endregion

        #region hit testing

        /// <summary>The topmost node under a point.</summary>
        public DiagramNode GetNodeAt(PointF point) => GetNodeAt(point, false, false);

        public DiagramNode GetNodeAt(PointF point, bool excludeLocked, bool excludeSelected)
        {
            for (int i = _zOrder.Count - 1; i >= 0; i--)
                if (_zOrder[i] is DiagramNode n && n.Visible && (!excludeLocked || !n.Locked) && (!excludeSelected || !n.Selected) && n.ContainsPoint(point))
                    return n;
            return null;
        }

        /// <summary>
        /// The threshold argument is ignored in this stub, so a link is hit only where its own
        /// ContainsPoint says so. In MindFusion, the threshold sets how far from the link a point
        /// may lie and still count as a hit.
        /// </summary>
        public DiagramLink GetLinkAt(PointF point, float threshold)
        {
            for (int i = _zOrder.Count - 1; i >= 0; i--)
                if (_zOrder[i] is DiagramLink l && l.Visible && l.ContainsPoint(point)) return l;
            return null;
        }

        public DiagramLinkCollection GetLinksAt(PointF point)
            => new DiagramLinkCollection(_zOrder.OfType<DiagramLink>().Where(l => l.Visible && l.ContainsPoint(point)).Reverse());

        public DiagramItem GetItemAt(PointF point, bool excludeLocked)
        {
            for (int i = _zOrder.Count - 1; i >= 0; i--)
            {
                var item = _zOrder[i];
                if (!item.Visible || (excludeLocked && item.Locked)) continue;
                if (item.ContainsPoint(point)) return item;
            }
            return null;
        }

        public DiagramNodeCollection GetNodesInside(RectangleF rect)
            => new DiagramNodeCollection(Nodes.Where(n => n.Visible && rect.Contains(n.Bounds)));

        #endregion

        #region properties

        public RectangleF Bounds
        {
            get => _bounds;
            set { _bounds = value; BoundsChanged?.Invoke(this, EventArgs.Empty); Invalidate(); }
        }

        public MindFusion.Drawing.Brush BackBrush { get; set; } = new MindFusion.Drawing.SolidBrush(Color.White);
        public Image BackgroundImage { get; set; }
        public MindFusion.Drawing.Brush DefaultBrush { get; set; } = new MindFusion.Drawing.SolidBrush(Color.LightSteelBlue);
        public MindFusion.Drawing.Pen DefaultPen { get; set; } = new MindFusion.Drawing.Pen(Color.Black);
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8.25f);
        public MeasureUnit MeasureUnit { get; set; } = MeasureUnit.Millimeter;

        public bool AlignToGrid { get; set; }
        public bool ShowGrid { get; set; }
        public GridStyle GridStyle { get; set; } = GridStyle.Points;
        public Color GridColor { get; set; } = Color.FromArgb(140, 140, 150);
        public float GridOffsetX { get; set; }
        public float GridOffsetY { get; set; }
        public float GridSizeX { get; set; } = 4;
        public float GridSizeY { get; set; } = 4;
        public float GridPointSize { get; set; } = 0.5f;

        public bool AllowSelfLoops { get; set; } = true;
        public bool AllowMultipleResize { get; set; }
        public bool AllowSplitLinks { get; set; }
        public bool AllowLinksRepeat { get; set; } = true;
        public bool AllowUnanchoredLinks { get; set; } = true;
        public bool AllowUnconnectedLinks { get; set; }
        public bool AutoAlignNodes { get; set; }
        public MindFusion.Drawing.Pen AlignmentGuidePen { get; set; } = new MindFusion.Drawing.Pen(Color.Blue) { DashStyle = DashStyle.Dash };
        public bool ValidityChecks { get; set; } = true;
        public AutoResize AutoResize { get; set; } = AutoResize.RightAndDown;
        public RestrictToBounds RestrictItemsToBounds { get; set; } = RestrictToBounds.InsideOnly;

        public BranchIndicator LinkBranchIndicator { get; set; }
        public BranchIndicator LinkMergeIndicator { get; set; }
        public Color BranchIndicatorColor { get; set; } = Color.Black;
        public Color MergeIndicatorColor { get; set; } = Color.Black;
        public float BranchIndicatorSize { get; set; } = 2;
        public float MergeIndicatorSize { get; set; } = 2;
        public float MergeThreshold { get; set; }

        public float AdjustmentHandlesSize { get; set; } = 2;
        public HandlesVisualStyle ActiveItemHandlesStyle { get; set; } = new HandlesVisualStyle();
        public HandlesVisualStyle SelectedItemHandlesStyle { get; set; } = new HandlesVisualStyle();
        public HandlesVisualStyle DisabledHandlesStyle { get; set; } = new HandlesVisualStyle { HandleBrush = new MindFusion.Drawing.SolidBrush(Color.Gray) };
        public bool ShowDisabledHandles { get; set; } = true;
        public HandlesStyle ShapeHandlesStyle { get; set; } = HandlesStyle.SquareHandles;
        public HandlesStyle TableHandlesStyle { get; set; } = HandlesStyle.SquareHandles;

        public Shape DefaultShape { get; set; } = Shape.FromId("Rectangle");
        public SizeF ShapeNodeDefaultSize { get; set; } = new SizeF(30, 20);
        public float RoundRectFactor { get; set; } = 1;
        public ShadowsStyle ShadowsStyle { get; set; } = ShadowsStyle.OneLevel;
        public ShowAnchors ShowAnchors { get; set; } = ShowAnchors.Auto;
        public SnapToAnchor SnapToAnchor { get; set; } = SnapToAnchor.OnCreate;

        public string TableCaption { get; set; } = "Table";
        public float TableCaptionHeight { get; set; } = 5;
        public float TableRowHeight { get; set; } = 6;
        public float TableColumnWidth { get; set; } = 18;
        public SimpleShape TableShape { get; set; } = SimpleShape.Rectangle;
        public CellFrameStyle CellFrameStyle { get; set; } = CellFrameStyle.Simple;
        public CustomDraw TableCustomDraw { get; set; }
        public CustomDraw LinkCustomDraw { get; set; }
        public CustomDraw ShapeCustomDraw { get; set; }

        public LinkShape LinkShape { get; set; } = LinkShape.Polyline;
        public int LinkSegments { get; set; } = 1;
        public Orientation LinkCascadeOrientation { get; set; } = Orientation.Auto;
        public Shape LinkHeadShape { get; set; } = Shape.FromId("arrowClosed");
        public float LinkHeadShapeSize { get; set; } = 3;
        public float LinkHitDistance { get; set; } = 2;
        public bool LinksRetainForm { get; set; }
        public bool RouteLinks { get; set; }
        public RoutingOptions RoutingOptions { get; } = new RoutingOptions();
        public LinkCrossings LinkCrossings { get; set; } = LinkCrossings.Straight;
        public float CrossingRadius { get; set; } = 1.5f;
        public float RoundedLinksRadius { get; set; }

        public bool Modified { get; set; }

        #endregion

        #region events

        public event EventHandler<DiagramEventArgs> Clicked;
        public event EventHandler<DiagramEventArgs> DoubleClicked;
        public event EventHandler<DiagramEventArgs> DrawBackground;
        public event EventHandler<DiagramEventArgs> DrawForeground;
        public event EventHandler<DrawBranchIndicatorEventArgs> DrawBranchIndicator;
        public event EventHandler<DrawItemEventArgs> DrawAdjustmentHandles;
        public event EventHandler<HitTestEventArgs> HitTestAdjustmentHandles;

        public event EventHandler<NodeEventArgs> NodeAdded;
        public event EventHandler<NodeEventArgs> NodeCreated;
        public event EventHandler<NodeEventArgs> NodeDeleted;
        public event EventHandler<NodeValidationEventArgs> NodeDeleting;
        public event EventHandler<NodeEventArgs> NodeClicked;
        public event EventHandler<NodeEventArgs> NodeDoubleClicked;
        public event EventHandler<NodeEventArgs> NodeModified;
        public event EventHandler<NodeValidationEventArgs> NodeModifying;
        public event EventHandler<NodeValidationEventArgs> NodeStartModifying;
        public event EventHandler<NodeValidationEventArgs> NodeTextEditing;
        public event EventHandler<NodeEventArgs> NodeSelected;
        public event EventHandler<NodeEventArgs> NodeDeselected;

        public event EventHandler<LinkEventArgs> LinkAdded;
        public event EventHandler<LinkEventArgs> LinkCreated;
        public event EventHandler<LinkValidationEventArgs> LinkCreating;
        public event EventHandler<LinkEventArgs> LinkDeleted;
        public event EventHandler<LinkValidationEventArgs> LinkDeleting;
        public event EventHandler<LinkEventArgs> LinkClicked;
        public event EventHandler<LinkEventArgs> LinkDoubleClicked;
        public event EventHandler<LinkEventArgs> LinkModified;
        public event EventHandler<LinkValidationEventArgs> LinkModifying;
        public event EventHandler<LinkValidationEventArgs> LinkStartModifying;
        public event EventHandler<LinkValidationEventArgs> LinkTextEditing;
        public event EventHandler<LinkEventArgs> LinkRouted;
        public event EventHandler<LinkEventArgs> LinkSelected;
        public event EventHandler<LinkEventArgs> LinkDeselected;

        public event EventHandler<CellEventArgs> CellClicked;
        public event EventHandler<CellEventArgs> CellDoubleClicked;
        public event EventHandler<CellValidationEventArgs> CellTextEditing;

        public event EventHandler SelectionChanged;
        public event EventHandler<SelectionEventArgs> SelectionModified;
        public event EventHandler<SelectionValidationEventArgs> SelectionModifying;
        public event EventHandler<SelectionValidationEventArgs> SelectionStartModifying;

        public event EventHandler BoundsChanged;
        /// <summary>Raised when the diagram must be repainted (the rectangle is in document units; empty for all).</summary>
        public event EventHandler<RepaintEventArgs> Repaint;

        internal void RaiseLinkRouted(DiagramLink link) => LinkRouted?.Invoke(this, new LinkEventArgs(link));
        internal void RaiseClicked(PointF p, System.Windows.Forms.MouseButtons b) => Clicked?.Invoke(this, new DiagramEventArgs(p, b));
        internal void RaiseDoubleClicked(PointF p, System.Windows.Forms.MouseButtons b) => DoubleClicked?.Invoke(this, new DiagramEventArgs(p, b));
        internal void RaiseNodeClicked(DiagramNode n, PointF p, System.Windows.Forms.MouseButtons b) => NodeClicked?.Invoke(this, new NodeEventArgs(n, p, b));
        internal void RaiseNodeDoubleClicked(DiagramNode n, PointF p, System.Windows.Forms.MouseButtons b) => NodeDoubleClicked?.Invoke(this, new NodeEventArgs(n, p, b));
        internal void RaiseLinkClicked(DiagramLink l, PointF p, System.Windows.Forms.MouseButtons b) => LinkClicked?.Invoke(this, new LinkEventArgs(l, p, b));
        internal void RaiseLinkDoubleClicked(DiagramLink l, PointF p, System.Windows.Forms.MouseButtons b) => LinkDoubleClicked?.Invoke(this, new LinkEventArgs(l, p, b));
        internal void RaiseCellClicked(TableNode.Cell c, PointF p, System.Windows.Forms.MouseButtons b) => CellClicked?.Invoke(this, new CellEventArgs(c, p, b));
        internal void RaiseCellDoubleClicked(TableNode.Cell c, PointF p, System.Windows.Forms.MouseButtons b) => CellDoubleClicked?.Invoke(this, new CellEventArgs(c, p, b));
        internal void RaiseNodeCreated(DiagramNode n) => NodeCreated?.Invoke(this, new NodeEventArgs(n));
        internal void RaiseLinkCreated(DiagramLink l) => LinkCreated?.Invoke(this, new LinkEventArgs(l));
        internal void RaiseNodeModified(DiagramNode n, PointF p) => NodeModified?.Invoke(this, new NodeEventArgs(n, p, System.Windows.Forms.MouseButtons.Left));
        internal void RaiseLinkModified(DiagramLink l, PointF p, int handle = -1) => LinkModified?.Invoke(this, new LinkEventArgs(l, p, System.Windows.Forms.MouseButtons.Left, handle));
        internal void RaiseSelectionModified() => SelectionModified?.Invoke(this, new SelectionEventArgs(Selection));

        internal bool Validate<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            handler?.Invoke(this, args);
            switch (args)
            {
                case NodeValidationEventArgs n: return !n.Cancel;
                case LinkValidationEventArgs l: return !l.Cancel;
                case SelectionValidationEventArgs s: return !s.Cancel;
                case CellValidationEventArgs c: return !c.Cancel;
            }
            return true;
        }

        internal bool ValidateNodeStartModifying(NodeValidationEventArgs e) => Validate(NodeStartModifying, e);
        internal bool ValidateNodeModifying(NodeValidationEventArgs e) => Validate(NodeModifying, e);
        internal bool ValidateNodeDeleting(NodeValidationEventArgs e) => Validate(NodeDeleting, e);
        internal bool ValidateNodeTextEditing(NodeValidationEventArgs e) => Validate(NodeTextEditing, e);
        internal bool ValidateLinkCreating(LinkValidationEventArgs e) => Validate(LinkCreating, e);
        internal bool ValidateLinkStartModifying(LinkValidationEventArgs e) => Validate(LinkStartModifying, e);
        internal bool ValidateLinkModifying(LinkValidationEventArgs e) => Validate(LinkModifying, e);
        internal bool ValidateLinkDeleting(LinkValidationEventArgs e) => Validate(LinkDeleting, e);
        internal bool ValidateLinkTextEditing(LinkValidationEventArgs e) => Validate(LinkTextEditing, e);
        internal bool ValidateCellTextEditing(CellValidationEventArgs e) => Validate(CellTextEditing, e);
        internal bool ValidateSelectionStartModifying(SelectionValidationEventArgs e) => Validate(SelectionStartModifying, e);
        internal bool ValidateSelectionModifying(SelectionValidationEventArgs e) => Validate(SelectionModifying, e);

        internal AdjustmentHandle HitTestHandles(DiagramItem item, PointF point)
        {
            var handle = item.HitTestHandle(point);
            if (HitTestAdjustmentHandles != null)
            {
                var e = new HitTestEventArgs(item, point, handle);
                HitTestAdjustmentHandles(this, e);
                handle = e.HitResult;
            }
            return handle;
        }

        internal void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        #endregion

        #region grid, units, text

        /// <summary>The nearest grid point.</summary>
        public PointF AlignPointToGrid(PointF point)
        {
            if (GridSizeX <= 0 || GridSizeY <= 0) return point;
            float x = (float)Math.Round((point.X - GridOffsetX) / GridSizeX) * GridSizeX + GridOffsetX;
            float y = (float)Math.Round((point.Y - GridOffsetY) / GridSizeY) * GridSizeY + GridOffsetY;
            return new PointF(x, y);
        }

        /// <summary>How many document units one pixel is at a resolution.</summary>
        internal float UnitsPerPixel(float dpi)
        {
            switch (MeasureUnit)
            {
                case MeasureUnit.Point: return 72f / dpi;
                case MeasureUnit.Inch: return 1f / dpi;
                case MeasureUnit.Document: return 300f / dpi;
                case MeasureUnit.Millimeter: return 25.4f / dpi;
                case MeasureUnit.Centimeter: return 2.54f / dpi;
                case MeasureUnit.WpfPoint: return 96f / dpi;
                default: return 1f;
            }
        }

        /// <summary>How many document units one typographic point is.</summary>
        internal float UnitsPerPoint(float dpi) => UnitsPerPixel(dpi) * dpi / 72f;

        /// <summary>Prepares a GDI+ graphics to take document units at a zoom scale; returns the drawing surface.</summary>
        internal GdiGraphics SetupGraphics(Graphics g, float scale)
        {
            float dpi = g.DpiX > 0 ? g.DpiX : 96f;
            g.PageUnit = GraphicsUnit.Pixel;
            float s = scale / UnitsPerPixel(dpi);
            g.ScaleTransform(s, s);
            return new GdiGraphics(g, UnitsPerPoint(dpi));
        }

        /// <summary>Measures text in document units.</summary>
        public SizeF MeasureString(string text, Font font) => MeasureString(text, font, int.MaxValue, StringFormat.GenericDefault);

        public SizeF MeasureString(string text, Font font, int maxWidth) => MeasureString(text, font, maxWidth, StringFormat.GenericDefault);

        public SizeF MeasureString(string text, Font font, int maxWidth, StringFormat format)
        {
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                var ig = SetupGraphics(g, 1);
                return ig.MeasureString(text ?? string.Empty, font ?? Font, maxWidth, format ?? StringFormat.GenericDefault);
            }
        }

        #endregion

        #region update and bounds

        public void BeginUpdate() { _updateLevel++; }
        public void EndUpdate() { if (_updateLevel > 0 && --_updateLevel == 0) Invalidate(); }

        public void Invalidate() => Invalidate(RectangleF.Empty);

        public void Invalidate(RectangleF rect)
        {
            if (_updateLevel > 0) return;
            Repaint?.Invoke(this, new RepaintEventArgs(rect));
        }

        internal void OnNodeBoundsChanged(DiagramNode node) => ExtendBounds(node.Bounds);

        void ExtendBounds(RectangleF r)
        {
            if (AutoResize == AutoResize.None) return;
            const float margin = 10;
            var b = _bounds;
            float right = Math.Max(b.Right, r.Right + margin), bottom = Math.Max(b.Bottom, r.Bottom + margin);
            float left = b.Left, top = b.Top;
            if (AutoResize == AutoResize.AllDirections)
            {
                left = Math.Min(left, r.Left - margin);
                top = Math.Min(top, r.Top - margin);
            }
            var nb = RectangleF.FromLTRB(left, top, right, bottom);
            if (nb != b) Bounds = nb;
        }

        /// <summary>The rectangle round every item.</summary>
        public RectangleF GetContentBounds(bool includeLinks, bool includeInvisibleItems)
        {
            var items = _zOrder.Where(i => (includeInvisibleItems || i.Visible) && (includeLinks || !(i is DiagramLink))).ToList();
            if (items.Count == 0) return RectangleF.Empty;
            var r = items[0].GetBounds();
            foreach (var i in items.Skip(1)) r = RectangleF.Union(r, i.GetBounds());
            return r;
        }

        /// <summary>Shrinks or grows the bounds to fit the items.</summary>
        public void ResizeToFitItems(float margin)
        {
            var r = GetContentBounds(true, false);
            if (r.IsEmpty) return;
            r.Inflate(margin, margin);
            Bounds = r;
        }

        #endregion

        #region drawing

        /// <summary>Draws the whole diagram (or the part inside a clip rectangle).</summary>
        public virtual void Draw(IGraphics graphics, RenderOptions options, RectangleF clipRect, bool noModifiedItems)
        {
            options = options ?? new RenderOptions();
            var area = clipRect.IsEmpty ? _bounds : clipRect;

            if (BackBrush != null)
                using (var b = BackBrush.CreateGdiBrush(_bounds)) graphics.FillRectangle(b, area);
            if (BackgroundImage != null) TableNode.DrawImage(graphics, BackgroundImage, _bounds, ImageAlign.Center);
            DrawBackground?.Invoke(this, new DiagramEventArgs(graphics));
            if (ShowGrid && options.EnableInteractive) DrawGrid(graphics, area);

            foreach (var item in _zOrder.ToList())
            {
                if (!item.Visible) continue;
                if (!options.EnableInteractive && !item.Printable) continue;
                var ib = item.GetBounds();
                ib.Inflate(5, 5);
                if (!clipRect.IsEmpty && !ib.IntersectsWith(clipRect)) continue;
                item.Draw(graphics, options);
            }

            DrawBranchIndicators(graphics);
            DrawForeground?.Invoke(this, new DiagramEventArgs(graphics));

            if (options.EnableInteractive)
                foreach (var item in Selection.Items)
                    DrawSelectionHandles(graphics, item);
        }

        /// <summary>Draws the handles of a selected item, then lets the handlers add their own.</summary>
        internal void DrawSelectionHandles(IGraphics graphics, DiagramItem item)
        {
            if (item.Locked) return;
            var style = item == ActiveItem ? ActiveItemHandlesStyle : SelectedItemHandlesStyle;
            item.DrawHandles(graphics, style);
            DrawAdjustmentHandles?.Invoke(this, new DrawItemEventArgs(graphics, item, item.GetBounds()));
        }

        void DrawGrid(IGraphics g, RectangleF area)
        {
            if (GridSizeX <= 0 || GridSizeY <= 0) return;
            var b = RectangleF.Intersect(area, _bounds);
            if (b.IsEmpty) return;
            float x0 = (float)Math.Floor((b.Left - GridOffsetX) / GridSizeX) * GridSizeX + GridOffsetX;
            float y0 = (float)Math.Floor((b.Top - GridOffsetY) / GridSizeY) * GridSizeY + GridOffsetY;
            // too many points would take for ever: draw at most about 40000
            if ((b.Width / GridSizeX) * (b.Height / GridSizeY) > 40000) return;
            using (var pen = new System.Drawing.Pen(GridColor, 0))
            using (var brush = new System.Drawing.SolidBrush(GridColor))
            {
                if (GridStyle == GridStyle.Lines)
                {
                    for (float x = x0; x <= b.Right; x += GridSizeX) g.DrawLine(pen, x, b.Top, x, b.Bottom);
                    for (float y = y0; y <= b.Bottom; y += GridSizeY) g.DrawLine(pen, b.Left, y, b.Right, y);
                }
                else
                {
                    float s = GridPointSize / 2;
                    for (float x = x0; x <= b.Right; x += GridSizeX)
                        for (float y = y0; y <= b.Bottom; y += GridSizeY)
                        {
                            if (GridStyle == GridStyle.Crosses)
                            {
                                g.DrawLine(pen, x - s * 2, y, x + s * 2, y);
                                g.DrawLine(pen, x, y - s * 2, x, y + s * 2);
                            }
                            else g.FillRectangle(brush, x - s / 2, y - s / 2, s, s);
                        }
                }
            }
        }

        /// <summary>Marks the points where links out of one row branch, and where links into one row merge.</summary>
        void DrawBranchIndicators(IGraphics g)
        {
            if (LinkBranchIndicator != BranchIndicator.None)
                foreach (var grp in Links.Where(l => l.Visible && l.Origin != null && l.ControlPoints.Count > 1).GroupBy(l => Tuple.Create(l.Origin, l.OriginIndex)))
                {
                    var list = grp.ToList();
                    if (list.Count < 2) continue;
                    var p = Divergence(list.Select(l => l.ControlPoints.ToList()).ToList());
                    DrawIndicator(g, p, false, list[0]);
                }
            if (LinkMergeIndicator != BranchIndicator.None)
                foreach (var grp in Links.Where(l => l.Visible && l.Destination != null && l.ControlPoints.Count > 1).GroupBy(l => Tuple.Create(l.Destination, l.DestinationIndex)))
                {
                    var list = grp.ToList();
                    if (list.Count < 2) continue;
                    var p = Divergence(list.Select(l => { var pts = l.ControlPoints.ToList(); pts.Reverse(); return pts; }).ToList());
                    DrawIndicator(g, p, true, list[0]);
                }
        }

        void DrawIndicator(IGraphics g, PointF p, bool merge, DiagramLink link)
        {
            if (DrawBranchIndicator != null)
            {
                DrawBranchIndicator(this, new DrawBranchIndicatorEventArgs(g, p, merge, link));
                return;
            }
            float size = merge ? MergeIndicatorSize : BranchIndicatorSize;
            using (var b = new System.Drawing.SolidBrush(merge ? MergeIndicatorColor : BranchIndicatorColor))
                g.FillEllipse(b, p.X - size / 2, p.Y - size / 2, size, size);
        }

        /// <summary>The last point that all paths (starting at one point) share.</summary>
        static PointF Divergence(List<List<PointF>> paths)
        {
            var p = paths[0][0];
            int seg = 0;
            while (true)
            {
                if (paths.Any(x => x.Count <= seg + 1)) return p;
                var dirs = paths.Select(x => Dir(x[seg], x[seg + 1])).ToList();
                if (dirs.Any(d => Math.Abs(d.X - dirs[0].X) > 1e-3 || Math.Abs(d.Y - dirs[0].Y) > 1e-3)) return p;
                var lens = paths.Select(x => Len(x[seg], x[seg + 1])).ToList();
                float min = lens.Min();
                var a = paths[0][seg];
                p = new PointF(a.X + dirs[0].X * min, a.Y + dirs[0].Y * min);
                if (lens.Any(l => Math.Abs(l - min) > 1e-3)) return p;
                seg++;
            }
        }

        static PointF Dir(PointF a, PointF b) { float l = Len(a, b); return l <= 0 ? PointF.Empty : new PointF((b.X - a.X) / l, (b.Y - a.Y) / l); }
        static float Len(PointF a, PointF b) => (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));

        /// <summary>Draws guide lines where the selected nodes line up with other nodes.</summary>
        public void DrawAlignmentGuides(IGraphics graphics)
        {
            var selected = Selection.Nodes.ToList();
            if (selected.Count == 0) return;
            const float tol = 0.5f;
            using (var pen = (AlignmentGuidePen ?? new MindFusion.Drawing.Pen(Color.Blue)).CreateGdiPen())
            {
                foreach (var s in selected)
                    foreach (var o in Nodes.Where(n => !n.Selected && n.Visible))
                    {
                        var a = s.Bounds; var b = o.Bounds;
                        foreach (var x in new[] { a.Left, a.Right, a.Left + a.Width / 2 })
                            foreach (var x2 in new[] { b.Left, b.Right, b.Left + b.Width / 2 })
                                if (Math.Abs(x - x2) < tol)
                                    graphics.DrawLine(pen, x, Math.Min(a.Top, b.Top), x, Math.Max(a.Bottom, b.Bottom));
                        foreach (var y in new[] { a.Top, a.Bottom, a.Top + a.Height / 2 })
                            foreach (var y2 in new[] { b.Top, b.Bottom, b.Top + b.Height / 2 })
                                if (Math.Abs(y - y2) < tol)
                                    graphics.DrawLine(pen, Math.Min(a.Left, b.Left), y, Math.Max(a.Right, b.Right), y);
                    }
            }
        }

        /// <summary>Renders the diagram (or a part of it) to a bitmap at a resolution and scale.</summary>
        public Bitmap CreateImage() => CreateImage(GetImageArea(), 100, 96);

        public Bitmap CreateImage(RectangleF area, float zoomPercent) => CreateImage(area, zoomPercent, 96);

        public Bitmap CreateImage(RectangleF area, float zoomPercent, float dpi)
        {
            if (area.IsEmpty) area = _bounds;
            float scale = zoomPercent / 100f;
            float upp = UnitsPerPixel(dpi);
            int w = Math.Max(1, (int)Math.Ceiling(area.Width * scale / upp));
            int h = Math.Max(1, (int)Math.Ceiling(area.Height * scale / upp));
            var bmp = new Bitmap(w, h);
            bmp.SetResolution(dpi, dpi);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                var ig = SetupGraphics(g, scale);
                g.TranslateTransform(-area.Left, -area.Top);
                Draw(ig, new RenderOptions { EnableInteractive = false }, area, false);
            }
            return bmp;
        }

        /// <summary>The items' rectangle with a margin (the whole bounds when empty).</summary>
        internal RectangleF GetImageArea()
        {
            var r = GetContentBounds(true, false);
            if (r.IsEmpty) return _bounds;
            r.Inflate(5, 5);
            return r;
        }

        #endregion
    }

    public class RepaintEventArgs : EventArgs
    {
        public RepaintEventArgs(RectangleF rect) { Rect = rect; }
        public RectangleF Rect { get; }
    }
}
