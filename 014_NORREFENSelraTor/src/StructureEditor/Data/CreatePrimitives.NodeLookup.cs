/*
 * Supports the structure diagram with helpers on CreatePrimitives: a per-color brush cache,
 * picking the upper-left of two items, placing the loose end of an unconnected link beside a
 * connector row, finding the ancestor of a design block that sits directly under a container, and
 * refreshing labels, flags and dangling links. Brushes live in the shared dotNetBrushes
 * dictionary, so each color gets one SolidBrush that every caller reuses.
 */
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using System;
using System.Drawing;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace NORREFEN.SelraTor.StructureEditor.Data
{
    public static partial class CreatePrimitives
    {
        #region Brushes

        /// <summary>
        /// Color.Empty is mapped to Transparent so both reuse one cached brush; the returned brush
        /// is shared through the cache, so callers must not dispose it.
        /// </summary>
        public static SolidBrush GetBrush(this Color color)
        {
            if (color.IsEmpty)
            {
                color = Color.Transparent;
            }

            if (dotNetBrushes.TryGetValue(color, out var solidBrush))
            {
                return solidBrush;
            }

            dotNetBrushes[color] = new SolidBrush(color);

            return dotNetBrushes[color];
        }

        #endregion


        #region Nodes, Links

        /// <summary>
        /// A null argument yields the other one. Original wins if it is higher or further left, so
        /// original (0,30) beats compare (10,5) on X alone.
        /// </summary>
        public static MindFusion.Diagramming.DiagramItem FindTopCorner(DiagramItem original, DiagramItem compare)
        {
            if (original == null)
            {
                return compare;
            }

            if (compare == null)
            {
                return original;
            }

            var bounds = original.GetBounds();

            return bounds.Y < compare.GetBounds().Y || bounds.X < compare.GetBounds().X ? original : compare;
        }

        /// <summary>
        /// The point sits NotConnectedLinkLength outside the left edge for inputs or the right edge
        /// for outputs, at the middle of the connector's row below the caption. For example, Y=100,
        /// row 2, RowHeight 20 and CaptionHeight 30 give 100+40+10+30=180.
        /// </summary>
        public static PointF GetConnectionPoint(DesignBlockNode targetNode, SelraTorConnector targetConnector)
        {
            var rowIndex = GetDesignBlockRowIndex(targetNode, targetConnector);
            var bounds = targetNode.Bounds;
            var point = targetConnector.IsInput
                ? new PointF(bounds.X - DrawingSettings.NotConnectedLinkLength,
                    bounds.Y + rowIndex * targetNode.RowHeight + targetNode.RowHeight / 2f + targetNode.CaptionHeight)
                : new PointF(bounds.Right + DrawingSettings.NotConnectedLinkLength,
                    bounds.Y + rowIndex * targetNode.RowHeight + targetNode.RowHeight / 2f + targetNode.CaptionHeight);

            return point;
        }

        /// <summary>
        /// Returns null when no matching ancestor exists or its Tag is not a DesignBlockNode.
        /// </summary>
        public static DesignBlockNode FindParentNode(SelraTorContainer container, DesignBlock designBlock)
        {
            var parent = FindParentDesignBlock(container, designBlock);

            return parent != null ? parent.Tag as DesignBlockNode : null;
        }

        /// <summary>
        /// Walks up from designBlock and returns the block whose Parent is container. It returns
        /// null when container is not among its parents, and throws on a null container.
        /// </summary>
        public static DesignBlock FindParentDesignBlock(SelraTorContainer container, DesignBlock designBlock)
        {
            if (container == null)
            {
                throw new ArgumentException("Designblock does not have the container in its parents",
                    nameof(container));
            }

            if (container == designBlock.Parent)
            {
                return designBlock;
            }

            if (!SelraTorContainer.GetParents(designBlock).Contains(container))
            {
                return null;
            }

            // The recursion stops at a block whose parent is the root and returns that block.
            return !designBlock.Parent.IsRoot
                ? FindParentDesignBlock(container, designBlock.Parent)
                : designBlock;
        }

        /// <summary>
        /// Null entries are skipped. Blocks directly under the root get labels and jump labels but
        /// no container flag nodes.
        /// </summary>
        public static void RefreshFlags(DiagramViewEx view, params DesignBlock[] designBlocks)
        {
            for (var dbCounter = 0; dbCounter < designBlocks.Length; dbCounter++)
            {
                var designBlock = designBlocks[dbCounter];
                if (designBlock == null)
                {
                    continue;
                }

                RefreshConstantLabels(view, designBlock);

                SetJumpLabelNodes(DistinctAssignments(designBlock).ToArray());

                if (designBlock.Parent.IsRoot)
                {
                    continue;
                }

                // Only flags whose connector lies inside this block get a flag node.
                foreach (var containerFlag in designBlock.Parent.GetContainerFlags())
                {
                    if (designBlock.Contains(containerFlag.Connector))
                    {
                        SetContainerFlagNode(designBlock, containerFlag.Connector);
                    }
                }
            }
        }

        /// <summary>
        /// Connected links are left alone. For dangling links, every control point except the fixed
        /// end is moved onto a horizontal stub NotConnectedLinkLength long. For example, an
        /// incoming end at (200,50) with length 30 puts the other points at (170,50).
        /// </summary>
        public static void RefreshLinks(DesignBlockNode designBlockNode)
        {
            if (designBlockNode == null)
            {
                return;
            }

            foreach (var link in designBlockNode.GetAllIncomingLinks())
            {
                if (link.IsConnected)
                {
                    continue;
                }

                var point = link.ControlPoints[link.ControlPoints.Count - 1];

                for (var cpCounter = 0; cpCounter < link.ControlPoints.Count - 1; cpCounter++)
                {
                    link.ControlPoints[cpCounter] = new PointF(point.X - DrawingSettings.NotConnectedLinkLength,
                        point.Y);
                }

                link.UpdateFromPoints(false);
            }

            foreach (var link in designBlockNode.GetAllOutgoingLinks())
            {
                if (link.IsConnected)
                {
                    continue;
                }

                var point = link.ControlPoints[0];

                // Outgoing links keep their first point and push the rest to the right.
                for (var cpCounter = 1; cpCounter < link.ControlPoints.Count; cpCounter++)
                {
                    link.ControlPoints[cpCounter] = new PointF(point.X + DrawingSettings.NotConnectedLinkLength,
                        point.Y);
                }

                link.UpdateFromPoints(false);
            }
        }

        /// <summary>
        /// Input connectors are read from column 0 and outputs from the last column. An index
        /// outside Rows gives null, as does a cell whose Tag is not a SelraTorConnector.
        /// </summary>
        public static SelraTorConnector GetConnector(DesignBlockNode designBlockNode, int index, bool isInput)
        {
            var isValid = index >= 0 && index < designBlockNode.Rows.Count;
            return !isValid
                ? null
                : designBlockNode[isInput ? 0 : DrawingSettings.DefaultDesignBlockColumnEntries - 1, index].Tag as
                    SelraTorConnector;
        }

        public static DiagramLinkCollection GetLinks(DesignBlock designBlock, bool withJumpLabels,
            params SelraTorConnector[] connectors)
        {
            // The node comes from the block's Tag and is null if that Tag is not a
            // DesignBlockNode.
            return GetLinks(designBlock.Tag as DesignBlockNode, withJumpLabels, connectors);
        }

        #endregion
    }
}
