// Stand-in for MindFusion diagramming: anchor points, adjustment handles and the handle painter
// (InternalUtils.DrawSelHandles) that the Structure Editor (parts 013-015) uses.
// Written from those callers; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    /// <summary>A point on a node (in percent of its bounds) where links may attach.</summary>
    [Serializable]
    public class AnchorPoint
    {
        public AnchorPoint(float x, float y) : this(x, y, true, true) { }
        public AnchorPoint(float x, float y, bool allowIncoming, bool allowOutgoing)
        {
            X = x; Y = y; AllowIncoming = allowIncoming; AllowOutgoing = allowOutgoing;
        }
        public AnchorPoint(float x, float y, bool allowIncoming, bool allowOutgoing, MarkStyle markStyle)
            : this(x, y, allowIncoming, allowOutgoing) { MarkStyle = markStyle; }

        public float X { get; set; }
        public float Y { get; set; }
        public bool AllowIncoming { get; set; }
        public bool AllowOutgoing { get; set; }
        public MarkStyle MarkStyle { get; set; }
        public Color Color { get; set; } = Color.Black;
        public object Tag { get; set; }

        /// <summary>The position of the point in a rectangle.</summary>
        public PointF GetPos(RectangleF rect) => new PointF(rect.Left + rect.Width * X / 100f, rect.Top + rect.Height * Y / 100f);
    }

    /// <summary>A set of anchor points shared by nodes (or by every row of a table).</summary>
    [Serializable]
    public class AnchorPattern
    {
        public AnchorPattern(IEnumerable<AnchorPoint> points) { Points = new List<AnchorPoint>(points ?? Enumerable.Empty<AnchorPoint>()); }
        public AnchorPattern(AnchorPoint[] points) : this((IEnumerable<AnchorPoint>)points) { }
        public List<AnchorPoint> Points { get; }

        /// <summary>Index of the point nearest to a position among those that allow the direction; -1 if none.</summary>
        internal int Nearest(RectangleF rect, PointF target, bool incoming)
        {
            int best = -1; float bestDist = float.MaxValue;
            for (int i = 0; i < Points.Count; i++)
            {
                var p = Points[i];
                if (incoming ? !p.AllowIncoming : !p.AllowOutgoing) continue;
                var pos = p.GetPos(rect);
                float d = (pos.X - target.X) * (pos.X - target.X) + (pos.Y - target.Y) * (pos.Y - target.Y);
                if (d < bestDist) { bestDist = d; best = i; }
            }
            return best;
        }
    }

    /// <summary>A handle of an item that the mouse can drag.</summary>
    public abstract class AdjustmentHandle
    {
        public abstract bool IsMoveHandle();
    }

    /// <summary>A handle of a node: move, rotate or one of the eight resize handles.</summary>
    public class NodeAdjustmentHandle : AdjustmentHandle
    {
        public NodeAdjustmentHandle(NodeHandleType type) { HandleType = type; }
        public NodeHandleType HandleType { get; }
        public override bool IsMoveHandle() => HandleType == NodeHandleType.Move;
        public override string ToString() => HandleType.ToString();
    }

    /// <summary>A handle of a link: one of its control points, or the whole link.</summary>
    public class LinkAdjustmentHandle : AdjustmentHandle
    {
        public LinkAdjustmentHandle(int controlPointIndex) { ControlPointIndex = controlPointIndex; }
        /// <summary>Index of the control point; -1 moves the whole link.</summary>
        public int ControlPointIndex { get; }
        public override bool IsMoveHandle() => ControlPointIndex < 0;
    }

    /// <summary>How selection handles look.</summary>
    public class HandlesVisualStyle
    {
        public MindFusion.Drawing.Brush HandleBrush { get; set; } = new MindFusion.Drawing.SolidBrush(Color.White);
        public MindFusion.Drawing.Brush PatternBrush { get; set; } = new MindFusion.Drawing.SolidBrush(Color.Black);
        public MindFusion.Drawing.Pen HandlePen { get; set; } = new MindFusion.Drawing.Pen(Color.Black);
    }

    /// <summary>Painting helpers shared by items and the parts' own handle drawing.</summary>
    public static class InternalUtils
    {
        static readonly NodeHandleType[] ResizeTypes =
        {
            NodeHandleType.ResizeTopLeft, NodeHandleType.ResizeTopRight, NodeHandleType.ResizeBottomRight, NodeHandleType.ResizeBottomLeft,
            NodeHandleType.ResizeTopCenter, NodeHandleType.ResizeMiddleRight, NodeHandleType.ResizeBottomCenter, NodeHandleType.ResizeMiddleLeft
        };

        internal static AdjustmentHandles Flag(NodeHandleType t) => t == NodeHandleType.None ? AdjustmentHandles.None : (AdjustmentHandles)(1 << (int)t);

        /// <summary>Centre of a resize handle on a rectangle.</summary>
        internal static PointF HandlePos(RectangleF r, NodeHandleType t)
        {
            switch (t)
            {
                case NodeHandleType.ResizeTopLeft: return new PointF(r.Left, r.Top);
                case NodeHandleType.ResizeTopRight: return new PointF(r.Right, r.Top);
                case NodeHandleType.ResizeBottomRight: return new PointF(r.Right, r.Bottom);
                case NodeHandleType.ResizeBottomLeft: return new PointF(r.Left, r.Bottom);
                case NodeHandleType.ResizeTopCenter: return new PointF(r.Left + r.Width / 2, r.Top);
                case NodeHandleType.ResizeMiddleRight: return new PointF(r.Right, r.Top + r.Height / 2);
                case NodeHandleType.ResizeBottomCenter: return new PointF(r.Left + r.Width / 2, r.Bottom);
                case NodeHandleType.ResizeMiddleLeft: return new PointF(r.Left, r.Top + r.Height / 2);
                case NodeHandleType.Rotate: return new PointF(r.Left + r.Width / 2, r.Top - 6);
                default: return new PointF(r.Left + r.Width / 2, r.Top + r.Height / 2);
            }
        }

        internal static IEnumerable<NodeHandleType> ResizeHandles => ResizeTypes;

        /// <summary>Draws the selection frame and handles of a node.</summary>
        public static void DrawSelHandles(IGraphics graphics, HandlesVisualStyle style, HandlesVisualStyle disabledStyle,
            RectangleF bounds, float rotationAngle, AdjustmentHandles enabledHandles, bool showDisabledHandles,
            HandlesStyle handlesStyle, float handleSize, RenderOptions options)
        {
            // This stub ignores disabledStyle and options. Disabled handles shown through
            // showDisabledHandles are always filled gray, whereas MindFusion paints them with the
            // disabled visual style.
            style = style ?? new HandlesVisualStyle();
            var state = graphics.Transform;
            try
            {
                if (rotationAngle != 0)
                {
                    var c = new PointF(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
                    graphics.TranslateTransform(c.X, c.Y);
                    graphics.RotateTransform(rotationAngle);
                    graphics.TranslateTransform(-c.X, -c.Y);
                }
                var basic = (HandlesStyle)((int)handlesStyle & 0xff);
                using (var framePen = new System.Drawing.Pen(style.PatternBrush?.MainColor ?? Color.Black, 0) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                {
                    if (basic == HandlesStyle.InvisibleMove) return;
                    if (basic == HandlesStyle.HatchHandles || basic == HandlesStyle.HatchHandles2 || basic == HandlesStyle.HatchHandles3
                        || basic == HandlesStyle.HatchFrame)
                    {
                        // a hatched frame round the node
                        using (var hatch = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal,
                                   style.PatternBrush?.MainColor ?? Color.Black, Color.Transparent))
                        {
                            float w = handleSize / 2;
                            graphics.FillRectangle(hatch, bounds.Left - w, bounds.Top - w, bounds.Width + 2 * w, w);
                            graphics.FillRectangle(hatch, bounds.Left - w, bounds.Bottom, bounds.Width + 2 * w, w);
                            graphics.FillRectangle(hatch, bounds.Left - w, bounds.Top, w, bounds.Height);
                            graphics.FillRectangle(hatch, bounds.Right, bounds.Top, w, bounds.Height);
                        }
                    }
                    else graphics.DrawRectangle(framePen, bounds);
                }
                if (basic == HandlesStyle.MoveOnly || basic == HandlesStyle.HatchFrame) return;
                // Handles are outlined with a fixed black pen here and style.HandlePen is never
                // read, unlike MindFusion, which strokes handles with that pen.
                using (var fill = (style.HandleBrush ?? new MindFusion.Drawing.SolidBrush(Color.White)).CreateGdiBrush(bounds))
                using (var pen = new System.Drawing.Pen(Color.Black, 0))
                using (var disabledFill = new System.Drawing.SolidBrush(Color.Gray))
                {
                    foreach (var t in ResizeTypes)
                    {
                        bool enabled = (enabledHandles & Flag(t)) != 0;
                        if (!enabled && !showDisabledHandles) continue;
                        var p = HandlePos(bounds, t);
                        var r = new RectangleF(p.X - handleSize / 2, p.Y - handleSize / 2, handleSize, handleSize);
                        graphics.FillRectangle(enabled ? fill : disabledFill, r);
                        graphics.DrawRectangle(pen, r);
                    }
                    if ((enabledHandles & AdjustmentHandles.Rotate) != 0 || basic == HandlesStyle.RotationHandleWithStem)
                    {
                        if ((enabledHandles & AdjustmentHandles.Rotate) != 0)
                        {
                            var p = HandlePos(bounds, NodeHandleType.Rotate);
                            graphics.DrawLine(pen, p.X, p.Y, p.X, bounds.Top);
                            graphics.FillEllipse(fill, p.X - handleSize / 2, p.Y - handleSize / 2, handleSize, handleSize);
                        }
                    }
                }
            }
            finally
            {
                graphics.Transform = state;
            }
        }

        /// <summary>Which handle of a node lies under a point (null if none).</summary>
        internal static AdjustmentHandle HitTestNodeHandles(RectangleF bounds, PointF point, AdjustmentHandles enabled, HandlesStyle style, float handleSize)
        {
            var basic = (HandlesStyle)((int)style & 0xff);
            if (basic != HandlesStyle.MoveOnly && basic != HandlesStyle.InvisibleMove && basic != HandlesStyle.HatchFrame)
            {
                float tol = handleSize / 2 + 0.5f;
                foreach (var t in ResizeTypes)
                {
                    if ((enabled & Flag(t)) == 0) continue;
                    var p = HandlePos(bounds, t);
                    if (Math.Abs(p.X - point.X) <= tol && Math.Abs(p.Y - point.Y) <= tol) return new NodeAdjustmentHandle(t);
                }
            }
            // No rotation handle is hit-tested in this stub even when Rotate is enabled, so it
            // cannot be dragged. In MindFusion an enabled rotation handle rotates the node.
            if ((enabled & AdjustmentHandles.Move) != 0)
            {
                var r = bounds;
                if (basic == HandlesStyle.HatchHandles || basic == HandlesStyle.HatchHandles2 || basic == HandlesStyle.HatchHandles3)
                    r.Inflate(handleSize / 2, handleSize / 2);
                if (r.Contains(point)) return new NodeAdjustmentHandle(NodeHandleType.Move);
            }
            return null;
        }
    }
}
