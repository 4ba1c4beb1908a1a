using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.StructureEditor.Properties;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using Brush = MindFusion.Drawing.Brush;
using SolidBrush = MindFusion.Drawing.SolidBrush;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
    /// <summary>       Create operations; all the stuff you can inherit from the diagramming framework 
    ///                  and that's not implemented in a diagram node or link  </summary>
    /// 
    /// <creattion_date year="2013" month="7" day="15" />
    public static partial class CreatePrimitives
    {
        #region Setting fields
        ///<summary>used to know if we work with mindfusion or interrato</summary>
        static readonly bool haveMindfusion;
        ///<summary>dictionariy to keep tack of brushes we've already created, so that  
        /// we won't have to create one again, this gets very slow with hundreds of shapes</summary>
        static readonly Dictionary<Color, SolidBrush> mindfusionBrushes;
        static readonly Dictionary<Color, System.Drawing.SolidBrush> dotNetBrushes;
        private static readonly Dictionary<DiagramView, string> _colorDictionary;
        internal static readonly AnchorPoint primaryAnchorPoint;
        internal static readonly AnchorPoint secondaryAnchorPoint;


        #endregion
        #region Diagram Node stuff - In between objects

         /// <summary>       Draws a new DesignItem to the diagram. Object Type-based method. Which will 
        ///                 recognize the exact type of the object and call one of the other overloads </summary>
        /// 
        /// <param name="view">         The DiagramView to attach this to. </param>
        /// <param name="designItem">   The SelraTorObject to visualize </param>
        /// <returns>   the newly created DiagramNode </returns>
        /// 
        /// <creationDate year="2013" month="7" day="8" />
        [Obsolete]
        public static DiagramNode CreateDesignItem(DiagramViewEx view, DesignItem designItem)
        {
            return CreateDesignItem(view, designItem, false);
        }
        /// <summary>       Draws a new DesignItem to the diagram. Object Type-based method. Which will 
        ///                 recognize the exact type of the object and call one of the other overloads </summary>
        /// 
        /// <param name="view">         The DiagramView to attach this to. </param>
        /// <param name="designItem">   The SelraTorObject to visualize </param>
        /// <param name="selected">     true to selected. </param>
        /// <returns>   the newly created DiagramNode </returns>
        /// 
        /// <creationDate year="2013" month="7" day="8" />
        public static DiagramNode CreateDesignItem(DiagramViewEx view, DesignItem designItem, bool selected = false)
        {
            DiagramNode createdNode = null;
            var designBlock = designItem as DesignBlock;
            // Blocks are checked first, so an item that is both kinds would be drawn as a block.
            if (designBlock != null) createdNode = CreateDesignBlock(view, designBlock, selected);
            else
            {
                var textLabel = designItem as SelraTorTextLabel;
                // Only DesignBlock and SelraTorTextLabel have a node type; any other DesignItem
                // throws rather than returning null.
                if (textLabel == null) throw new NotImplementedException(@"Dragging or Moving this DesignItem is not supported");
                createdNode = CreateTextLabel(view, textLabel, selected);
            }

            return createdNode;
        }

        /// <summary>   Creates and adds a new DesignItem to  a diagram. </summary>
        /// 
        /// <param name="view">         [in,out] If non-null, the view. </param>
        /// <param name="designBlock">  [in,out] If non-null, the design block. </param>
        /// <returns>   an adapter to a MindfusionTableNode </returns>
        [Obsolete]
        public static DesignBlockNode CreateDesignBlock(DiagramViewEx view, DesignBlock designBlock)
        {
            return CreateDesignBlock(view, designBlock, false);
        }
        /// <summary>   Creates and adds a new DesignItem to  a diagram. </summary>
        /// 
        /// <param name="view">         [in,out] If non-null, the view. </param>
        /// <param name="designBlock">  [in,out] If non-null, the design block. </param>
        /// <param name="selected">     true to selected. </param>
        /// <returns>   an adapter to a MindfusionTableNode </returns>
        public static DesignBlockNode CreateDesignBlock(DiagramViewEx view, DesignBlock designBlock, bool selected = false)
        {

            //we should live in the diagram
            if (view == null) throw new ArgumentException(@"Expected valid view parameter", @"view");

            // Any node this block already has is removed first, so repeated calls never leave two
            // nodes for one block, even when the container check below returns null.
            RemoveNode(designBlock.Tag as DesignBlockNode);

            //don't support drag and drop between diagrams: we use topmost parent to figure that one out
            //ignoring this crashes emptyDiagram
            if (view.ActiveContainer != null && view.ActiveContainer != designBlock.Parent) return null;

            return new DesignBlockNode(view.DiagramEx, designBlock) { Selected = selected };
        }

        /// <summary>   Creates and adds a new TextLabel to a diagram. </summary>
        /// 
        /// <param name="view">     [in,out] If non-null, the view. </param>
        /// <param name="label">    [in,out] If non-null, the label. </param>
        /// 
        /// <returns>   an adapter to a MindfusionTableNode </returns>
        [Obsolete]
        public static TextLabelNode CreateTextLabel(DiagramViewEx view, SelraTorTextLabel label)
        {
            return CreateTextLabel(view, label, false);
        }
        /// <summary>   Creates and adds a new TextLabel to a diagram. </summary>
        /// 
        /// <param name="view">         [in,out] If non-null, the view. </param>
        /// <param name="label">        [in,out] If non-null, the label. </param>
        /// <param name="selected">     true to selected. </param>
        /// <returns>   an adapter to a MindfusionTableNode </returns>
        public static TextLabelNode CreateTextLabel(DiagramViewEx view, SelraTorTextLabel label, bool selected = false)
        {
            TextLabelNode addedNode = null;

            //we should live in the diagram
            if (view == null) throw new ArgumentException(@"Expected valid view parameter", @"view");

            //we should have valid boundaries
            var rect = label.Bounds;
            // An empty rectangle is rejected before the old node is removed, so a bad label leaves
            // the diagram as it was.
            if (rect.IsEmpty) throw new ArgumentException(@"Label has no size ?", @"label");

            // Same removal as for blocks: one node per label, done before the container check.
            RemoveNode(label.Tag as TextLabelNode);

            //don't support drag and drop between diagrams: we use topmost parent to figure that one out
            //ignoring this crashes emptyDiagram
            if (view.ActiveContainer != null && view.ActiveContainer != label.Parent) return null;

            //create new Label
            addedNode = new TextLabelNode(view.DiagramEx, label) { Selected = selected };
            return addedNode;
        }
        #endregion


        #region Link - In between lines
        /// <summary>   Creates the links defined by designBlock and attaches them to  the diagram. </summary>
        /// 
        /// <param name="view">         [in] If non-null, the view we're drawn in. </param>
        /// <param name="designBlock">  [in] If non-null, the design block, having the connectors we'll take 
        ///                             SelraTorLinks from. </param>
        public static void CreateLinks(DiagramViewEx view, DesignBlock designBlock)
        {
            //get all the connector data first
            var connectors = designBlock.ConnectorInputs.Concat(designBlock.ConnectorOutputs).ToArray();

            //add jumplabels first
            CreateJumpLabels(view, designBlock, connectors);

            //then the container flags and the constant labels
            CreateContainerFlags(designBlock, connectors);
            AddConstantLabel(view, designBlock, connectors);

            //create links for all the connector's selraTorlinks
            connectors.SelectMany(connector => connector.Variables).ToList().ForEach(viciLink =>
            {
                // Links that already carry a Tag have been drawn once, either from the other end's
                // block or earlier, so each link is created only once per pass.
                if (viciLink.Tag != null) return;

                //add the link (linked)
                CreateLink(view, viciLink);
            });
        }

        /// <summary>   Creates the link and attaches it to  the diagram. </summary>
        /// 
        /// <param name="view">         [in] If non-null, the view. </param>
        /// <param name="links">  [in] If non-null, the links to add </param>
        public static void CreateLinks(DiagramViewEx view, params SelraTorVariable[] links)
        {
            SelraTorVariable[] selraTorLinks = links;
            // Each link goes through CreateLink separately, so one link that can't be drawn
            // doesn't stop the rest.
            for (int i = 0; i < selraTorLinks.Length; i++)
            {
                SelraTorVariable viciLink = selraTorLinks[i];
                CreateLink(view, viciLink);
            } 
        }

        /// <summary>       Creates a mindfuson link for the SelraTor link and makes sure the SelraTor
        ///                 link knows about its Tag, so it will 'reuse' the same instance every time.  </summary>
        /// 
        /// <param name="view">         the view we're going to be shown in </param>
        /// <param name="link">         the SelraTor link to visualize </param>
        /// 
        /// <returns>   a reference to the diagram link </returns>
        /// 
        /// <creationDate year="2013" month="7" day="8" />
        public static DiagramLink CreateLink(DiagramViewEx view, SelraTorVariable link)
        {
            DiagramLink newDiagramLink = null;

            //we need a view with a diagram and a visible link with both of its ends
            if (view == null || link == null || link.Hidden || view.ActiveContainer == null || view.Diagram == null ||
                link.Source == null || link.Destination == null) return null;

            //check if this link already exists: if so, take it out of the diagram first
            var existingLink = link.Tag as DiagramLink;
            // A stale diagram link from an earlier call is removed only when it belongs to this
            // view's diagram; a link left in another diagram stays there and is replaced as this
            // link's Tag further down.
            if (existingLink != null && existingLink.Parent == view.Diagram) view.Diagram.Links.Remove(existingLink);

            //get the connections 
            var sourceConnection = link.Source;
            var destinationConnection = link.Destination;

            var sourceNode = FindParentNode(view.ActiveContainer, (sourceConnection).FunctionBlock);
            if (sourceNode == null) return null;

            var destNode = FindParentNode(view.ActiveContainer, (destinationConnection).FunctionBlock);
            // A link whose ends resolve to the same node is not drawn, so a block wired to itself
            // gets no visual link.
            if (destNode == null || sourceNode == destNode) return null;

            //at least one of both nodes should be shown
            if (!view.Diagram.Nodes.Contains(sourceNode) && !view.Diagram.Nodes.Contains(destNode)) return null;

            //both blocks should live in the same container
            if (sourceNode.DesignBlock == null || destNode.DesignBlock == null) return null;
            // Links that cross container boundaries are not drawn in this view.
            if (sourceNode.DesignBlock.Parent != destNode.DesignBlock.Parent) return null;

            //when one of the nodes isn't shown, the link ends in a loose point next to the other one
            bool? startsAtPoint = null;
            DesignBlockNode shownNode = null;
            // Defaults to the source side; only the case where the source node is hidden switches
            // it to the destination, because the loose point must sit next to the node that is
            // shown.
            var shownConnection = sourceConnection;
            if (!view.Diagram.Nodes.Contains(sourceNode))
            {
                // True means the link starts at a loose point and ends on the shown destination
                // node; false means it starts on the shown source node and ends at a loose point.
                // Null means both nodes are shown and the link joins two rows.
                startsAtPoint = true;
                shownNode = destNode;
                shownConnection = destinationConnection;
            }
            else if (!view.Diagram.Nodes.Contains(destNode))
            {
                startsAtPoint = false;
                shownNode = sourceNode;
            }

            //create diagram link 
            if (!startsAtPoint.HasValue)
            {
                newDiagramLink = view.Diagram.Factory.CreateDiagramLink(sourceNode,
                                                                        GetDesignBlockRowIndex(sourceNode, sourceConnection),
                                                                        destNode,
                                                                        GetDesignBlockRowIndex(destNode, destinationConnection));
            }
            else
            {
                if (startsAtPoint.Value)
                {
                    newDiagramLink = view.Diagram.Factory.CreateDiagramLink(GetConnectionPoint(shownNode, shownConnection), shownNode);
                    newDiagramLink.DestinationIndex = GetDesignBlockRowIndex(shownNode, shownConnection);
                }
                else
                {
                    newDiagramLink = view.Diagram.Factory.CreateDiagramLink(shownNode, GetConnectionPoint(shownNode, shownConnection));
                    newDiagramLink.OriginIndex = GetDesignBlockRowIndex(shownNode, shownConnection);
                }

                //set behavior
                newDiagramLink.AllowMoveEnd = false;
                newDiagramLink.AllowMoveStart = false;

                //make it a straight line
                var startPoint = newDiagramLink.StartPoint;
                var endPoint = newDiagramLink.EndPoint;
                // The control points are replaced by the two end points, so a half-shown link is
                // always one straight segment, whatever routing the factory applied.
                newDiagramLink.ControlPoints.Clear();
                newDiagramLink.ControlPoints.Add(startPoint);
                newDiagramLink.ControlPoints.Add(endPoint);
                // Rebuilds the link geometry from the two control points just set.
                newDiagramLink.UpdateFromPoints(false);
            }

            if (newDiagramLink == null) return null; 

            //set style
            if (view.RectangularLinks) RouteSegmentImpl(newDiagramLink);
            newDiagramLink.Pen = new MindFusion.Drawing.Pen(DrawingSettings.DefaultLinkColor);
            newDiagramLink.HeadBrush = GetMindfusionBrush(DrawingSettings.DefaultLinkColor);
            // Drawn below the nodes so link ends tuck under the block tables.
            newDiagramLink.ZIndex = -1;

            // SetLink and SetNodeLinkStyle run after the pen and brush are set, so any style they
            // apply replaces the defaults above.
            SetLink(false, link);
            SetNodeLinkStyle(newDiagramLink);

            // The two-way Tag binding lets later calls find and reuse or remove this diagram link,
            // and lets diagram events map back to the model link.
            link.Tag = newDiagramLink;
            newDiagramLink.Tag = link;
            return newDiagramLink;
        }

        #endregion

        #region Cell Stuff - Label Constant
        /// <summary>   Refreshes the constant label based on the value of other components.</summary>
        /// 
        /// <param name="cell"> [in] If non-null, the cell. </param>
        public static void RefreshConstantLabel(TableNode.Cell cell)
        {
            var designBlock = cell.Table as DesignBlockNode;
            // Cells that don't belong to a DesignBlockNode, or that carry no connector, are
            // skipped without changes.
            if (designBlock == null) return;

            var connector = cell.Tag as SelraTorConnector;
            if (connector == null) return;

            // Runs the same constant-label routine used by CreateLinks, for just this one
            // connector.
            AddConstantLabel((designBlock.View), designBlock.DesignBlock, new[] { connector });
        }
        #endregion
    }
}
