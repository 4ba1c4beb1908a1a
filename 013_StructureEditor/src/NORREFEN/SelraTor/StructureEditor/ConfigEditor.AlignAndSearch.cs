/*
 * Aligns diagram nodes to a shared edge and steps a case-insensitive caption search forwards or
 * backwards through the diagram's nodes. Alignment moves only the nodes that CreatePrimitives
 * reports as unlinked, stores each new location and the break points, reports progress and records
 * an undo state. Both search methods share the currentBlock field as a cursor: each starts next to
 * it, selects the first DesignBlockNode whose caption holds any semicolon-separated term, and
 * clears the cursor with a message when nothing further matches. ShowAttachedDesignBlocks clears
 * filter and search before redrawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using NORREFEN.SelraTor.Data;

namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor : UserControl
    {
        public void AlignNodes(AnchorStyles anchor, params DiagramNode[] nodes)
        {
            if (nodes == null)
                return;

            // Only the nodes that GetUnlinkedNodes returns are moved and counted; the rest of the
            // input is ignored, so two selected nodes of which one is linked still get the
            // two-element message.
            var unlinkedNodes = CreatePrimitives.GetUnlinkedNodes(nodes).ToArray();

            if (unlinkedNodes.Length < 2)
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessageSelectMinimalTwoElements, string.Empty);
                return;
            }

            // With more than five nodes the diagram is hidden while they move; it is shown again
            // after the switch for every anchor.
            if (unlinkedNodes.Length > 5)
                DiagramVisible = false;

            // Break points are taken before any node moves and are handed to StorageControlPoints
            // only after all moves are done.
            var breakPoints = CreatePrimitives.CalculateBreakPoints(unlinkedNodes);
            var changed = false;

            // For Top and Left the position is used as the new top or left edge; for Bottom and
            // Right it is the new bottom or right edge, as the switch shows.
            var position = GetAlignmentPosition(anchor, unlinkedNodes);

            int counter = 0, count = unlinkedNodes.Length;
            // Progress is reported on every step-th node, starting with the first. If step were 2
            // with four nodes, reports would be 0% and 50%; 100% is never reported because counter
            // stays below count.
            var step = GetProgressInterval(count);

            // Any other anchor value, such as None or a combination of flags, matches no case, so
            // no node moves and changed stays false, but the break points are still stored and the
            // diagram is shown again.
            switch (anchor)
            {
                case AnchorStyles.Top:
                case AnchorStyles.Bottom:
                    foreach (var node in unlinkedNodes)
                    {
                        try
                        {
                            // For Bottom the node's bottom edge is put on the target position by
                            // subtracting its height; Top uses position as the top edge directly.
                            node.Bounds = anchor != AnchorStyles.Bottom ? new RectangleF(node.Bounds.Left, position, node.Bounds.Width, node.Bounds.Height) : new RectangleF(node.Bounds.Left, position - node.Bounds.Height, node.Bounds.Width, node.Bounds.Height);

                            CreatePrimitives.StorageLocation(node);
                        }
                        finally
                        {
                            // Being in the finally block, the counter also advances when setting
                            // bounds or storing the location throws.
                            if (counter % step == 0)
                                ReportProgress(100f * counter / count);

                            counter++;
                        }
                    }

                    changed = true;
                    break;

                case AnchorStyles.Left:
                case AnchorStyles.Right:
                    foreach (var node in unlinkedNodes)
                    {
                        try
                        {
                            // For Right, a position of 200 and a width of 50 give a left edge of
                            // 150, so the right edge lands on 200.
                            node.Bounds = anchor != AnchorStyles.Right ? new RectangleF(position, node.Bounds.Top, node.Bounds.Width, node.Bounds.Height) : new RectangleF(position - node.Bounds.Width, node.Bounds.Top, node.Bounds.Width, node.Bounds.Height);

                            CreatePrimitives.StorageLocation(node);
                        }
                        finally
                        {
                            if (counter % step == 0)
                                ReportProgress(100f * counter / count);

                            counter++;
                        }
                    }

                    changed = true;
                    break;
            }

            CreatePrimitives.StorageControlPoints(breakPoints.ToArray());

            DiagramVisible = true;

            // Progress is reset to zero once alignment ends.
            ReportProgress(0f);

            if (!changed)
                return;

            // An undo state is recorded only when one of the four anchors moved the nodes.
            RecordUndoState();
        }

        public void SearchNext()
        {
            if (string.IsNullOrWhiteSpace(Search))
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessageEnterSearchTerm, string.Empty);
                return;
            }

            var diagram = diagramView.Diagram;

            if (diagram.Nodes.Count == 0)
                return;

            // Without a valid cursor the search starts at the first node; otherwise it starts just
            // after the last match.
            var startIndex = 0;

            if (currentBlock != null && diagram.Nodes.Contains(currentBlock))
                startIndex = diagram.Nodes.IndexOf(currentBlock) + 1;

            var terms = new List<string>();

            if (!string.IsNullOrWhiteSpace(Search))
                terms = Search.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries).Select(term => term.Trim()).Where(term => !string.IsNullOrWhiteSpace(term)).ToList();

            var found = false;

            try
            {
                for (var index = startIndex; index < diagram.Nodes.Count; index++)
                {
                    var block = diagram.Nodes[index] as DesignBlockNode;

                    if (block == null)
                        continue;

                    foreach (var term in terms)
                    {
                        if (block.Caption.IndexOf(term, StringComparison.OrdinalIgnoreCase) == -1)
                            continue;

                        // found is set before returning, so the finally block skips the end
                        // message after a hit.
                        block.Selected = true;
                        currentBlock = block;
                        diagramView.BringIntoView(block);
                        UpdateSelection();
                        found = true;
                        return;
                    }
                }
            }
            finally
            {
                if (found == false)
                {
                    // Clearing the cursor makes the next call start again from the first node.
                    currentBlock = null;

                    CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessageSearchEnd, string.Empty);
                }
            }
        }

        public void SearchPrevious()
        {
            if (string.IsNullOrWhiteSpace(Search))
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessageEnterSearchTerm, string.Empty);
                return;
            }

            var diagram = diagramView.Diagram;

            if (diagram.Nodes.Count == 0)
                return;

            // Without a valid cursor the search starts at the last node; if the cursor is the
            // first node, startIndex becomes -1, the loop does not run and the end message
            // appears.
            var startIndex = diagram.Nodes.Count - 1;

            if (currentBlock != null && diagram.Nodes.Contains(currentBlock))
                startIndex = diagram.Nodes.IndexOf(currentBlock) - 1;

            var terms = new List<string>();

            if (!string.IsNullOrWhiteSpace(Search))
                terms = Search.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries).Select(term => term.Trim()).Where(term => !string.IsNullOrWhiteSpace(term)).ToList();

            var found = false;

            try
            {
                for (var index = startIndex; index >= 0; index--)
                {
                    var block = diagram.Nodes[index] as DesignBlockNode;

                    if (block == null)
                        continue;

                    foreach (var term in terms)
                    {
                        if (block.Caption.IndexOf(term, StringComparison.OrdinalIgnoreCase) == -1)
                            continue;

                        block.Selected = true;
                        currentBlock = block;
                        diagramView.BringIntoView(block);
                        UpdateSelection();
                        found = true;
                        return;
                    }
                }
            }
            finally
            {
                if (found == false)
                {
                    // Clearing the cursor makes the next backward search start again from the last
                    // node.
                    currentBlock = null;

                    CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessageSearchEnd, string.Empty);
                }
            }
        }

        public void ShowAttachedDesignBlocks()
        {
            // At least one design block must be selected; the message is formatted with the count
            // 1.
            if (diagramView.SelectedDesignBlocks.Count == 0)
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, string.Format(UiResources.MessageSelectCountOfBlocks, 1), string.Empty);

                return;
            }

            // Filter and search are emptied and their change handlers raised before the diagram is
            // redrawn in the Attached style.
            Filter = string.Empty;
            OnFilterChanged();
            Search = string.Empty;
            OnSearchChanged();
            DrawElements(DrawStyles.Attached, false);
        }
    }
}
