// Stand-in for MindFusion diagramming: DiagramLink (a connection between two nodes, or between a
// node and a loose point) as the Structure Editor (parts 013-015) calls it.
// Written from those callers; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    /// <summary>The points a link runs through, from its start to its end.</summary>
    public class PointCollection : List<PointF>
    {
        public PointCollection() { }
        public PointCollection(IEnumerable<PointF> points) : base(points) { }
        public PointCollection(int capacity) : base(capacity) { }
        public PointCollection Clone() => new PointCollection(this);
        public PointF[] GetArray() => ToArray();
    }

    /// <summary>A link between two nodes.</summary>
    public class DiagramLink : DiagramItem
    {
        private DiagramNode _origin, _destination;
        private PointF _looseStart, _looseEnd;

        public DiagramLink(Diagram parent) : base(parent)
        {
            if (parent != null)
            {
                Shape = parent.LinkShape;
                SegmentCount = Math.Max(1, parent.LinkSegments);
                HeadShape = parent.LinkHeadShape ?? MindFusion.Diagramming.Shape.FromId("arrowClosed");
                HeadShapeSize = parent.LinkHeadShapeSize;
                CascadeOrientation = parent.LinkCascadeOrientation;
                AutoRoute = parent.RouteLinks;
            }
            else
            {
                HeadShape = MindFusion.Diagramming.Shape.FromId("arrowClosed");
            }
            BaseShape = ArrowHeads.None;
        }

        public DiagramLink(Diagram parent, DiagramNode origin, DiagramNode destination) : this(parent)
        {
            Origin = origin; Destination = destination;
        }

        public DiagramLink(Diagram parent, PointF origin, DiagramNode destination) : this(parent)
        {
            _looseStart = origin; Destination = destination;
        }

        public DiagramLink(Diagram parent, DiagramNode origin, PointF destination) : this(parent)
        {
            Origin = origin; _looseEnd = destination;
        }

        public DiagramNode Origin
        {
            get => _origin;
            set
            {
                if (_origin == value) return;
                _origin?.outgoing.Remove(this);
                _origin = value;
                if (_origin != null && Parent != null && Parent.Links.Contains(this)) _origin.outgoing.Add(this);
            }
        }

        public DiagramNode Destination
        {
            get => _destination;
            set
            {
                if (_destination == value) return;
                _destination?.incoming.Remove(this);
                _destination = value;
                if (_destination != null && Parent != null && Parent.Links.Contains(this)) _destination.incoming.Add(this);
            }
        }

        /// <summary>Row (table) or anchor index at the origin; -1 for none.</summary>
        public int OriginIndex { get => _originIndex; set { if (_originIndex == value) return; _originIndex = value; if (InDiagram) UpdateEnds(); } }
        /// <summary>Row (table) or anchor index at the destination; -1 for none.</summary>
        public int DestinationIndex { get => _destinationIndex; set { if (_destinationIndex == value) return; _destinationIndex = value; if (InDiagram) UpdateEnds(); } }
        private int _originIndex = -1, _destinationIndex = -1;
        bool InDiagram => Parent != null && Parent.Links.Contains(this);
        public int OriginAnchor { get => OriginIndex; set => OriginIndex = value; }
        public int DestinationAnchor { get => DestinationIndex; set => DestinationIndex = value; }

        public PointCollection ControlPoints { get; } = new PointCollection();

        public PointF StartPoint
        {
            get => ControlPoints.Count > 0 ? ControlPoints[0] : _looseStart;
            set { if (ControlPoints.Count > 0) ControlPoints[0] = value; _looseStart = value; }
        }

        public PointF EndPoint
        {
            get => ControlPoints.Count > 0 ? ControlPoints[ControlPoints.Count - 1] : _looseEnd;
            set { if (ControlPoints.Count > 0) ControlPoints[ControlPoints.Count - 1] = value; _looseEnd = value; }
        }

        public LinkShape Shape { get; set; } = LinkShape.Polyline;
        public int SegmentCount { get; set; } = 1;
        public Orientation CascadeOrientation { get; set; } = Orientation.Auto;
        public Shape HeadShape { get; set; }
        public Shape BaseShape { get; set; }
        public float HeadShapeSize { get; set; } = 3;
        public float BaseShapeSize { get; set; } = 3;
        public MindFusion.Drawing.Brush HeadBrush { get; set; }
        public MindFusion.Drawing.Pen HeadPen { get; set; }
        public bool AllowMoveStart { get; set; } = true;
        public bool AllowMoveEnd { get; set; } = true;
        public bool AutoRoute { get; set; }
        /// <summary>
        /// Dynamic and RetainForm are stored but never read in this stub. NodeMoved re-aims the
        /// ends the same way whatever they hold. In MindFusion, a dynamic link keeps joining the
        /// nearest points of its nodes as they move, and RetainForm keeps the link's shape when a
        /// node it connects is moved.
        /// </summary>
        public bool Dynamic { get; set; }
        public bool RetainForm { get; set; }
        public StringFormat TextFormat { get; set; } = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far };

        /// <summary>Whether both ends are attached to nodes.</summary>
        public bool IsConnected => _origin != null && _destination != null;

        /// <summary>The length of the path through the control points.</summary>
        public float Length
        {
            get
            {
                float len = 0;
                for (int i = 0; i + 1 < ControlPoints.Count; i++)
                {
                    float dx = ControlPoints[i + 1].X - ControlPoints[i].X, dy = ControlPoints[i + 1].Y - ControlPoints[i].Y;
                    len += (float)Math.Sqrt(dx * dx + dy * dy);
                }
                return len;
            }
        }

        /// <summary>Text labels placed along the link.</summary>
        public List<LinkLabel> Labels { get; } = new List<LinkLabel>();

        public LinkLabel AddLabel(LinkLabel label)
        {
            label.Link = this;
            Labels.Add(label);
            Invalidate();
            return label;
        }

        public LinkLabel AddLabel(string text)
        {
            return AddLabel(new LinkLabel { Text = text });
        }

        /// <summary>The point at a fraction (0..1) of the link's length.</summary>
        public PointF GetPointAt(float fraction)
        {
            if (ControlPoints.Count == 0) return StartPoint;
            float target = Math.Max(0, Math.Min(1, fraction)) * Length;
            for (int i = 0; i + 1 < ControlPoints.Count; i++)
            {
                var a = ControlPoints[i]; var b = ControlPoints[i + 1];
                float seg = (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
                if (target <= seg && seg > 0) return new PointF(a.X + (b.X - a.X) * target / seg, a.Y + (b.Y - a.Y) * target / seg);
                target -= seg;
            }
            return ControlPoints[ControlPoints.Count - 1];
        }

        /// <summary>The rectangle round the link's points.</summary>
        public RectangleF Bounds => GetBounds();

        public override RectangleF GetBounds()
        {
            var pts = ControlPoints.Count > 0 ? ControlPoints.ToList() : new List<PointF> { _looseStart, _looseEnd };
            float l = pts.Min(p => p.X), t = pts.Min(p => p.Y), r = pts.Max(p => p.X), b = pts.Max(p => p.Y);
            return RectangleF.FromLTRB(l, t, r, b);
        }

        #region geometry

        PointF Centre(DiagramNode n) => new PointF(n.Bounds.Left + n.Bounds.Width / 2, n.Bounds.Top + n.Bounds.Height / 2);

        /// <summary>Where the link leaves its origin / enters its destination, given the other end.</summary>
        internal PointF ComputeStart(PointF towards) => _origin != null ? _origin.GetLinkPoint(this, false, towards, OriginIndex) : _looseStart;
        internal PointF ComputeEnd(PointF towards) => _destination != null ? _destination.GetLinkPoint(this, true, towards, DestinationIndex) : _looseEnd;

        /// <summary>Sets the control points from the ends: straight, polyline or cascading.</summary>
        internal void UpdateEnds()
        {
            PointF start, end;
            var oc = _origin != null ? Centre(_origin) : _looseStart;
            var dc = _destination != null ? Centre(_destination) : _looseEnd;
            start = ComputeStart(_destination != null ? dc : _looseEnd);
            end = ComputeEnd(start);
            if (_origin != null) start = ComputeStart(end);
            BuildPoints(start, end);
        }

        void BuildPoints(PointF start, PointF end)
        {
            ControlPoints.Clear();
            _looseStart = _origin == null ? _looseStart : start;
            if (Shape == LinkShape.Cascading)
            {
                foreach (var p in Cascade(start, end, SegmentCount, CascadeOrientation)) ControlPoints.Add(p);
            }
            else
            {
                // A Bezier link takes this branch too, so it gets SegmentCount + 1 points evenly
                // spaced on the straight line between its ends. In MindFusion, a Bezier link has 3
                // * SegmentCount + 1 control points, which shape a curve.
                int n = Math.Max(1, SegmentCount);
                for (int i = 0; i <= n; i++)
                    ControlPoints.Add(new PointF(start.X + (end.X - start.X) * i / n, start.Y + (end.Y - start.Y) * i / n));
            }
        }

        /// <summary>An orthogonal path of 'segments' segments between two points.</summary>
        internal static List<PointF> Cascade(PointF start, PointF end, int segments, Orientation orientation)
        {
            bool horizontal = orientation != Orientation.Vertical &&
                              (orientation == Orientation.Horizontal || Math.Abs(end.X - start.X) >= Math.Abs(end.Y - start.Y));
            var pts = new List<PointF> { start };
            int n = Math.Max(1, segments);
            if (n == 1) { pts.Add(end); return pts; }
            // legs alternate, starting with the first orientation; the legs of each direction
            // share the distance evenly
            int first = (n + 1) / 2, second = n / 2;
            int fiH = 0, siV = 0;
            float x = start.X, y = start.Y;
            for (int k = 0; k < n; k++)
            {
                bool alongFirst = k % 2 == 0;
                if (alongFirst) { if (horizontal) x = start.X + (end.X - start.X) * (++fiH) / first; else y = start.Y + (end.Y - start.Y) * (++fiH) / first; }
                else { if (horizontal) y = start.Y + (end.Y - start.Y) * (++siV) / second; else x = start.X + (end.X - start.X) * (++siV) / second; }
                pts.Add(new PointF(x, y));
            }
            pts[pts.Count - 1] = end;
            return pts;
        }

        /// <summary>Rebuilds the link from its control points (ends re-attached to the nodes).</summary>
        public void UpdateFromPoints() => UpdateFromPoints(true);

        /// <summary>Rebuilds the link from its control points; with updateGroups the ends snap back onto their nodes.</summary>
        public void UpdateFromPoints(bool updateGroups) => UpdateFromPoints(updateGroups, false);

        public void UpdateFromPoints(bool updateGroups, bool updateSegments)
        {
            if (ControlPoints.Count == 0) { UpdateEnds(); return; }
            SegmentCount = Math.Max(1, ControlPoints.Count - 1);
            if (updateGroups && ControlPoints.Count >= 2)
            {
                if (_origin != null) ControlPoints[0] = ComputeStart(ControlPoints[1]);
                if (_destination != null) ControlPoints[ControlPoints.Count - 1] = ComputeEnd(ControlPoints[ControlPoints.Count - 2]);
            }
            _looseStart = ControlPoints[0];
            _looseEnd = ControlPoints[ControlPoints.Count - 1];
            Invalidate();
        }

        /// <summary>Called when an end node moved or was resized.</summary>
        internal void NodeMoved(DiagramNode node)
        {
            var d = Parent;
            if (d != null && AutoRoute && d.RouteLinks && (d.RoutingOptions.TriggerRerouting & RerouteLinks.MovingNodes) != 0)
            {
                Route();
                return;
            }
            if (ControlPoints.Count < 2 || Shape == LinkShape.Cascading)
            {
                if (Shape == LinkShape.Cascading && ControlPoints.Count >= 2)
                {
                    var start = _origin != null ? ComputeStart(ControlPoints[1]) : ControlPoints[0];
                    var end = _destination != null ? ComputeEnd(ControlPoints[ControlPoints.Count - 2]) : ControlPoints[ControlPoints.Count - 1];
                    BuildPoints(start, end);
                }
                else UpdateEnds();
            }
            else if (ControlPoints.Count == 2)
            {
                UpdateEnds();
            }
            else
            {
                // the inner points stay; the ends follow the nodes
                if (_origin != null) ControlPoints[0] = ComputeStart(ControlPoints[1]);
                if (_destination != null) ControlPoints[ControlPoints.Count - 1] = ComputeEnd(ControlPoints[ControlPoints.Count - 2]);
            }
            Invalidate();
        }

        internal void Translate(float dx, float dy)
        {
            for (int i = 0; i < ControlPoints.Count; i++) ControlPoints[i] = new PointF(ControlPoints[i].X + dx, ControlPoints[i].Y + dy);
            _looseStart = new PointF(_looseStart.X + dx, _looseStart.Y + dy);
            _looseEnd = new PointF(_looseEnd.X + dx, _looseEnd.Y + dy);
        }

        /// <summary>Routes the link orthogonally round its end nodes.</summary>
        public void Route()
        {
            var d = Parent;
            var opt = d?.RoutingOptions ?? new RoutingOptions();
            var pts = Router.Route(this, opt, d);
            ControlPoints.Clear();
            ControlPoints.AddRange(pts);
            SegmentCount = Math.Max(1, ControlPoints.Count - 1);
            _looseStart = ControlPoints[0];
            _looseEnd = ControlPoints[ControlPoints.Count - 1];
            d?.RaiseLinkRouted(this);
            Invalidate();
        }

        #endregion

        #region hit testing

        public override bool ContainsPoint(PointF point)
        {
            float tol = Parent?.LinkHitDistance ?? 2;
            for (int i = 0; i + 1 < ControlPoints.Count; i++)
                if (DistanceToSegment(point, ControlPoints[i], ControlPoints[i + 1]) <= tol) return true;
            return false;
        }

        internal static float DistanceToSegment(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y;
            float len2 = dx * dx + dy * dy;
            float t = len2 <= 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2));
            float x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }

        public override AdjustmentHandle HitTestHandle(PointF point)
        {
            float size = Parent?.AdjustmentHandlesSize ?? 2;
            for (int i = 0; i < ControlPoints.Count; i++)
            {
                if (i == 0 && !AllowMoveStart) continue;
                if (i == ControlPoints.Count - 1 && !AllowMoveEnd) continue;
                if (Math.Abs(ControlPoints[i].X - point.X) <= size && Math.Abs(ControlPoints[i].Y - point.Y) <= size)
                    return new LinkAdjustmentHandle(i);
            }
            return ContainsPoint(point) ? new LinkAdjustmentHandle(-1) : null;
        }

        #endregion

        #region drawing

        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            if (ControlPoints.Count < 2) return;
            var pts = ControlPoints.ToArray();
            using (var pen = Pen.CreateGdiPen())
            {
                var crossings = Parent?.LinkCrossings ?? LinkCrossings.Straight;
                if (crossings == LinkCrossings.Straight || Parent == null)
                    graphics.DrawLines(pen, pts);
                else
                    DrawWithCrossings(graphics, pen, pts, crossings, Parent.CrossingRadius > 0 ? Parent.CrossingRadius : 1.5f);

                var headBrush = (HeadBrush ?? OwnBrush ?? new MindFusion.Drawing.SolidBrush(Pen.Color)).CreateGdiBrush(GetBounds());
                try
                {
                    using (var headPen = (HeadPen ?? Pen).CreateGdiPen())
                    {
                        headPen.DashStyle = DashStyle.Solid;
                        HeadShape?.DrawHead(graphics, pts[pts.Length - 2], pts[pts.Length - 1], HeadShapeSize, headPen, headBrush);
                        BaseShape?.DrawHead(graphics, pts[1], pts[0], BaseShapeSize, headPen, headBrush);
                    }
                }
                finally { headBrush.Dispose(); }
            }
            foreach (var label in Labels) label.Draw(graphics);
            if (!string.IsNullOrEmpty(Text))
            {
                int mid = (pts.Length - 1) / 2;
                var a = pts[mid]; var b = pts[mid + 1];
                var c = new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2);
                using (var tb = TextBrush.CreateGdiBrush(GetBounds()))
                    graphics.DrawString(Text, Font, tb, new RectangleF(c.X - 50, c.Y - 20, 100, 20), TextFormat);
            }
        }

        /// <summary>Draws the segments, marking crossings with links that lie below this one.</summary>
        void DrawWithCrossings(IGraphics g, System.Drawing.Pen pen, PointF[] pts, LinkCrossings mode, float radius)
        {
            var below = Parent.Links.Where(l => l != this && l.Visible && Parent.IsBelow(l, this) && l.ControlPoints.Count > 1).ToList();
            for (int i = 0; i + 1 < pts.Length; i++)
            {
                var a = pts[i]; var b = pts[i + 1];
                float len = (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
                if (len <= 0) continue;
                var ts = new List<float>();
                foreach (var other in below)
                    for (int j = 0; j + 1 < other.ControlPoints.Count; j++)
                        if (Intersect(a, b, other.ControlPoints[j], other.ControlPoints[j + 1], out float t))
                        {
                            float dist = t * len;
                            if (dist > radius && len - dist > radius) ts.Add(t);
                        }
                if (ts.Count == 0) { g.DrawLine(pen, a, b); continue; }
                ts.Sort();
                float ux = (b.X - a.X) / len, uy = (b.Y - a.Y) / len;
                var cur = a;
                foreach (var t in ts)
                {
                    var c = new PointF(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
                    var p1 = new PointF(c.X - ux * radius, c.Y - uy * radius);
                    var p2 = new PointF(c.X + ux * radius, c.Y + uy * radius);
                    if (Dist(cur, c) < radius) continue;      // crossings closer than the radius merge
                    g.DrawLine(pen, cur, p1);
                    if (mode == LinkCrossings.Arcs)
                    {
                        float angle = (float)(Math.Atan2(uy, ux) * 180 / Math.PI);
                        g.DrawArc(pen, new RectangleF(c.X - radius, c.Y - radius, radius * 2, radius * 2), angle + 180, 180);
                    }
                    cur = p2;
                }
                g.DrawLine(pen, cur, b);
            }
        }

        static float Dist(PointF a, PointF b) => (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));

        static bool Intersect(PointF a, PointF b, PointF c, PointF d, out float t)
        {
            t = 0;
            float rX = b.X - a.X, rY = b.Y - a.Y, sX = d.X - c.X, sY = d.Y - c.Y;
            float den = rX * sY - rY * sX;
            if (Math.Abs(den) < 1e-6) return false;
            float qpX = c.X - a.X, qpY = c.Y - a.Y;
            t = (qpX * sY - qpY * sX) / den;
            float u = (qpX * rY - qpY * rX) / den;
            return t > 0 && t < 1 && u > 0 && u < 1;
        }

        public override void DrawHandles(IGraphics graphics, HandlesVisualStyle style)
        {
            float size = Parent?.AdjustmentHandlesSize ?? 2;
            using (var fill = new System.Drawing.SolidBrush(Color.White))
            using (var pen = new System.Drawing.Pen(Color.Black, 0))
            {
                for (int i = 0; i < ControlPoints.Count; i++)
                {
                    var p = ControlPoints[i];
                    var r = new RectangleF(p.X - size / 2, p.Y - size / 2, size, size);
                    graphics.FillRectangle(fill, r);
                    graphics.DrawRectangle(pen, r);
                }
            }
        }

        #endregion

        internal void AttachToNodes()
        {
            if (_origin != null && !_origin.outgoing.Contains(this)) _origin.outgoing.Add(this);
            if (_destination != null && !_destination.incoming.Contains(this)) _destination.incoming.Add(this);
        }

        internal override void OnRemove()
        {
            _origin?.outgoing.Remove(this);
            _destination?.incoming.Remove(this);
        }
    }

    public enum RelativeToLink { Segment, ControlPoint, LinkLength }

    /// <summary>A text label placed along a link.</summary>
    public class LinkLabel
    {
        private float _position = 0.5f;

        public DiagramLink Link { get; internal set; }
        public string Text { get; set; } = string.Empty;
        public Font Font { get; set; }
        public MindFusion.Drawing.Brush Brush { get; set; }
        public MindFusion.Drawing.Brush TextBrush { get; set; } = new MindFusion.Drawing.SolidBrush(Color.Black);
        /// <summary>
        /// AutoArrange is stored but never read in this stub, so labels are never moved to avoid
        /// other items as MindFusion's auto-arranged labels are.
        /// </summary>
        public bool AutoArrange { get; set; }
        public bool EnableWrap { get; set; }
        public RelativeToLink RelativeTo { get; set; } = RelativeToLink.LinkLength;
        public StringAlignment HorizontalAlign { get; set; } = StringAlignment.Center;
        public StringAlignment VerticalAlign { get; set; } = StringAlignment.Center;
        public object Tag { get; set; }

        /// <summary>Places the label at a fraction (0..1) of the link's length.</summary>
        public void SetLinkLengthPosition(float position)
        {
            RelativeTo = RelativeToLink.LinkLength;
            _position = position;
        }

        internal void Draw(IGraphics g)
        {
            if (Link == null || string.IsNullOrEmpty(Text)) return;
            var font = Font ?? Link.Font;
            // RelativeTo is not consulted here, so the label always sits at a fraction of the
            // link's length, even when RelativeTo is Segment or ControlPoint. MindFusion places
            // labels relative to a segment or a control point when RelativeTo says so.
            var p = Link.GetPointAt(_position);
            var size = g.MeasureString(Text, font, EnableWrap ? 40 : int.MaxValue, StringFormat.GenericDefault);
            float x = HorizontalAlign == StringAlignment.Near ? p.X : HorizontalAlign == StringAlignment.Far ? p.X - size.Width : p.X - size.Width / 2;
            float y = VerticalAlign == StringAlignment.Near ? p.Y : VerticalAlign == StringAlignment.Far ? p.Y - size.Height : p.Y - size.Height / 2;
            var r = new RectangleF(x, y, size.Width, size.Height);
            if (Brush != null) using (var b = Brush.CreateGdiBrush(r)) g.FillRectangle(b, r);
            using (var tb = (TextBrush ?? new MindFusion.Drawing.SolidBrush(Color.Black)).CreateGdiBrush(r))
                g.DrawString(Text, font, tb, r, StringFormat.GenericDefault);
        }
    }
}
