using System.Drawing;
using System.Drawing.Drawing2D;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;
using MindFusion.Drawing;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    /// <summary>
    /// Base class for the flags drawn beside a design block's connector (container flags, jump
    /// labels, constant labels): one row high, linked to the connector's row, placed from the
    /// settings stored in the model.
    /// </summary>
    public abstract class FlagNodeBase : ShapeNode
    {
        #region Fields
        /// <summary>A flag is at least this many columns wide.</summary>
        protected static readonly int MinSegments = 4;
        /// <summary>The gap kept free above and below the drawn shape, so stacked flags stay apart.</summary>
        protected static readonly float TopBottomPaddding = 0.5f;

        private readonly DiagramEx diagram;
        #endregion

        #region Properties
        /// <summary>The settings (bounds, colours, control points) stored with the model.</summary>
        public abstract SettingsBase Settings { get; }
        /// <summary>The connector the flag belongs to.</summary>
        public abstract SelraTorConnector Connector { get; }

        public virtual bool Selectable => true;
        /// <summary>Whether the flag stands for a real link (a variable) between two blocks.</summary>
        public virtual bool RepresentLink => false;
        /// <summary>Whether the flag's link may be moved to another connector.</summary>
        public virtual bool AllowConnectorChanging => false;
        /// <summary>Distance from the block, in column widths.</summary>
        public virtual float BlockDistanceFactor => 2;

        /// <summary>The block node whose connector the flag belongs to.</summary>
        public DesignBlockNode DesignBlockNode { get; }
        public DesignBlock DesignBlock => DesignBlockNode?.DesignBlock;
        public DiagramViewEx View => diagram?.View;

        /// <summary>Format of the flag's text.</summary>
        public StringFormat TextStringFormat { get; set; }
        #endregion

        #region Constructor
        protected FlagNodeBase(DiagramEx diagram, DesignBlockNode parent)
            : base(diagram)
        {
            this.diagram = diagram;
            DesignBlockNode = parent;

            Obstacle = false;
            AllowIncomingLinks = false;
            AllowOutgoingLinks = false;
            EnabledHandles = AdjustmentHandles.Move;
            Font = DrawingSettings.DefaultFlagNodeFont;
            Brush = CreatePrimitives.GetMindfusionBrush(DrawingSettings.DefaultFillColor);
            TextBrush = CreatePrimitives.GetMindfusionBrush(DrawingSettings.DefaultTextColor);
            Constraints.MinWidth = DrawingSettings.DefaultDesignBlockColumnWidth * MinSegments;
            Constraints.MinHeight = DrawingSettings.DefaultDesignBlockRowHeight;
            Constraints.MaxHeight = DrawingSettings.DefaultDesignBlockRowHeight;
            TextStringFormat = new StringFormat
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center
            };
        }
        #endregion

        #region Methods
        public abstract void SetBackColor(Color color, bool recursive);
        public abstract void SetForeColor(Color color, bool recursive);

        /// <summary>
        /// Lays the new flag out at the given location: one row high and at least its minimum
        /// width. Its final place comes from its settings (CreatePrimitives.SetBounds).
        /// </summary>
        protected void UpdateCreate(PointF location)
        {
            Bounds = new RectangleF(location, new SizeF(
                System.Math.Max(Bounds.Width, Constraints.MinWidth), Constraints.MinHeight));
        }

        /// <summary>
        /// Draws the flag as a box whose tip (arrowSize wide) points right, filled with the
        /// node's brush, framed with the given pen, with the text inside.
        /// </summary>
        protected void DrawArrowBox(IGraphics graphics, string text, System.Drawing.Pen border, float arrowSize)
        {
            var rect = new RectangleF(Bounds.Left, Bounds.Top + TopBottomPaddding, Bounds.Width, Bounds.Height - 2 * TopBottomPaddding);
            var previous = graphics.SmoothingMode;

            try
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                PointF[] polygon = {
                    new PointF(rect.Left, rect.Top),
                    new PointF(rect.Right - arrowSize, rect.Top),
                    new PointF(rect.Right, rect.Top + rect.Height / 2),
                    new PointF(rect.Right - arrowSize, rect.Bottom),
                    new PointF(rect.Left, rect.Bottom)
                };

                if (Brush != null)
                    using (System.Drawing.Brush brush = Brush.CreateGdiBrush(rect))
                        graphics.FillPolygon(brush, polygon);

                graphics.DrawPolygon(border, polygon);

                if (TextBrush != null)
                    using (System.Drawing.Brush textBrush = TextBrush.CreateGdiBrush(rect))
                        graphics.DrawString(text, Font, textBrush,
                            new RectangleF(rect.Left + arrowSize / 2, rect.Top, rect.Width - 1.5f * arrowSize, rect.Height), TextStringFormat);
            }
            finally
            {
                graphics.SmoothingMode = previous;
            }
        }
        #endregion
    }
}
