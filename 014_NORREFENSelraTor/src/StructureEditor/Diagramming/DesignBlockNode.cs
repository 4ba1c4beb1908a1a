/*
 * Maps one design block onto a diagram table node and paints its connectors on top of the table
 * cells. The constructor styles the node, links block and node to each other through their tags
 * and builds the rows. Each non-null input connector goes in the first column and each non-null
 * output in the last, and the edge cell's tag points back to its connector. Draw walks those rows
 * on every repaint and reads the connector from each edge cell. From link creation, selection,
 * mouse hover and connector settings it decides whether to show the name, mode text and pooling
 * image. Setting MouseEntered invalidates the node, so hover changes trigger a repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;
using MindFusion.Drawing;

using static NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    /// <summary>
    ///     Represents a design block with its input and output connectors on the diagram.
    /// </summary>
    public sealed class DesignBlockNode : TableNode
    {
        /// <summary>
        ///     Creates a new instance of the <see cref="DesignBlockNode"/> class.
        /// </summary>
        /// <param name="diagram">The <see cref="DiagramEx"/> instance the <see cref="DesignBlockNode"/> is added to.</param>
        /// <param name="designBlock">A <see cref="DesignBlock"/> instance for mapping to a <see cref="DesignBlockNode"/>.</param>
        public DesignBlockNode(DiagramEx diagram, DesignBlock designBlock) : base(diagram)
        {
            // Marks the node as an obstacle for the diagram's link routing.
            Obstacle = true;

            // The column count must be set before the width loop below, which only visits the
            // columns that exist at that point.
            ColumnCount = DrawingSettings.DefaultDesignBlockColumnEntries;

            CellCustomDraw = CustomDraw.AdditionalFull;
            CellFrameStyle = CellFrameStyle.Simple;

            // Every column gets the same width; Draw computes all its rectangles from this width,
            // so cell layout and painted overlay stay aligned.
            foreach (Column col in Columns) col.Width = DrawingSettings.DefaultDesignBlockColumnWidth;

            HandlesStyle = HandlesStyle.HatchHandles3;
            // Only the move handle is enabled, so the user cannot resize the node; its size
            // follows from the row count and column widths.
            EnabledHandles = AdjustmentHandles.Move;

            Pen = new MindFusion.Drawing.Pen(DrawingSettings.DefaultDesignBlockCellBorderColor);
            Brush = DrawingSettings.DefaultFillColor.GetMindfusionBrush();
            
            CaptionHeight = DrawingSettings.DefaultDesignBlockHeaderHeight;

            RowHeight = DrawingSettings.DefaultDesignBlockRowHeight;
            Font = DrawingSettings.DefaultDesignBlockFont;

            // The block must be assigned here, before SetMindfusionProperties reads its type and
            // connectors; a null block throws before the node is added to the diagram.
            DesignBlock = designBlock ?? throw new ArgumentNullException(nameof(designBlock), "Parameter is null.");
            // Writes the grid-aligned location back into the block itself.
            DesignBlock.Location = diagram.AlignPointToGrid(DesignBlock.Location);

            // Clears any rows so that SetMindfusionProperties builds the header, icon and
            // connector rows from scratch.
            RowCount = 0;
            diagram.Nodes.Add(this);
            // The two tags link the block and the node both ways, so code holding either one can
            // reach the other.
            DesignBlock.Tag = this;
            Tag = DesignBlock;

            // Builds the rows and cells; it depends on DesignBlock being set above.
            SetMindfusionProperties();
        }

        /// <summary>
        ///     Gets a <see cref="DesignBlock"/> instance mapped to the <see cref="DesignBlockNode"/>.
        /// </summary>
        public DesignBlock DesignBlock { get; }

        /// <summary>
        ///     Gets the <see cref="DiagramViewEx"/> instance where the <see cref="DesignBlockNode"/> is added.
        /// </summary>
        public DiagramViewEx View => (Parent as DiagramEx)?.View;

        /// <summary>
        ///     Gets or sets a flag which indicates whether the mouse is on the <see cref="DesignBlockNode"/>.
        /// </summary>
        public bool MouseEntered
        {
            get { return _mouseEntered; }
            set
            {
                // Setting the same value again skips the repaint.
                if (_mouseEntered == value) return;

                _mouseEntered = value;
                // Hover changes which connectors IsConnectorVisible shows, so the node's area is
                // repainted; nothing happens while the node has no parent.
                Parent?.Invalidate(Bounds);
            }
        }

        /// <summary>
        ///     Gets a flag which indicates whether the <see cref="DesignBlockNode"/> is cut-out.
        /// </summary>
        public bool IsCutOut
        {
            get
            {
                DiagramViewEx view = View;

                // True only while the view's copy-paste state is in cut mode and lists this block
                // among the cut-out items; a missing view or copy-paste object yields false.
                return view != null
                       && view.CopyPaste != null
                       && view.CopyPaste.Cut
                       && view.CopyPaste.CutOutDesignItems.Contains(DesignBlock);
            }
        }
       
        /// <summary>
        ///     Draws the <see cref="DesignBlockNode"/> (The base class has drawn a rectangular block).
        /// </summary>
        /// <param name="graphics"><see cref="IGraphics"/> interface for drawing the <see cref="DesignBlockNode"/>.</param>
        /// <param name="options">This determines which items of the <see cref="DiagramEx"/> to be drawn.</param>
        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            // The library draws the table cells first; everything below paints over them.
            base.Draw(graphics, options);

            SelraTorContainer container = DesignBlock as SelraTorContainer;
            SelraTorFunctionBlock fb = DesignBlock as SelraTorFunctionBlock;
            // The caller's smoothing mode is saved here and restored at the end of the finally
            // block.
            SmoothingMode mode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            DiagramEx diagram = Parent as DiagramEx;

            try
            {
                // Computed once per paint, because it loops over every connector of the block.
                bool showAllConnectors = IsShowingAllConnectors(this);

                // While a link is being dragged from a connector, only connectors that could take
                // its other end count as compatible.
                SelraTorConnector linkedConnector = diagram.View.CreatingConnector;
                TableNode.Cell tableCell = linkedConnector?.Tag as TableNode.Cell;

                // A drag that started from a cell of this same node is ignored, so the source
                // block is painted as if no link were being created.
                if (tableCell != null
                    && ReferenceEquals(tableCell.Table, this)) linkedConnector = null;

                // The block icon is refreshed only when no link from another node is being
                // dragged.
                if (linkedConnector == null) CreatePrimitives.SetBlockIcon(DesignBlock);

                // Text area of one row: it starts one column in from the left edge and spans every
                // column except the first and last, which hold the mode text. It begins at the
                // header row and moves down one row height at the end of each loop pass.
                RectangleF rect = new RectangleF(Bounds.Left + DrawingSettings.DefaultDesignBlockColumnWidth,
                                                 Bounds.Top + CaptionHeight,
                                                 DrawingSettings.DefaultDesignBlockColumnWidth * (DrawingSettings.DefaultDesignBlockColumnEntries - 2),
                                                 DrawingSettings.DefaultDesignBlockRowHeight);

                // Icon area: rows 1 to 4 below the caption, across the same inner columns.
                // Non-container blocks show their icon here and also place their system connectors
                // in these rows.
                RectangleF capRect = new RectangleF(Bounds.Left + DrawingSettings.DefaultDesignBlockColumnWidth,
                                                    Bounds.Top + CaptionHeight + DrawingSettings.DefaultDesignBlockRowHeight,
                                                    DrawingSettings.DefaultDesignBlockColumnWidth * (DrawingSettings.DefaultDesignBlockColumnEntries - 2),
                                                    DrawingSettings.DefaultDesignBlockRowHeight * 4);

                // Ensures the icon area is blanked at most once per paint, by whichever case below
                // needs it first.
                bool iconAreaCleared = false;

                using (var strformat = new System.Drawing.StringFormat())
                {
                    strformat.LineAlignment = StringAlignment.Center;

                    for (int row = 0; row < Rows.Count; row++)
                    {
                        //Input connector

                        SelraTorConnector connector = this[0, row].Tag as SelraTorConnector;

                        // When the drag started from an input, no input here can be the other end,
                        // so this row's input is not painted at all.
                        if (linkedConnector != null
                            && linkedConnector.IsInput) connector = null;

                        bool compatible = false;

                        // Compatible means four things hold: the dragged connector is an output,
                        // it belongs to a different function block, and both the data type check
                        // and the function block configuration check pass.
                        if (connector != null
                            && linkedConnector != null
                            && !linkedConnector.IsInput
                            && !ReferenceEquals(connector.FunctionBlock, linkedConnector.FunctionBlock)
                            && SelraTorConnector.CompatibilityOfDataType(connector, linkedConnector)
                            && SelraTorConnector.CompatibilityOfFbConfig(connector, linkedConnector))
                        {
                            // System connectors of non-containers sit in the icon rows, so the
                            // icon is blanked to make room for their labels.
                            if (connector.IsSystem
                                && !iconAreaCleared)
                            {
                                iconAreaCleared = true;
                                graphics.FillRectangle(DrawingSettings.DefaultFillColor.GetBrush(), capRect);
                            }

                            compatible = true;
                        }

                        // Painted when all connectors are shown, when it is a valid link target,
                        // or when its own state makes it visible.
                        if (connector != null
                            && (showAllConnectors || compatible || IsConnectorVisible(this, connector)))
                        {
                            bool value = diagram.View.SelectedConnectors.ContainsKey(connector);

                            string name = CreatePrimitives.GetConnectorShortName(container, connector);

                            // While no link is dragged, an unselected system connector of a
                            // function block gets no name, so the icon stays visible in its row.
                            if (linkedConnector == null
                                && fb != null
                                && connector.IsSystem
                                && !value) name = string.Empty;

                            // A selected system connector needs its label over the icon, so the
                            // icon area is blanked here too.
                            if (connector.IsSystem
                                && value
                                && !iconAreaCleared)
                            {
                                iconAreaCleared = true;
                                graphics.FillRectangle(DrawingSettings.DefaultFillColor.GetBrush(), capRect);
                            }

                            bool pooling = connector.PoolingModeChanged;

                            bool data = connector.DefaultValueChanged;

                            string modeColumnValueString = GetLinkMode(connector);

                            // A blank name skips the background, image and name, but the mode text
                            // further down is still drawn.
                            if (!string.IsNullOrWhiteSpace(name))
                            {
                                graphics.FillRectangle(connector.GetBackColor().GetBrush(),
                                    new RectangleF(rect.Left, rect.Top + 0.2f, rect.Width, rect.Height - 0.4f));

                                // The left half of the row is tinted for selection, or else for a
                                // changed default value; selection wins when both apply.
                                if (value)
                                    graphics.FillRectangle(DrawingSettings.DefaultColorSelected.GetBrush(),
                                        new RectangleF(rect.Left, rect.Top + 0.2f, rect.Width / 2, rect.Height - 0.4f));
                                else if (data)
                                    graphics.FillRectangle(DrawingSettings.DefaultValueBackColorChanged.GetBrush(),
                                        new RectangleF(rect.Left, rect.Top + 0.2f, rect.Width / 2, rect.Height - 0.4f));

                                // Text colour priority: selected, then the connector's own colour
                                // during a drag, then the changed-value colour, then the default.
                                Color foreColor = value
                                                      ? DrawingSettings.DefaultForeColorSelected
                                                      : linkedConnector != null
                                                          ? connector.GetForeColor()
                                                          : data
                                                              ? DrawingSettings.DefaultValueForeColorChanged
                                                              : DrawingSettings.DefaultValueForeColor;

                                // The pooling mode image fills the first column of the text area,
                                // to the left of the name.
                                Image image = CreatePrimitives.GetPoolingModeImage(connector);

                                if (image != null)
                                {
                                    // When the pooling mode is unchanged, the image is drawn faded
                                    // with the configured opacity.
                                    if (!pooling) image = image.SetImageOpacity(DrawingSettings.DefaultPoolingModeOpacity);

                                    graphics.DrawImage(image, rect.Left, rect.Top, DrawingSettings.DefaultDesignBlockColumnWidth,
                                                       DrawingSettings.DefaultDesignBlockRowHeight);
                                }

                                // Names are drawn only at or above the zoom threshold. The name
                                // starts one column to the right, after the image, and is bold
                                // when the default value was changed.
                                if (diagram.View.ZoomFactor >= DrawingSettings.DefaultZoomFactorConnectorVisibility)
                                {
                                    strformat.Alignment = StringAlignment.Near;

                                    graphics.DrawString(name,
                                                        data ? DrawingSettings.DefaultConnectorShortNameFontBold : DrawingSettings.DefaultConnectorShortNameFont,
                                                        foreColor.GetBrush(),
                                                        new RectangleF(rect.Left + DrawingSettings.DefaultDesignBlockColumnWidth, rect.Top, rect.Width, rect.Height),
                                                        strformat);
                                }
                            }

                            //Connector mode text

                            RectangleF modeRect = new RectangleF(rect.Left - DrawingSettings.DefaultDesignBlockColumnWidth, rect.Top + 0.2f, DrawingSettings.DefaultDesignBlockColumnWidth, DrawingSettings.DefaultDesignBlockRowHeight - 0.4f);

                            // The mode cell lies in the column left of the text area, which is the
                            // input column. Like the name background, it is inset by 0.2 at the
                            // top and bottom.
                            graphics.FillRectangle(connector.GetBackColor().GetBrush(), modeRect);

                            strformat.Alignment = StringAlignment.Center;

                            using (System.Drawing.Brush brush = this[0, row].TextBrush.CreateGdiBrush(modeRect))
                            {
                                // Once the mode string has more than one character, the smaller
                                // font is used; this happens, for example, when both the event
                                // marker and C apply.
                                graphics.DrawString(modeColumnValueString,
                                                    modeColumnValueString.Length > 1 ? DrawingSettings.DefaultConnectorModeFontSmall : DrawingSettings.DefaultConnectorModeFont, brush, modeRect, strformat);
                            }
                        }

                        //Output connector

                        SelraTorConnector output = this[DrawingSettings.DefaultDesignBlockColumnEntries - 1, row].Tag as SelraTorConnector;

                        // Mirror of the input case: a drag that started from an output hides this
                        // block's outputs.
                        if (linkedConnector != null
                            && !linkedConnector.IsInput) output = null;

                        bool outputCompatible = false;

                        // For outputs, the dragged connector must be an input. A compatible output
                        // gets its back colour across the whole text area here, before the
                        // visibility check.
                        if (output != null
                            && linkedConnector != null
                            && linkedConnector.IsInput
                            && !ReferenceEquals(output.FunctionBlock, linkedConnector.FunctionBlock)
                            && SelraTorConnector.CompatibilityOfDataType(output, linkedConnector)
                            && SelraTorConnector.CompatibilityOfFbConfig(output, linkedConnector))
                        {
                            if (output.IsSystem
                                && !iconAreaCleared)
                            {
                                iconAreaCleared = true;
                                graphics.FillRectangle(DrawingSettings.DefaultFillColor.GetBrush(), capRect);
                            }

                            outputCompatible = true;

                            graphics.FillRectangle(output.GetBackColor().GetBrush(),
                                new RectangleF(rect.Left, rect.Top + 0.2f, rect.Width, rect.Height - 0.4f));
                        }

                        if (output != null
                            && (showAllConnectors || outputCompatible || IsConnectorVisible(this, output)))
                        {
                            string name = CreatePrimitives.GetConnectorShortName(container, output);

                            bool value = diagram.View.SelectedConnectors.ContainsKey(output);

                            // Same rule as for inputs: unselected system outputs of a function
                            // block lose their name while no link is dragged.
                            if (linkedConnector == null
                                && fb != null
                                && output.IsSystem
                                && !value) name = string.Empty;

                            if (output.IsSystem
                                && value
                                && !iconAreaCleared)
                            {
                                iconAreaCleared = true;
                                graphics.FillRectangle(DrawingSettings.DefaultFillColor.GetBrush(), capRect);
                            }

                            string linkModeColumnValueString = GetLinkMode(output);

                            // Unlike inputs, outputs draw no pooling image, and they need both the
                            // zoom threshold and a name before any tint or text is painted.
                            if (diagram.View.ZoomFactor >= DrawingSettings.DefaultZoomFactorConnectorVisibility
                                && !string.IsNullOrWhiteSpace(name))
                            {
                                // The right half is tinted for a selected output; this side has no
                                // changed-value tint.
                                if (value)
                                    graphics.FillRectangle(DrawingSettings.DefaultColorSelected.GetBrush(),
                                        new RectangleF(rect.Left + rect.Width / 2, rect.Top + 0.2f, rect.Width / 2, rect.Height - 0.4f));

                                // Same colour priority as for inputs, but without the
                                // changed-value case.
                                Color foreColor = value
                                                      ? DrawingSettings.DefaultForeColorSelected
                                                      : linkedConnector != null
                                                          ? output.GetForeColor()
                                                          : DrawingSettings.DefaultValueForeColor;

                                // Far alignment puts the name against the right edge, next to the
                                // output column.
                                strformat.Alignment = StringAlignment.Far;

                                graphics.DrawString(name, DrawingSettings.DefaultConnectorShortNameFont, foreColor.GetBrush(), rect, strformat);
                            }

                            //Connector mode text

                            RectangleF modeRect = new RectangleF(rect.Right, rect.Top + 0.2f, DrawingSettings.DefaultDesignBlockColumnWidth, DrawingSettings.DefaultDesignBlockRowHeight - 0.4f);

                            // The mode cell is the column right of the text area, which is the
                            // output column.
                            graphics.FillRectangle(output.GetBackColor().GetBrush(), modeRect);

                            strformat.Alignment = StringAlignment.Center;

                            using (System.Drawing.Brush brush = this[DrawingSettings.DefaultDesignBlockColumnEntries - 1, row].TextBrush.CreateGdiBrush(modeRect))
                            {
                                graphics.DrawString(linkModeColumnValueString,
                                                    linkModeColumnValueString.Length > 1 ? DrawingSettings.DefaultConnectorModeFontSmall : DrawingSettings.DefaultConnectorModeFont, brush, modeRect, strformat);
                            }
                        }

                        // Moves the text area down one row for the next pass, so row r is drawn at
                        // caption height plus r row heights.
                        rect = new RectangleF(rect.Left, rect.Top + DrawingSettings.DefaultDesignBlockRowHeight,
                                              rect.Width, rect.Height);
                    }
                }
            }
            finally
            {
                // Smoothing is reset before the outline is drawn, whether or not the painting
                // above threw.
                graphics.SmoothingMode = SmoothingMode.Default;

                // Non-containers, and containers that have connectors or an image, get a line
                // under the icon rows. An empty container without an image gets a border rectangle
                // instead.
                if (container == null
                    || container.ConnectorInputs.Any()
                    || container.ConnectorOutputs.Any()
                    || container.Image != null)
                {
                    // Five row heights below the caption, past the header row and the four icon
                    // rows; with a caption of 20 and rows of 10, the line is 70 below the top.
                    float dividingLineTop = Bounds.Top + CaptionHeight + 5f * DrawingSettings.DefaultDesignBlockRowHeight;

                    graphics.DrawLine(DrawingSettings.DefaultSystemDividingLinePen, Bounds.Left, dividingLineTop, Bounds.Right, dividingLineTop);
                }
                else graphics.DrawRectangle(DrawingSettings.DefaultBorderPen, Bounds);

                // A cut-out block is covered by a hatch over its whole bounds, drawn with
                // high-speed smoothing.
                if (IsCutOut)
                {
                    graphics.SmoothingMode = SmoothingMode.HighSpeed;
                    graphics.FillRectangle(DrawingSettings.DefaultCutHashBrush, Bounds);
                }

                // Restores the mode the caller had.
                graphics.SmoothingMode = mode;
            }
        }

        /// <summary>
        ///     Returns a <see cref="string"/> that represents the current <see cref="DesignBlockNode"/> object.
        /// </summary>
        public override string ToString()
        {
            // Containers are checked first, then function blocks; any other block falls back to
            // its name.
            if (DesignBlock is SelraTorContainer container) return string.Format("Container '{0}'", container);

            SelraTorFunctionBlock fb = DesignBlock as SelraTorFunctionBlock;

            return fb != null ? string.Format("FunctionBlock '{0}'", fb) : DesignBlock.Name;
        }
        
        /// <summary>
        ///     Returns the string representing the connector's mode.
        /// </summary>
        /// <param name="connector">Represents an input connector or an output connector.</param>
        /// <returns>The string representing connector's mode.</returns>
        private static string GetLinkMode(SelraTorConnector connector)
        {
            string result = string.Empty;

            // Adds a single marker character when events are enabled.
            if (connector.EventEnabled)
                result += "\u2219";

            // Any nonzero data log value, for change or for cycle, adds C. With events enabled and
            // a cycle of 5, the result is two characters long.
            if ((connector.DataLogChange != 0)
             || (connector.DataLogCycle != 0))
                result += "C";

            // Empty when neither applies, which leaves an empty mode cell.
            return result;
        }

        /// <summary>
        ///     Gets a flag indicating whether the connector is shown on the <see cref="DesignBlockNode"/>.
        /// </summary>
        private static bool IsConnectorVisible(DesignBlockNode block, SelraTorConnector connector)
        {
            DiagramViewEx view = block.View;

            // A node without a block throws ArgumentException.
            DesignBlock designBlock = block.DesignBlock ?? throw new ArgumentException("Parameter is null.");

            // Any single condition is enough: the node is hovered or selected, the connector is
            // selected, a link is being created, or the connector has a setting of its own. Only
            // positive data log values count here. The last case needs the simplified view with
            // constant labels on, plus a container flag for the connector in the block's parent.
            return (block.MouseEntered)
                   || (block.Selected)
                   || (view.SelectedConnectors.ContainsKey(connector))
                   || (view.CreatingLink != null)
                   || (connector.DefaultValueChanged)
                   || (connector.EventEnabled)
                   || (connector.Published)
                   || (connector.ShowAlways)
                   || (connector.ShowConstantLabel)
                   || (connector.DataLogChange > 0)
                   || (connector.DataLogCycle > 0)
                   || (connector.PoolingModeChanged)
                   || (connector.Variables.Any())
                   || ((view.SimplifiedView)
                       && (view.ShowConstantLabels)
                       && (designBlock.Parent.GetContainerFlag(connector) != null));
        }

        /// <summary>
        ///     Gets a flag indicating whether all connectors of the <see cref="DesignBlockNode"/> are shown,
        ///     which is the case when no link is created and no connector has settings of its own.
        /// </summary>
        private static bool IsShowingAllConnectors(DesignBlockNode block)
        {
            DiagramViewEx view = block.View;

            // While a link is being created, Draw filters connectors by compatibility and
            // IsConnectorVisible instead.
            if (view.CreatingLink != null) return false;

            DesignBlock designBlock = block.DesignBlock;

            // A single connector with a setting of its own, including a container flag in the
            // parent, switches the whole block to filtered display.
            foreach (SelraTorConnector connector in designBlock.ConnectorInputs.Concat(designBlock.ConnectorOutputs))
            {
                if ((connector.DefaultValueChanged)
                    || (connector.EventEnabled)
                    || (connector.Published)
                    || (connector.ShowAlways)
                    || (connector.DataLogChange > 0)
                    || (connector.DataLogCycle > 0)
                    || (connector.PoolingModeChanged)
                    || (connector.Variables.Any())
                    || (designBlock.Parent.GetContainerFlag(connector) != null))
                {
                    return false;
                }
            }

            // Also true for a block with no connectors.
            return true;
        }

        /// <summary>
        ///     Sets mindfusion properties.
        /// </summary>
        private void SetMindfusionProperties()
        {
            // Every row uses this two-point anchor pattern for attaching links.
            RowAnchorPattern = new AnchorPattern(new[] { CreatePrimitives.primaryAnchorPoint, CreatePrimitives.secondaryAnchorPoint });

            // Row 0 is the header.
            AddRow();

            // Styles every cell of the header row before two of them are merged below.
            for (int column = 0; column < DrawingSettings.DefaultDesignBlockColumnEntries; column++)
            {
                Cell header = this[column, 0];
                header.Font = DrawingSettings.DefaultDesignBlockFontBold;
                header.Brush = DrawingSettings.DefaultExecutionParameterColor.GetMindfusionBrush();
                header.TextFormat.Alignment = StringAlignment.Center;
            }

            // The first header cell spans columns 0 to 2, and the cell at column 3 spans the rest,
            // so the header shows two merged cells.
            Cell block = this[0, 0];
            block.ColumnSpan = 3;
            block.TextBrush = DrawingSettings.DefaultNodeForeColor.GetMindfusionBrush();
            block.Brush = DrawingSettings.DefaultNodeBackColor.GetMindfusionBrush();

            bool isContainer = DesignBlock is SelraTorContainer;

            Cell blockIcon = this[3, 0];
            blockIcon.ColumnSpan = DrawingSettings.DefaultDesignBlockColumnEntries - 3;

            // Non-containers get rows 1 to 4 as the icon area; containers get their rows from
            // connector placement and the padding loop further down.
            if (!isContainer)
            {
                AddRow();
                AddRow();
                AddRow();
                AddRow();
            }

            // Both counters start at row 5, just below the icon area; a connector without a valid
            // index continues from the last row used.
            int inputRow = 5;
            int outputRow = 5;

            foreach (SelraTorConnector connector in DesignBlock.ConnectorInputs)
            {
                if (connector == null) continue;

                foreach (var variable in connector.Variables)
                    variable.Tag = null;

                // A negative index leaves the running row unchanged.
                int index = DesignBlock.GetIndex(connector);

                if (index > -1)
                {
                    // System connectors of non-containers go into the icon rows at index + 1, and
                    // all others go below them at index + 5. For example, index 0 gives row 1 for
                    // a system connector of a function block and row 5 otherwise.
                    inputRow = (!isContainer && connector.IsSystem) ? index + 1 : index + 5;

                    // Adds rows until the target row exists, giving each new row the standard
                    // height.
                    while (Rows.Count <= inputRow)
                    {
                        AddRow();
                        Rows[Rows.Count - 1].Height = DrawingSettings.DefaultDesignBlockRowHeight;
                    }
                }

                // The cell next to the connector stores its row number.
                this[1, inputRow].Tag = inputRow;

                Cell texc = this[0, inputRow];

                // Cell and connector reference each other. Draw reads the connector from this
                // cell's tag, and a dragged connector's tag tells Draw which node the drag came
                // from.
                texc.Tag = connector;

                connector.Tag = texc;

                texc.TextBrush = connector.GetForeColor().GetMindfusionBrush();

                CreatePrimitives.SetLabelText(texc, true);

                // Advances so that a following connector without an index takes the next row.
                inputRow++;
            }

            // Outputs follow the same rules in the last column, with the row number stored in the
            // column before it.
            foreach (SelraTorConnector connector in DesignBlock.ConnectorOutputs)
            {
                if (connector == null) continue;

                foreach (var variable in connector.Variables)
                    variable.Tag = null;

                int index = DesignBlock.GetIndex(connector);

                if (index > -1)
                {
                    outputRow = (!isContainer && connector.IsSystem) ? index + 1 : index + 5;

                    while (Rows.Count <= outputRow)
                    {
                        AddRow();
                        Rows[Rows.Count - 1].Height = DrawingSettings.DefaultDesignBlockRowHeight;
                    }
                }

                this[DrawingSettings.DefaultDesignBlockColumnEntries - 2, outputRow].Tag = outputRow;

                Cell texc = this[DrawingSettings.DefaultDesignBlockColumnEntries - 1, outputRow];

                texc.Tag = connector;

                connector.Tag = texc;

                texc.TextBrush = connector.GetForeColor().GetMindfusionBrush();

                CreatePrimitives.SetLabelText(texc, true);

                outputRow++;
            }

            // Pads the table up to a fixed minimum row count; a block with more connectors keeps
            // its extra rows.
            if (isContainer)
            {
                while (RowCount < DrawingSettings.DefaultContainerRowCount) AddRow();

                // For containers, an image cell covers rows 1 to 4 from column 0 across 8 columns,
                // scaled to fit.
                Cell var = this[0, 1];
                var.ColumnSpan = 8;
                var.RowSpan = 4;
                var.ImageAlign = ImageAlign.Fit;
                var.TextFormat.Alignment = StringAlignment.Center;
                var.TextFormat.LineAlignment = StringAlignment.Center;

                // Cell [1,5] spans the inner columns of every row from 5 to the last; the
                // connector cells in the edge columns stay separate.
                Cell runValue = this[1, 5];
                runValue.ColumnSpan = DrawingSettings.DefaultDesignBlockColumnEntries - 2;
                runValue.RowSpan = RowCount - 5;
            }
            else
            {
                while (RowCount < DrawingSettings.DefaultDesignBlockRowCount) AddRow();

                // For other blocks, the icon cell starts at column 1 and spans 6 columns over rows
                // 1 to 4, stretched to fill.
                Cell bic = this[1, 1];
                bic.ColumnSpan = 6;
                bic.RowSpan = 4;
                bic.ImageAlign = ImageAlign.Stretch;
                bic.TextFormat.Alignment = StringAlignment.Center;
                bic.TextFormat.LineAlignment = StringAlignment.Center;

                Cell runValue = this[1, 5];
                runValue.ColumnSpan = DrawingSettings.DefaultDesignBlockColumnEntries - 2;
                runValue.RowSpan = RowCount - 5;

                // Only non-containers get the block icon set here.
                CreatePrimitives.SetBlockIcon(DesignBlock);
            }

            // Runs for both kinds of block once all rows and cells exist.
            CreatePrimitives.SetDesignItemProperties(DesignBlock);
        }

        private const float _halfDifferenceForBlockHeader = 0.2f;

        private const int _propertyModeValueColumnIndex = 1;
        private const int _propertyValueColumnIndex = 5;

        /// <summary>
        /// Backing field of MouseEntered.
        /// </summary>
        private bool _mouseEntered;
    }
}
