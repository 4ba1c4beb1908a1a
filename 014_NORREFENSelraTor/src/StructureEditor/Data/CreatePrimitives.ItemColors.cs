/*
 * Builds orthogonal link routes and applies colours and stacking order to diagram items.
 * NormalizeControlPoints snaps points to the grid, reduces them to corners, and makes the route
 * start and end horizontally. The colour setters first try to update the model object found in an
 * item's Tag or a FlagNodeBase. If none matches, they fall through to setting a brush on the
 * diagram item itself. Every brush comes from GetMindfusionBrush, which caches one SolidBrush per
 * Color, so items given the same colour share one brush instance.
 */
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using Pen = MindFusion.Drawing.Pen;
using SolidBrush = MindFusion.Drawing.SolidBrush;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
    public static partial class CreatePrimitives
    {
        public static IEnumerable<PointF> NormalizeControlPoints(DiagramViewEx view, params PointF[] points)
        {
            if (points == null || points.Length == 0)
                return Enumerable.Empty<PointF>();

            // rslt aliases the caller's params array, so the grid snapping and end-segment edits
            // below also change an array the caller passed in.
            var rslt = points;

            for (int i = 0; i < rslt.Length; i++)
                rslt[i] = view.Diagram.AlignPointToGrid(rslt[i]);

            var gridStep = view.Diagram.GridSizeX * 4f;

            // With more than two points, the second point takes the first point's Y and the
            // second-last takes the last point's Y, so the first and last segments become
            // horizontal.
            if (rslt.Length > 2)
            {
                if (rslt[0].Y != rslt[1].Y)
                    rslt[1] = new PointF(rslt[1].X, rslt[0].Y);

                if (rslt[rslt.Length - 1].Y != rslt[rslt.Length - 2].Y)
                    rslt[rslt.Length - 2] = new PointF(rslt[rslt.Length - 2].X, rslt[rslt.Length - 1].Y);
            }

            var lst = new List<PointF>();

            // Each pass keeps only corner points: a point joined to the last kept point on one
            // axis and to the next point on the other axis. For example, in
            // (0,0),(25,0),(50,0),(50,30), the point (25,0) is dropped because its next point has
            // the same Y. The second pass repeats this on the reduced, deduplicated array.
            for (int pass = 0; pass < 2; pass++)
            {
                lst = new List<PointF> { rslt[0] };

                for (int i = 1; i < rslt.Length - 1; i++)
                {
                    var last = lst[lst.Count - 1];

                    if (last.Y == rslt[i].Y && rslt[i].Y != rslt[i + 1].Y && rslt[i].X == rslt[i + 1].X)
                        lst.Add(rslt[i]);
                    else if (last.X == rslt[i].X && rslt[i].X != rslt[i + 1].X && rslt[i].Y == rslt[i + 1].Y)
                        lst.Add(rslt[i]);
                }

                lst.Add(rslt[rslt.Length - 1]);

                rslt = lst.Distinct().ToArray();
            }

            // Ends are adjusted only when the route has at least one interior corner.
            if (lst.Count > 2)
            {
                // If the route ends with a vertical segment, the previous corner is moved left by
                // gridStep and a point is inserted so the route enters the end point horizontally. With
                // a grid size of 5, gridStep is 20, so a corner at X 100 moves to X 80.
                if (lst[lst.Count - 1].X == lst[lst.Count - 2].X && lst[lst.Count - 1].Y != lst[lst.Count - 2].Y)
                {
                    lst[lst.Count - 2] = new PointF(lst[lst.Count - 2].X - gridStep, lst[lst.Count - 2].Y);
                    // The insert happens after the corner is moved, so lst[lst.Count - 2] here is
                    // still the moved corner and the new point sits at its shifted X and the end
                    // point's Y.
                    lst.Insert(lst.Count - 1, new PointF(lst[lst.Count - 2].X, lst[lst.Count - 1].Y));
                }

                // Likewise, a vertical first segment gets a point gridStep to the right of the start, so
                // the route leaves horizontally before turning.
                if (lst[0].X == lst[1].X && lst[0].Y != lst[1].Y)
                {
                    lst.Insert(1, new PointF(lst[0].X + gridStep, lst[0].Y));
                    // The former second point, now at index 2, takes the inserted point's X so
                    // that the segment leading to it stays vertical.
                    lst[2] = new PointF(lst[1].X, lst[2].Y);
                }
            }

            return lst;
        }

        /// <summary>
        /// Labels are processed in array order and null entries are skipped, but the labels array
        /// itself must not be null.
        /// </summary>
        public static void SetTextLabelZIndex(bool forward, params SelraTorTextLabel[] labels)
        {
            var lst = labels;

            for (int i = 0; i < lst.Length; i++)
            {
                var root = lst[i];

                if (root != null)
                {
                    if (forward)
                        root.BringToFront();
                    else
                        root.SendToBack();
                }
            }
        }

        /// <summary>
        /// Always passes updateElement as true, so an item backed by a model object or a
        /// FlagNodeBase gets its colour there rather than through a brush.
        /// </summary>
        public static void SetBackColor(DiagramItem item, Color color, bool recursive = false)
            => ApplyBackColor(item, color, true, recursive);

        /// <summary>
        /// With updateElement, a tagged DesignItem or SelraTorVariable, or a FlagNodeBase, receives
        /// the colour and the method returns before any brush is set. Otherwise, only the first
        /// matching item type gets a cached brush.
        /// </summary>
        private static void ApplyBackColor(DiagramItem diagramItem, Color color, bool updateElement, bool recursive = false)
        {
            if (diagramItem == null)
                return;

            if (updateElement)
            {
                var root = diagramItem.Tag as DesignItem;

                if (root != null)
                {
                    root.BackColor = color;

                    return;
                }

                var var = diagramItem.Tag as SelraTorVariable;

                if (var != null)
                {
                    var.BackColor = color;

                    return;
                }

                var item = diagramItem as FlagNodeBase;

                if (item != null)
                {
                    item.SetBackColor(color, recursive);

                    return;
                }
            }

            // This branch and those below are reached only when no model update took place. Only
            // the first matching item type is changed.
            if (diagramItem is FlagNodeBase)
            {
                diagramItem.Brush = CreatePrimitives.GetMindfusionBrush(color);

                return;
            }

            var node = diagramItem as DesignBlockNode;

            if (node != null)
            {
                node.CaptionBackBrush = CreatePrimitives.GetMindfusionBrush(color);

                return;
            }

            var label = diagramItem as TextLabelNode;

            if (label != null)
            {
                label.Brush = CreatePrimitives.GetMindfusionBrush(color);

                return;
            }

            var link = diagramItem as DiagramLink;

            // Every label on the link receives the same cached brush instance.
            if (link != null && link.Labels != null)
                foreach (var n in link.Labels)
                    n.Brush = CreatePrimitives.GetMindfusionBrush(color);
        }

        /// <summary>
        /// Copies the label's stored border colour onto the node's pen without writing to the
        /// label. Other item types are ignored.
        /// </summary>
        public static void SetBorderColorDefault(DiagramItem item)
        {
            var node = item as TextLabelNode;

            if (node != null)
                SetBorderColor(node, node.TextLabel.BorderColor, false);
        }

        /// <summary>
        /// With updateLabel, the colour is also stored on the TextLabel. An existing pen is
        /// recoloured in place; a new pen is created only when none is set.
        /// </summary>
        private static void SetBorderColor(DiagramItem item, Color color, bool updateLabel)
        {
            var node = item as TextLabelNode;

            if (node != null)
            {
                if (updateLabel)
                    node.TextLabel.BorderColor = color;

                if(node.Pen != null)           
                    node.Pen.Color = color;
                else
                    node.Pen = new Pen(color, DrawingSettings.DefaultTextLabelBorderWidth);
            }
        }

        /// <summary>
        /// As with SetBackColor, updateElement is always true, so model objects in Tag and
        /// FlagNodeBase nodes take the colour first.
        /// </summary>
        public static void SetForeColor(DiagramItem item, Color color, bool recursive = false)
            => ApplyForeColor(item, color, true, recursive);

        /// <summary>
        /// Mirrors ApplyBackColor but sets text colours: TextBrush for flags, labels and link
        /// labels, and CaptionBrush for design blocks.
        /// </summary>
        private static void ApplyForeColor(DiagramItem diagramItem, Color color, bool updateElement, bool recursive = false)
        {
            if (diagramItem == null)
                return;

            if (updateElement)
            {
                var item = diagramItem.Tag as DesignItem;

                if (item != null)
                {
                    item.ForeColor = color;

                    return;
                }

                var var = diagramItem.Tag as SelraTorVariable;

                if (var != null)
                {
                    var.ForeColor = color;

                    return;
                }

                var root = diagramItem as FlagNodeBase;

                if (root != null)
                {
                    root.SetForeColor(color, recursive);

                    return;
                }
            }

            var flag = diagramItem as FlagNodeBase;

            if (flag != null)
            {
                flag.TextBrush = CreatePrimitives.GetMindfusionBrush(color);

                return;
            }

            var node = diagramItem as DesignBlockNode;

            if (node != null)
            {
                node.CaptionBrush = CreatePrimitives.GetMindfusionBrush(color);

                return;
            }

            var label = diagramItem as TextLabelNode;

            if (label != null)
            {
                label.TextBrush = CreatePrimitives.GetMindfusionBrush(color);

                return;
            }

            var link = diagramItem as DiagramLink;

            if (link != null && link.Labels != null)
                foreach (var n in link.Labels)
                    n.TextBrush = CreatePrimitives.GetMindfusionBrush(color);
        }

        /// <summary>
        /// Brushes are shared between all callers using the same colour, so changing a returned
        /// brush changes it for every item that uses it.
        /// </summary>
        public static SolidBrush GetMindfusionBrush(this Color color)
        {
            SolidBrush rslt;

            // Color.Empty is mapped to Transparent, so both colours share one cached brush.
            if (color.IsEmpty)
                color = Color.Transparent;

            // Keys use System.Drawing.Color equality, which also compares name and kind. Color.Red
            // and Color.FromArgb(255, 0, 0) therefore get separate cache entries.
            if (mindfusionBrushes.TryGetValue(color, out SolidBrush value))
                rslt = value;
            else
            {
                mindfusionBrushes[color] = new SolidBrush(color);

                rslt = mindfusionBrushes[color];
            }

            return rslt;
        }
    }
}
