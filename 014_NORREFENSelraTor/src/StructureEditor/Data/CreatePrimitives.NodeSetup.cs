/*
 * Refreshes the on-screen state of diagram nodes linked to design blocks, container flags and jump
 * labels, and computes a default position for flag nodes. SetNode writes client text, tooltip and
 * colors into the block node's top-left cell, then gathers the links around the function blocks at
 * both ends of the block's link tables and restyles them. The flag and jump label methods take
 * colors either from per-node settings or from the connector, depending on the view's
 * UseFlagColors switch, and then apply bounds and link style. SetJumpLabelNodes groups labels by
 * parent block and connector before refreshing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using Cell = MindFusion.Diagramming.TableNode.Cell;
using DiagramLink = MindFusion.Diagramming.DiagramLink;
using DiagramNode = MindFusion.Diagramming.DiagramNode;
using DiagramView = MindFusion.Diagramming.DiagramView;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
    /// <summary>
    /// Provides methods create nodes and links.
    /// </summary>
    public static partial class CreatePrimitives
    {
        #region public static methods

        /// <summary>
        /// Sets specific properties for the design block node, which is associated with a design block element
        /// </summary>
        /// <param name="designBlock"></param>
        public static void SetNode(DesignBlock designBlock)
        {
            // The block's Tag carries its UI node; when it is absent or not a DesignBlockNode, the
            // method returns without changing anything.
            var designBlockNode = designBlock.Tag as DesignBlockNode;

            if (designBlockNode == null)
            {
                return;
            }

            var selraTorClients = designBlock.GetClients();
            var cell = GetCellOfClient(designBlockNode);

            // A single null entry counts as having no client, so both an empty sequence and [null]
            // take the default branch.
            bool hasNoClient = selraTorClients.Count() == 0 || (selraTorClients.Count() == 1 && selraTorClients.First() == null);

            if (hasNoClient)
            {
                // The empty cell gets the default background and the "no node" tooltip.
                cell.Text = string.Empty;
                cell.Brush = GetMindfusionBrush(DrawingSettings.DefaultNodeBackColor);
                cell.ToolTip = DrawingSettings.DefaultTextNoNode;
            }
            else
            {
                bool onlyOneClient = (selraTorClients.Count() == 1);

                if (onlyOneClient)
                {
                    var selraTorClient = selraTorClients.First();
                    // The cell shows the converted cluster id rather than the raw Id, and the
                    // tooltip repeats that same converted value.
                    string clusterId = Globals.ConvertClusterId(selraTorClient.Id);

                    cell.Text = clusterId;

                    // Each label is left-padded to 14 characters so the values line up in the
                    // tooltip, and numbers use the invariant culture so the text does not change
                    // with the user's locale.
                    cell.ToolTip = Language.PropertyId.PadLeft(14) + clusterId;
                    cell.ToolTip = cell.ToolTip + Environment.NewLine + Language.PropertyType.PadLeft(14) + selraTorClient.ClientType.ToString();
                    cell.ToolTip = cell.ToolTip + Environment.NewLine + Language.PropertyHostname.PadLeft(14) + selraTorClient.Name;
                    cell.ToolTip = cell.ToolTip + Environment.NewLine + Language.PropertyCycleTimeMin.PadLeft(14) + selraTorClient.CycleTimeMin.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    cell.ToolTip = cell.ToolTip + Environment.NewLine + Language.PropertyCycleTimeMax.PadLeft(14) + selraTorClient.CycleTimeMax.ToString(System.Globalization.CultureInfo.InvariantCulture);

                    // Only controllers append the two data-logging lines.
                    bool isController = selraTorClient.ClientType == ClientTypes.Controller;

                    if (isController)
                    {
                        cell.ToolTip = cell.ToolTip + Environment.NewLine + Language.PropertyLogChange.PadLeft(14) + selraTorClient.DataLogChangeEnabled.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        cell.ToolTip = cell.ToolTip + Environment.NewLine + Language.PropertyLogCycle.PadLeft(14) + selraTorClient.DataLogCycleEnabled.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }

                    // The description line is added only when it contains non-whitespace text, and
                    // it is trimmed.
                    if (!string.IsNullOrWhiteSpace(selraTorClient.Description))
                    {
                        cell.ToolTip = cell.ToolTip + Environment.NewLine + Language.PropertyDescription.PadLeft(14) + selraTorClient.Description.Trim();
                    }

                    cell.Brush = GetMindfusionBrush(GetBackColor(selraTorClient.ClientType));
                    cell.TextBrush = GetMindfusionBrush(GetForeColor(selraTorClient.ClientType));
                }
                else
                {
                    // With two or more clients, the cell shows generic text in the execution
                    // parameter color, and the tooltip lists every client through FormattedName.
                    cell.Brush = GetMindfusionBrush(DrawingSettings.DefaultExecutionParameterColor);
                    cell.TextBrush = GetMindfusionBrush(DrawingSettings.DefaultTextColor);
                    cell.Text = DrawingSettings.DefaultTextMultipleNodeIds;
                    cell.ToolTip = Language.TipNodes + Environment.NewLine + FormattedName(selraTorClients.ToArray());
                }
            }

            // The block node's links are turned into link tables, and for each one the nodes that
            // own the source and destination function blocks are looked up in the view's active
            // container.
            var linkTables = GetLinks(designBlockNode.GetAllLinks().ToArray()).ToArray();

            var nodesToAdjust = new List<DiagramLink>();

            foreach (var linkTable in linkTables)
            {
                var sourceNode = FindParentNode(designBlockNode.View.ActiveContainer,
                                                linkTable.Source.FunctionBlock);

                if (sourceNode != null)
                {
                    // All outgoing links of the source node are restyled, not only the link that
                    // leads to this block.
                    nodesToAdjust.AddRange(sourceNode.GetAllOutgoingLinks());
                }

                var destinationNode = FindParentNode(designBlockNode.View.ActiveContainer,
                                                     linkTable.Destination.FunctionBlock);

                if (destinationNode != null)
                {
                    // Likewise, every incoming link of the destination node is collected.
                    nodesToAdjust.AddRange(destinationNode.GetAllIncomingLinks());
                }
            }

            // Distinct drops links that were collected more than once, for example when two link
            // tables share the same source node.
            SetNodeLinkStyle(nodesToAdjust.Distinct().ToArray());
        }

        public static Cell GetCellOfClient(DesignBlockNode designBlockNode)
        {
            // The client information lives in the cell at column 0, row 0, which SetNode fills in.
            return designBlockNode[0, 0];
        }

        #endregion

        #region private static methods

        /// <summary>
        /// Sets specific properties for the execution parameter node, which is associated with a execution parameter element
        /// </summary>
        /// <param name="designBlock"></param>
        /// <param name="connector"></param>
        private static void SetContainerFlagNode(DesignBlock designBlock, SelraTorConnector connector)
        {
            // Unlike SetNode, a block without a DesignBlockNode throws here instead of being
            // skipped.
            var designBlockNode = designBlock.Tag as DesignBlockNode;

            if (designBlockNode == null)
            {
                throw new ArgumentException(Language.HasNoUiItemAssigned, nameof(designBlock));
            }

            // The flag is looked up on the parent by connector; null means the connector has no
            // container flag, which is reported as a wrong item type.
            var flag = designBlock.Parent.GetContainerFlag(connector);

            if (flag == null)
            {
                throw new ArgumentException(Language.ItemIsWrongType, nameof(connector));
            }

            var node = flag.Settings.Tag as FlagNodeContainer;

            if (node == null)
            {
                throw new ArgumentException(Language.HasNoUiItemAssigned, nameof(connector));
            }

            SetContainerFlagNode(node);
        }

        /// <summary>
        /// Sets specific properties for the execution parameter node, which is associated with a execution parameter element
        /// </summary>
        /// <param name="node"></param>
        private static void SetContainerFlagNode(FlagNodeContainer node)
        {
            // When UseFlagColors is set, the colors stored in the flag's settings are used;
            // otherwise, defaults are derived from the connector.
            var isExtended = node.View.UseFlagColors;
            var settings = node.Settings;

            var connector = node.Settings.Connector;

            ApplyBackColor(node, isExtended ? settings.BackColor : GetBackColor(connector), false, false);
            ApplyForeColor(node, isExtended ? settings.ForeColor : GetForeColor(connector), false, false);
            SetBounds(node, settings.Bounds);
            // The flag node's Tag is expected to hold its link; if it is not a DiagramLink, null
            // is passed instead.
            SetNodeLinkStyle(node.Tag as DiagramLink);
        }

        private static void SetJumpLabelNodes(JumpLabelBase[] jumpLabels)
        {
            var items = jumpLabels;

            // Connectors are collected per parent block, skipping repeats, so several labels that
            // share a block and connector trigger only one refresh of that pair.
            var dic = new Dictionary<DesignBlock, List<SelraTorConnector>>();
            for (int i = 0; i < items.Length; i++)
            {
                var item = items[i];

                if (!dic.ContainsKey(item.Parent))
                {
                    dic.Add(item.Parent, new List<SelraTorConnector>());
                }

                if (dic[item.Parent].Contains(item.Connector))
                {
                    continue;
                }

                dic[item.Parent].Add(item.Connector);
            }

            foreach (var keyValuePair in dic)
            {
                foreach (var connector in keyValuePair.Value)
                {
                    SetJumpLabelNodes(keyValuePair.Key, connector);
                }
            }
        }

        private static void SetJumpLabelNodes(DesignBlock designBlock, SelraTorConnector connector)
        {
            // Every jump label node for the block and connector pair is styled with the same
            // color, bounds and link logic as container flags.
            var nodes = GetJumpLabelNodes(designBlock, connector);

            foreach (var node in nodes)
            {
                var isExtended = node.View.UseFlagColors;
                var settings = node.Settings;

                var nodeConnector = node.Connector;

                ApplyBackColor(node, isExtended ? settings.BackColor : GetBackColor(nodeConnector), false, false);
                ApplyForeColor(node, isExtended ? settings.ForeColor : GetForeColor(nodeConnector), false, false);
                SetBounds(node, settings.Bounds);
                SetNodeLinkStyle(node.Tag as DiagramLink);
            }
        }

        /// <summary>
        /// Input flags are placed to the left of the block node and output flags to the right,
        /// BlockDistanceFactor column widths away, and vertically centered on the connector's
        /// connection point.
        /// </summary>
        public static PointF CalculateDefaultLocation(FlagNodeBase node)
        {
            var isInput = node.Connector.IsInput;

            RectangleF designBlockNodeBounds;
            var connectionPointOnDesignBlockNode = GetConnectionPoint(node.DesignBlockNode, node.Settings.Connector);

            if (isInput)
            {
                designBlockNodeBounds = node.DesignBlockNode.Bounds;

                // For example, with Left 200, a factor of 2 and a column width of 50, X = 100;
                // with a connection point Y of 80 and a flag height of 20, Y = 70.
                return new PointF(designBlockNodeBounds.Left - node.BlockDistanceFactor * DrawingSettings.DefaultDesignBlockColumnWidth, connectionPointOnDesignBlockNode.Y - node.Bounds.Height / 2);
            }
            else
            {
                designBlockNodeBounds = node.DesignBlockNode.Bounds;

                // Mirrors the input case, measuring from the right edge, so Right 300 with the
                // same values gives X = 400.
                return new PointF(designBlockNodeBounds.Right + node.BlockDistanceFactor * DrawingSettings.DefaultDesignBlockColumnWidth, connectionPointOnDesignBlockNode.Y - node.Bounds.Height / 2);
            }
        }

        #endregion
    }
}
