/*
 * Highlights the diagram links around a design block and dispatches clicks from the explorer and
 * grid toolbars of the configuration editor. HighlightBlockLinks walks every link in the diagram
 * view and marks the qualifying links visible with the highlighted pen, optionally recursing to
 * the block at the other end. Blocks serves as its visited set across calls. The explorer handler
 * maps tool keys to tree expand/collapse, catalogue work, request events or the New drop-down. The
 * grid handler commits pending grid edits first, then adds, refills or deletes elements, and
 * ShowClusterDialog caps the number of clients.
 */
using NORREFEN.Helper;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using MindFusion.Diagramming;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor : UserControl
    {
        /// <summary>
        /// Highlights and shows the links connected to the specified <see cref="DesignBlock"/>, if not done already
        /// </summary>
        /// <param name="block"><see cref="DesignBlock"/> of which to highlight the links</param>
        /// <param name="inputs">Whether to highlight the input links rather than the output links</param>
        /// <param name="recursive">Whether to continue with the blocks at the other end of each highlighted link</param>
        private void HighlightBlockLinks(DesignBlock block, Boolean inputs, Boolean recursive)
        {
            // Blocks acts as a visited set, so each block is processed once and cyclic link chains
            // cannot recurse forever; entries are never removed here, so a block left in Blocks
            // from an earlier pass is skipped.
            if (block == null || Blocks.Contains(block)) return;
            Blocks.Add(block);

            foreach (DiagramLink link in diagramView.Diagram.Links)
            {
                // Links that are not connected are left untouched.
                if (!link.IsConnected) continue;

                if (inputs)
                {
                    // In input mode, a flag node at either end that does not represent a link
                    // excludes the link.
                    if (link.Origin is FlagNodeBase origin && !origin.RepresentLink) continue;
                    if (link.Destination is FlagNodeBase destination && !destination.RepresentLink) continue;

                    // A link into a jump label's outputs node counts only if some variable linked
                    // by the label has its destination inside this block; a label whose variables
                    // all point elsewhere is skipped.
                    var jumpLabel = link.Destination as FlagNodeJumpLabelOutputs;
                    if (jumpLabel != null)
                    {
                        Boolean includesOrigin = false;
                        foreach (SelraTorVariable variable in ((FlagNodeJumpLabel)jumpLabel).GetLinks())
                        {
                            if (!block.Contains(variable.Destination)) continue;
                            includesOrigin = true;
                            break;
                        }

                        if (!includesOrigin) continue;
                    }

                    // Links ending at another block's node are skipped, so only links entering
                    // this block or reaching non-block nodes past the filters above remain.
                    if (link.Destination is DesignBlockNode node
                        && !ReferenceEquals(node.DesignBlock, block))
                    {
                        continue;
                    }
                }

                else
                {
                    // Output mode mirrors the input rules: skip non-link flag destinations,
                    // jump-label inputs whose Target lies outside the block, and links that start
                    // at another block's node.
                    if (link.Destination is FlagNodeBase destination && !destination.RepresentLink) continue;
                    if (link.Origin is FlagNodeJumpLabelInput jumpLabelInput && !block.Contains(jumpLabelInput.Target)) continue;

                    if (link.Origin is DesignBlockNode node
                        && !ReferenceEquals(node.DesignBlock, block))
                    {
                        continue;
                    }
                }

                // The link is shown even if it was hidden, and its pen gets the highlighted width
                // and colour; nothing here restores the previous look.
                link.Visible = true;
                link.Pen.Width = DrawingSettings.DefaultLinkWidthHighlighted;
                link.Pen.Color = DrawingSettings.DefaultLinkColorHighlighted;

                // The origin's Tag is followed when tracing inputs and the destination's Tag when
                // tracing outputs; a Tag that is not a DesignBlock gives null, which the guard at
                // the top returns on.
                if (recursive)
                {
                    HighlightBlockLinks(inputs
                        ? link.Origin.Tag as DesignBlock
                        : link.Destination.Tag as DesignBlock, inputs, recursive);
                }
            }
        }

        private void HandleExplorerToolClick(Object sender, ToolClickEventArgs e)
        {
            var toolName = e.Tool.Key;

            switch (toolName)
            {
                case ToolKeys.ToolButtonExpandAll:
                    // Expanding acts only when the first control of the active explorer group is
                    // an UltraTree; otherwise the click is ignored.
                    if (explorerBar.ActiveGroup == null || explorerBar.ActiveGroup.Container.Controls.Count == 0 || !(explorerBar.ActiveGroup.Container.Controls[0] is UltraTree)) return;
                    ((UltraTree)explorerBar.ActiveGroup.Container.Controls[0]).ExpandAll();
                    break;

                case ToolKeys.ToolButtonCollapseAll:
                    if (explorerBar.ActiveGroup == null || explorerBar.ActiveGroup.Container.Controls.Count == 0 || !(explorerBar.ActiveGroup.Container.Controls[0] is UltraTree)) return;
                    ((UltraTree)explorerBar.ActiveGroup.Container.Controls[0]).CollapseAll();
                    break;

                case ToolKeys.ToolButtonImportCatalogues:
                    ImportCatalogues();
                    break;

                case ToolKeys.ToolButtonRefresh:
                    // Refresh, Expand and Find do no work here and only raise their request events
                    // for subscribers.
                    RefreshNavigationStructureRequested(this, EventArgs.Empty);
                    break;

                case ToolKeys.ToolButtonExpand:
                    ExpandNavigationStructureRequested(this, EventArgs.Empty);
                    break;

                case ToolKeys.ToolButtonFind:
                    FindRequested(this, EventArgs.Empty);
                    break;

                // This key is handled by refilling the catalogues rather than by collapsing a
                // tree.
                case ToolKeys.ToolButtonCollapse :
                    FillCatalogues();
                    break;

                case ToolKeys.ToolButtonEdit:
                    EditTreeSelection();
                    break;

                case ToolKeys.ToolButtonNew:
                    // New opens its popup menu's drop-down; a tool of any other type is ignored.
                    if (!(e.Tool is PopupMenuTool)) return;
                    ((PopupMenuTool)e.Tool).DropDown();
                    break;
            }
        }

        private void HandleGridToolClick(Object sender, ToolClickEventArgs e)
        {
            // Pending cell edits are committed to the data source before any tool acts, so adding,
            // refreshing and deleting see the current values.
            grid.UpdateData();

            var toolName = e.Tool.Key;

            switch (toolName)
            {
                case ToolKeys.ToolButtonNodeNew:
                    AddNode();
                    break;

                case ToolKeys.ToolButtonCallFlowNew:
                    AddCallFlow();
                    break;

                case ToolKeys.ToolButtonClientNew:
                    ShowClusterDialog();
                    break;

                // This case matches a literal key string instead of a ToolKeys constant.
                case "New User Definition":
                    AddUserDefinition();
                    break;

                case ToolKeys.ToolButtonNodesRefresh:
                    FillNodes();
                    break;

                case ToolKeys.ToolButtonDelete:
                    DeleteElement();
                    break;
            }
        }

        /// <summary>
        /// Shows the dialog for adding a client, unless the maximum number of clients has been reached
        /// </summary>
        private void ShowClusterDialog()
        {
            // The client limit equals the number of cluster alphas; with 4 alphas and 4 existing
            // clients, the error message shows 4 and no dialog opens.
            var maximum = Globals.GetClusterAlphas().Count();

            if (elements.ElementClients.Count() >= maximum)
            {
                CustomMessageBox.Show(WindowType.MessageOk, HeaderImage.Error, String.Format(UiResources.MessageNodeMaximum, maximum), String.Empty, false, false);
                return;
            }

            try
            {
                // Event handlers are turned off for the dialog's lifetime and turned back on in
                // finally, even on cancel or an exception.
                ProcessEventHandlers(false);

                using (var form = new ClientEditForm(elements, null))
                {
                    // Only OK adds anything: ElementAdded is raised with the new node, then an
                    // undo state is recorded.
                    if (form.ShowDialog() != DialogResult.OK) return;

                    ElementAdded(this, form.Node);
                    RecordUndoState();
                }
            }

            finally
            {
                ProcessEventHandlers(true);
            }
        }
    }
}
