/*
 * Keeps a design block's diagram node in step with the block's data. It picks the icon or
 * catalogue text for function blocks and containers, fixes the node's size from its row count,
 * adds a centred deactivated row, and finds the row holding a given connector.
 * SetDesignItemProperties updates a block's caption, icon, size, node and execution parameters in
 * that order, and copies bounds, text, font, z-order, alignment and colours onto a text label's
 * node. Connector refreshes go through a cell's tag to the owning function block's run-after
 * input.
 */
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using System;
using System.Drawing;


namespace NORREFEN.SelraTor.StructureEditor.Data
{
    public static partial class CreatePrimitives
    {
        #region private routines

        /// <summary>
        /// Function blocks use cell (1,1) and containers use cell (0,1); if the block's tag is not
        /// a DesignBlockNode, nothing changes.
        /// </summary>
        internal static void SetBlockIcon(DesignBlock designBlock)
        {
            //handle the icon of the container or functionblock
            var designBlockNode = designBlock.Tag as DesignBlockNode;
            if (designBlockNode == null) return;

            var functionBlock = designBlock as SelraTorFunctionBlock;
            var functionBlockIcon = functionBlock != null;

            if (functionBlockIcon)
            {
                var picture = functionBlock.Catalogue.FunctionBlockPicture;

                // A picture is only assigned when the cell is empty, so a changed catalogue
                // picture is not applied while an old image is still there.
                if (picture != null && designBlockNode[1, 1].Image == null)
                {
                    designBlockNode[1, 1].ImageAlign = MindFusion.Drawing.ImageAlign.Fit;
                    designBlockNode[1, 1].Image = picture;
                }
                else if (picture == null)
                {
                    if (designBlockNode[1, 1].Image != null) designBlockNode[1, 1].Image = null;
                    // With no picture, the cell shows the formatted catalogue text in the default
                    // catalogue font instead.
                    designBlockNode[1, 1].Font = DrawingSettings.DefaultCatalogueFont;

                    //handle the name of the catalogue and functionblock
                    designBlockNode[1, 1].Text = GetFormattedCatalogue(functionBlock.Catalogue);
                }
                // Returning here keeps function blocks out of the container branch below.
                return;
            }

            var container = designBlock as SelraTorContainer;
            var containerIcon = container != null;
            if (!containerIcon) return;

            // The container image is copied only into an empty cell and cleared when the container
            // has none; otherwise the cell is left as it is.
            if (container.Image != null && designBlockNode[0, 1].Image == null)
            {
                designBlockNode[0, 1].Image = container.Image;
                designBlockNode[0, 1].ImageAlign = MindFusion.Drawing.ImageAlign.Fit;
            }
            else if (container.Image == null && designBlockNode[0, 1].Image != null)
            {
                designBlockNode[0, 1].Image = null;
            }
        }

        private static void FixDesignBlockSize(DesignBlock designBlock)
        {
            var designBlockNode = designBlock.Tag as DesignBlockNode;
            // Nodes without a parent keep their current bounds.
            if (designBlockNode == null || designBlockNode.Parent == null) return;
            // Height is row height times row count plus caption height, e.g. a row height of 20
            // with 3 rows and a 25 caption gives 85.
            designBlockNode.Bounds = new RectangleF(designBlock.Location.X, designBlock.Location.Y, DrawingSettings.DefaultDesignBlockWidth, (DrawingSettings.DefaultDesignBlockRowHeight * designBlockNode.Rows.Count) + designBlockNode.CaptionHeight);
            // Setting equal minimum and maximum width and height locks the node to the size just
            // computed.
            designBlockNode.Constraints.MinWidth = designBlockNode.Constraints.MaxWidth = designBlockNode.Bounds.Width;
            designBlockNode.Constraints.MinHeight = designBlockNode.Constraints.MaxHeight = designBlockNode.Bounds.Height;


        }

        private static void AddDeactivatedRow(DesignBlockNode designBlockNode)
        {
            //handle the activation row
            var rowIndex = designBlockNode.AddRow();
            // The deactivated row spans all columns, so its text is centred across the whole
            // block.
            designBlockNode[0, rowIndex].ColumnSpan = DrawingSettings.DefaultDesignBlockColumnEntries;
            designBlockNode[0, rowIndex].TextFormat.Alignment = StringAlignment.Center;
            designBlockNode[0, rowIndex].TextFormat.LineAlignment = StringAlignment.Center;
            designBlockNode[0, rowIndex].Text = DrawingSettings.DefaultTextDeactivated;

            // The tag is the text, not a connector, so connector lookups by tag skip this row.
            designBlockNode[0, rowIndex].Tag = DrawingSettings.DefaultTextDeactivated;
        }

        #endregion



        #region public routines

        /// <summary>
        /// Returns the first row whose connector matches, either as the same object or by
        /// ordinal-equal function block name and catalogue name.
        /// </summary>
        public static int GetDesignBlockRowIndex(DesignBlockNode designBlockNode, SelraTorConnector connector)
        {
            int column;
            int row;

            // Inputs are looked up in the first column and outputs in the last.
            if (connector.IsInput)
            {
                column = 0;
                row = 0;
            }
            else
            {
                column = DrawingSettings.DefaultDesignBlockColumnEntries - 1;
                row = 0;
            }

            while (row < designBlockNode.Rows.Count)
            {
                var compareConnector = designBlockNode[column, row].Tag as SelraTorConnector;

                if (compareConnector != null)
                {
                    var isSameConnector = compareConnector == connector;

                    // A different connector object with the same function block and catalogue
                    // names also counts as a match.
                    if (isSameConnector ||
                        (string.Compare(compareConnector.FunctionBlock.Name, connector.FunctionBlock.Name, StringComparison.Ordinal) == 0 &&
                         string.Compare(compareConnector.Catalogue.Name, connector.Catalogue.Name, StringComparison.Ordinal) == 0))
                    {
                        // the proper connector of the function block was found
                        return row;
                    }
                }
                row++;
            }

            // Reached when no row matches, including a node with no rows.
            throw new IndexOutOfRangeException(string.Format(Module.aa<string>(458631593u), connector.Catalogue));
        }

        public static void SetDesignItemProperties(DesignBlock designBlock)
        {
            SetCaption(designBlock);
            SetBlockIcon(designBlock);
            FixDesignBlockSize(designBlock);
            SetNode(designBlock);
            SetExecutionParameters(designBlock);
        }

        public static void SetDesignItemProperties(SelraTorTextLabel label)
        {
            var differenceLabelNode = label.Tag as TextLabelNode;

            // Labels whose tag is not a TextLabelNode are left unchanged.
            if (differenceLabelNode == null) return;
            differenceLabelNode.Bounds = label.Bounds;
            differenceLabelNode.Text = label.Description;
            differenceLabelNode.Font = label.Font;
            differenceLabelNode.ZIndex = label.ZIndex;
            differenceLabelNode.TextFormat = SelraTor.ScreenDesigner.Controls.Drawing.ContentAlignmentToStringAlignment(label.TextAlign);
            ApplyForeColor(differenceLabelNode, label.ForeColor, false, false);
            ApplyBackColor(differenceLabelNode, label.BackColor, false, false);
            SetBorderColor(differenceLabelNode, label.BorderColor, false);
        }
        public static void RefreshConnector(SelraTorConnector connector)
        {
            // Both overloads pass false, so the function block's run-after input is always
            // updated.
            RefreshConnectorCell(connector.Tag as MindFusion.Diagramming.TableNode.Cell, false);
        }
        public static void RefreshConnector(MindFusion.Diagramming.TableNode.Cell cell)
        {
            RefreshConnectorCell(cell, false);
        }

        #endregion

        /// <summary>
        /// Cells whose tag is not a connector are ignored; passing true skips the run-after update.
        /// </summary>
        internal static void RefreshConnectorCell(MindFusion.Diagramming.TableNode.Cell cell, bool ignoreDeactivateRow = false)
        {
            var connector = cell.Tag as SelraTorConnector;
            if (connector == null) return;
            if (!ignoreDeactivateRow) UpdateRunAfterInput(connector.FunctionBlock);
        }
    }
}
