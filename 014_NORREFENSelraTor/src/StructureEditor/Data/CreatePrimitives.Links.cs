/*
 * Finds, restyles and unpacks the MindFusion links between design block nodes, where each link's
 * Tag holds either a SelraTorVariable or a FlagNodeJumpLabel. The static constructor sets up the
 * brush caches, a per-view string map and the two cross-marked anchor points. GetLinks for a node
 * walks that node's incoming or outgoing links and keeps those that end on the given connectors.
 * SetLink reads each variable's linked DiagramLink from its Tag, restyles it and rebuilds its
 * description label. GetLinks for diagram links works the other way, turning link tags back into
 * variables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;
using Brush = MindFusion.Drawing.Brush;
using DiagramNode = MindFusion.Diagramming.DiagramNode;
using SolidBrush = MindFusion.Drawing.SolidBrush;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
    /// <summary>
    /// Class that holds the static primitives used to create specific components for the nodes or links.
    /// </summary>
    public static partial class CreatePrimitives
    {
        /// <summary>
        /// Runs once, before the first use of any static member, so the dictionaries and anchor
        /// points are ready for every partial of this class.
        /// </summary>
        static CreatePrimitives()
        {
            haveMindfusion = true;

            mindfusionBrushes = new Dictionary<Color, SolidBrush>();
            dotNetBrushes = new Dictionary<Color, System.Drawing.SolidBrush>();
            _colorDictionary = new Dictionary<DiagramView, string>();

            // The MindFusion arguments are x and y in percent, then allowIncoming and
            // allowOutgoing, so this point sits at the left middle and only accepts incoming
            // links.
            primaryAnchorPoint = new AnchorPoint(0f, 50f, true, false)
            {
                MarkStyle = MarkStyle.Cross
            };

            // Mirror of the primary point: right middle, outgoing links only.
            secondaryAnchorPoint = new AnchorPoint(100f, 50f, false, true)
            {
                MarkStyle = MarkStyle.Cross
            };
        }

        /// <summary>
        /// Return the links that are related to the provided nodes.
        /// Call to this method must be minimized, not very fast.
        /// </summary>
        /// <param name="designBlockNode"></param>
        /// <param name="withJumpLabels"></param>
        /// <param name="connectors"></param>
        public static DiagramLinkCollection GetLinks(DesignBlockNode designBlockNode, bool withJumpLabels, params SelraTorConnector[] connectors)
        {
            // Find incoming and outgoing links, excluding the links for jumplabels. If you want them, set the
            // boolean withJumpLabels to true. Can be somewhat slow.
            var links = new DiagramLinkCollection();

            // Returning here, before the DesignBlock check, means an empty connector list never
            // throws, even for a node with no block.
            if (connectors.Length == 0)
                return links;

            var db = designBlockNode.DesignBlock;
            if (db == null)
                throw new ArgumentException("DesignBlockNode is not registered for a DesignBlock");

            // Each connector refetches the node's full incoming or outgoing link list, so the cost
            // grows with connectors times links.
            for (var index = 0; index < connectors.Length; index++)
            {
                var connector = connectors[index];

                // Skip variables that are not part of our scope/block.
                if (!db.Contains(connector)) continue;

                if (connector.IsInput)
                {
                    var inLinks = designBlockNode.GetAllIncomingLinks();
                    foreach (var diagramLink in inLinks)
                    {
                        // A link is kept only if four checks pass. It must not come from a jump
                        // label input, unless withJumpLabels is set. It must not already be
                        // collected, which matters when two connectors share a direction. Its end
                        // index must resolve back to this connector. Its tag must be a variable,
                        // unless withJumpLabels is set.
                        if (!withJumpLabels && diagramLink.Origin is FlagNodeJumpLabelInput) continue;
                        if (links.Contains(diagramLink)) continue;
                        if (GetConnector(designBlockNode, diagramLink.DestinationIndex, connector.IsInput) != connector) continue;
                        if ((diagramLink.Tag as SelraTorVariable) == null &&
                            !withJumpLabels)
                            continue;

                        links.Add(diagramLink);
                    }
                }
                else
                {
                    var outLinks = designBlockNode.GetAllOutgoingLinks();
                    foreach (var diagramLink in outLinks)
                    {
                        // Same filters as the input branch, but applied to the origin side of
                        // outgoing links.
                        if (!withJumpLabels && diagramLink.Destination is FlagNodeJumpLabelOutputs) continue;
                        if (links.Contains(diagramLink)) continue;
                        if (GetConnector(designBlockNode, diagramLink.OriginIndex, connector.IsInput) != connector) continue;
                        if ((diagramLink.Tag as SelraTorVariable) == null &&
                            !withJumpLabels)
                            continue;

                        links.Add(diagramLink);
                    }
                }
            }

            return links;
        }

        /// <summary>
        /// Setting the link appearance based on the state of the selection state and its enabled-property.
        /// </summary>
        /// <param name="selected"></param>
        /// <param name="links"></param>
        public static void SetLink(bool selected, params SelraTorVariable[] links)
        {
            if (links.Length == 0)
                return;

            for (var index = 0; index < links.Length; index++)
            {
                var selraTorVariable = links[index];
                // Variables whose Tag is not a DiagramLink are skipped, so nothing fails for
                // variables that have no link yet.
                var diagramLink = selraTorVariable.Tag as DiagramLink;
                if (diagramLink == null)
                    continue;

                var enabled = selraTorVariable.Enabled;

                // The disabled state wins over selected. A disabled, selected link gets the
                // selected arrow size but the WhiteSmoke head and the disabled pen.
                if (!enabled)
                {
                    diagramLink.HeadShapeSize = DrawingSettings.DefaultArrowSizeSelected;
                    diagramLink.HeadBrush = GetMindfusionBrush(System.Drawing.Color.WhiteSmoke);
                    diagramLink.Pen.Color = DrawingSettings.DefaultLinkColorDisabled;
                    diagramLink.Pen.Width = DrawingSettings.DefaultLinkWidthDisabled;
                }
                else if (selected)
                {
                    diagramLink.HeadShapeSize = DrawingSettings.DefaultArrowSizeSelected;
                    diagramLink.HeadBrush = GetMindfusionBrush(DrawingSettings.DefaultLinkColorSelected);
                    diagramLink.Pen.Color = DrawingSettings.DefaultLinkColorSelected;
                    diagramLink.Pen.Width = DrawingSettings.DefaultLinkWidthSelected;
                }
                else
                {
                    // This is the normal, unselected and enabled look. The pen width is set to 0
                    // here, not to a named default.
                    diagramLink.Pen.Color = DrawingSettings.DefaultLinkColor;
                    diagramLink.Pen.Width = 0;
                    diagramLink.HeadShapeSize = DrawingSettings.DefaultArrowSize;
                    diagramLink.HeadBrush = GetMindfusionBrush(DrawingSettings.DefaultLinkColor);
                }

                // Old labels are cleared on every call, so calling this repeatedly does not stack
                // duplicate labels.
                if (diagramLink.Labels != null)
                    diagramLink.Labels.Clear();

                // A label is added only for a connected link whose description has visible text.
                // An empty or whitespace description leaves the link with no label.
                if (diagramLink.IsConnected && string.IsNullOrWhiteSpace(selraTorVariable.Description) == false)
                {
                    var label = new LinkLabel
                    {
                        AutoArrange = true,
                        EnableWrap = true,
                        Font = selraTorVariable.Font,
                        Brush = GetMindfusionBrush(selraTorVariable.BackColor),
                        TextBrush = GetMindfusionBrush(selraTorVariable.ForeColor),
                        Text = selraTorVariable.Description,
                        RelativeTo = RelativeToLink.LinkLength,
                        HorizontalAlign = StringAlignment.Near,
                        VerticalAlign = StringAlignment.Center
                    };

                    // Because RelativeTo is LinkLength, the variable's RelativeTextPosition places
                    // the label along the length of the link.
                    label.SetLinkLengthPosition(selraTorVariable.RelativeTextPosition);

                    diagramLink.AddLabel(label);
                }
            }
        }

        /// <summary>
        /// Return all links for the set of link-nodes. Is a flattening method, because the nodes can contain multiple
        /// variables (links). 
        /// </summary>
        /// <param name="diagramLinks"></param>
        /// <returns></returns>
        public static IEnumerable<SelraTorVariable> GetLinks(params DiagramLink[] diagramLinks)
        {
            var list = new List<SelraTorVariable>();
            for (var index = 0; index < diagramLinks.Length; index++)
            {
                var diagramLink = diagramLinks[index];
                // A tag can hold a variable or a jump label. Any other tag, or a null one, adds
                // nothing.
                var selraTorVariable = diagramLink.Tag as SelraTorVariable;
                if (selraTorVariable != null)
                {
                    list.Add(selraTorVariable);
                }

                // Also include JumpLabels as links.
                var link = diagramLink.Tag as FlagNodeJumpLabel;
                if (link != null)
                {
                    // A jump label adds all the variables it carries, which is why this method
                    // flattens.
                    list.AddRange(link.GetLinks());
                }
            }

            // Distinct drops variables reached through more than one link. For example, two links
            // sharing one jump label yield its variables once. The result is deferred and is
            // evaluated each time it is enumerated.
            return list.Distinct();
        }
    }
}
