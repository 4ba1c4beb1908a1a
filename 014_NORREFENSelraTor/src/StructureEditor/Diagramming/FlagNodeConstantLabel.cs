/*
 * Draws a flag node that shows a connector's default value as text inside a filled, outlined box.
 * The constructor wraps the connector in a SettingsConstantLabel tagged with this node, installs
 * two empty anchors, sets the font and only then calls UpdateCreate. Connector is read back
 * through those settings. The colour setters ignore their arguments, so the node's look comes only
 * from the static pen and brushes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;
using Brush = System.Drawing.Brush;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using IGraphics = MindFusion.Drawing.IGraphics;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    public sealed class FlagNodeConstantLabel : FlagNodeBase
    {
        #region Fields
        /// <summary>
        /// A pen width of 0 makes GDI+ draw the thinnest possible line whatever the zoom.
        /// </summary>
        private static readonly Pen BorderPen = new Pen(DrawingSettings.DefaultContainerFlagLinkColor, 0);
        private static readonly SolidBrush BrushBorder = CreatePrimitives.GetBrush(DrawingSettings.DefaultFillColor);
        private static readonly SolidBrush TextBrush = CreatePrimitives.GetBrush(DrawingSettings.DefaultTextColor);
        /// <summary>
        /// The text rectangle is inset by 1 unit on the left and right and not at all vertically,
        /// so a 20-wide box gives an 18-wide text area starting 1 unit in.
        /// </summary>
        private static readonly float FieldValueMarginY = 0;
        private static readonly float FieldValueMarginX = 1;
        #endregion

        #region Constructor
        public FlagNodeConstantLabel(DiagramEx diagram, DesignBlockNode parent, SelraTorConnector connector)
            : base(diagram, parent)
        {
            // Settings is assigned before anything else because Connector reads through it, and
            // Tag links the settings back to this node.
            Settings = new SettingsConstantLabel(connector) { Tag = this };
            AnchorPattern = new AnchorPattern(new[] { CreatePrimitives.EmptyAnchor, CreatePrimitives.EmptyAnchor });
            Font = DrawingSettings.DefaultFlagNodeFont;

            UpdateCreate(Bounds.Location);
        }
        #endregion

        #region Properties
        public override SelraTorConnector Connector => Settings.Connector;
        public override SettingsBase Settings { get; }
        public override bool Selectable => false;
        public override bool RepresentLink => false;
        public override float BlockDistanceFactor => 1;
        #endregion

        #region Methods
        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            // The box is shrunk by TopBottomPaddding at the top and the bottom; for example, a
            // height of 10 with padding 2 gives a box 6 high that starts 2 units down.
            var rect = new RectangleF(Bounds.Left, Bounds.Top + TopBottomPaddding, Bounds.Width, Bounds.Height - 2 * TopBottomPaddding);
            var previous = graphics.SmoothingMode;

            try
            {

                graphics.FillRectangle(BrushBorder, rect);
                graphics.DrawRectangle(BorderPen, rect);
                // The fill and border are drawn without anti-aliasing and only the text is
                // smoothed.
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.DrawString(Connector.DefaultValue, Font, TextBrush, new RectangleF(rect.Left + FieldValueMarginX, rect.Top + FieldValueMarginY, rect.Width - 2 * FieldValueMarginX, rect.Height - 2 * FieldValueMarginY), TextStringFormat);
                graphics.SmoothingMode = SmoothingMode.Default;
            }
            finally
            {
                // This restores the caller's smoothing mode even if drawing throws part way.
                graphics.SmoothingMode = previous;
            }
        }

        /// <summary>
        /// Both colour setters ignore their arguments, so this node's colours cannot be changed
        /// through them.
        /// </summary>
        public override void SetBackColor(Color color, bool recursive)
        {
        }

        public override void SetForeColor(Color color, bool recursive)
        {
        }

        public override string ToString()
        {
            return $"{nameof(FlagNodeConstantLabel)}: {Connector}";
        }
        #endregion
    }
}
