using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    /// <summary>
    /// The editor's diagram view: holds the view state that the diagram items and the editor read
    /// (shown container, display switches, selection, the link being created, the cut/copy state),
    /// which Mindfusion's DiagramView does not have.
    /// </summary>
    public class DiagramViewEx : DiagramView
    {
        private bool _rectangularLinks;

        /// <summary>The diagram as the editor's own diagram class.</summary>
        public DiagramEx DiagramEx => Diagram as DiagramEx;

        /// <summary>The container whose items the diagram shows.</summary>
        public SelraTorContainer ActiveContainer { get; set; }

        /// <summary>True while the editor changes the diagram (item events are then not handled).</summary>
        public bool Changing { get; set; }

        /// <summary>The copy or cut that a paste would insert; cut items are drawn hatched.</summary>
        public CopyPaste CopyPaste { get; set; }

        /// <summary>The connector a link is being dragged from, while a link is created.</summary>
        public SelraTorConnector CreatingConnector { get; set; }

        /// <summary>The link being created, while a link is dragged.</summary>
        public DiagramLink CreatingLink { get; set; }

        /// <summary>The document point where the mouse was last pressed.</summary>
        public PointF StoragedLocationMouseDown { get; private set; }

        /// <summary>Links drawn with right angles (cascading, routed) instead of straight lines.</summary>
        public bool RectangularLinks
        {
            get => _rectangularLinks;
            set
            {
                if (_rectangularLinks == value) return;
                _rectangularLinks = value;
                // the diagram's link shape follows this switch
                DiagramEx?.InternalSetRectangularLinksProp();
            }
        }

        public bool ShowConstantLabels { get; set; }
        public bool UseFlagColors { get; set; }
        public bool LockTextLabels { get; set; }
        public bool SimplifiedView { get; set; }

        /// <summary>Whether merge and branch markers are drawn on links.</summary>
        public bool DrawMerge { get; set; } = true;
        public bool DrawBranch { get; set; } = true;

        /// <summary>Connectors highlighted in the diagram, with the cell that shows each.</summary>
        public Dictionary<SelraTorConnector, TableNode.Cell> SelectedConnectors { get; } = new Dictionary<SelraTorConnector, TableNode.Cell>();

        /// <summary>Links (variables) highlighted in the diagram.</summary>
        public List<SelraTorVariable> SelectedLinks { get; } = new List<SelraTorVariable>();

        /// <summary>The design blocks of the selected nodes.</summary>
        public List<DesignBlock> SelectedDesignBlocks =>
            SelectedNodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock).Distinct().ToList();

        /// <summary>The text labels of the selected nodes.</summary>
        public List<SelraTorTextLabel> SelectedTextLabels =>
            SelectedNodes.OfType<TextLabelNode>().Select(n => n.TextLabel).Distinct().ToList();

        /// <summary>The settings of the selected flags (container flags, jump labels).</summary>
        public List<SettingsBase> SelectedFlags =>
            SelectedNodes.OfType<FlagNodeBase>().Select(n => n.Settings).Where(s => s != null).Distinct().ToList();

        private IEnumerable<DiagramNode> SelectedNodes =>
            Diagram?.Selection.Nodes ?? Enumerable.Empty<DiagramNode>();

        /// <summary>Gives the view the keyboard focus.</summary>
        public void SetFocus()
        {
            if (CanFocus) Focus();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            StoragedLocationMouseDown = ClientToDoc(e.Location);
            base.OnMouseDown(e);
        }
    }
}
