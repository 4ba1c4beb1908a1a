/*
 * Node for a published jump label, drawn in light grey with parts in the link colour, shaped
 * according to whether its connector is an input. Settings and connector come from the wrapped
 * JumpLabelPublished, whose settings are tagged with this node. The node is not selectable,
 * refuses connector changes, reports no variable links and returns only its own label. It draws no
 * text and relies on the base constructor's UpdateCreate call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;
using MindFusion.Drawing;
using SolidBrush = System.Drawing.SolidBrush;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    public sealed class FlagNodeJumpLabelPublished : FlagNodeJumpLabel
    {
        #region Fields
        private static readonly SolidBrush BrushInput = CreatePrimitives.GetBrush(Color.FromArgb(220, 220, 220));
        private readonly JumpLabelPublished jumpLabel;
        #endregion

        #region Properties
        public override SettingsBase Settings => jumpLabel.Settings;
        public override SelraTorConnector Connector => this.jumpLabel.Connector;

        public override bool Selectable => false;
        public override bool AllowConnectorChanging => false;
        #endregion

        #region Constructor
        public FlagNodeJumpLabelPublished(DiagramEx diagram, DesignBlockNode parent, JumpLabelPublished jumpLabel)
            : base(diagram, parent)
        {
            this.jumpLabel = jumpLabel ?? throw new ArgumentNullException(nameof(jumpLabel));
            jumpLabel.Settings.Tag = this;
        }

        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            var rect = new RectangleF(Bounds.Left, Bounds.Top + TopBottomPaddding, Bounds.Width, Bounds.Height - 2 * TopBottomPaddding);
            var previous = graphics.SmoothingMode;

            try
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                PointF[] polygon;

                // For an input, the body is notched like the input jump label, and a link-coloured
                // triangle in the rightmost ArrowSize strip forms its point. With a left edge of
                // 0, a right edge of 100 and ArrowSize 4, the body spans 0 to 96 with its notch
                // tip at 4, and the triangle runs from (96,top) to (100,mid) to (96,bottom).
                if (Connector.IsInput)
                {
                    polygon = new PointF[] {
                        new PointF(rect.Left, rect.Top),
                        new PointF(rect.Right - ArrowSize, rect.Top),
                        new PointF(rect.Right - ArrowSize, rect.Bottom),
                        new PointF(rect.Left, rect.Bottom),
                        new PointF(rect.Left + ArrowSize, rect.Top + (rect.Height / 2))
                    };

                    graphics.FillPolygon(BrushInput, polygon);
                    graphics.DrawPolygon(PenBorder, polygon);

                    polygon = new PointF[] {
                        new PointF(rect.Right - ArrowSize, rect.Top),
                        new PointF(rect.Right, rect.Top + (rect.Height / 2)),
                        new PointF(rect.Right - ArrowSize, rect.Bottom)
                    };

                    // The triangle is filled only, with no outline.
                    graphics.FillPolygon(BrushBorder, polygon);
                }
                else
                {
                    // For an output, the whole arrow, notch and point alike, is one grey polygon
                    // shifted 0.4 to the right.
                    polygon = new PointF[]
                    {
                        new PointF(rect.Left + 0.4f, rect.Top),
                        new PointF(rect.Right - ArrowSize, rect.Top),
                        new PointF(rect.Right, rect.Top + (rect.Height / 2)),
                        new PointF(rect.Right - ArrowSize, rect.Bottom),
                        new PointF(rect.Left + 0.4f, rect.Bottom),
                        new PointF(rect.Left + 0.4f + ArrowSize, rect.Top + (rect.Height / 2)),
                    };

                    graphics.FillPolygon(BrushInput, polygon);
                    graphics.DrawPolygon(PenBorder, polygon);

                    // The left end is then overpainted in the link colour up to ArrowSize + 0.7,
                    // leaving the notch triangle uncovered; with ArrowSize 4 this covers x from 0
                    // to 4.7.
                    polygon = new PointF[]
                    {
                        new PointF(rect.Left, rect.Top),
                        new PointF(rect.Left + ArrowSize + 0.7f, rect.Top),
                        new PointF(rect.Left + ArrowSize + 0.7f, rect.Bottom),
                        new PointF(rect.Left , rect.Bottom),
                        new PointF(rect.Left + ArrowSize, rect.Top + (rect.Height / 2)),
                        new PointF(rect.Left, rect.Top)
                    };

                    graphics.FillPolygon(BrushBorder, polygon);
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
            // Returns an empty sequence, so this node adds no variable links.
            return Enumerable.Empty<SelraTorVariable>();
        }

        public override IEnumerable<JumpLabelBase> GetJumpLabels()
        {
            return new List<JumpLabelPublished> { this.jumpLabel };
        }

        public override string ToString()
        {
            return $"{nameof(FlagNodeJumpLabelPublished)}: {this.jumpLabel}";
        }
        #endregion
    }
}
