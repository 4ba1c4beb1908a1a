using System;
using System.Drawing;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;
using MindFusion.Drawing;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    /// <summary>
    /// Flag for a container flag: a connector of a block inside a container that the container
    /// shows as its own connector. It draws an arrow-shaped box with the flag's text.
    /// </summary>
    public sealed class FlagNodeContainer : FlagNodeBase
    {
        #region Fields
        private static readonly float ArrowSize = DrawingSettings.DefaultDesignBlockColumnWidth / 2.5f;
        private static readonly System.Drawing.Pen BorderPen = new System.Drawing.Pen(DrawingSettings.DefaultContainerFlagLinkColor, 0);
        private readonly SelraTorContainerFlag containerFlag;
        #endregion

        #region Properties
        public SelraTorContainerFlag ContainerFlag => containerFlag;
        public override SettingsBase Settings => containerFlag.Settings;
        public override SelraTorConnector Connector => containerFlag.Connector;
        public override bool AllowConnectorChanging => true;
        #endregion

        #region Constructor
        public FlagNodeContainer(DiagramEx diagram, DesignBlockNode parent, SelraTorContainerFlag containerFlag)
            : base(diagram, parent)
        {
            this.containerFlag = containerFlag ?? throw new ArgumentNullException(nameof(containerFlag));
            // The settings point back to this node through Tag, so the node can be found from the model.
            containerFlag.Settings.Tag = this;

            Constraints.MaxWidth = DrawingSettings.DefaultDesignBlockColumnWidth * 20;
            HandlesStyle = HandlesStyle.RotationHandleWithStem;
            TextStringFormat = new StringFormat
            {
                Alignment = Connector.IsInput ? StringAlignment.Far : StringAlignment.Near,
                LineAlignment = StringAlignment.Center
            };

            // A flag never placed gets the width of its text plus the arrow, snapped to the grid.
            if (containerFlag.Settings.Bounds.Size.IsEmpty)
            {
                var size = diagram.MeasureString(GetFormattedText(), Font, (int)Constraints.MaxWidth, TextStringFormat);
                var align = diagram.AlignPointToGrid(new PointF(size.Width + DrawingSettings.DefaultDesignBlockColumnWidth, 0));
                containerFlag.Settings.Bounds = new RectangleF(containerFlag.Settings.Bounds.Location,
                    new SizeF(Math.Max(align.X, Constraints.MinWidth), Constraints.MinHeight));
            }

            UpdateCreate(Bounds.Location);
        }
        #endregion

        #region Methods
        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            DrawArrowBox(graphics, GetFormattedText(), BorderPen, ArrowSize);
        }

        public string GetFormattedText()
        {
            return containerFlag.ToString();
        }

        public override void SetBackColor(Color color, bool recursive)
        {
            Settings.SetBackColor(color, recursive);
        }

        public override void SetForeColor(Color color, bool recursive)
        {
            Settings.SetForeColor(color, recursive);
        }

        public override string ToString()
        {
            return $"Container Flag: {GetFormattedText()}";
        }
        #endregion
    }
}
