/*
 * Reacts to the user dragging a diagram link. When one end of a link is dropped on a different
 * connector, the link's variable definitions move to that connector. When a guide has been
 * dragged, bends of neighbouring links on the guide follow it. OnLinkStartModifying runs first and
 * records in reattachingOrigin which end is being dragged. OnLinkChanged reads that field,
 * rewrites the variables through elements, and in its finally block stores control points,
 * processes the guide and clears the field, even after an early return.
 */
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Orientation = MindFusion.Diagramming.Orientation;

namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor : UserControl
    {


        /// <summary>
        /// Handles the end of a link drag. The link is re-targeted only when it maps to exactly one
        /// variable, a drag of an end was recorded, and both ends resolve to connectors that differ
        /// from the variable's current pair. Otherwise it returns early and only the finally block
        /// runs.
        /// </summary>
        private void OnLinkChanged(object sender, LinkEventArgs e)
        {

            // sender is the diagram and e the link event data; only a DiagramEx is handled.
            if (sender is DiagramEx diagram)
            {
                // Set only once variables were rewritten or guide bends moved; it decides whether
                // an undo state is recorded.
                bool changed = false;

                try
                {
                    // Maps the dragged link back to the variable definitions it shows; a link that
                    // stands for none or several of them is not re-targeted.
                    List<SelraTorVariable> variables = CreatePrimitives.GetLinks(new[] { e.Link }).ToList();

                    if (variables.Count != 1)
                    {
                        return;
                    }

                    SelraTorVariable first = variables.First();

                    if (first == null)
                    {
                        return;
                    }

                    // reattachingOrigin is null when no connector re-attach is in progress. True means the origin
                    // end was moved and false means the destination end was moved.
                    if (!reattachingOrigin.HasValue)
                    {
                        return;
                    }

                    SelraTorConnector Origin = null;

                    // A jump-label flag node stands in for the connector it points at, so its
                    // Target is used. For a block node the connector comes from the link's origin
                    // index, looked up with the flag false; destinations use true.
                    if (e.Link.Origin is FlagNodeJumpLabelInput nlo)
                    {
                        Origin = nlo.Target;
                    }

                    else if (e.Link.Origin is DesignBlockNode originNode)
                    {
                        Origin = CreatePrimitives.GetConnector(originNode, e.Link.OriginIndex, false);
                    }

                    if (Origin == null)
                    {
                        return;
                    }

                    DesignBlockNode targetNode = e.Link.Destination as DesignBlockNode;

                    if (targetNode == null)
                    {
                        return;
                    }

                    SelraTorConnector Target = CreatePrimitives.GetConnector(targetNode, e.Link.DestinationIndex, true);

                    if (Target == null)
                    {
                        return;
                    }

                    // Dropping an end back on the connector it already had changes nothing.
                    if (first.Source == Origin && first.Destination == Target)
                    {
                        return;
                    }

                    DiagramLinkCollection connectedLinks;

                    // Collects the other links still attached to the connector being left: the old
                    // source when the origin end moved, the old destination otherwise. The bool
                    // follows the same false-for-origin, true-for-destination pattern as
                    // GetConnector.
                    if (reattachingOrigin.Value)
                    {
                        connectedLinks = CreatePrimitives.GetLinks(
                            CreatePrimitives.FindParentNode(diagramView.ActiveContainer, (DesignBlock)first.Source.FunctionBlock),
                            false,
                            new[] { first.Source });
                    }

                    else
                    {
                        connectedLinks = CreatePrimitives.GetLinks(
                            CreatePrimitives.FindParentNode(diagramView.ActiveContainer, (DesignBlock)first.Destination.FunctionBlock),
                            true,
                            new[] { first.Destination });
                    }

                    // The user is asked only when at least one such link exists; answering Yes
                    // moves all of them along with the dragged one.
                    bool moveAll = connectedLinks.Count >= 1
                        && CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, UiResources.MessageMoveAllConnections) == DialogResult.Yes;

                    if (moveAll)
                    {
                        variables.AddRange(CreatePrimitives.GetLinks(connectedLinks.ToArray()));
                    }

                    // Distinct drops a variable that appears both as the dragged link's own
                    // variable and among the connected links, so it is not moved twice.
                    variables = variables.Distinct().ToList();

                    // Variables to move are collected here and then removed and re-added in two
                    // bulk calls after the loop.
                    List<SelraTorVariable> Delvar = new List<SelraTorVariable>();
                    List<VariableCreationInformation> Creation = new List<VariableCreationInformation>();

                    foreach (var v1 in variables)
                    {
                        SelraTorConnector Source = v1.Source;
                        SelraTorConnector Destination = v1.Destination;

                        // A link may not join a block to itself. Moving the origin onto the block
                        // that holds the destination, or the destination onto the block of the
                        // source, is refused with an error, and that variable is left as it was.
                        if (reattachingOrigin == true)
                        {
                            if (Destination.FunctionBlock == Origin.FunctionBlock)
                            {
                                CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, UiResources.MessageCannotConnect + Environment.NewLine + Environment.NewLine + Origin.ToString());
                                continue;
                            }
                        }

                        else if (reattachingOrigin == false)
                        {
                            if (Source.FunctionBlock == Target.FunctionBlock)
                            {
                                CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, UiResources.MessageCannotConnect + Environment.NewLine + Environment.NewLine + Origin.ToString());
                                continue;
                            }
                        }

                        SelraTorVariable variable = null;

                        // Searches for a variable that already joins the new pair of connectors;
                        // if several match, the last one found is kept.
                        if (reattachingOrigin == true)
                        {
                            foreach (var v2 in Origin.Variables)
                            {
                                if (v2.Destination == Destination && v2.Source == Origin)
                                {
                                    variable = v2;
                                }
                            }
                        }

                        else
                        {
                            foreach (var v2 in Target.Variables)
                            {
                                if (v2.Destination == Target && v2.Source == Source)
                                {
                                    variable = v2;
                                }
                            }
                        }

                        // The old diagram link is removed in every case that reaches here; it is
                        // recreated below only when the user keeps the existing definition.
                        DiagramLink desLink = v1.Tag as DiagramLink;

                        if (desLink != null)
                        {
                            diagram.Links.Remove(desLink);
                        }

                        // When the target connection already exists, Yes redraws the link for the
                        // unchanged variable v1. No deletes v1 and leaves only the existing
                        // definition.
                        if (variable != null)
                        {
                            if (CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, UiResources.MessageLinkDefinitionExist + Environment.NewLine + Environment.NewLine + variable.ToString()) == DialogResult.Yes)
                            {
                                CreatePrimitives.CreateLink(diagramView, v1);
                            }

                            else
                            {
                                elements.DeleteVariables(new[] { v1 });
                            }

                            continue;
                        }

                        Delvar.Add(v1);

                        if (reattachingOrigin == true)
                        {
                            // The new definition keeps the moved variable's Hidden flag and refers
                            // to the old variable v1; only the dragged end is replaced, by Origin
                            // or Target.
                            Creation.Add(new VariableCreationInformation(Origin, Destination, v1.Hidden, v1));
                        }

                        else
                        {
                            Creation.Add(new VariableCreationInformation(Source, Target, v1.Hidden, v1));
                        }
                    }

                    elements.DeleteVariables(Delvar.ToArray());
                    elements.AddVariables(Creation.ToArray());
                    // Set even if every variable was skipped, so an undo state is still recorded.
                    changed = true;
                }
                finally
                {
                    // The link's current bends are stored only while it still has a Parent and at
                    // least one control point.
                    if (e.Link.Parent != null && e.Link.ControlPoints != null && e.Link.ControlPoints.Count > 0)
                    {
                        CreatePrimitives.StorageControlPoints(new[] { e.Link });
                    }

                    // guideRoute is only set after a guide drag. A handle index of -1 means the link body
                    // was moved rather than a handle.
                    if (guideRoute != null && e.AdjustmentHandle > -1)
                    {
                        // EndPoint takes the mouse position at the drop, and bends found near
                        // StartPoint are moved onto it.
                        guideRoute.EndPoint = e.MousePosition;
                        DiagramLink movedLink = e.Link;

                        foreach (DiagramLink link in guideRoute.Links)
                        {
                            // The dragged link itself and links with only their two end points
                            // have no inner bends to move.
                            if (link == movedLink || link.ControlPoints.Count <= 2)
                            {
                                continue;
                            }

                            bool modified = false;

                            // Only inner control points are checked; index 0 and the last index
                            // are the link's ends and stay where they are.
                            for (int i = 1; i < link.ControlPoints.Count - 1; i++)
                            {
                                if (guideRoute.Orientation == Orientation.Horizontal)
                                {
                                    // The box is centred on the guide's start X, reaching
                                    // GridSizeX plus 0.1 to each side, and on the point's own Y,
                                    // so in effect only X is tested. With GridSizeX 5 and start X
                                    // 100, points with X from 94.9 up to but not including 105.1
                                    // move to the guide's end X; their Y is kept.
                                    RectangleF area = new RectangleF(
                                        guideRoute.StartPoint.X - diagram.GridSizeX - 0.1f,
                                        link.ControlPoints[i].Y - diagram.GridSizeY,
                                        2f * diagram.GridSizeX + 0.2f,
                                        2f * diagram.GridSizeY);

                                    if (area.Contains(link.ControlPoints[i]))
                                    {
                                        link.ControlPoints[i] = new PointF(guideRoute.EndPoint.X, link.ControlPoints[i].Y);
                                        modified = true;
                                    }
                                }

                                else
                                {
                                    // Mirror of the horizontal case: the box spans the point's own
                                    // X and reaches GridSizeY plus 0.1 around the guide's start Y,
                                    // and matching points take the guide's end Y.
                                    RectangleF area = new RectangleF(
                                        link.ControlPoints[i].X - diagram.GridSizeX,
                                        guideRoute.StartPoint.Y - diagram.GridSizeY - 0.1f,
                                        2f * diagram.GridSizeX,
                                        2f * diagram.GridSizeY + 0.2f);

                                    if (area.Contains(link.ControlPoints[i]))
                                    {
                                        link.ControlPoints[i] = new PointF(link.ControlPoints[i].X, guideRoute.EndPoint.Y);
                                        modified = true;
                                    }
                                }
                            }

                            if (modified)
                            {
                                // Changed bends are stored per link and make the drag count as a
                                // change for undo.
                                CreatePrimitives.StorageControlPoints(new[] { link });
                                changed = true;
                            }
                        }

                        // Cleared so a later link change does not apply the same guide again.
                        guideRoute = null;
                    }

                    // diagramView's CreatingConnector is cleared after every link change, whether
                    // or not anything moved.
                    diagramView.CreatingConnector = null;

                    if (changed)
                    {
                        RecordUndoState();
                    }

                    // Cleared last, so the next change has no end recorded until
                    // OnLinkStartModifying sets it again.
                    reattachingOrigin = null;
                }
            }
        }
        
        /// <summary>
        /// Notes which end of a link is dragged (true: the origin end, false: the destination end),
        /// so that OnLinkChanged moves the link's definition to the connector it is dropped on.
        /// Dragging the body or a bend of a link moves no definition.
        /// </summary>
        private void OnLinkStartModifying(object sender, LinkValidationEventArgs e)
        {
            // Handle 0 is the first control point and Count - 1 the last. For a link with four
            // control points, handle 0 gives true, handle 3 gives false, and handles 1 and 2 give
            // null.
            reattachingOrigin = e.AdjustmentHandle == 0 ? true : e.AdjustmentHandle == e.Link.ControlPoints.Count - 1 ? false : (bool?)null;
        }
    }
}
