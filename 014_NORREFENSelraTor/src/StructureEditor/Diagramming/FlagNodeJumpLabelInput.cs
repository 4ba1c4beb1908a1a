/*
 * Node for an input jump label, drawn as a tag with a notch cut into its left end and its text
 * right-aligned. Settings, connector, target and variable all come from the wrapped
 * JumpLabelInput, whose settings are tagged with this node. On first creation, when the stored
 * bounds are empty, the constructor measures the label text to size the node. GetLinks and
 * GetJumpLabels each return a new one-item list for the single label. BelongsTo matches a variable
 * when the variable's source and destination equal the label's target and connector.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;
using MindFusion.Drawing;
using Brush = System.Drawing.Brush;
using SolidBrush = System.Drawing.SolidBrush;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    public sealed class FlagNodeJumpLabelInput : FlagNodeJumpLabel
    {
        #region Fields
        private readonly JumpLabelInput jumpLabel;
        #endregion

        #region Properties
        public override SettingsBase Settings => jumpLabel.Settings;
        public override SelraTorConnector Connector => jumpLabel.Connector;
        public SelraTorConnector Target => jumpLabel.Target;

        public override bool RepresentLink => true;

        public override bool AllowConnectorChanging => true;
        #endregion

        #region Constructor
        public FlagNodeJumpLabelInput(DiagramEx diagram, DesignBlockNode parent, JumpLabelInput jumpLabel)
            : base(diagram, parent)
        {
            // A null label throws here, before its settings are touched.
            this.jumpLabel = jumpLabel ?? throw new ArgumentNullException(nameof(jumpLabel));
            jumpLabel.Settings.Tag = this;

            // The width is kept between MinSegments and MaxSegments column widths; for example, a
            // column width of 10 gives a maximum of 200.
            Constraints.MaxWidth = DrawingSettings.DefaultDesignBlockColumnWidth * MaxSegments;
            Constraints.MinWidth = DrawingSettings.DefaultDesignBlockColumnWidth * MinSegments;
            HandlesStyle = HandlesStyle.RotationHandleWithStem;
            TextStringFormat = new StringFormat
            {
                Alignment = StringAlignment.Far,
                LineAlignment = StringAlignment.Center
            };

            // Only a label whose location and size are both empty gets an initial size; stored
            // bounds are otherwise kept as they are.
            if (jumpLabel.Settings.Bounds.Location.IsEmpty && jumpLabel.Settings.Bounds.Size.IsEmpty)
            {
                // The text is measured with wrapping at the maximum width. One column is added for
                // the arrow, and the result is aligned to the grid; for example, text 43 wide with
                // a column of 10 gives 53 before alignment. The node is placed at the origin with
                // the minimum height.
                var size = diagram.MeasureString(GetFormattedText(this.jumpLabel), this.Font, (int)Constraints.MaxWidth, TextStringFormat);
                var align = diagram.AlignPointToGrid(new PointF(size.Width + DrawingSettings.DefaultDesignBlockColumnWidth, 0));
                jumpLabel.Settings.Bounds = new RectangleF(PointF.Empty, new SizeF(align.X, this.Constraints.MinHeight));
            }

            // This is called again because the base constructor's call ran before the bounds above
            // were set.
            UpdateCreate(Bounds.Location);
        }

        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            var rect = new RectangleF(Bounds.Left, Bounds.Top + TopBottomPaddding, Bounds.Width, Bounds.Height - 2 * TopBottomPaddding);
            var previous = graphics.SmoothingMode;

            try
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                if (Brush != null)
                {
                    SolidBrush brush = Brush.CreateGdiBrush(rect) as SolidBrush;

                    try
                    {
                        // With a left edge of 0, a right edge of 100 and ArrowSize 4, the points
                        // are (0,top), (96,top), (96,bottom), (0,bottom) and (4,mid). This leaves
                        // a notch on the left and an unpainted 4-wide strip on the right.
                        PointF[] polygon = {
                            new PointF(rect.Left, rect.Top),
                            new PointF(rect.Right - ArrowSize, rect.Top),
                            new PointF(rect.Right - ArrowSize, rect.Bottom),
                            new PointF(rect.Left, rect.Bottom),
                            new PointF(rect.Left + ArrowSize, rect.Top + (rect.Height / 2))
                    };

                        graphics.FillPolygon(brush, polygon);
                        // The border pen outlines the same polygon right after the fill.
                        graphics.DrawPolygon(PenBorder, polygon);
                    }
                    finally
                    {
                        // The GDI brush is created on each draw, so it is disposed here whether or
                        // not filling succeeded.
                        brush?.Dispose();
                    }
                }

                if (TextBrush != null)
                {
                    using (Brush TextBrushGdi = TextBrush.CreateGdiBrush(rect))
                    {
                        // The text area is inset by ArrowSize on both sides to stay clear of the
                        // notch and the right strip, and the Far alignment set earlier places the
                        // text against its right edge.
                        graphics.DrawString(this.GetFormattedText(), Font, TextBrushGdi, new RectangleF(rect.Left + ArrowSize, rect.Top, rect.Width - 2 * ArrowSize, rect.Height), TextStringFormat);
                    }
                }
            }
            finally
            {
                // This restores the caller's smoothing mode even if drawing throws.
                graphics.SmoothingMode = previous;
            }
        }
        #endregion

        #region Methods
        public override IEnumerable<SelraTorVariable> GetLinks()
        {
            return new List<SelraTorVariable> { jumpLabel.Variable };
        }

        public override IEnumerable<JumpLabelBase> GetJumpLabels()
        {
            return new List<JumpLabelInput> { jumpLabel };
        }

        public override string ToString()
        {
            return $"Input Jump Label: {GetFormattedText()}";
        }

        public string GetFormattedText()
        {
            return GetFormattedText(jumpLabel);
        }

        public bool BelongsTo(SelraTorVariable variable)
        {
            return BelongsTo(jumpLabel, variable);
        }

        public static string GetFormattedText(JumpLabelInput jumpLabel)
        {
            // The displayed text is simply the label's own ToString result.
            return jumpLabel.ToString();
        }

        public static bool BelongsTo(JumpLabelInput input, SelraTorVariable variable)
        {
            // The variable must not be null, and both pairs must compare equal with ==.
            return input.Target == variable.Source && input.Connector == variable.Destination;
        }
        #endregion
    }
}
