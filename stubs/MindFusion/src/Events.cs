// Stand-in for MindFusion diagramming: the event argument classes of the diagram's events that the
// Structure Editor (parts 013-015) handles. Written from those callers; not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    public class DiagramEventArgs : EventArgs
    {
        public DiagramEventArgs(IGraphics graphics) { Graphics = graphics; }
        public DiagramEventArgs(PointF mousePosition, MouseButtons button) { MousePosition = mousePosition; MouseButton = button; }
        public IGraphics Graphics { get; }
        public PointF MousePosition { get; }
        public MouseButtons MouseButton { get; }
    }

    public class DiagramItemEventArgs : EventArgs
    {
        public DiagramItemEventArgs(DiagramItem item) { Item = item; }
        public DiagramItem Item { get; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(DiagramNode node) : this(node, PointF.Empty, MouseButtons.None) { }
        public NodeEventArgs(DiagramNode node, PointF mousePosition, MouseButtons button) { Node = node; MousePosition = mousePosition; MouseButton = button; }
        public DiagramNode Node { get; }
        public PointF MousePosition { get; }
        public MouseButtons MouseButton { get; }
    }

    public class LinkEventArgs : EventArgs
    {
        public LinkEventArgs(DiagramLink link) : this(link, PointF.Empty, MouseButtons.None) { }
        public LinkEventArgs(DiagramLink link, PointF mousePosition, MouseButtons button) : this(link, mousePosition, button, -1) { }
        public LinkEventArgs(DiagramLink link, PointF mousePosition, MouseButtons button, int adjustmentHandle)
        { Link = link; MousePosition = mousePosition; MouseButton = button; AdjustmentHandle = adjustmentHandle; }
        public DiagramLink Link { get; }
        /// <summary>The control point that was dragged; -1 when the whole link (or none) was.</summary>
        public int AdjustmentHandle { get; }
        public PointF MousePosition { get; }
        public MouseButtons MouseButton { get; }
    }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(TableNode.Cell cell, PointF mousePosition, MouseButtons button)
        {
            Cell = cell; MousePosition = mousePosition; MouseButton = button;
        }
        public TableNode.Cell Cell { get; }
        public TableNode Table => Cell?.Table;
        public int Row => Cell?.Row ?? -1;
        public int Column => Cell?.Column ?? -1;
        public PointF MousePosition { get; }
        public MouseButtons MouseButton { get; }
    }

    public class NodeValidationEventArgs : NodeEventArgs
    {
        public NodeValidationEventArgs(DiagramNode node, PointF mousePosition, AdjustmentHandle handle)
            : base(node, mousePosition, MouseButtons.Left) { AdjustmentHandle = handle; }
        public AdjustmentHandle AdjustmentHandle { get; }
        public bool Cancel { get; set; }
    }

    public class LinkValidationEventArgs : LinkEventArgs
    {
        public LinkValidationEventArgs(DiagramLink link, PointF mousePosition, int adjustmentHandle)
            : base(link, mousePosition, MouseButtons.Left, adjustmentHandle) { }
        public DiagramNode Origin => Link.Origin;
        public DiagramNode Destination => Link.Destination;
        public int OriginIndex => Link.OriginIndex;
        public int DestinationIndex => Link.DestinationIndex;
        public bool Cancel { get; set; }
    }

    public class CellValidationEventArgs : CellEventArgs
    {
        public CellValidationEventArgs(TableNode.Cell cell) : base(cell, PointF.Empty, MouseButtons.Left) { }
        public bool Cancel { get; set; }
    }

    public class SelectionEventArgs : EventArgs
    {
        public SelectionEventArgs(Selection selection) { Selection = selection; }
        public Selection Selection { get; }
    }

    public class SelectionValidationEventArgs : EventArgs
    {
        public SelectionValidationEventArgs(Selection selection, PointF mousePosition, AdjustmentHandle handle)
        { Selection = selection; MousePosition = mousePosition; AdjustmentHandle = handle; }
        public Selection Selection { get; }
        public PointF MousePosition { get; }
        public AdjustmentHandle AdjustmentHandle { get; }
        public bool Cancel { get; set; }
    }

    public class DrawItemEventArgs : EventArgs
    {
        public DrawItemEventArgs(IGraphics graphics, DiagramItem item, RectangleF bounds) { Graphics = graphics; Item = item; Bounds = bounds; }
        public IGraphics Graphics { get; }
        public DiagramItem Item { get; }
        public RectangleF Bounds { get; }
    }

    public class DrawBranchIndicatorEventArgs : EventArgs
    {
        public DrawBranchIndicatorEventArgs(IGraphics graphics, PointF position, bool merge, DiagramLink link)
        { Graphics = graphics; Position = position; Merge = merge; Link = link; }
        public IGraphics Graphics { get; }
        public PointF Position { get; }
        /// <summary>True where links merge into one point, false where they branch out.</summary>
        public bool Merge { get; }
        public DiagramLink Link { get; }
    }

    public class HitTestEventArgs : EventArgs
    {
        public HitTestEventArgs(DiagramItem item, PointF mousePosition, AdjustmentHandle hitResult)
        { Item = item; MousePosition = mousePosition; HitResult = hitResult; }
        public DiagramItem Item { get; }
        public PointF MousePosition { get; }
        public AdjustmentHandle HitResult { get; set; }
    }
}
