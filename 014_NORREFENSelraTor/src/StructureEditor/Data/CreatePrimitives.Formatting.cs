/*
 * Builds and tears down jump-label flag nodes around a design block on a diagram, and formats
 * display text for connectors, function blocks, catalogues, clients and layers. CreateJumpLabels
 * clears a connector's old jump labels, adds one flag node per distinct assignment and joins it to
 * the block's connector row. Each new link and node point at each other through Tag.
 * SetNodeLinkStyle and RemoveNode use that pairing to find the flag node behind a link. The
 * formatting methods are plain string builders, and two of them let a container flag override the
 * connector's own text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Comparer;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MindFusion.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
    /// <summary>
    ///     Class CreatePrimitives.
    /// </summary>
    public static partial class CreatePrimitives
    {
        /// <summary>
        ///     Creates the jump labels.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="designBlock">The design block.</param>
        /// <param name="connectors">The connectors.</param>
        public static void CreateJumpLabels(DiagramViewEx view, DesignBlock designBlock, params SelraTorConnector[] connectors)
        {
            // With no connectors there is nothing to rebuild, so the lookups below are skipped.
            if (connectors.Length == 0)
                return;

            // The chain block to node to diagram must resolve fully, since labels are added to the
            // same diagram that holds the block node; if any link is missing, the method returns
            // without changing anything.
            DesignBlock parent = FindParentDesignBlock(view.ActiveContainer, designBlock);
            if (null == parent) return;

            DesignBlockNode parentNode = parent.Tag as DesignBlockNode;
            if (null == parentNode) return;

            DiagramEx diagram = parentNode.Parent as DiagramEx;
            if (null == diagram) return;

            // All old labels for every given connector are removed before any new one is added, so
            // calling this again for the same connector replaces its labels instead of stacking
            // duplicates.
            foreach (SelraTorConnector connector in connectors)
            {
                foreach (FlagNodeJumpLabel existingFlagNodeJumpLabel in GetJumpLabelNodes(parent, connector))
                {
                    RemoveNode(existingFlagNodeJumpLabel);
                }
            }

            SelraTorConnector[] arr = connectors;
            for (int i = 0; i < arr.Length; i++)
            {
                SelraTorConnector connector = arr[i];
                bool isInput = connector.IsInput;
                bool hasJumpLabels = false;
                // One flag node is made per distinct assignment. For example, two assignments that
                // DistinctAssignments treats as the same yield a single label.
                foreach (JumpLabelBase jumpLabel in DistinctAssignments(parent, connector))
                {
                    FlagNodeJumpLabel node = FlagNodeJumpLabel.CreateJumpLabel(diagram, parentNode, jumpLabel);
                    diagram.Nodes.Add(node);

                    // Direction follows the connector: an input's link runs from the label into
                    // the block row, and an output's link runs from the block row out to the
                    // label. SetNodeLinkStyle relies on this when choosing which end may move.
                    DiagramLink link = isInput
                        ? diagram.Factory.CreateDiagramLink(node, parentNode, GetDesignBlockRowIndex(parentNode, connector))
                        : diagram.Factory.CreateDiagramLink(parentNode, GetDesignBlockRowIndex(parentNode, connector), node);

                    link.BaseShape = ArrowHeads.None;
                    link.HeadShape = ArrowHeads.None;
                    link.Font = SelraTorVariable.DefaultFont;
                    link.Pen = new MindFusion.Drawing.Pen(DrawingSettings.DefaultJumpLabelLinkColor);
                    // A negative Z index draws the link beneath the nodes it joins.
                    link.ZIndex = -1;
                    // The mutual tags are required. RemoveNode and SetNodeLinkStyle read link.Tag
                    // as a FlagNodeBase, so a link without it would be locked and its label left
                    // behind when the block is deleted.
                    link.Tag = node;
                    node.Tag = link;

                    SetNodeLinkStyle(new[] { link });
                    // This runs after the tags are set, because it decides the link's movability
                    // from the flag node found in link.Tag.
                    SetNodeLinkStyle(link);
                    hasJumpLabels = true;
                }

                // Only connectors that got at least one label reach this call; a connector with no
                // assignments is left as it was.
                if (hasJumpLabels)
                    SuspendDrawingDiagramDesignBlock(parent, connector);
            }
        }

        private static void SetNodeLinkStyle(DiagramLink link)
        {
            // A link whose Tag is not a flag node is fully frozen: locked, with neither end
            // movable.
            FlagNodeBase flagNodeBase = link.Tag as FlagNodeBase;
            if (flagNodeBase == null)
            {
                link.Locked = true;
                link.AllowMoveStart = false;
                link.AllowMoveEnd = false;
            }
            else
            {
                // Only the end at the block may move, so the link can be re-attached to another
                // connector (see ConfigEditor.OnLinkChanged) while the flag node end stays.
                // For an input the link runs flag node to block, so the end moves; for an output
                // it runs block to flag node, so the start moves.
                if (flagNodeBase.AllowConnectorChanging)
                {
                    link.AllowMoveStart = !flagNodeBase.Connector.IsInput;
                    link.AllowMoveEnd = flagNodeBase.Connector.IsInput;
                    // An unselectable flag node overrides the permission set just above and
                    // freezes the link completely.
                    if (!flagNodeBase.Selectable)
                    {
                        link.Locked = true;
                        link.AllowMoveStart = false;
                        link.AllowMoveEnd = false;
                    }
                }
                else
                {
                    // Neither end may move, but Locked is left at whatever value the link already
                    // had.
                    link.AllowMoveStart = false;
                    link.AllowMoveEnd = false;
                }
            }
        }

        /// <summary>
        ///     Removes the node.
        /// </summary>
        /// <param name="node">The node.</param>
        public static void RemoveNode(DiagramNode node)
        {
            DiagramEx parent;
            // A null node, or one not held by a DiagramEx, is ignored.
            if (node != null && (parent = (node.Parent as DiagramEx)) != null)
            {
                if (node is DesignBlockNode)
                {
                    // For a design block, every flag node reachable through a tagged link is
                    // removed along with it, and its Settings.Tag is cleared first. Links tagged
                    // with anything else do not lead to a node removal here.
                    foreach (DiagramLink link in node.GetAllLinks())
                    {
                        FlagNodeBase flagNode = link.Tag as FlagNodeBase;
                        if (flagNode != null)
                        {
                            if (flagNode.Settings != null)
                            {
                                flagNode.Settings.Tag = null;
                            }
                            parent.Nodes.Remove(flagNode);
                        }
                    }
                }
                parent.Nodes.Remove(node);
            }
        }
        #region Private methods
        /// <summary>
        ///     Gets the formatted catalogue.
        /// </summary>
        /// <param name="catalogue">The catalogue.</param>
        /// <returns>System.String.</returns>
        private static string GetFormattedCatalogue(SelraTorFunctionBlockCatalogue catalogue)
        {
            string result;
            // Null, empty or whitespace names give an empty string.
            if (string.IsNullOrWhiteSpace(catalogue.Name))
            {
                result = string.Empty;
            }
            else
            {
                // Empty parentheses are first turned into an opening parenthesis, then the
                // catalogue-name pattern's matches become a closing parenthesis.
                string temp = DrawingSettings.RegexCatalogueName.Replace(catalogue.Name.Replace("()", "("), ")");
                // The order matters. The long word is shortened first, and the next line then
                // matches the shortened form. For example, "Outputs Elements" becomes "Out
                // Elements" and then "Out Elm". Matching ignores case and also hits substrings, so
                // "States" becomes "Stats".
                temp = temp.Replace("Inputs", "Inp", StringComparison.OrdinalIgnoreCase);
                temp = temp.Replace("Inp Elements", "Inp Elm", StringComparison.OrdinalIgnoreCase);
                temp = temp.Replace("Outputs", "Out", StringComparison.OrdinalIgnoreCase);
                temp = temp.Replace("Out Elements", "Out Elm", StringComparison.OrdinalIgnoreCase);
                temp = temp.Replace("Inputs(", "Inp(", StringComparison.OrdinalIgnoreCase);
                temp = temp.Replace("State", "Stat", StringComparison.OrdinalIgnoreCase);
                result = temp;
            }
            return result;
        }
        #endregion
        #region Public methods
        /// <summary>
        ///     Formatteds the link.
        /// </summary>
        /// <param name="link">The link.</param>
        /// <returns>System.String.</returns>
        public static string FormattedLink(SelraTorVariable link)
        {
            const string sep1 = " - ";
            const string sep2 = " to ";
            // For example, source block "A" with catalogue "x" and destination "B" with "y" give
            // "A - x to B - y".
            return link.Source.FunctionBlock.Name + sep1 + link.Source.Catalogue.Name + sep2 +
                   link.Destination.FunctionBlock.Name + sep1 + link.Destination.Catalogue.Name;
        }

        /// <summary>
        ///     Formatteds the links.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>System.String.</returns>
        public static string FormattedLinks(SelraTorConnector connector)
        {
            // Count() walks the Variables sequence each time this is called.
            return $"Links Count: {connector.Variables.Count()}";
        }

        /// <summary>
        ///     Formatteds the layers.
        /// </summary>
        /// <param name="designBlock">The design block.</param>
        /// <returns>System.String.</returns>
        public static string FormattedLayers(DesignBlock designBlock)
        {
            string result;
            // A null or empty layer set gives the not-defined placeholder instead of an empty
            // string.
            if (designBlock.Layers == null || !designBlock.Layers.Any())
            {
                result = DiagramTexts.NotDefined;
            }
            else
            {
                // Sorting a copy leaves the block's own Layers order untouched. Each layer appears
                // on its own line as its ToString text.
                SelraTorLayer[] layers = designBlock.Layers.ToArray();
                Array.Sort(layers, LayerComparer.Default);
                result = string.Join("\n", layers.ToList());
            }
            return result;
        }
        /// <summary>
        ///     Formatteds the name.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <returns>System.String.</returns>
        public static string FormattedName(params SelraTorClient[] nodes)
        {
            string result;
            // A null array or no arguments gives an empty string.
            if (nodes == null || nodes.Length == 0)
            {
                result = string.Empty;
            }
            else
            {
                List<string> items = new List<string>();
                foreach (SelraTorClient node in nodes)
                {
                    if (node != null)
                    {
                        // Each client becomes one line, with its Id shown through
                        // Globals.ConvertClusterId.
                        items.Add($"Id: {Globals.ConvertClusterId(node.Id)}; Name: {node.Name}; Type: {node.ClientType}");
                    }
                    else
                    {
                        // A null entry still takes a line, shown as a dashed separator, so the
                        // output keeps one line per argument.
                        items.Add("-------------");
                    }
                }
                result = string.Join(Environment.NewLine, items);
            }
            return result;
        }

        /// <summary>
        ///     Formatteds the name.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>System.String.</returns>
        public static string FormattedName(SelraTorConnector connector) => FormattedName(connector, true);

        /// <summary>
        ///     Formatteds the name.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="useParentName">if set to <c>true</c> [use parent name].</param>
        /// <returns>System.String.</returns>
        public static string FormattedName(SelraTorConnector connector, bool useParentName = true)
        {
            // With parent "P", block "B" and catalogue "C", the result is "P -> B - C" with the
            // parent name and "B - C" without it.
            return useParentName
                ? $"{connector.FunctionBlock.Parent} -> {connector.FunctionBlock.Name} - {connector.Catalogue.Name}"
                : connector.FunctionBlock.Name + " - " + connector.Catalogue.Name;
        }

        /// <summary>
        ///     Formatteds the name.
        /// </summary>
        /// <param name="catalogue">The catalogue.</param>
        /// <returns>System.String.</returns>
        public static string FormattedName(SelraTorFunctionBlockCatalogue catalogue) => catalogue.Namespace + "." +
                                                                                      catalogue.Name;

        /// <summary>
        ///     Formatteds the name.
        /// </summary>
        /// <param name="functionBlock">The function block.</param>
        /// <returns>System.String.</returns>
        public static string FormattedName(SelraTorFunctionBlock functionBlock)
        {
            // Shows the block's Parent and Name joined by an arrow, for example "P -> B".
            return $"{functionBlock.Parent} -> {functionBlock.Name}";
        }

        /// <summary>
        ///     Gets the description.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="connector">The connector.</param>
        /// <returns>System.String.</returns>
        public static string GetDescription(SelraTorContainer container, SelraTorConnector connector)
        {
            string result;
            if (container != null)
            {
                // A flag defined for this connector in the container wins, even if its Description
                // is empty. The connector's own description is used only when the container is
                // null or has no such flag.
                SelraTorContainerFlag containerFlag = container.GetContainerFlag(connector);
                if (containerFlag != null)
                {
                    result = containerFlag.Description;
                    return result;
                }
            }
            result = connector.Description;
            return result;
        }

        /// <summary>
        ///     Gets the name of the connector short.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="connector">The connector.</param>
        /// <returns>System.String.</returns>
        public static string GetConnectorShortName(SelraTorContainer container, SelraTorConnector connector)
        {
            string result;
            if (container != null)
            {
                // Same override rule as GetDescription: a container flag's ShortName is returned
                // when one exists, otherwise the catalogue's ShortName.
                SelraTorContainerFlag containerFlag = container.GetContainerFlag(connector);
                if (containerFlag != null)
                {
                    result = containerFlag.ShortName;
                    return result;
                }
            }
            result = connector.Catalogue.ShortName;
            return result;
        }
        #endregion
    }
}
