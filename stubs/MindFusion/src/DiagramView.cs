// Stand-in for MindFusion diagramming: DiagramView, the WinForms control that shows a Diagram,
// scrolls and zooms it and lets the mouse and keyboard edit it, as the Structure Editor
// (parts 013-015) uses it; DiagramViewEx (part 014) builds on it. Written from those callers;
// not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    public class DiagramView : Control
    {
        private Diagram _diagram;
        private float _zoom = 100;
        private float _scrollX, _scrollY;
        private readonly HScrollBar _hScroll = new HScrollBar { Visible = false };
        private readonly VScrollBar _vScroll = new VScrollBar { Visible = false };
        private bool _showScrollbars = true;
        private bool _syncingBars;

        // the current mouse gesture
        private enum Gesture { None, Pending, Move, Resize, MoveLinkPoint, CreateLink, RubberBand, Pan }
        private Gesture _gesture;
        private PointF _downDoc, _lastDoc;
        private Point _downClient;
        private MouseButtons _downButton;
        private DiagramItem _downItem;
        private AdjustmentHandle _downHandle;
        private Dictionary<DiagramNode, RectangleF> _startBounds;
        private Dictionary<DiagramLink, List<PointF>> _startLinkPoints;
        private DiagramLink _newLink;
        private DiagramNode _hoverNode;
        private TextBox _editBox;
        private DiagramItem _editItem;

        public DiagramView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.AppWorkspace;
            Controls.Add(_hScroll);
            Controls.Add(_vScroll);
            _hScroll.Scroll += (s, e) => OnBarScrolled();
            _vScroll.Scroll += (s, e) => OnBarScrolled();
            _hScroll.ValueChanged += (s, e) => OnBarScrolled();
            _vScroll.ValueChanged += (s, e) => OnBarScrolled();
            ToolTipControl = new ToolTip();
            Diagram = new Diagram();
        }

        #region properties

        public Diagram Diagram
        {
            get => _diagram;
            set
            {
                if (_diagram == value) return;
                if (_diagram != null)
                {
                    _diagram.Repaint -= OnDiagramRepaint;
                    _diagram.BoundsChanged -= OnDiagramBoundsChanged;
                }
                _diagram = value;
                if (_diagram != null)
                {
                    _diagram.Repaint += OnDiagramRepaint;
                    _diagram.BoundsChanged += OnDiagramBoundsChanged;
                    _scrollX = _diagram.Bounds.Left;
                    _scrollY = _diagram.Bounds.Top;
                }
                UpdateScrollBars();
                DiagramChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        /// <summary>Raised when another diagram is shown.</summary>
        public event EventHandler DiagramChanged;
        public event EventHandler ZoomFactorChanged;
        public event EventHandler ScrollChanged;

        /// <summary>Zoom in percent.</summary>
        public float ZoomFactor
        {
            get => _zoom;
            set
            {
                float v = Math.Max(1f, Math.Min(1000f, value));
                if (v == _zoom) return;
                _zoom = v;
                UpdateScrollBars();
                Invalidate();
                ZoomFactorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public float ScrollX { get => _scrollX; set => ScrollTo(value, _scrollY); }
        public float ScrollY { get => _scrollY; set => ScrollTo(_scrollX, value); }

        public Behavior Behavior { get; set; } = Behavior.Modify;
        public DelKeyAction DelKeyAction { get; set; } = DelKeyAction.DeleteSelectedItems;
        public MouseButtonActions RightButtonActions { get; set; } = MouseButtonActions.Cancel;
        public MouseButtonActions MiddleButtonActions { get; set; } = MouseButtonActions.Pan;
        public SmoothingMode SmoothingMode { get; set; } = SmoothingMode.AntiAlias;
        public bool AllowInplaceEdit { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public ToolTip ToolTipControl { get; }
        /// <summary>
        /// The key is only stored and never checked in this stub, unlike MindFusion, which uses it
        /// to unlock licensed use.
        /// </summary>
        public string LicenseKey { get; set; }
        public bool AutoScroll { get; set; } = true;

        public bool ShowScrollbars
        {
            get => _showScrollbars;
            set { _showScrollbars = value; UpdateScrollBars(); }
        }

        #endregion

        #region coordinates

        float UnitsPerPixel => (_diagram?.UnitsPerPixel(DeviceDpi()) ?? 1f) * 100f / _zoom;

        float DeviceDpi()
        {
            try { using (var g = CreateGraphics()) return g.DpiX; }
            catch { return 96f; }
        }

        /// <summary>A client point in document units.</summary>
        public PointF ClientToDoc(Point point)
        {
            float upp = UnitsPerPixel;
            return new PointF(_scrollX + point.X * upp, _scrollY + point.Y * upp);
        }

        public RectangleF ClientToDoc(Rectangle rect)
        {
            var a = ClientToDoc(rect.Location);
            var b = ClientToDoc(new Point(rect.Right, rect.Bottom));
            return RectangleF.FromLTRB(a.X, a.Y, b.X, b.Y);
        }

        /// <summary>A document point in client pixels.</summary>
        public Point DocToClient(PointF point)
        {
            float upp = UnitsPerPixel;
            return new Point((int)Math.Round((point.X - _scrollX) / upp), (int)Math.Round((point.Y - _scrollY) / upp));
        }

        public Rectangle DocToClient(RectangleF rect)
        {
            var a = DocToClient(rect.Location);
            var b = DocToClient(new PointF(rect.Right, rect.Bottom));
            return Rectangle.FromLTRB(a.X, a.Y, b.X, b.Y);
        }

        Size ViewSize => new Size(ClientSize.Width - (_vScroll.Visible ? _vScroll.Width : 0), ClientSize.Height - (_hScroll.Visible ? _hScroll.Height : 0));

        /// <summary>The part of the document that is visible.</summary>
        public RectangleF GetViewport()
        {
            var s = ViewSize;
            float upp = UnitsPerPixel;
            return new RectangleF(_scrollX, _scrollY, s.Width * upp, s.Height * upp);
        }

        #endregion

        #region scrolling and zoom

        public void ScrollTo(float x, float y)
        {
            if (_diagram != null)
            {
                var b = _diagram.Bounds;
                var vp = GetViewport();
                x = Math.Max(Math.Min(x, b.Right - vp.Width), b.Left);
                y = Math.Max(Math.Min(y, b.Bottom - vp.Height), b.Top);
            }
            if (x == _scrollX && y == _scrollY) return;
            _scrollX = x; _scrollY = y;
            SyncBars();
            Invalidate();
            ScrollChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Zooms so that all items fit in the view, and centres them.</summary>
        public void ZoomToFit()
        {
            if (_diagram == null) return;
            var r = _diagram.GetContentBounds(true, false);
            if (r.IsEmpty) r = _diagram.Bounds;
            r.Inflate(Math.Max(1, r.Width * 0.02f), Math.Max(1, r.Height * 0.02f));
            ZoomToRect(r);
        }

        /// <summary>Zooms so that a document rectangle fills the view.</summary>
        public void ZoomToRect(RectangleF r)
        {
            var s = ClientSize;
            if (s.Width <= 0 || s.Height <= 0 || r.Width <= 0 || r.Height <= 0) return;
            float upp100 = _diagram.UnitsPerPixel(DeviceDpi());
            float zx = s.Width * upp100 / r.Width * 100f;
            float zy = s.Height * upp100 / r.Height * 100f;
            ZoomFactor = Math.Min(zx, zy);
            var vp = GetViewport();
            _scrollX = r.Left + r.Width / 2 - vp.Width / 2;
            _scrollY = r.Top + r.Height / 2 - vp.Height / 2;
            SyncBars();
            Invalidate();
        }

        public void ZoomIn() => ZoomFactor = _zoom * 1.25f;
        public void ZoomOut() => ZoomFactor = _zoom / 1.25f;

        /// <summary>Scrolls so that an item is visible.</summary>
        public void BringIntoView(DiagramItem item)
        {
            if (item == null) return;
            var r = item.GetBounds();
            var vp = GetViewport();
            if (vp.Contains(r)) return;
            ScrollTo(r.Left + r.Width / 2 - vp.Width / 2, r.Top + r.Height / 2 - vp.Height / 2);
        }

        void OnDiagramBoundsChanged(object sender, EventArgs e) => UpdateScrollBars();

        void UpdateScrollBars()
        {
            if (_diagram == null) { _hScroll.Visible = _vScroll.Visible = false; return; }
            var b = _diagram.Bounds;
            float upp = UnitsPerPixel;
            int docW = (int)Math.Ceiling(b.Width / upp), docH = (int)Math.Ceiling(b.Height / upp);
            bool h = _showScrollbars && docW > ClientSize.Width;
            bool v = _showScrollbars && docH > ClientSize.Height;
            _hScroll.Visible = h; _vScroll.Visible = v;
            _hScroll.SetBounds(0, ClientSize.Height - _hScroll.Height, Math.Max(0, ClientSize.Width - (v ? _vScroll.Width : 0)), _hScroll.Height);
            _vScroll.SetBounds(ClientSize.Width - _vScroll.Width, 0, _vScroll.Width, Math.Max(0, ClientSize.Height - (h ? _hScroll.Height : 0)));
            SyncBars();
        }

        void SyncBars()
        {
            if (_diagram == null) return;
            _syncingBars = true;
            try
            {
                var b = _diagram.Bounds;
                float upp = UnitsPerPixel;
                var s = ViewSize;
                SetBar(_hScroll, (int)Math.Ceiling(b.Width / upp), s.Width, (int)((_scrollX - b.Left) / upp));
                SetBar(_vScroll, (int)Math.Ceiling(b.Height / upp), s.Height, (int)((_scrollY - b.Top) / upp));
            }
            finally { _syncingBars = false; }
        }

        static void SetBar(ScrollBar bar, int total, int page, int value)
        {
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, total);
            bar.LargeChange = Math.Max(1, page);
            bar.SmallChange = Math.Max(1, page / 10);
            bar.Value = Math.Max(0, Math.Min(value, Math.Max(0, bar.Maximum - bar.LargeChange + 1)));
        }

        void OnBarScrolled()
        {
            if (_syncingBars || _diagram == null) return;
            float upp = UnitsPerPixel;
            var b = _diagram.Bounds;
            _scrollX = b.Left + (_hScroll.Visible ? _hScroll.Value : 0) * upp;
            _scrollY = b.Top + (_vScroll.Visible ? _vScroll.Value : 0) * upp;
            Invalidate();
            ScrollChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        #endregion

        #region painting

        void OnDiagramRepaint(object sender, RepaintEventArgs e) { if (!IsDisposed) Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            if (_diagram == null) { base.OnPaint(e); return; }
            var state = g.Save();
            try
            {
                g.SmoothingMode = SmoothingMode == SmoothingMode.Invalid ? SmoothingMode.Default : SmoothingMode;
                var ig = _diagram.SetupGraphics(g, _zoom / 100f);
                g.TranslateTransform(-_scrollX, -_scrollY);
                var vp = GetViewport();
                var area = RectangleF.Intersect(vp, _diagram.Bounds);
                if (!area.IsEmpty)
                {
                    g.SetClip(area);
                    _diagram.Draw(ig, new RenderOptions(), area, false);
                    DrawInteraction(ig);
                }
            }
            finally { g.Restore(state); }
            base.OnPaint(e);
        }

        /// <summary>Draws what the current gesture shows: anchors, the new link, the rubber band.</summary>
        void DrawInteraction(IGraphics g)
        {
            if (_hoverNode != null && _hoverNode.Parent == _diagram && Behavior != Behavior.DoNothing &&
                (_diagram.ShowAnchors == ShowAnchors.NodesOnMouseOver || _diagram.ShowAnchors == ShowAnchors.Auto || _diagram.ShowAnchors == ShowAnchors.Always))
                DrawAnchors(g, _hoverNode);
            if (_gesture == Gesture.CreateLink && _newLink != null)
            {
                using (var pen = new System.Drawing.Pen(_newLink.Pen.Color, 0) { DashStyle = DashStyle.Dash })
                    g.DrawLine(pen, _newLink.StartPoint, _lastDoc);
            }
            if (_gesture == Gesture.RubberBand)
            {
                var r = RectangleF.FromLTRB(Math.Min(_downDoc.X, _lastDoc.X), Math.Min(_downDoc.Y, _lastDoc.Y), Math.Max(_downDoc.X, _lastDoc.X), Math.Max(_downDoc.Y, _lastDoc.Y));
                using (var pen = _diagram.Selection.Pen.CreateGdiPen())
                {
                    pen.DashStyle = DashStyle.Dash;
                    g.DrawRectangle(pen, r);
                }
            }
        }

        void DrawAnchors(IGraphics g, DiagramNode node)
        {
            var marks = new List<Tuple<PointF, AnchorPoint>>();
            if (node is TableNode t && t.RowAnchorPattern != null)
                for (int r = 0; r < t.Rows.Count; r++)
                    foreach (var a in t.RowAnchorPattern.Points) marks.Add(Tuple.Create(a.GetPos(t.GetRowRect(r)), a));
            if (node.AnchorPattern != null)
                foreach (var a in node.AnchorPattern.Points) marks.Add(Tuple.Create(a.GetPos(node.Bounds), a));
            float s = Math.Max(0.6f, 3 * UnitsPerPixel);
            foreach (var m in marks)
            {
                if (m.Item2.MarkStyle == MarkStyle.None || (!m.Item2.AllowIncoming && !m.Item2.AllowOutgoing)) continue;
                using (var pen = new System.Drawing.Pen(m.Item2.Color, 0))
                {
                    var p = m.Item1;
                    switch (m.Item2.MarkStyle)
                    {
                        case MarkStyle.Cross:
                            g.DrawLine(pen, p.X - s, p.Y, p.X + s, p.Y); g.DrawLine(pen, p.X, p.Y - s, p.X, p.Y + s); break;
                        case MarkStyle.Circle:
                            g.DrawEllipse(pen, new RectangleF(p.X - s, p.Y - s, 2 * s, 2 * s)); break;
                        case MarkStyle.Rectangle:
                            g.DrawRectangle(pen, p.X - s, p.Y - s, 2 * s, 2 * s); break;
                        default:
                            g.DrawLine(pen, p.X - s, p.Y - s, p.X + s, p.Y + s); g.DrawLine(pen, p.X - s, p.Y + s, p.X + s, p.Y - s); break;
                    }
                }
            }
        }

        #endregion

        #region mouse

        float Tolerance => Math.Max(_diagram?.AdjustmentHandlesSize ?? 2, 5 * UnitsPerPixel);

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            if (_diagram == null) return;
            EndTextEdit(true);
            var p = ClientToDoc(e.Location);
            _downDoc = _lastDoc = p;
            _downClient = e.Location;
            _downButton = e.Button;
            _downItem = null; _downHandle = null;

            if (e.Button == MouseButtons.Middle && MiddleButtonActions == MouseButtonActions.Pan) { _gesture = Gesture.Pan; return; }
            if (e.Button == MouseButtons.Right)
            {
                if (RightButtonActions == MouseButtonActions.Cancel && _gesture != Gesture.None && _gesture != Gesture.Pending) { CancelGesture(); return; }
                if (RightButtonActions == MouseButtonActions.Pan) { _gesture = Gesture.Pan; return; }
                _gesture = Gesture.Pending;     // a click only
                _downItem = _diagram.GetItemAt(p, false);
                return;
            }
            if (e.Button != MouseButtons.Left) return;

            if (Behavior == Behavior.Pan) { _gesture = Gesture.Pan; return; }
            _gesture = Gesture.Pending;
            if (Behavior == Behavior.DoNothing) { _downItem = _diagram.GetItemAt(p, false); return; }

            // handles of the selected items come first
            if (Behavior != Behavior.SelectOnly)
                foreach (var item in _diagram.Selection.Items.Reverse())
                {
                    if (item.Locked) continue;
                    var h = _diagram.HitTestHandles(item, p);
                    if (h != null) { _downItem = item; _downHandle = h; return; }
                }

            _downItem = _diagram.GetItemAt(p, false);
            if (_downItem is DiagramNode node && !node.Locked && Behavior != Behavior.SelectOnly)
            {
                // a handle of a node that is not selected yet (custom hit tests included)
                var h = _diagram.HitTestHandles(node, p);
                _downHandle = h;
            }
            else if (_downItem is DiagramLink link && !link.Locked && Behavior != Behavior.SelectOnly)
                _downHandle = link.HitTestHandle(p);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_diagram == null) return;
            var p = ClientToDoc(e.Location);

            if (_gesture == Gesture.None)
            {
                var hover = _diagram.GetNodeAt(p);
                if (hover != _hoverNode) { _hoverNode = hover; Invalidate(); }
                if (ShowToolTips)
                {
                    var item = _diagram.GetItemAt(p, false);
                    var text = item?.GetToolTip(p) ?? string.Empty;
                    if (ToolTipControl.GetToolTip(this) != text) ToolTipControl.SetToolTip(this, text);
                }
                return;
            }

            if (_gesture == Gesture.Pending)
            {
                if (Math.Abs(e.X - _downClient.X) < 3 && Math.Abs(e.Y - _downClient.Y) < 3) return;
                if (!StartDrag()) { _gesture = Gesture.None; return; }
            }

            var prev = _lastDoc;
            _lastDoc = p;
            switch (_gesture)
            {
                case Gesture.Pan:
                    var d = new PointF(p.X - prev.X, p.Y - prev.Y);
                    ScrollTo(_scrollX - d.X, _scrollY - d.Y);
                    _lastDoc = ClientToDoc(e.Location);
                    break;
                case Gesture.Move:
                    DoMove(p);
                    break;
                case Gesture.Resize:
                    DoResize(p);
                    break;
                case Gesture.MoveLinkPoint:
                    DoMoveLinkPoint(p);
                    break;
                case Gesture.CreateLink:
                    _hoverNode = _diagram.GetNodeAt(p);
                    Cursor = AimLink(_newLink, p) ? Cursors.Hand : Cursors.No;
                    Invalidate();
                    break;
                case Gesture.RubberBand:
                    Invalidate();
                    break;
            }
        }

        /// <summary>Starts the drag that the mouse-down point calls for; false when nothing may be dragged.</summary>
        bool StartDrag()
        {
            if (_downButton != MouseButtons.Left) return _gesture == Gesture.Pan;
            if (Behavior == Behavior.DoNothing) return false;

            // A drag that starts on empty space always draws a selection rectangle in this stub,
            // whatever Behavior is set; in MindFusion, behaviours such as LinkShapes or DrawShapes
            // draw a new node there instead.
            if (_downItem == null)
            {
                _diagram.Selection.Clear();
                _gesture = Gesture.RubberBand;
                return true;
            }
            if (Behavior == Behavior.SelectOnly) return false;

            if (_downItem is DiagramNode node)
            {
                bool linkMode = Behavior == Behavior.LinkShapes || Behavior == Behavior.DrawLinks ||
                                (Behavior == Behavior.LinkTables && node is TableNode);
                var nh = _downHandle as NodeAdjustmentHandle;
                bool onHandle = nh != null && (node.Selected || nh.HandleType != NodeHandleType.Move);
                int row;
                if (!onHandle && node.AllowOutgoingLinks && (AnchorHit(node, _downDoc, out row) || (linkMode && !OnCaption(node, _downDoc, out row))))
                    return StartLink(node, row);
                if (node.Locked || nh == null) return false;
                if (!node.Selected)
                {
                    if ((ModifierKeys & (Keys.Control | Keys.Shift)) == 0) _diagram.Selection.Clear();
                    _diagram.Selection.AddItem(node);
                }
                if (nh.HandleType == NodeHandleType.Move) return StartMove(nh);
                // Dragging a rotation handle starts no gesture in this stub, unlike MindFusion,
                // which rotates the node.
                if (nh.HandleType == NodeHandleType.Rotate) return false;
                return StartResize(node, nh);
            }
            if (_downItem is DiagramLink link)
            {
                var lh = _downHandle as LinkAdjustmentHandle;
                if (lh == null || link.Locked) return false;
                if (!link.Selected)
                {
                    if ((ModifierKeys & (Keys.Control | Keys.Shift)) == 0) _diagram.Selection.Clear();
                    _diagram.Selection.AddItem(link);
                }
                if (!_diagram.ValidateLinkStartModifying(new LinkValidationEventArgs(link, _downDoc, lh.ControlPointIndex))) return false;
                _startLinkPoints = new Dictionary<DiagramLink, List<PointF>> { { link, link.ControlPoints.ToList() } };
                if (lh.ControlPointIndex < 0)
                {
                    // dragging the body of a link moves the links of the selection as nodes do
                    return StartMove(new NodeAdjustmentHandle(NodeHandleType.Move));
                }
                _gesture = Gesture.MoveLinkPoint;
                return true;
            }
            return false;
        }

        /// <summary>Whether a point is on one of the node's (row) anchors that allows outgoing links.</summary>
        bool AnchorHit(DiagramNode node, PointF p, out int row)
        {
            row = -1;
            float tol = Tolerance;
            if (node is TableNode t && t.RowAnchorPattern != null)
            {
                int r = -1, c = -1;
                for (int i = 0; i < t.Rows.Count; i++)
                {
                    var rr = t.GetRowRect(i);
                    if (p.Y < rr.Top || p.Y > rr.Bottom) continue;
                    foreach (var a in t.RowAnchorPattern.Points)
                    {
                        if (!a.AllowOutgoing) continue;
                        var ap = a.GetPos(rr);
                        if (Math.Abs(ap.X - p.X) <= tol && Math.Abs(ap.Y - p.Y) <= Math.Max(tol, rr.Height / 2)) { row = i; return true; }
                    }
                }
                if (t.CellFromPoint(p, ref r, ref c)) row = r;
            }
            if (node.AnchorPattern != null)
                foreach (var a in node.AnchorPattern.Points)
                {
                    if (!a.AllowOutgoing) continue;
                    var ap = a.GetPos(node.Bounds);
                    if (Math.Abs(ap.X - p.X) <= tol && Math.Abs(ap.Y - p.Y) <= tol) { row = node.AnchorPattern.Points.IndexOf(a); return true; }
                }
            return false;
        }

        static bool OnCaption(DiagramNode node, PointF p, out int row)
        {
            row = -1;
            if (!(node is TableNode t)) return false;
            int r = -1, c = -1;
            if (t.CellFromPoint(p, ref r, ref c)) { row = r; return false; }
            return p.Y < t.Bounds.Top + t.CaptionHeight;
        }

        bool StartLink(DiagramNode origin, int row)
        {
            _newLink = new DiagramLink(_diagram, origin, _downDoc) { OriginIndex = row };
            _newLink.StartPoint = origin.GetLinkPoint(_newLink, false, _downDoc, row);
            _gesture = Gesture.CreateLink;
            return true;
        }

        bool StartMove(NodeAdjustmentHandle handle)
        {
            var nodes = _diagram.Selection.Nodes.Where(n => !n.Locked && (n.EnabledHandles & AdjustmentHandles.Move) != 0).ToList();
            foreach (var n in nodes)
                if (!_diagram.ValidateNodeStartModifying(new NodeValidationEventArgs(n, _downDoc, handle))) return false;
            if (!_diagram.ValidateSelectionStartModifying(new SelectionValidationEventArgs(_diagram.Selection, _downDoc, handle))) return false;
            _startBounds = nodes.ToDictionary(n => n, n => n.Bounds);
            _startLinkPoints = _diagram.Selection.Links.Where(l => !l.Locked).ToDictionary(l => l, l => l.ControlPoints.ToList());
            // links between moved nodes keep their form
            foreach (var l in _diagram.Links.Where(l => l.Origin != null && l.Destination != null && _startBounds.ContainsKey(l.Origin) && _startBounds.ContainsKey(l.Destination)))
                if (!_startLinkPoints.ContainsKey(l)) _startLinkPoints[l] = l.ControlPoints.ToList();
            _gesture = Gesture.Move;
            return true;
        }

        bool StartResize(DiagramNode node, NodeAdjustmentHandle handle)
        {
            if ((node.EnabledHandles & InternalUtils.Flag(handle.HandleType)) == 0) return false;
            if (!_diagram.ValidateNodeStartModifying(new NodeValidationEventArgs(node, _downDoc, handle))) return false;
            _startBounds = new Dictionary<DiagramNode, RectangleF> { { node, node.Bounds } };
            _gesture = Gesture.Resize;
            return true;
        }

        void DoMove(PointF p)
        {
            float dx = p.X - _downDoc.X, dy = p.Y - _downDoc.Y;
            if (_startBounds.Count > 0 && _diagram.AlignToGrid)
            {
                // the first node lands on the grid; the others keep their distance to it
                var first = _startBounds.First().Value;
                var aligned = _diagram.AlignPointToGrid(new PointF(first.X + dx, first.Y + dy));
                dx = aligned.X - first.X; dy = aligned.Y - first.Y;
            }
            var handle = new NodeAdjustmentHandle(NodeHandleType.Move);
            if (!_diagram.ValidateSelectionModifying(new SelectionValidationEventArgs(_diagram.Selection, p, handle))) return;
            foreach (var kv in _startBounds)
            {
                if (!_diagram.ValidateNodeModifying(new NodeValidationEventArgs(kv.Key, p, handle))) continue;
                var r = kv.Value;
                var nr = new RectangleF(r.X + dx, r.Y + dy, r.Width, r.Height);
                nr = Restrict(nr);
                kv.Key.Bounds = nr;
            }
            foreach (var kv in _startLinkPoints)
            {
                var l = kv.Key;
                if (kv.Value.Count == 0) continue;
                bool bothMoved = (l.Origin == null || _startBounds.ContainsKey(l.Origin)) && (l.Destination == null || _startBounds.ContainsKey(l.Destination));
                if (!bothMoved) continue;
                l.ControlPoints.Clear();
                l.ControlPoints.AddRange(kv.Value.Select(q => new PointF(q.X + dx, q.Y + dy)));
                l.UpdateFromPoints(false);
            }
            Invalidate();
        }

        RectangleF Restrict(RectangleF r)
        {
            if (_diagram.RestrictItemsToBounds == RestrictToBounds.NoRestriction) return r;
            var b = _diagram.Bounds;
            if (_diagram.RestrictItemsToBounds == RestrictToBounds.InsideOnly)
            {
                float x = Math.Max(b.Left, Math.Min(r.X, b.Right - r.Width));
                float y = Math.Max(b.Top, Math.Min(r.Y, b.Bottom - r.Height));
                return new RectangleF(x, y, r.Width, r.Height);
            }
            // Intersection: at least a part stays inside
            float ix = Math.Max(b.Left - r.Width + 1, Math.Min(r.X, b.Right - 1));
            float iy = Math.Max(b.Top - r.Height + 1, Math.Min(r.Y, b.Bottom - 1));
            return new RectangleF(ix, iy, r.Width, r.Height);
        }

        void DoResize(PointF p)
        {
            var kv = _startBounds.First();
            var node = kv.Key; var r = kv.Value;
            var t = ((NodeAdjustmentHandle)_downHandle).HandleType;
            if (_diagram.AlignToGrid) p = _diagram.AlignPointToGrid(p);
            float l = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom;
            switch (t)
            {
                case NodeHandleType.ResizeTopLeft: l = p.X; top = p.Y; break;
                case NodeHandleType.ResizeTopRight: right = p.X; top = p.Y; break;
                case NodeHandleType.ResizeBottomRight: right = p.X; bottom = p.Y; break;
                case NodeHandleType.ResizeBottomLeft: l = p.X; bottom = p.Y; break;
                case NodeHandleType.ResizeTopCenter: top = p.Y; break;
                case NodeHandleType.ResizeMiddleRight: right = p.X; break;
                case NodeHandleType.ResizeBottomCenter: bottom = p.Y; break;
                case NodeHandleType.ResizeMiddleLeft: l = p.X; break;
            }
            float minSize = 1;
            if (right - l < minSize) { if (l != r.Left) l = right - minSize; else right = l + minSize; }
            if (bottom - top < minSize) { if (top != r.Top) top = bottom - minSize; else bottom = top + minSize; }
            var size = node.Constraints.Apply(new SizeF(right - l, bottom - top));
            // keep the edge opposite to the dragged one in place
            if (l != r.Left) l = right - size.Width; else right = l + size.Width;
            if (top != r.Top) top = bottom - size.Height; else bottom = top + size.Height;
            if (!_diagram.ValidateNodeModifying(new NodeValidationEventArgs(node, p, _downHandle))) return;
            node.Bounds = RectangleF.FromLTRB(l, top, right, bottom);
            Invalidate();
        }

        void DoMoveLinkPoint(PointF p)
        {
            var link = (DiagramLink)_downItem;
            int i = ((LinkAdjustmentHandle)_downHandle).ControlPointIndex;
            if (i < 0 || i >= link.ControlPoints.Count) return;
            if (!_diagram.ValidateLinkModifying(new LinkValidationEventArgs(link, p, ((LinkAdjustmentHandle)_downHandle).ControlPointIndex))) return;
            link.ControlPoints[i] = p;
            if (i == 0) link.StartPoint = p;
            if (i == link.ControlPoints.Count - 1) link.EndPoint = p;
            Invalidate();
        }

        /// <summary>Finishes the gesture; the MouseUp handlers then see its result (a click's selection, a new link).</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_diagram == null) { _gesture = Gesture.None; base.OnMouseUp(e); return; }
            var p = ClientToDoc(e.Location);
            var gesture = _gesture;
            _gesture = Gesture.None;
            try
            {
                switch (gesture)
                {
                    case Gesture.Pending:
                        Click(p, e.Button);
                        break;
                    case Gesture.Move:
                        foreach (var n in _startBounds.Keys.Where(n => n.Bounds != _startBounds[n])) _diagram.RaiseNodeModified(n, p);
                        foreach (var l in _startLinkPoints.Keys) _diagram.RaiseLinkModified(l, p);
                        _diagram.RaiseSelectionModified();
                        _diagram.Modified = true;
                        break;
                    case Gesture.Resize:
                        foreach (var n in _startBounds.Keys) _diagram.RaiseNodeModified(n, p);
                        _diagram.RaiseSelectionModified();
                        _diagram.Modified = true;
                        break;
                    case Gesture.MoveLinkPoint:
                        FinishLinkPoint(p);
                        break;
                    case Gesture.CreateLink:
                        FinishLink(p);
                        break;
                    case Gesture.RubberBand:
                        var r = RectangleF.FromLTRB(Math.Min(_downDoc.X, p.X), Math.Min(_downDoc.Y, p.Y), Math.Max(_downDoc.X, p.X), Math.Max(_downDoc.Y, p.Y));
                        var items = _diagram.Items.Where(i => i.Visible && r.Contains(i.GetBounds()) && !(i.Locked && i is DiagramLink)).ToList();
                        _diagram.Selection.Change(items);
                        break;
                }
            }
            finally
            {
                _startBounds = null; _startLinkPoints = null; _newLink = null; _downHandle = null; _downItem = null;
                Cursor = Cursors.Default;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        void CancelGesture()
        {
            if (_gesture == Gesture.Move || _gesture == Gesture.Resize)
            {
                foreach (var kv in _startBounds) kv.Key.Bounds = kv.Value;
                if (_startLinkPoints != null)
                    foreach (var kv in _startLinkPoints) { kv.Key.ControlPoints.Clear(); kv.Key.ControlPoints.AddRange(kv.Value); kv.Key.UpdateFromPoints(false); }
            }
            if (_gesture == Gesture.MoveLinkPoint && _startLinkPoints != null)
                foreach (var kv in _startLinkPoints) { kv.Key.ControlPoints.Clear(); kv.Key.ControlPoints.AddRange(kv.Value); kv.Key.UpdateFromPoints(false); }
            _gesture = Gesture.None;
            _newLink = null;
            Invalidate();
        }

        /// <summary>A press and release without a drag: selection and click events.</summary>
        void Click(PointF p, MouseButtons button)
        {
            var item = _downItem;
            if (button == MouseButtons.Left && Behavior != Behavior.DoNothing)
            {
                bool add = (ModifierKeys & (Keys.Control | Keys.Shift)) != 0;
                if (item == null) { if (!add) _diagram.Selection.Clear(); }
                else if (add)
                {
                    if (item.Selected) _diagram.Selection.RemoveItem(item); else _diagram.Selection.AddItem(item);
                }
                else if (!item.Selected || _diagram.Selection.Items.Count > 1)
                {
                    _diagram.Selection.Change(new[] { item });
                }
                else _diagram.ActiveItem = item;
            }

            if (item is TableNode table)
            {
                int r = -1, c = -1;
                if (table.CellFromPoint(p, ref r, ref c)) _diagram.RaiseCellClicked(table[c, r], p, button);
            }
            if (item is DiagramNode node) _diagram.RaiseNodeClicked(node, p, button);
            else if (item is DiagramLink link) _diagram.RaiseLinkClicked(link, p, button);
            _diagram.RaiseClicked(p, button);
        }

        void FinishLink(PointF p)
        {
            var link = _newLink;
            if (link == null || !AimLink(link, p)) return;
            link.UpdateEnds();
            _diagram.Links.Add(link);
            if (link.AutoRoute && _diagram.RouteLinks && (_diagram.RoutingOptions.TriggerRerouting & RerouteLinks.WhenCreated) != 0) link.Route();
            _diagram.Modified = true;
            _diagram.RaiseLinkCreated(link);
        }

        /// <summary>
        /// Points the link being drawn at the node (and row or anchor) under p, none where no node
        /// takes it, and asks the LinkCreating handlers; true when the link may end there.
        /// </summary>
        bool AimLink(DiagramLink link, PointF p)
        {
            var target = _diagram.GetNodeAt(p);
            if (target != null && (!target.AllowIncomingLinks || (target == link.Origin && !_diagram.AllowSelfLoops))) target = null;
            int row = -1;
            if (target is TableNode t)
            {
                int c = -1;
                if (!t.CellFromPoint(p, ref row, ref c)) row = -1;
            }
            else if (target?.AnchorPattern != null)
                row = target.AnchorPattern.Nearest(target.Bounds, p, true);
            link.Destination = target;
            link.DestinationIndex = row;
            return _diagram.ValidateLinkCreating(new LinkValidationEventArgs(link, p, -1)) && target != null;
        }

        void FinishLinkPoint(PointF p)
        {
            var link = (DiagramLink)_downItem;
            int i = ((LinkAdjustmentHandle)_downHandle).ControlPointIndex;
            bool isStart = i == 0, isEnd = i == link.ControlPoints.Count - 1;
            if (isStart || isEnd)
            {
                var target = _diagram.GetNodeAt(p);
                int row = -1;
                if (target is TableNode t) { int c = -1; if (!t.CellFromPoint(p, ref row, ref c)) row = -1; }
                bool ok = target != null && (isStart ? target.AllowOutgoingLinks : target.AllowIncomingLinks);
                if (!ok && !_diagram.AllowUnconnectedLinks)
                {
                    // back to where it was
                    var pts = _startLinkPoints[link];
                    link.ControlPoints.Clear(); link.ControlPoints.AddRange(pts); link.UpdateFromPoints(false);
                    return;
                }
                if (ok)
                {
                    if (isStart) { link.Origin = target; link.OriginIndex = row; }
                    else { link.Destination = target; link.DestinationIndex = row; }
                }
                link.UpdateFromPoints(true);
            }
            else link.UpdateFromPoints(false);
            _diagram.Modified = true;
            _diagram.RaiseLinkModified(link, p, i);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (_diagram == null) return;
            var p = ClientToDoc(e.Location);
            var item = _diagram.GetItemAt(p, false);
            if (item is TableNode table)
            {
                int r = -1, c = -1;
                if (table.CellFromPoint(p, ref r, ref c)) _diagram.RaiseCellDoubleClicked(table[c, r], p, e.Button);
            }
            if (item is DiagramNode node)
            {
                _diagram.RaiseNodeDoubleClicked(node, p, e.Button);
                if (AllowInplaceEdit && Behavior != Behavior.DoNothing && node is ShapeNode sn && !sn.Locked &&
                    _diagram.ValidateNodeTextEditing(new NodeValidationEventArgs(sn, p, null)))
                    BeginTextEdit(sn);
            }
            else if (item is DiagramLink link) _diagram.RaiseLinkDoubleClicked(link, p, e.Button);
            else _diagram.RaiseDoubleClicked(p, e.Button);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_diagram == null) return;
            if ((ModifierKeys & Keys.Control) != 0)
            {
                if (e.Delta > 0) ZoomIn(); else ZoomOut();
                return;
            }
            var vp = GetViewport();
            ScrollTo(_scrollX, _scrollY - Math.Sign(e.Delta) * vp.Height / 10);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_hoverNode != null) { _hoverNode = null; Invalidate(); }
        }

        #endregion

        #region text editing

        void BeginTextEdit(ShapeNode node)
        {
            EndTextEdit(false);
            _editItem = node;
            _editBox = new TextBox { Multiline = true, Text = node.Text, Bounds = DocToClient(node.Bounds) };
            _editBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape) { EndTextEdit(false); e.Handled = true; }
                else if (e.KeyCode == Keys.Enter && !e.Shift) { EndTextEdit(true); e.Handled = true; }
            };
            _editBox.LostFocus += (s, e) => EndTextEdit(true);
            Controls.Add(_editBox);
            _editBox.Focus();
        }

        void EndTextEdit(bool accept)
        {
            var box = _editBox;
            if (box == null) return;
            _editBox = null;
            if (accept && _editItem is ShapeNode sn && sn.Text != box.Text)
            {
                sn.Text = box.Text;
                _diagram.RaiseNodeModified(sn, PointF.Empty);
            }
            Controls.Remove(box);
            box.Dispose();
            _editItem = null;
        }

        #endregion

        #region keyboard

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || _diagram == null) return;
            if (e.KeyCode == Keys.Delete && Behavior != Behavior.DoNothing)
            {
                switch (DelKeyAction)
                {
                    case DelKeyAction.DeleteSelectedItems:
                        DeleteItems(_diagram.Selection.Items.ToList());
                        e.Handled = true;
                        break;
                    case DelKeyAction.DeleteActiveItem:
                        if (_diagram.ActiveItem != null) DeleteItems(new List<DiagramItem> { _diagram.ActiveItem });
                        e.Handled = true;
                        break;
                }
            }
            else if (e.KeyCode == Keys.Escape && _gesture != Gesture.None) CancelGesture();
        }

        void DeleteItems(List<DiagramItem> items)
        {
            foreach (var item in items)
            {
                if (item.Locked || item.Parent != _diagram) continue;
                if (item is DiagramNode n)
                {
                    if (_diagram.ValidateNodeDeleting(new NodeValidationEventArgs(n, PointF.Empty, null))) _diagram.Nodes.Remove(n);
                }
                else if (item is DiagramLink l)
                {
                    if (_diagram.ValidateLinkDeleting(new LinkValidationEventArgs(l, PointF.Empty, -1))) _diagram.Links.Remove(l);
                }
            }
            _diagram.Modified = true;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Delete) return true;
            return base.IsInputKey(keyData);
        }

        #endregion

        #region printing

        /// <summary>A print document that prints the diagram, scaled to fit each page.</summary>
        public PrintDocument CreatePrintDocument()
        {
            var doc = new PrintDocument { DocumentName = Name };
            doc.PrintPage += (s, e) =>
            {
                using (var bmp = _diagram.CreateImage(_diagram.GetImageArea(), 100, 150))
                {
                    var m = e.MarginBounds;
                    float scale = Math.Min((float)m.Width / bmp.Width * 150f / 100f, (float)m.Height / bmp.Height * 150f / 100f);
                    scale = Math.Min(scale, 150f / 100f);
                    float w = bmp.Width * 100f / 150f * scale, h = bmp.Height * 100f / 150f * scale;
                    e.Graphics.DrawImage(bmp, m.Left, m.Top, w, h);
                }
                // The whole diagram is scaled onto a single page here; MindFusion's own printing
                // can spread a diagram over several pages.
                e.HasMorePages = false;
            };
            return doc;
        }

        public void Print()
        {
            using (var doc = CreatePrintDocument()) doc.Print();
        }

        public void PrintPreview()
        {
            using (var doc = CreatePrintDocument())
            using (var dlg = new PrintPreviewDialog { Document = doc })
                dlg.ShowDialog(FindForm());
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_diagram != null) { _diagram.Repaint -= OnDiagramRepaint; _diagram.BoundsChanged -= OnDiagramBoundsChanged; }
                ToolTipControl.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
