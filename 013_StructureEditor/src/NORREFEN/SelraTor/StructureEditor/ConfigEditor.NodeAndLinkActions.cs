/*
 * Reacts to link events in the configuration editor. SelectLinkEndpoints jumps to any jump-label
 * endpoints, then picks one endpoint node from where the mouse lies along the link, scrolls it
 * into view and selects it. ToggleLinkSelection adds the link's variable to the view's
 * SelectedLinks, and may add every link stacked under the mouse-down point, then passes them all
 * to CreatePrimitives.SetLink(true). ReleaseLinkVariable removes one variable from the selection
 * and calls SetLink(false) unless Variables still holds it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;

using MindFusion.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor
    {
        #region Link Actions Functions

        private void SelectLinkEndpoints(object sender, LinkEventArgs e)
        {
            var head = e.Link.Destination as FlagNodeJumpLabel;
            if (head != null) JumpToLabel(head);

            var tail = e.Link.Origin as FlagNodeJumpLabel;
            if (tail != null) JumpToLabel(tail);

            // node is what the finally block selects; other is only the endpoint it is compared
            // against.
            DiagramNode node = null;
            DiagramNode other = null;

            // The finally block runs on every return below, so whatever node holds at that moment
            // is selected, including after the early returns.
            try
            {
                if (e.Link.Destination is FlagNodeContainer || e.Link.Origin is FlagNodeContainer)
                {
                    node = e.Link.Origin;
                    other = e.Link.Destination;
                }

                var vertical = false;
                // distance is measured from the link's left edge to the mouse, or from its top
                // edge when the bounds are taller than wide.
                var distance = Math.Abs(e.Link.Bounds.Left - e.MousePosition.X);

                if (e.Link.Bounds.Height > e.Link.Bounds.Width)
                {
                    distance = Math.Abs(e.Link.Bounds.Top - e.MousePosition.Y);
                    vertical = true;
                }

                var variable = e.Link.Tag as SelraTorVariable;

                // When a variable link has an endpoint with no Tag, the parent node of that side's
                // function block is resolved to a table node and selected directly, skipping the
                // half-length test.
                if (variable != null && (e.Link.Origin.Tag == null || e.Link.Destination.Tag == null))
                {
                    var parent = (DiagramItem)CreatePrimitives.FindParentNode(diagramView.ActiveContainer,
                        (DesignBlock)(e.Link.Origin.Tag == null ? variable.Source.FunctionBlock : variable.Destination.FunctionBlock));

                    node = ResolveTableNode(parent.Tag as DesignItem) as TableNode;
                    UpdateSelection();
                    return;
                }

                if (variable != null)
                {
                    node = CreatePrimitives.FindParentNode(diagramView.ActiveContainer, (DesignBlock)variable.Source.FunctionBlock);
                    other = CreatePrimitives.FindParentNode(diagramView.ActiveContainer, (DesignBlock)variable.Destination.FunctionBlock);
                }

                if (node == null || other == null) return;

                // Past half the link length, the endpoint with the smaller Left or Top is kept;
                // otherwise the one with the larger value is kept. Example: on a horizontal link
                // with Left 100 and Length 200, mouse X 250 gives distance 150 > 100, so the
                // leftmost endpoint is selected.
                if (distance > e.Link.Length / 2f)
                {
                    if (vertical)
                    {
                        if (node.Bounds.Top > other.Bounds.Top) node = other;
                    }
                    else if (node.Bounds.Left > other.Bounds.Left) node = other;
                }
                else
                {
                    if (vertical)
                    {
                        if (node.Bounds.Top < other.Bounds.Top) node = other;
                    }
                    else if (node.Bounds.Left < other.Bounds.Left) node = other;
                }
            }
            finally
            {
                if (node != null)
                {
                    diagramView.BringIntoView(node);
                    node.Selected = true;

                    // Design block nodes also have their block refreshed through
                    // UpdateBlocksParallel.
                    var blockNode = node as DesignBlockNode;
                    if (blockNode != null)
                        UpdateBlocksParallel(true, new DesignBlock[] { blockNode.DesignBlock });
                }
            }
        }

        #endregion Link Actions Functions

        #region Link Events

        #region ToggleLinkSelection

        private void ToggleLinkSelection(object sender, LinkEventArgs e)
        {
            var view = sender as DiagramEx;
            if (view == null) return;

            DeselectAllConnectors();

            var links = new List<SelraTorVariable>();

            var link = e.Link.Tag as SelraTorVariable;

            if (link != null)
            {
                links.Add(link);
            }

            if (view.View.RectangularLinks)
            {
                var shift = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

                // Shift inverts the default. In restricted edition, stacked links are gathered
                // unless Shift is held; otherwise they are gathered only while it is held.
                if ((isRestrictedEdition && !shift) || (!isRestrictedEdition && shift))
                {
                    // Links overlapping at the stored mouse-down point are added once per variable
                    // and marked selected.
                    var stackedLinks = view.GetLinksAt(view.View.StoragedLocationMouseDown);

                    foreach (var diagramLink in stackedLinks)
                    {
                        var variable = diagramLink.Tag as SelraTorVariable;
                        if (variable == null) continue;

                        if (links.Contains(variable)) continue;

                        links.Add(variable);

                        if (!diagramLink.Selected) diagramLink.Selected = true;
                    }
                }
            }

            foreach (var nLink in links)
            {
                // Variables that are already selected are skipped, so SelectedLinks gets no
                // duplicates.
                if (view.View.SelectedLinks.Contains(nLink)) continue;

                view.View.SelectedLinks.Add(nLink);
            }

            CreatePrimitives.SetLink(true, links.ToArray());
        }

        #endregion ToggleLinkSelection

        #region ReleaseLinkVariable

        private void ReleaseLinkVariable(object sender, LinkEventArgs e)
        {
            var link = e.Link.Tag as SelraTorVariable;
            if (link == null) return;

            diagramView.SelectedLinks.Remove(link);

            // A variable still present in Variables keeps its link state; only other variables are
            // reset by SetLink(false).
            if (Variables.Contains(link)) return;

            CreatePrimitives.SetLink(false, new[] { link });
        }

        #endregion ReleaseLinkVariable

        #endregion Link Events
    }
}
