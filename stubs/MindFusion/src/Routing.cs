// Stand-in for MindFusion diagramming: RoutingOptions and a simple orthogonal link router, as the
// Structure Editor (parts 013-015) asks for them. Written from those callers; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MindFusion.Diagramming
{
    /// <summary>Settings of the link router.</summary>
    public class RoutingOptions
    {
        public Anchoring Anchoring { get; set; } = Anchoring.Keep;
        public bool DontOptimizeLongRoutes { get; set; }
        public Orientation StartOrientation { get; set; } = Orientation.Auto;
        public Orientation EndOrientation { get; set; } = Orientation.Auto;
        public byte NodeVicinityCost { get; set; } = 20;
        public byte NodeVicinitySize { get; set; } = 14;
        public byte LengthCost { get; set; } = 5;
        public byte CrossingCost { get; set; } = 20;
        public byte TurnCost { get; set; } = 10;
        public float GridSize { get; set; } = 4;
        public RerouteLinks TriggerRerouting { get; set; } = RerouteLinks.WhenCreated | RerouteLinks.WhenModified;
    }

    /// <summary>Makes an orthogonal route between the ends of a link.</summary>
    internal static class Router
    {
        /// <summary>
        /// Only GridSize and StartOrientation are taken from the options, and the diagram is not
        /// used. The route therefore does not avoid other nodes and ignores the cost settings,
        /// unlike MindFusion's router, which searches for a path around nodes weighted by those
        /// costs.
        /// </summary>
        internal static List<PointF> Route(DiagramLink link, RoutingOptions options, Diagram diagram)
        {
            float stub = Math.Max(options.GridSize, 2f);
            var origin = link.Origin;
            var dest = link.Destination;

            // the ends: anchors facing each other
            var oc = origin != null ? Centre(origin.Bounds) : link.StartPoint;
            var dc = dest != null ? Centre(dest.Bounds) : link.EndPoint;
            PointF start = link.ComputeStart(dc);
            PointF end = link.ComputeEnd(start);
            if (origin != null) start = link.ComputeStart(end);

            bool horizontal = options.StartOrientation != Orientation.Vertical;
            var pts = new List<PointF> { start };
            if (horizontal)
            {
                // leave each node away from its centre
                float dirS = origin == null ? Math.Sign(end.X - start.X) : (start.X >= oc.X ? 1 : -1);
                float dirE = dest == null ? Math.Sign(start.X - end.X) : (end.X >= dc.X ? 1 : -1);
                if (dirS == 0) dirS = 1;
                if (dirE == 0) dirE = -1;
                var ps = new PointF(start.X + dirS * stub, start.Y);
                var pe = new PointF(end.X + dirE * stub, end.Y);
                bool forward = dirS > 0 ? ps.X <= pe.X : ps.X >= pe.X;
                if (forward && dirS == -dirE)
                {
                    float midX = (ps.X + pe.X) / 2;
                    pts.Add(new PointF(midX, start.Y));
                    pts.Add(new PointF(midX, end.Y));
                }
                else
                {
                    // go round: out, along a free horizontal line between or below the nodes, in
                    float midY;
                    var ob = origin?.Bounds ?? new RectangleF(start, SizeF.Empty);
                    var db = dest?.Bounds ?? new RectangleF(end, SizeF.Empty);
                    if (ob.Bottom + stub <= db.Top) midY = (ob.Bottom + db.Top) / 2;
                    else if (db.Bottom + stub <= ob.Top) midY = (db.Bottom + ob.Top) / 2;
                    else midY = Math.Max(ob.Bottom, db.Bottom) + stub;
                    pts.Add(ps);
                    pts.Add(new PointF(ps.X, midY));
                    pts.Add(new PointF(pe.X, midY));
                    pts.Add(pe);
                }
            }
            else
            {
                float midY = (start.Y + end.Y) / 2;
                pts.Add(new PointF(start.X, midY));
                pts.Add(new PointF(end.X, midY));
            }
            pts.Add(end);
            return Simplify(pts);
        }

        static PointF Centre(RectangleF r) => new PointF(r.Left + r.Width / 2, r.Top + r.Height / 2);

        /// <summary>Drops repeated points and points in the middle of a straight run.</summary>
        static List<PointF> Simplify(List<PointF> pts)
        {
            var res = new List<PointF>();
            foreach (var p in pts)
                if (res.Count == 0 || res[res.Count - 1] != p) res.Add(p);
            for (int i = res.Count - 2; i >= 1; i--)
            {
                var a = res[i - 1]; var b = res[i]; var c = res[i + 1];
                if ((a.X == b.X && b.X == c.X) || (a.Y == b.Y && b.Y == c.Y)) res.RemoveAt(i);
            }
            if (res.Count == 1) res.Add(res[0]);
            return res;
        }
    }
}
