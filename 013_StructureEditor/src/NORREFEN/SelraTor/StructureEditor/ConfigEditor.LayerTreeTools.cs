/*
 * Handles the layer tree of the config editor. HandleToolClick receives ribbon clicks, and the
 * Delete key is routed into it too. It sends them to the edit, delete, add, refresh, expand and
 * collapse actions, or reruns a repaint pass over the LayerNodes and BlockNodes maps when a view
 * toggle changes. Layer edits, layer deletions and block removals change the elements model and
 * then call RecordUndoState. ApplyNodeState is the per-node step of the repaint.
 * UpdateBlocksParallel spreads icon updates for blocks across threads with one shared updater.
 */
namespace NORREFEN.SelraTor.StructureEditor {
	using System;
	using System.Linq;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading.Tasks;
	using System.Collections.Generic;

	using NORREFEN.SelraTor.Data.Elements;
	using NORREFEN.Helper.GUI;
	using Infragistics.Win.UltraWinTree;
	using Infragistics.Win.UltraWinToolbars;

    /// <summary>
    /// Represents the <see cref="SelraTorElements"/> config editor <see cref="UserControl"/>.
    /// </summary>
    public partial class ConfigEditor {

        #region Handle ribbon commands

        #region Edit command handler

        /// <summary>
        /// Opens the layer editor dialog for the selected <see cref="SelraTorLayer"/>.
        /// </summary>
        private void EditLayer() {
            // Only a node tagged with a layer can be edited. An empty selection or a block node
            // shows a message and stops.
            if (this.NavigationTree.ActiveNode == null ||
                !(this.NavigationTree.ActiveNode.Tag is SelraTorLayer)) {
                CustomMessageBox.Show(WindowType.OKOnly,
                    HeaderImage.Message,  UiResources.MessageNoSelectedLayer, string.Empty);
                return;
            }

            SelraTorLayer layer = this.NavigationTree.ActiveNode.Tag as SelraTorLayer;
            // The dialog gets the whole layer collection as well as the chosen layer. The form is
            // disposed when the using block ends, even on cancel.
            using (LayerEditorForm form = new LayerEditorForm(this.elements.ElementLayers, layer)) {
                if (form.ShowDialog() != DialogResult.OK) {
                    return;
                }

                // The tree is refilled and an undo state recorded only when the dialog returns OK,
                // so a cancelled edit leaves no undo entry.
                this.FillLayers(false);
                this.RecordUndoState();
            }
        }

        #endregion
        #region Delete command hanlder

        /// <summary>
        /// Deletes the selected <see cref="SelraTorLayer"/> or removes the selected
        /// <see cref="DesignBlock"/> from its layer.
        /// </summary>
        private void DeleteSelected() {
            Boolean invalidSelection;
            SelraTorLayer layer;
            DesignBlock block;
            SelraTorLayer parentLayer;

            // The selection must be a layer node or a block node. Anything else, or no active
            // node, shows a message and returns before the tree is put into update mode.
            if (this.NavigationTree.ActiveNode == null ||
                !(this.NavigationTree.ActiveNode.Tag is SelraTorLayer)) {
                invalidSelection = this.NavigationTree.ActiveNode == null ||
                    !(this.NavigationTree.ActiveNode.Tag is DesignBlock);

                if (invalidSelection) {
                    CustomMessageBox.Show(WindowType.OKOnly,
                        HeaderImage.Message, UiResources.MessageNoSelectedLayerElementForDelete, string.Empty);
                    return;
                }
            }

            try {
                // BeginUpdate is paired with EndUpdate in the finally block. The tree leaves
                // update mode on every early return below, including those after a message box.
                this.NavigationTree.BeginUpdate();

                if (this.NavigationTree.ActiveNode.Tag is SelraTorLayer) {
                    layer = this.NavigationTree.ActiveNode.Tag as SelraTorLayer;

                    // The not-assigned layer holds blocks without a real layer, and it can never
                    // be deleted from here.
                    if (layer.IsNotAssignedLayer) {
                        CustomMessageBox.Show(WindowType.OKOnly,
                            HeaderImage.Message, UiResources.MessageLayerCouldNotDelete, string.Empty);
                        return;
                    }

                    this.DeleteLayer(layer);
                    return;
                }

                block = this.NavigationTree.ActiveNode.Tag as DesignBlock;
                if (block == null) {
                    return;
                }

                // A block node's layer comes from its parent node, so the same block under another
                // layer is not touched.
                parentLayer = this.NavigationTree.ActiveNode.Parent.Tag as SelraTorLayer;
                // Blocks shown under the not-assigned layer cannot be removed, because they are
                // not members of any real layer.
                if (parentLayer.IsNotAssignedLayer) {
                    CustomMessageBox.Show(WindowType.OKOnly,
                        HeaderImage.Message, UiResources.MessageLayerDesignBlockCouldNotDelete, string.Empty);
                    return;
                }

                parentLayer.RemoveDesignBlocks(block);
                this.RecordUndoState();
            } finally {
                this.NavigationTree.EndUpdate();
            }
        }

        /// <summary>
        /// Deletes the specified <see cref="SelraTorLayer"/> element
        /// from the <see cref="SelraTorElements"/> model after confirmation.
        /// </summary>
        /// <param name="layer">the <see cref="SelraTorLayer"/> to delete</param>
        private void DeleteLayer(SelraTorLayer layer) {
            Boolean cancelled;

            if (layer == null) {
                return;
            }

            // The prompt shows the delete message, a blank line and the layer's ToString text. Any
            // answer other than Yes counts as cancel.
            cancelled = CustomMessageBox.Show(WindowType.YesNo,
                HeaderImage.Question, UiResources.MessageLayerDelete +
                Environment.NewLine + Environment.NewLine +
                layer.ToString(), string.Empty) != DialogResult.Yes;

            if (cancelled) {
                return;
            }

            // The undo state is recorded only after the model deletion, and only when the user
            // confirmed.
            this.elements.DeleteLayer(layer);
            this.RecordUndoState();
        }

        #endregion
        #region Tool click command hanlder

        /// <summary>
        /// Executes the structure tab ribbon commands.
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event argument</param>
        private void HandleToolClick(object sender, ToolClickEventArgs e) {
            string key = e.Tool.Key;

            // Actions with their own handler return at once. The namespace-color toggle and the
            // hide-unassigned and show-hidden tools break out to the shared repaint below.
            switch (key) {
                case "tscLayersRefresh":
                    this.FillLayers(false);
                    return;
                case "tscLayersCollapseAll":
                    this.CollapseAllNodes();
                    return;
                case "tscLayersExpandAll":
                    this.NavigationTree.ExpandAll();
                    return;
                case "tscLayersAdd":
                    this.AddLayerFromDialog(false);
                    return;
                case "tscLayersEdit":
                    this.EditLayer();
                    return;
                case "tscLayersToggleShowNamespaceColors":
                    break;
                default:
                    // The delete, hide-unassigned and show-hidden keys come from tool fields
                    // rather than string literals, so they are checked in the default branch. Any
                    // other unknown key is ignored.
                    if (key == this.deleteTool.Key) {
                        this.DeleteSelected();
                        return;
                    }

                    if (key != this.hideUnassignedTool.Key &&
                        key != this.showHiddenTool.Key) {
                        return;
                    }

                    break;
            }

            // The repaint reads the current checked states of the color, hide-unassigned and
            // show-hidden tools. It redoes every node, not just the ones the toggled tool affects.
            this.NavigationTree.BeginUpdate();

            foreach (KeyValuePair<SelraTorLayer,
                     UltraTreeNode> layerNode in this.LayerNodes) {
                // Layer nodes get their full namespace color when coloring is on, and Color.Empty
                // otherwise.
                layerNode.Value.Override.NodeAppearance.BackColor =
                    this.colorNamespacesTool.Checked ? layerNode.Key.NamespaceColor : Color.Empty;
            }

            foreach (KeyValuePair<DesignBlock,
                     List<UltraTreeNode>> blockNodes in this.BlockNodes) {
                // A block can appear under several layers, so every one of its nodes is updated.
                // Only a block in no layer is hidden, while hide-unassigned is checked and
                // show-hidden is not.
                foreach (UltraTreeNode node in blockNodes.Value) {
                    // The hide-unassigned checked state is passed as ApplyNodeState's
                    // showSymbolTag flag, and the color tool's state as colorLayer.
                    ApplyNodeState(node, this.hideUnassignedTool.Checked,
                        this.showHiddenTool.Checked || !this.hideUnassignedTool.Checked ||
                        blockNodes.Key.Layers.Any(), this.colorNamespacesTool.Checked);
                }
            }

            // Re-sorting happens once, after all nodes are updated, while the tree is still in
            // update mode.
            this.NavigationTree.RefreshSort();
            this.NavigationTree.EndUpdate();
        }

        /// <summary>
        /// Collapses all nodes below the root nodes of the navigation tree.
        /// </summary>
        private void CollapseAllNodes() {
            // Root nodes stay as they are. Only their child nodes and everything below them are
            // collapsed, so the first level stays in view.
            foreach (UltraTreeNode rootNode in this.NavigationTree.Nodes) {
                foreach (UltraTreeNode node in rootNode.Nodes) {
                    node.CollapseAll();
                }
            }
        }

        #endregion

        #region Handle key down event

        /// <summary>
        /// Provides the configuration editor treeview key down event <see cref="Delegate"/> method.
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event arguments</param>
        private void HandleTreeKeyDown(object sender, KeyEventArgs e) {
            Boolean deletePressed = e.KeyCode == Keys.Delete;
            if (deletePressed) {
                // The Delete key builds a click for the delete tool, so it takes the same path as
                // the ribbon button. Other keys are ignored and e.Handled is left unchanged.
                this.HandleToolClick(this, new ToolClickEventArgs(this.deleteTool, null));
            }
        }
        #endregion

        #endregion
        #region Update layer and element node helper methods

        /// <summary>
        /// Provides the configuration editor tree node update helper method.
        /// </summary>
        /// <param name="node">the block tree node</param>
        /// <param name="showSymbolTag">use the qualified symbol name as node tag</param>
        /// <param name="visibleNodes">node visibility</param>
        /// <param name="colorLayer">show node layer color</param>
        private static void ApplyNodeState(UltraTreeNode node, Boolean showSymbolTag,
                                Boolean visibleNodes, Boolean colorLayer) {
            DesignBlock block;
            String symbol;
            SelraTorFunctionBlock functionBlock;
            SelraTorLayer layer;
            Boolean useLayerColor;

            // Nodes not tagged with a DesignBlock, such as layer nodes, are left unchanged.
            block = node.Tag as DesignBlock;
            if (block == null) {
                return;
            }

            node.Text = block.Name;
            node.Visible = visibleNodes;

            symbol = block.Name;
            // With showSymbolTag set, a function block named Pump in catalogue Core gives
            // "Core::Pump", and any other block named Valve gives "::Valve". Without it, the tag
            // is just the block name.
            if (showSymbolTag) {
                functionBlock = block as SelraTorFunctionBlock;

                if (functionBlock != null) {
                    symbol = functionBlock.Catalogue.Name + "::" + block.Name;
                } else {
                    symbol = "::" + block.Name;
                }
            }

            // Only child nodes are recolored. A block node at root level keeps whatever background
            // it already has.
            if (node.Parent != null) {
                layer = node.Parent.Tag as SelraTorLayer;

                useLayerColor = layer != null &&
                    layer.NamespaceColor != Color.Empty;

                // Block nodes use ControlPaint.LightLight of the parent layer's namespace color, a
                // much lighter tint than the full color on the layer node itself. An empty layer
                // color or coloring turned off clears the background.
                node.Override.NodeAppearance.BackColor =
                    useLayerColor && colorLayer ? ControlPaint.LightLight(layer.NamespaceColor) : Color.Empty;
            }

            // The symbol goes into the node's Override.Tag, while node.Tag keeps the block itself.
            node.Override.Tag = symbol;
        }

        /// <summary>
        /// Updates the specified <see cref="DesignBlock"/> elements in parallel.
        /// </summary>
        /// <param name="showIcons">show the block icons</param>
        /// <param name="blocks">the <see cref="DesignBlock"/> element array</param>
        private void UpdateBlocksParallel(Boolean showIcons, params DesignBlock[] blocks) {
            ConfigEditor.BlockUpdater updater;

            // One updater instance, holding the editor and the icon flag, is shared by every
            // parallel iteration.
            updater = new BlockUpdater();
            updater.editor = this;
            updater.showIcons = showIcons;

            // An empty block array returns before any parallel work starts.
            if (blocks.Length == 0) {
                return;
            }

            // ApplyIcons runs for each block on thread-pool threads, possibly at the same time on
            // the shared updater. Parallel.ForEach returns only after every block is processed,
            // and any exceptions are rethrown together as an AggregateException.
            Parallel.ForEach(blocks, updater.ApplyIcons);
        }
        #endregion
    }
}
