/*
 * Keeps the navigation tree's layer nodes in step with the blocks each layer holds, and builds,
 * dissolves or edits containers on the diagram. The tree methods wrap their node changes in
 * BeginUpdate and EndUpdate, and UpdateLayerNode recomputes a layer node's count text, font and
 * visibility after blocks leave it. Creating a container removes the selected diagram nodes and
 * asks elements to add the container, while event handlers attached to elements only for that call
 * react to the additions. Dissolving recreates the contained items and their links. The methods
 * that change layer contents or containers then call RecordUndoState.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Localization.Texts;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using MindFusion.LayeredLayout;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor
{
    /// <summary>
    /// This class takes the SELRATOR data structure of a configuration and displays them
    /// in graphical and hierarchical form.
    /// </summary>
    public partial class ConfigEditor : UserControl
	{
		#region private methods

		/// <summary>
		/// updates the TreeView node of a layer with the given DesignBlocks
		/// </summary>
		/// 
        /// <param name="layer"></param>
		/// <param name="designBlocks"></param>
        private void SetLayerBlocksVisible(SelraTorLayer layer, params DesignBlock[] designBlocks)
        {
            if (layer == null) throw new ArgumentException(MessageTexts.ARGUMENT_EXCEPTION_LAYER, "layer");

            if (designBlocks == null) throw new ArgumentException(@"Invalid Argument", @"designBlocks");

            var isNew = false;

            UltraTreeNode node;
            // A layer without a tree node gets one here; only a newly created not-assigned layer
            // sets isNew, which later expands the whole root.
            if (!LayerNodes.TryGetValue(layer, out node))
            {
                node = CreateLayerNode(layer);
                isNew = layer.IsNotAssignedLayer;
            }
			
			// Remembers whether a caller already froze the tree, so this method only begins and
			// ends its own update and leaves an outer update running.
			var isUpdating = NavigationTree.IsUpdating;
			try
			{
				if (!isUpdating)
					NavigationTree.BeginUpdate();

            	UpdateNode(node, designBlocks);
			}
			finally
			{
				// Being in finally, the expansion still runs if UpdateNode throws.
				if (isNew)
					RootNode.ExpandAll(ExpandAllType.OnlyNodesWithChildren);

				if (!isUpdating)
				{
					// Sorting before EndUpdate lets the new nodes appear in order once painting
					// resumes.
					NavigationTree.RefreshSort();
					NavigationTree.EndUpdate();
				}
			}
        }

        /// <summary>
        /// Removes the data blocks from the given layers.
        /// </summary>
        /// <param name="designBlocks"></param>
        /// <param name="layers"></param>
        private void RemoveBlocksFromLayers(IEnumerable<DesignBlock> designBlocks, params SelraTorLayer[] layers)
        {
            // If either list is null or empty, nothing is removed and no undo state is recorded.
            bool isEmpty = layers == null || layers.Length == 0 || designBlocks == null || !designBlocks.Any();
            if (isEmpty) return;

            for (int i = 0; i < layers.Length; i++)
            {
                SelraTorLayer layerHandle = layers[i];

                // The same full set of blocks is removed from every given layer.
                layerHandle.RemoveDesignBlocks(designBlocks.ToArray());
            }

            // A single undo state covers the removal from all layers.
            RecordUndoState();
        }

        /// <summary>
        /// Removes the tree nodes of the data blocks below the node of a layer.
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="designBlocks"></param>
        private void RemoveBlockTreeNodes(SelraTorLayer layer, params DesignBlock[] designBlocks)
        {
            try
            {
                // The update starts before the early return below, so the finally's EndUpdate
                // always has a matching BeginUpdate.
                NavigationTree.BeginUpdate();

                if (layer == null || designBlocks.Length == 0) return;

                var db = designBlocks.ToArray();

                for (int dbIdx = 0; dbIdx < db.Length; dbIdx++)
                {
                    var designBlock = db[dbIdx];

                    List<UltraTreeNode> blockNodes;
                    if (!BlockNodes.TryGetValue(designBlock, out blockNodes)) continue;

                    // Runs backwards because entries are removed from blockNodes inside the loop;
                    // a forward loop would skip the entry after each removal.
                    for (int index = blockNodes.Count - 1; index >= 0; index--)
                    {
                        var treeNode = blockNodes[index];
                        var parentNode = treeNode.Parent;
                        if (parentNode == null) continue;

                        var parentLayer = parentNode.Tag as SelraTorLayer;
                        // Only nodes whose parent is tagged with this exact layer instance are
                        // removed; the same block's nodes under other layers stay.
                        if (parentLayer == null || !ReferenceEquals(parentLayer, layer)) continue;

                        // old occurrence of data block must be set free
                        blockNodes.Remove(treeNode);
                        try
                        {
                            // An exception while detaching the node is ignored, and the node stays
                            // removed from BlockNodes.
                            parentNode.Nodes.Remove(treeNode);
                        }
                        catch
                        {
                        }
                    }
                }

                // Count text and visibility are refreshed once, after all removals.
                UpdateLayerNode(layer);
            }
            finally
            {
                NavigationTree.EndUpdate();
            }
        }

        /// <summary>
        /// Updates the (summary) node of a layer which indicates the count of data blocks.
        /// </summary>
        /// <param name="layer"></param>
		private void UpdateLayerNode(SelraTorLayer layer)
		{
            // Detect the related top node.
			UltraTreeNode topLevelNode;
			if (!LayerNodes.TryGetValue(layer, out topLevelNode)) return;

            // Example: a layer named Input holding 3 blocks shows "Input (3)".
            int blockCount = layer.DesignBlocks.Count();

            topLevelNode.Text = string.Format("{0} ({1})", layer.Name, blockCount);

            // Assigned layers turn bold when empty; the not-assigned layer keeps its font.
            if (!layer.IsNotAssignedLayer)
                topLevelNode.Override.NodeAppearance.FontData.Bold = blockCount == 0 ? DefaultableBoolean.True : DefaultableBoolean.False;

            var wasVisible = topLevelNode.Visible;
            topLevelNode.Visible = blockCount > 0;

		    // The parent is expanded only when the node has just become visible, so layers that
		    // were already shown are not expanded again.
		    if (topLevelNode.Visible && topLevelNode.Visible != wasVisible && topLevelNode.Parent != null)
		        topLevelNode.Parent.ExpandAll(ExpandAllType.OnlyNodesWithChildren);
		}

		/// <summary>
		/// creates a container on diagram from the selected items and persists it
		/// </summary>
		private void CreateContainerFromSelection()
		{
			try
			{
				// The diagram stays hidden while nodes are removed and the container is added;
				// finally shows it again.
				DiagramVisible = false;

                var designItems = Data.CreatePrimitives.GetDesignItems(diagramView, true);

			    // Works on a clone of the selection, so removing nodes does not change the
			    // collection being iterated.
			    var tOri = diagramView.Diagram.Selection.Nodes.Clone();

			    ProcessEventHandlers(false);

                var docCoords = diagramView.Diagram.AlignPointToGrid(diagramView.ClientToDoc(diagramView.PointToClient(Control.MousePosition)));
				
				#region register event handlers
				
				// These handlers are attached only around AddContainer, so they react just to this
				// container's additions; finally detaches them.
				elements.ContainerAdded += EN_ContainerAdded;
				elements.LayerDesignBlocksAdded += EN_LayerDesignBlocksAdded;
				elements.ContainerConnectorsAdded += EN_ContainerConnectorsAdded;
				
				#endregion register event handlers
				
				for (var tOriIdx = tOri.Count -1; tOriIdx >= 0; tOriIdx--)
				{
					// Nodes without a DesignItem tag are left on the diagram; tagged ones have the
					// tag cleared before their node is removed.
					var canProceed = tOri[tOriIdx].Tag as DesignItem;
				
					if (canProceed == null) continue;

					canProceed.Tag = null;

					Data.CreatePrimitives.RemoveNode(tOri[tOriIdx]);
				}

				// The container is added at PointF.Empty, the point (0, 0).
				docCoords = PointF.Empty;

				// A container is only created, and undo recorded, when the selection yielded at
				// least one design item.
				if (designItems.Any())
				{
					elements.AddContainer("sg", docCoords, diagramView.ActiveContainer, designItems.ToArray());
					RecordUndoState();
				}
			}
			catch (Exception exc)
            {
            	// Errors are shown in a message box instead of propagating; finally still detaches
            	// handlers and restores the diagram.
            	NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Information, NORREFEN.Helper.GUI.HeaderImage.Warning, exc.Message, exc.ToString(), false, true);
			}
			finally
			{
				#region unregister event handlers
				
				elements.ContainerAdded -= EN_ContainerAdded;
				elements.LayerDesignBlocksAdded -= EN_LayerDesignBlocksAdded;
				elements.ContainerConnectorsAdded -= EN_ContainerConnectorsAdded;

				#endregion unregister event handlers

				DiagramVisible = true;
				ProcessEventHandlers(true);
			}
		}
		
		/// <summary>
		/// unloads a container from diagram
		/// </summary>
		private void DissolveSelectedContainer()
		{
			DesignBlockNode dbNode;
			SelraTorContainer container;
			
			// Needs exactly one selected node that is a DesignBlockNode holding a container;
			// otherwise nothing changes.
			if (diagramView.Diagram.Selection.Nodes.Count != 1 
				|| (dbNode = diagramView.Diagram.Selection.Nodes[0] as DesignBlockNode) == null
			    || (container = dbNode.DesignBlock as SelraTorContainer) == null)
				return;
			try
			{
				DiagramVisible = false;

				// The contents are captured before dissolving so they can be put back on the
				// diagram afterwards.
				var diDesignItems = container.DesignItems.ToList();
				
				elements.DissolveContainer(container);

				RemoveContainerTreeNode(container);

                ClearSelection();
				
				#region remove related diagram items
				
                Data.CreatePrimitives.RemoveNode(dbNode);

				#endregion remove related diagram items

				#region recreate diagram items
				
				foreach (var di in diDesignItems)
				{
					// Null entries are skipped.
					if (di != null)
						Data.CreatePrimitives.CreateDesignItem(diagramView, di, true);
				}

				#endregion recreate diagram items
				
				#region recreate links
				
				// Only DesignBlocks among the items are updated and given links; other design
				// items are only recreated as nodes.
				var relLayoutableDesignBlocks = (from di in diDesignItems
					where (di is DesignBlock)
					select (DesignBlock) di).ToArray();

                // The blocks are updated before CreateLinks runs on each of them.
                UpdateBlocksParallel(true, relLayoutableDesignBlocks);
				
				for (var idx = 0; idx < relLayoutableDesignBlocks.Length; idx++)
				{
					var layoutableDesignBlock = relLayoutableDesignBlocks[idx];

					Data.CreatePrimitives.CreateLinks(diagramView, layoutableDesignBlock);
				}

				RecordUndoState();

				#endregion recreate links
				
			}
			finally
			{
				// There is no catch here, so exceptions propagate, but the diagram is shown again
				// first.
				DiagramVisible = true;
			}
		}

		#endregion

		/// <summary>
		/// edits the flags (order, placeholders, settings) of the selected container and draws it again
		/// </summary>
		private void EditContainerFlags()
		{
			// Only the first selected block is considered; if it is not a container, nothing
			// happens.
			var container = diagramView.SelectedDesignBlocks.FirstOrDefault() as SelraTorContainer;
			if (container == null) return;
			using (var form = new ContainerFlagEditorForm(container))
				if (form.ShowDialog(this) != DialogResult.OK) return;
			// The redraw follows the dialog so the changed flags appear, and the undo state is
			// recorded after it.
			DrawElements(NORREFEN.SelraTor.Data.DrawStyles.DrawCurrent, false);
			RecordUndoState();
		}
	}
}
