/*
 * Keeps the layer context menus in step with the selected design blocks and handles that menu's
 * actions: assigning a client, adding blocks to a layer, and populating or rebuilding layers.
 * RefreshLayerMenus first hides every layer item, then makes visible only the items whose Tag
 * matches a relevant layer, along with their parent items. Each action reads its target layer or
 * client from the clicked item's Tag, takes blocks from the diagram view, and, for client and add
 * actions, records an undo state afterwards.
 */
using System;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Actions;
using MindFusion.Diagramming.Layout;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor : UserControl
    {
        /// <summary>
        /// Example: with layers L1, L2 and L3, block A holding L1 and block B holding L1 and L2, L3
        /// appears under the add menu and L1 and L2 under the middle menu. Add stays enabled
        /// because 2 distinct layers are fewer than 3.
        /// </summary>
        private void RefreshLayerMenus(params DesignBlock[] blocks)
        {
            foreach (ToolStripMenuItem item in addLayerMenuItem.DropDownItems)
                HideMenuItemTree(item);

            foreach (ToolStripMenuItem item in middleMenuItem.DropDownItems)
                HideMenuItemTree(item);


            // Layers of every element that no selected block holds. A block with null Layers
            // counts as holding none.
            var missingLayers = elements.ElementLayers.Where(layer => !blocks.SelectMany(block => block.Layers ?? Enumerable.Empty<SelraTorLayer>()).Contains(layer));

            foreach (var layer in missingLayers)
                UpdateLayerMenuItem(addLayerMenuItem, layer);

            var blockLayers = blocks.SelectMany(block => block.Layers ?? Enumerable.Empty<SelraTorLayer>());

            foreach (var layer in blockLayers)
                UpdateLayerMenuItem(middleMenuItem, layer);


            // blockLayers lists a layer once per block that holds it, so each layer is counted
            // only once before comparing with the total.
            addLayerMenuItem.Enabled = blockLayers.Distinct().Count() < elements.ElementLayers.Count();
            middleMenuItem.Enabled = clearLayersMenuItem.Enabled = blockLayers.Any();
        }

        /// <summary>
        /// Depth-first search of the item tree for the item tagged with this layer. A match stops
        /// the search in that branch, so items below it keep the visibility they already have.
        /// </summary>
        private void UpdateLayerMenuItem(ToolStripMenuItem item, SelraTorLayer layer)
        {
            if (item == null || layer == null)
                return;

            var itemLayer = item.Tag as SelraTorLayer;

            if (itemLayer == layer)
            {
                item.Visible = true;

                // Hidden parents would hide the match, so each owner up the chain is shown while
                // the owner is still a menu item.
                while (item != null && item.OwnerItem != null)
                {
                    item.OwnerItem.Visible = true;
                    item = item.OwnerItem as ToolStripMenuItem;
                }

                return;
            }

            foreach (ToolStripMenuItem child in item.DropDownItems)
                UpdateLayerMenuItem(child, layer);
        }

        private void HideMenuItemTree(ToolStripMenuItem item)
        {
            if (item == null)
                return;

            item.Visible = false;

            foreach (ToolStripMenuItem child in item.DropDownItems)
                HideMenuItemTree(child);
        }


        private IFunctionBlockCatalogueWizard GetCatalogueWizard(SelraTorFunctionBlock functionBlock) => GetCatalogueWizard(functionBlock?.Catalogue);

        /// <summary>
        /// The key is lowercased before lookup, so it only matches a Wizards entry stored in lower
        /// case, unless that dictionary ignores case. A blank key, an unknown key, or a wizard of
        /// another interface all give null.
        /// </summary>
        private IFunctionBlockCatalogueWizard GetCatalogueWizard(SelraTorFunctionBlockCatalogue catalogue)
        {
            var wizardKey = catalogue?.DllWizard?.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(wizardKey))
                return null;


            IStructureEditorWizard wizard;
            if (!Wizards.TryGetValue(wizardKey, out wizard))
                return null;

            return wizard as IFunctionBlockCatalogueWizard;
        }


        private void OnClientItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (diagramView.SelectedDesignBlocks.Count == 0)
                return;

            // A Tag that is not a client gives null, which skips the compatibility check below and
            // is passed to AssignClient as it is.
            var client = e.ClickedItem.Tag as SelraTorClient;


            var functionBlocks = NORREFEN.SelraTor.Data.Elements.SelraTorElements.GetFunctionBlocks(diagramView.SelectedDesignBlocks, false).ToArray();
            if (functionBlocks.Length == 0)
                return;

            if (client != null)
            {
                try
                {
                    // Incompatibility is signalled by an exception. Any exception shows the error
                    // box and returns before anything is assigned or recorded.
                    SelraTorElements.CompatibilityOfClientTargetType(client, functionBlocks);
                }
                catch
                {
                    CustomMessageBox.Show(WindowType.CritcalError, HeaderImage.ShadowIconCritical, UiResources.MessageBlockAndNodeIncompatible, string.Empty, false, false);
                    return;
                }
            }

            elements.AssignClient(client, functionBlocks);
            UpdatePropertyGridSelection();
            // Recorded after the property grid refresh, so the undo state includes the new
            // assignment.
            RecordUndoState();
        }

        private void OnAddPrimitivesClicked(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            var layer = menuItem?.Tag as SelraTorLayer;
            if (layer == null)
                return;

            // Differs from OnAddDesignBlocksClicked only in passing true to GetDesignBlocks.
            layer.AddDesignBlocks(CreatePrimitives.GetDesignBlocks(diagramView, true).ToArray());
            RecordUndoState();
        }

        private void OnAddDesignBlocksClicked(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
                return;

            var layer = menuItem.Tag as SelraTorLayer;
            if (layer == null)
                return;

            layer.AddDesignBlocks(CreatePrimitives.GetDesignBlocks(diagramView, false).ToArray());
            RecordUndoState();
        }

        private void OnRebuildLayersClicked(object sender, EventArgs e)
        {
            // Passes the selection-based blocks together with every layer of the elements.
            RemoveBlocksFromLayers(CreatePrimitives.GetDesignBlocks(diagramView, true), elements.ElementLayers.ToArray());
        }

        private void OnPopulateLayerClicked(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
                return;

            RemoveBlocksFromLayers(CreatePrimitives.GetDesignBlocks(diagramView, true), new SelraTorLayer[] { menuItem.Tag as SelraTorLayer });
        }

        private void OnPopulateDiagramLayerClicked(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
                return;

            // Takes blocks from all diagram nodes rather than the selection. The single-layer
            // array holds null if the Tag is not a layer.
            RemoveBlocksFromLayers(CreatePrimitives.GetDesignBlocks(diagramView.Diagram.Nodes), new SelraTorLayer[] { menuItem.Tag as SelraTorLayer });
        }
    }
}
