/*
 * Places flag nodes and routes their links in the structure diagram. SetBounds builds a node's
 * rectangle from explicit bounds, saved settings or minimum constraints, anchoring inputs by the
 * right edge and others by the left, then either keeps the node grouped with its design block or
 * frees it and saves its position. RouteSegmentImpl shapes a cascading link from control points
 * saved on the link's tag, a straight line or auto-routing.
 */
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.Data;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
    using System.Drawing;
    using MindFusion.Diagramming;
    using Diagramming;
    using SelraTor.Data.Elements;

    public static partial class CreatePrimitives
    {
        /// <summary>
        /// startPoint is the anchor edge: the right edge for an input connector, so each rectangle
        /// below extends leftwards from it, and the left edge otherwise.
        /// </summary>
        public static void SetBounds(FlagNodeBase node, RectangleF bounds)
        {
            PointF defaultLocation = CalculateDefaultLocation(node);
            PointF startPoint = defaultLocation;
            PointF location = bounds.Location;

            // An empty bounds location means no explicit placement, so the saved location is used;
            // if that is empty too, startPoint stays at the default.
            if (location.IsEmpty)
            {
                location = node.Settings.Location;
                if (!location.IsEmpty)
                {
                    // The saved location is the left edge, so an input's right edge is computed. A saved
                    // width of 0 falls back to MinWidth, e.g. X=10, MinWidth=40 gives start X=50.
                    float width = node.Settings.Bounds.Width > 0f ? node.Settings.Bounds.Width : node.Constraints.MinWidth;
                    startPoint = new PointF(node.Connector.IsInput ? node.Settings.Location.X + width : node.Settings.Location.X, node.Settings.Location.Y);
                }
            }
            else if (bounds.Size.IsEmpty)
            {
                // With a position but no size, an input's right edge is put MinWidth past Left,
                // which matches the minimum-size rectangle built below.
                startPoint = node.Connector.IsInput
                    ? new PointF(bounds.Left + node.Constraints.MinWidth, bounds.Top)
                    : new PointF(bounds.Left, bounds.Top);
            }
            else
            {
                startPoint = new PointF(node.Connector.IsInput ? bounds.Right : bounds.Left, bounds.Top);
            }

            // Size comes from the explicit bounds, then the saved bounds, then MinWidth by
            // MinHeight. For example, an input with startPoint X=100 and width 30 gets Left=70.
            if (!bounds.Size.IsEmpty)
            {
                node.Bounds = (node.Connector.IsInput ? new RectangleF(startPoint.X - bounds.Width, startPoint.Y, bounds.Width, bounds.Height) : new RectangleF(startPoint.X, startPoint.Y, bounds.Width, bounds.Height));
            }
            else if (!node.Settings.Bounds.Size.IsEmpty)
            {
                node.Bounds = (node.Connector.IsInput ? new RectangleF(startPoint.X - node.Settings.Bounds.Width, startPoint.Y, node.Settings.Bounds.Width, node.Settings.Bounds.Height) : new RectangleF(startPoint, node.Settings.Bounds.Size));
            }
            else
            {
                node.Bounds = (node.Connector.IsInput ? new RectangleF(startPoint.X - node.Constraints.MinWidth, startPoint.Y, node.Constraints.MinWidth, node.Constraints.MinHeight) : new RectangleF(startPoint.X, startPoint.Y, node.Constraints.MinWidth, node.Constraints.MinHeight));
            }

            // Default placement keeps the node on the design block's subordinate group, which is
            // created on demand. An explicit position equal to the default is handled the same
            // way.
            if (startPoint == defaultLocation)
            {
                DesignBlockNode designBlockNode = node.DesignBlockNode;
                if (designBlockNode.SubordinateGroup == null)
                {
                    designBlockNode.Parent.Factory.CreateGroup(designBlockNode);
                }

                if (designBlockNode.SubordinateGroup != null)
                {
                    // An already attached node is first detached through its MasterGroup and then
                    // attached again with Left|Top anchoring.
                    if (designBlockNode.SubordinateGroup.AttachedNodes.Contains(node))
                    {
                        node.MasterGroup.Detach(node);
                    }

                    designBlockNode.SubordinateGroup.AttachToEdges(node, GroupAnchorStyles.Left | GroupAnchorStyles.Top);
                }

                // Clearing the saved location makes the next call fall back to the default again.
                node.Settings.Location = PointF.Empty;
            }
            else
            {
                if (node.MasterGroup != null)
                {
                    node.MasterGroup.Detach(node);
                }

                // The top-left corner is saved even for inputs, which is why the saved-location
                // branch above recomputes the right edge.
                node.Settings.Location = node.Bounds.Location;
            }

            location = node.Settings.Location;
            // With no saved location, only the size is kept, placed at the origin.
            node.Settings.Bounds = (location.IsEmpty ? new RectangleF(PointF.Empty, node.Bounds.Size) : node.Bounds);
        }

        private static void RouteSegmentImpl(DiagramLink link)
        {
            if (link == null)
            {
                return;
            }

            // A link outside a diagram only refreshes from its points. A diagram whose LinkShape
            // isn't Cascading returns unchanged, without that final refresh.
            if (link.Parent == null)
            {
                link.UpdateFromPoints(false);
                return;
            }

            Diagram diagram = link.Parent;
            if (diagram.LinkShape != LinkShape.Cascading)
            {
                return;
            }

            link.SegmentCount = 3;
            link.CascadeOrientation = Orientation.Horizontal;

            // Control points saved on a flag node tag are restored unchanged, with auto-routing
            // off so they are kept.
            FlagNodeBase signalPortConnector = link.Tag as FlagNodeBase;
            if (signalPortConnector != null && signalPortConnector.Settings.ControlPoints != null && signalPortConnector.Settings.ControlPoints.Length != 0)
            {
                link.AutoRoute = false;
                link.ControlPoints.Clear();
                link.ControlPoints.AddRange(signalPortConnector.Settings.ControlPoints);
            }
            else
            {
                SelraTorVariable variable = link.Tag as SelraTorVariable;
                if (variable != null && variable.ControlPoints != null && variable.ControlPoints.Length != 0 && link.IsConnected)
                {
                    // Copied variable points get their ends pinned to the current start and end
                    // points. Their neighbours keep X but take the end's Y, so the end segments
                    // stay horizontal. For example, start (0,10), saved
                    // (0,5),(20,5),(20,30),(40,30) and end (40,35) give
                    // (0,10),(20,10),(20,35),(40,35).
                    PointF startPoint = link.StartPoint;
                    PointF endPoint = link.EndPoint;
                    link.AutoRoute = false;
                    link.ControlPoints.Clear();
                    link.ControlPoints.AddRange(variable.ControlPoints);

                    if (link.ControlPoints.Count > 2)
                    {
                        link.ControlPoints[0] = startPoint;
                        PointF secondPoint = link.ControlPoints[1];
                        link.ControlPoints[1] = new PointF(secondPoint.X, startPoint.Y);
                    }

                    if (link.ControlPoints.Count > 2)
                    {
                        link.ControlPoints[link.ControlPoints.Count - 1] = endPoint;
                        PointF secondPoint = link.ControlPoints[link.ControlPoints.Count - 2];
                        link.ControlPoints[link.ControlPoints.Count - 2] = new PointF(secondPoint.X, endPoint.Y);
                    }
                }
                else if (link.IsConnected)
                {
                    // When nothing is saved, a flag node link whose ends share a Y becomes a
                    // straight two-point line, and other connected links are auto-routed.
                    // Unconnected links keep their routing.
                    if (signalPortConnector != null)
                    {
                        PointF startPoint = link.StartPoint;
                        PointF endPoint = link.EndPoint;
                        if (startPoint.Y == endPoint.Y)
                        {
                            link.AutoRoute = false;
                            link.ControlPoints.Clear();
                            link.ControlPoints.Add(startPoint);
                            link.ControlPoints.Add(endPoint);
                        }
                        else
                        {
                            link.AutoRoute = true;
                        }
                    }
                    else
                    {
                        link.AutoRoute = true;
                    }
                }
            }

            link.UpdateFromPoints(false);
        }
    }
}
