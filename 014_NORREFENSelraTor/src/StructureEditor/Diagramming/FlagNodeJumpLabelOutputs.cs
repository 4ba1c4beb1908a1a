/*
 * Shows all output jump labels of one connector as a single arrow-shaped flag node. The labels are
 * read again from the design block on every call, so the text, the links and Settings follow the
 * model. The first label's settings hold the flag's place. The constructor tags every label with
 * this node and sizes a never-placed label from its measured text before the first layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;
using MindFusion.Drawing;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    /// <summary>
    /// Flag for the output jump labels of one output connector: one arrow-shaped box that lists
    /// every target the connector jumps to, and stands for all of their variables as links.
    /// </summary>
    public sealed class FlagNodeJumpLabelOutputs : FlagNodeJumpLabel
    {
        #region Fields
        private readonly SelraTorConnector connector;
        #endregion

        #region Properties
        /// <summary>The settings of the connector's first output label, where the flag's place is stored.</summary>
        public override SettingsBase Settings => GetJumpLabels().FirstOrDefault()?.Settings;
        public override SelraTorConnector Connector => connector;

        public override bool RepresentLink => true;
        public override bool AllowConnectorChanging => true;
        #endregion

        #region Constructor
        public FlagNodeJumpLabelOutputs(DiagramEx diagram, DesignBlockNode parent, SelraTorConnector connector)
            : base(diagram, parent)
        {
            this.connector = connector ?? throw new ArgumentNullException(nameof(connector));

            // Every label of the connector points back to this one node.
            foreach (var label in GetJumpLabels())
                label.Settings.Tag = this;

            Constraints.MaxWidth = DrawingSettings.DefaultDesignBlockColumnWidth * MaxSegments;
            HandlesStyle = HandlesStyle.RotationHandleWithStem;
            TextStringFormat = new StringFormat
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center
            };

            // Settings is read once here because each read queries the design block again.
            var settings = Settings;
            // A label counts as never placed only when both its location and its size are empty.
            // For example, text 50 wide plus one column width is snapped to the grid and kept at
            // no less than MinWidth. Settings is null when the connector has no output labels, and
            // the sizing is then skipped.
            if (settings != null && settings.Bounds.Location.IsEmpty && settings.Bounds.Size.IsEmpty)
            {
                var size = diagram.MeasureString(GetFormattedText(), Font, (int)Constraints.MaxWidth, TextStringFormat);
                var align = diagram.AlignPointToGrid(new PointF(size.Width + DrawingSettings.DefaultDesignBlockColumnWidth, 0));
                settings.Bounds = new RectangleF(PointF.Empty, new SizeF(Math.Max(align.X, Constraints.MinWidth), Constraints.MinHeight));
            }

            UpdateCreate(Bounds.Location);
        }
        #endregion

        #region Methods
        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            DrawArrowBox(graphics, GetFormattedText(), PenBorder, ArrowSize);
        }

        public override IEnumerable<SelraTorVariable> GetLinks()
        {
            // Labels that are not JumpLabelTarget, or that have no variable, add nothing, so an
            // empty result means the flag carries no links.
            return GetJumpLabels().OfType<JumpLabelTarget>().Select(label => label.Variable).Where(variable => variable != null);
        }

        public override IEnumerable<JumpLabelBase> GetJumpLabels()
        {
            var designBlock = DesignBlockNode?.DesignBlock;
            // With no block or no connector the flag has no labels, so Settings is null and the
            // text is empty.
            if (designBlock == null || connector == null) return Enumerable.Empty<JumpLabelBase>();

            // ToList takes a snapshot, so later changes to the block's labels show only on the
            // next call.
            return designBlock.GetJumpLabels(connector).OfType<JumpLabelOutput>().ToList();
        }

        /// <summary>The targets of all labels, one after another.</summary>
        public string GetFormattedText()
        {
            // For example, labels "A" and "B" give "A, B", and no labels give an empty string.
            return string.Join(", ", GetJumpLabels().Select(label => label.ToString()));
        }

        public override string ToString()
        {
            return $"Output Jump Labels: {GetFormattedText()}";
        }
        #endregion
    }
}
