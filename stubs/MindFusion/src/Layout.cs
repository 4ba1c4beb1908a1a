// Stand-in for MindFusion diagramming (MindFusion.Diagramming.Layout): a plain layered layout along
// the link direction, as the Structure Editor (part 013) calls it. Written from those callers; not
// the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MindFusion.Diagramming.Layout
{
    public enum Direction { Straight, Reversed }

    public enum LayeredLayoutLinkType { Straight, Cascading, Curved }

    /// <summary>Places the nodes in layers so that links run from one layer to the next.</summary>
    public class LayeredLayout : IDisposable
    {
        public Direction Direction { get; set; } = Direction.Straight;
        public Orientation Orientation { get; set; } = Orientation.Vertical;
        public float NodeDistance { get; set; } = 20;
        public float LayerDistance { get; set; } = 20;
        public LayeredLayoutLinkType LinkType { get; set; } = LayeredLayoutLinkType.Straight;
        /// <summary>
        /// EnforceLinkFlow and Anchoring are never read by this stub's Arrange, so setting them
        /// changes nothing here, unlike MindFusion's LayeredLayout, where both are layout settings
        /// that Arrange honours.
        /// </summary>
        public bool EnforceLinkFlow { get; set; }
        public Anchoring Anchoring { get; set; } = Anchoring.Ignore;
        public float XGap { get; set; } = 10;
        public float YGap { get; set; } = 10;

        public bool Arrange(Diagram diagram)
        {
            if (diagram == null) throw new ArgumentNullException(nameof(diagram));
            // only nodes that are not attached to another node take part
            var nodes = diagram.Nodes.Where(n => n.Visible && n.MasterGroup == null).ToList();
            if (nodes.Count == 0) return false;
            var set = new HashSet<DiagramNode>(nodes);
            var edges = diagram.Links.Where(l => l.Origin != null && l.Destination != null && l.Origin != l.Destination &&
                                                 set.Contains(l.Origin) && set.Contains(l.Destination))
                                     .Select(l => Direction == Direction.Straight ? Tuple.Create(l.Origin, l.Destination) : Tuple.Create(l.Destination, l.Origin))
                                     .Distinct().ToList();

            // longest-path layering; links that close a cycle are ignored
            var layer = nodes.ToDictionary(n => n, n => 0);
            var order = TopologicalOrder(nodes, edges, out var acyclic);
            foreach (var n in order)
                foreach (var e in acyclic.Where(e => e.Item1 == n))
                    layer[e.Item2] = Math.Max(layer[e.Item2], layer[n] + 1);

            // order within each layer by the mean position of the predecessors (one sweep)
            var layers = layer.GroupBy(kv => kv.Value).OrderBy(g => g.Key).Select(g => g.Select(kv => kv.Key).ToList()).ToList();
            var position = new Dictionary<DiagramNode, float>();
            foreach (var l in layers)
            {
                var sorted = l.Select(n =>
                {
                    var preds = acyclic.Where(e => e.Item2 == n && position.ContainsKey(e.Item1)).Select(e => position[e.Item1]).ToList();
                    return new { n, key = preds.Count > 0 ? preds.Average() : (Orientation == Orientation.Horizontal ? n.Bounds.Top : n.Bounds.Left) };
                }).OrderBy(x => x.key).Select(x => x.n).ToList();
                for (int i = 0; i < sorted.Count; i++) position[sorted[i]] = i;
                l.Clear(); l.AddRange(sorted);
            }

            // place: layers one after another along the flow
            var origin = new PointF(diagram.Bounds.Left + XGap, diagram.Bounds.Top + YGap);
            float along = Orientation == Orientation.Horizontal ? origin.X : origin.Y;
            foreach (var l in layers)
            {
                float across = Orientation == Orientation.Horizontal ? origin.Y : origin.X;
                float thickness = 0;
                foreach (var n in l)
                {
                    var b = n.Bounds;
                    var r = Orientation == Orientation.Horizontal
                        ? new RectangleF(along, across, b.Width, b.Height)
                        : new RectangleF(across, along, b.Width, b.Height);
                    n.Bounds = r;
                    across += (Orientation == Orientation.Horizontal ? b.Height : b.Width) + NodeDistance;
                    thickness = Math.Max(thickness, Orientation == Orientation.Horizontal ? b.Width : b.Height);
                }
                along += thickness + LayerDistance;
            }

            // links
            foreach (var link in diagram.Links.Where(l => (l.Origin == null || set.Contains(l.Origin)) && (l.Destination == null || set.Contains(l.Destination))))
            {
                // Curved is handled like Straight here: the link gets one segment and its shape is
                // left as it was, whereas MindFusion's LayeredLayout gives Curved links a curved
                // shape.
                if (LinkType == LayeredLayoutLinkType.Cascading)
                {
                    link.Shape = LinkShape.Cascading;
                    link.CascadeOrientation = Orientation == Orientation.Horizontal ? Orientation.Horizontal : Orientation.Vertical;
                    if (link.SegmentCount < 3) link.SegmentCount = 3;
                }
                else link.SegmentCount = 1;
                link.UpdateEnds();
            }
            diagram.Invalidate();
            return true;
        }

        static List<DiagramNode> TopologicalOrder(List<DiagramNode> nodes, List<Tuple<DiagramNode, DiagramNode>> edges,
                                                  out List<Tuple<DiagramNode, DiagramNode>> acyclic)
        {
            var state = nodes.ToDictionary(n => n, n => 0);   // 0 new, 1 on stack, 2 done
            var result = new List<DiagramNode>();
            var kept = new List<Tuple<DiagramNode, DiagramNode>>();
            var outgoing = nodes.ToDictionary(n => n, n => edges.Where(e => e.Item1 == n).ToList());
            foreach (var start in nodes)
            {
                if (state[start] != 0) continue;
                var stack = new Stack<Tuple<DiagramNode, int>>();
                stack.Push(Tuple.Create(start, 0));
                state[start] = 1;
                while (stack.Count > 0)
                {
                    var top = stack.Pop();
                    var n = top.Item1; int i = top.Item2;
                    if (i < outgoing[n].Count)
                    {
                        stack.Push(Tuple.Create(n, i + 1));
                        var e = outgoing[n][i];
                        if (state[e.Item2] == 1) continue;          // back edge: closes a cycle
                        kept.Add(e);
                        if (state[e.Item2] == 0) { state[e.Item2] = 1; stack.Push(Tuple.Create(e.Item2, 0)); }
                    }
                    else { state[n] = 2; result.Add(n); }
                }
            }
            result.Reverse();
            acyclic = kept;
            return result;
        }

        public void Dispose() { }
    }
}
