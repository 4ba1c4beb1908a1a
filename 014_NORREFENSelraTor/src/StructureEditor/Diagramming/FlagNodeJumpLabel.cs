/*
 * Base for jump-label flag nodes, holding the border brush, pen, arrow size and anchor points the
 * subclasses draw with. It also provides a factory that picks the concrete node from the runtime
 * type of the jump label. The constructor installs one incoming and one outgoing anchor and a
 * centred text format before calling UpdateCreate; subclasses may replace these afterwards. Colour
 * changes are forwarded to Settings, which each subclass supplies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    public abstract class FlagNodeJumpLabel : FlagNodeBase
    {
        #region Fields
        protected static readonly SolidBrush BrushBorder = CreatePrimitives.GetBrush(DrawingSettings.DefaultLinkColor);
        protected static readonly Pen PenBorder = new Pen(DrawingSettings.DefaultLinkColor, 0);
        /// <summary>
        /// Subclasses use this to cap a node's width at 20 design-block columns.
        /// </summary>
        protected static readonly int MaxSegments = 20;
        /// <summary>
        /// For example, a column width of 10 gives an arrow depth of 4.
        /// </summary>
        protected static readonly float ArrowSize = DrawingSettings.DefaultDesignBlockColumnWidth / 2.5f;
        /// <summary>
        /// Anchor positions are percentages of the node bounds: the incoming anchor sits 13% across
        /// at mid-height, and the outgoing anchor sits on the right edge at mid-height.
        /// </summary>
        protected static readonly AnchorPoint AnchorPointIncoming = new AnchorPoint(13, 50, true, false) { MarkStyle = MarkStyle.Cross };
        protected static readonly AnchorPoint AnchorPointOutgoing = new AnchorPoint(100, 50, false, true) { MarkStyle = MarkStyle.Cross };
        #endregion

        #region Abstract
        public abstract IEnumerable<SelraTorVariable> GetLinks();
        public abstract IEnumerable<JumpLabelBase> GetJumpLabels();
        #endregion

        #region Properties
        public override float BlockDistanceFactor => 4.5f;
        #endregion

        #region Constructor
        internal FlagNodeJumpLabel(DiagramEx diagram, DesignBlockNode parent)
            : base(diagram, parent)
        {
            AnchorPattern = new AnchorPattern(new[] { AnchorPointIncoming, AnchorPointOutgoing });
            TextStringFormat = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            // This runs before any subclass constructor body, so subclass fields are still unset
            // here; FlagNodeJumpLabelInput therefore calls UpdateCreate again once its own setup
            // is done.
            UpdateCreate(Bounds.Location);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Tries JumpLabelInput first, then JumpLabelPublished, then JumpLabelOutput, and returns
        /// the first node type that matches. A null label throws ArgumentNullException, and any
        /// other label type throws NotSupportedException.
        /// </summary>
        public static FlagNodeJumpLabel CreateJumpLabel(DiagramEx diagram, DesignBlockNode parent, JumpLabelBase jumpLabel)
        {
            if (jumpLabel == null) throw new ArgumentNullException(nameof(jumpLabel));

            var flag = jumpLabel as JumpLabelInput;

            if (flag != null)
            {
                return new FlagNodeJumpLabelInput(diagram, parent, flag);
            }

            var flagExtern = jumpLabel as JumpLabelPublished;

            if (flagExtern != null)
            {
                return new FlagNodeJumpLabelPublished(diagram, parent, flagExtern);
            }

            var flagOut = jumpLabel as JumpLabelOutput;
            if (flagOut != null)
            {
                // The output node is built from the label's connector alone rather than from the
                // label.
                return new FlagNodeJumpLabelOutputs(diagram, parent, flagOut.Connector);
            }
            throw new NotSupportedException();
        }

        public override void SetBackColor(Color color, bool recursive)
        {
            Settings.SetBackColor(color, recursive);
        }

        public override void SetForeColor(Color color, bool recursive)
        {
            Settings.SetForeColor(color, recursive);
        }
        #endregion
    }
}
