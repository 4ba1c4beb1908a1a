using System;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using Cell = MindFusion.Diagramming.TableNode.Cell;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
    public static partial class CreatePrimitives
    {
        /// <summary>An anchor that takes no link at all (for flags that links may not attach to).</summary>
        public static readonly AnchorPoint EmptyAnchor = new AnchorPoint(50f, 50f, false, false) { MarkStyle = MarkStyle.None };

        /// <summary>
        /// Sets which ends of a flag's link may be moved, and redraws the link from its points.
        /// </summary>
        private static void UpdateLink(DiagramLink link)
        {
            if (link == null) return;

            SetNodeLinkStyle(link);
            link.UpdateFromPoints(false);
        }

        /// <summary>
        /// Once jump labels are drawn for a connector, its link is drawn by them: colours, place
        /// and link style of the connector's label flags are set here.
        /// </summary>
        private static void SuspendDrawingDiagramDesignBlock(DesignBlock designBlock, SelraTorConnector connector)
        {
            SetJumpLabelNodes(designBlock, connector);
        }

        /// <summary>
        /// The connector's name is drawn by the block itself (DesignBlockNode.Draw), so the cell
        /// keeps no text; the cell gets the connector's tooltip.
        /// </summary>
        public static void SetLabelText(Cell cell, bool withToolTip)
        {
            if (cell == null || !(cell.Tag is SelraTorConnector)) return;

            cell.Text = string.Empty;

            if (withToolTip)
                BuildTooltip(cell);
        }

        /// <summary>
        /// Adds the row that marks a function block whose run-after inputs are switched off (their
        /// default value is not the "required" one); a block that has the row keeps one.
        /// </summary>
        private static void AddRunAfterInput(DesignBlock designBlock)
        {
            var functionBlock = designBlock as SelraTorFunctionBlock;
            var designBlockNode = functionBlock?.Tag as DesignBlockNode;
            if (designBlockNode == null || designBlockNode.Parent == null || designBlockNode.RowCount == 0)
                return;

            var runAfter2Connector = functionBlock.GetConnectorInputByName(Constants.C_RunAfter2);
            var runAfterConnector = functionBlock.GetConnectorInputByName(Constants.C_RunAfter);
            if (runAfter2Connector == null && runAfterConnector == null)
                return;

            var runAfter2Required = runAfter2Connector == null || string.Compare(runAfter2Connector.DefaultValue, DrawingSettings.DefaultRunAfterRequired, StringComparison.OrdinalIgnoreCase) == 0;
            var runAfterRequired = runAfterConnector == null || string.Compare(runAfterConnector.DefaultValue, DrawingSettings.DefaultRunAfterRequired, StringComparison.OrdinalIgnoreCase) == 0;
            if (runAfter2Required && runAfterRequired)
                return;

            if (IsDeactivatedRow(designBlockNode, designBlockNode.RowCount - 1))
                return;

            AddDeactivatedRow(designBlockNode);
        }

        /// <summary>Removes the row that marks switched-off run-after inputs, if the block has it.</summary>
        private static void RemoveRunAfterInput(DesignBlockNode designBlockNode)
        {
            if (designBlockNode == null || designBlockNode.RowCount == 0)
                return;

            if (IsDeactivatedRow(designBlockNode, designBlockNode.RowCount - 1))
                designBlockNode.DeleteRow(designBlockNode.RowCount - 1);
        }

        private static bool IsDeactivatedRow(DesignBlockNode designBlockNode, int row)
        {
            var tag = designBlockNode[0, row].Tag as string;
            return tag != null && string.Compare(tag, DrawingSettings.DefaultTextDeactivated, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
