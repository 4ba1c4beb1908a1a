/*
 * Read-only helpers for the structure editor: they build connector display names, collect the
 * design items and design blocks behind diagram nodes, filter grouped nodes, compute where new
 * content should start below existing blocks, and pick pooling-mode images and connector colours.
 * Most collection helpers come in overload chains: a view overload passes its DiagramEx on, a
 * diagram overload picks either the selection or all nodes, and a node-collection overload does
 * the work. Collected lists keep the order in which each distinct item is first met.
 */
#region References

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.StructureEditor.Properties;
using MindFusion.Diagramming;

#endregion

namespace NORREFEN.SelraTor.StructureEditor.Data
{
    public static partial class CreatePrimitives
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// A container flag for the connector wins over the connector's own names. With no flag, or
        /// a null container, the name comes from the connector's function block and catalogue, e.g.
        /// "FB1" and "In" give "FB1.In".
        /// </summary>
        public static string GetConnectorName(SelraTorContainer container, SelraTorConnector connector)
        {
            string name;

            var flag = container?.GetContainerFlag(connector);

            if (flag != null)
            {
                name = flag.FunctionBlockName + @"." + flag.ConnectorName;
            }
            else
            {
                name = connector.FunctionBlock.Name + @"." + connector.Catalogue.Name;
            }

            return name;
        }

        public static IEnumerable<DesignItem> GetDesignItems(DiagramViewEx view, bool selected)
        {
            return GetDesignItems(view.DiagramEx, selected);
        }

        public static IEnumerable<DiagramNode> GetUnlinkedNodes(params DiagramNode[] nodes)
        {
            // Ungrouped nodes go in first, so the loop below can test grouped nodes against them.
            var result = nodes.Where(item => item.MasterGroup == null).ToList();

            for (var index = 0; index < nodes.Length; index++)
            {
                var node = nodes[index];
                // A grouped node is added only when its group's main item is not already in the
                // result. The list grows during the loop, so order matters: with nodes A
                // (ungrouped) and B (grouped under A), B is skipped, but B is added when its main
                // item was not passed in.
                var skip = node.MasterGroup == null || result.Contains<DiagramItem>(node.MasterGroup.MainItem);

                if (skip)
                {
                    continue;
                }

                result.Add(node);
            }

            return result;
        }

        public static IEnumerable<DesignItem> GetDesignItems(DiagramEx diagram, bool selected)
        {
            return GetDesignItems(selected ? diagram.Selection.Nodes : diagram.Nodes);
        }

        public static IEnumerable<DesignItem> GetDesignItems(DiagramNodeCollection nodes)
        {
            var result = new List<DesignItem>();
            DesignItem designItem = null;

            foreach (var node in nodes)
            {
                designItem = node.Tag as DesignItem;

                // The duplicate test uses the list's own Contains, so each node costs a scan of
                // the result; nulls are tested here too but are dropped by the next line.
                var isUnique = !result.Contains(designItem);
                var skip = !isUnique || designItem == null;

                if (skip)
                {
                    continue;
                }

                result.Add(designItem);
            }

            return result;
        }

        public static IEnumerable<DesignBlock> GetDesignBlocks(DiagramViewEx view, bool selected)
        {
            return GetDesignBlocks(view.DiagramEx, selected);
        }

        public static IEnumerable<DesignBlock> GetDesignBlocks(DiagramEx diagram, bool selected)
        {
            return GetDesignBlocks(selected ? diagram.Selection.Nodes : diagram.Nodes);
        }

        public static IEnumerable<DesignBlock> GetDesignBlocks(DiagramNodeCollection diagramNodes)
        {
            var result = new List<DesignBlock>();

            // Nodes of any other type are ignored, and several nodes sharing one DesignBlock yield
            // it once.
            foreach (var diagramNode in diagramNodes.OfType<DesignBlockNode>())
            {
                var isUnique = !result.Contains(diagramNode.DesignBlock);

                if (!isUnique)
                {
                    continue;
                }

                result.Add(diagramNode.DesignBlock);
            }

            return result;
        }

        public static PointF GetStartLocation(SelraTorContainer container)
        {
            var pointF = PointF.Empty;
            // With no design blocks, PointF.Empty is returned and no temporary diagram is built.
            var designBlocks = container.GetDesignBlocks(true);

            if (designBlocks.Count() < 1)
            {
                return pointF;
            }

            var yPosition = 0f;
            var xMin = float.MaxValue;
            var yMax = float.MinValue;

            // The temporary view and diagram exist only to give blocks without a diagram node a
            // node, so their bounds can be measured; both are disposed when the loop ends.
            using (var tempView = new DiagramViewEx())
            using (var tempDiagram = new DiagramEx(tempView))
            {
                foreach (var designBlock in designBlocks)
                {
                    var xPosition = designBlock.Location.X;

                    if (xPosition < xMin)
                    {
                        xMin = xPosition;
                    }

                    // Only blocks whose Tag is not yet a DesignBlockNode get a node made here;
                    // afterwards the Tag is read again to reach its bounds.
                    if (!(designBlock.Tag is DesignBlockNode))
                    {
                        CreateDesignBlock(tempView, designBlock, false);
                    }

                    var temp = designBlock.Tag as DesignBlockNode;

                    // If the Tag is still not a DesignBlockNode, yPosition keeps the previous
                    // block's bottom, or 0 for the first block.
                    if (temp != null)
                    {
                        yPosition = temp.Bounds.Bottom;
                    }

                    if (yPosition > yMax)
                    {
                        yMax = yPosition;
                    }
                }
            }

            // The start point sits eight grid rows below the lowest bottom, at the smallest X.
            // E.g. blocks at X 40 and 10 with bottoms 100 and 150 and a grid size of 5 give (10,
            // 190).
            yMax += 8 * DrawingSettings.DefaultGridSizeY;

            pointF = new PointF(xMin, yMax);

            return pointF;
        }

        public static Image GetPoolingModeImage(SelraTorConnector connector)
        {
            Image result;

            // A null connector gives a null image, whereas an unmatched pooling mode gives the
            // Unknown image.
            if (connector == null)
            {
                result = null;
                return result;
            }

            result = GetPoolingModeImage(connector.PoolingMode);

            return result;
        }

        public static Image GetPoolingModeImage(SelraTorPoolingMode poolingMode)
        {
            var pm = poolingMode;
            Image poolingImage;

            // Each listed mode maps to its own resource image; any other value falls to the
            // default branch.
            switch (pm)
            {
                case SelraTorPoolingMode.And:
                    poolingImage = Resources.PoolingModeAnd;
                    break;
                case SelraTorPoolingMode.Avg:
                    poolingImage = Resources.PoolingModeAvg;
                    break;
                case SelraTorPoolingMode.Max:
                    poolingImage = Resources.PoolingModeMax;
                    break;
                case SelraTorPoolingMode.Or:
                    poolingImage = Resources.PoolingModeOr;
                    break;
                case SelraTorPoolingMode.NOr:
                    poolingImage = Resources.PoolingModeNOr;
                    break;
                case SelraTorPoolingMode.ConCat:
                    poolingImage = Resources.PoolingModeConCat;
                    break;
                case SelraTorPoolingMode.Sum:
                    poolingImage = Resources.PoolingModeSum;
                    break;
                case SelraTorPoolingMode.Sequence:
                    poolingImage = Resources.PoolingModeSequence;
                    break;
                case SelraTorPoolingMode.Not:
                    poolingImage = Resources.PoolingModeNot;
                    break;
                case SelraTorPoolingMode.Any:
                    poolingImage = Resources.PoolingModeAny;
                    break;
                case SelraTorPoolingMode.Min:
                    poolingImage = Resources.PoolingModeMin;
                    break;
                case SelraTorPoolingMode.NAnd:
                    poolingImage = Resources.PoolingModeNAnd;
                    break;
                case SelraTorPoolingMode.Internal:
                    poolingImage = Resources.PoolingModeInternal;
                    break;
                default:
                    poolingImage = Resources.PoolingModeUnknown;
                    break;
            }

            return poolingImage;
        }

        public static Color GetForeColor(this SelraTorConnector connector)
        {
            // A null connector gets the default text colour; otherwise the colour depends on the
            // connector's catalogue.
            var result = connector == null ? DrawingSettings.DefaultTextColor : GetForeColor(connector.Catalogue);

            return result;
        }

        public static Color GetForeColor(SelraTorConnectorCatalogue catalogue)
        {
            // Data types that IsInvertedDataType reports as inverted get the inverted text colour;
            // the rest get the default text colour.
            var result = IsInvertedDataType(catalogue) ? DrawingSettings.DefaultTextColorInvert : DrawingSettings.DefaultTextColor;

            return result;
        }

        public static Color GetForeColor(SelraTorDataType dataType)
        {
            var result = IsInvertedDataType(dataType) ? DrawingSettings.DefaultTextColorInvert : DrawingSettings.DefaultTextColor;

            return result;
        }

        public static Color GetBackColor(this SelraTorConnector connector)
        {
            // A null connector gets the default fill colour, while a connector with a null
            // catalogue gets the placeholder colour from the catalogue overload.
            var result = connector == null ? DrawingSettings.DefaultFillColor : GetBackColor(connector.Catalogue);

            return result;
        }

        public static Color GetBackColor(SelraTorConnectorCatalogue catalogue)
        {
            // The order of checks matters: a missing catalogue gives the placeholder colour, a
            // function-block configuration catalogue gives its own colour whatever its data type
            // is, and only then does the data type choose the colour.
            var result = catalogue == null ? DrawingSettings.DefaultPlaceholderColor
                             : catalogue.IsFbConfig ? DrawingSettings.DefaultFbConfigColor
                             : GetBackColor(catalogue.DataType);

            return result;
        }

        #endregion

        #endregion
    }
}
