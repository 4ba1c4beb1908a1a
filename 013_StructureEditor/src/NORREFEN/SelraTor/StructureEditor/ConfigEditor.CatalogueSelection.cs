using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinExplorerBar;
using Keys = System.Windows.Forms.Keys;

namespace NORREFEN.SelraTor.StructureEditor
{
    /// <summary>
    ///     <para>
    ///         Public user control with which the hWConfig structures can be visualised and altered
    ///     </para>
    /// </summary>
    public partial class ConfigEditor
    {
        /// <summary>
        ///     <para>
        ///         Public method that selects all <see cref="DesignBlockNode" /> elements on the diagram whose function block
        ///         belongs to one of the given catalogues
        ///     </para>
        /// </summary>
        /// <param name="catalogues">
        ///     <para>
        ///         The catalogues to filter on; when null every function block is selected
        ///     </para>
        /// </param>
        public void SelectCatalogueFunctionBlocks(params SelraTorFunctionBlockCatalogue[] catalogues)
        {
            Diagram diagram = diagramView.Diagram;

            // Check whether there is anything to select on the diagram
            if (diagram.Nodes.Count == 0)
                return;

            // The diagram is hidden while the selection is being made
            DiagramVisible = false;
            // designBlockNodes is a lazy query over the node collection, so the Count() below and the
            // foreach each enumerate it again; the node collection must not change between the two
            // or the progress figures no longer match.
            IEnumerable<DesignBlockNode> designBlockNodes = diagram.Nodes.OfType<DesignBlockNode>();
            // For editing it is essential that the right nodes are selected by default this is the start..
            ClearSelection();

            int counter = 0,
                count = designBlockNodes.Count(),
                step = GetProgressInterval(count);
            DiagramItem topCorner = null;

            foreach (DesignBlockNode node in designBlockNodes)
            {
                // A null catalogues array means no filter, so cataloguefound starts true and every
                // function block is selected; an empty array is not null and therefore selects
                // nothing.
                bool hasCatalogues = catalogues != null;
                SelraTorFunctionBlock block = node.DesignBlock as SelraTorFunctionBlock;

                // Nodes whose design block is not a SelraTorFunctionBlock are skipped, but they
                // still count towards the progress.
                if (block != null)
                {
                    bool cataloguefound = !hasCatalogues;

                    // Check if there are any catalogues given to filter
                    if (hasCatalogues)
                    {
                        int index = 0;
                        while (index < catalogues.Length)
                        {
                            SelraTorFunctionBlockCatalogue catalogue = catalogues[index];
                            if (SelraTorFunctionBlock.IsSameCatalogue(block, catalogue))
                            {
                                cataloguefound = true;
                                break;
                            }
                            index++;
                        }
                    }

                    if (cataloguefound)
                    {
                        node.Selected = true;
                        // topCorner is carried through the loop so that FindTopCorner receives the corner
                        // found so far for all selected nodes.
                        topCorner = CreatePrimitives.FindTopCorner(node, topCorner);
                    }
                }

                // step comes from GetProgressInterval(count) and is used as a modulus, so GetProgressInterval must
                // never return 0 or this line throws DivideByZeroException. The bar is updated
                // only every step-th node to keep redraws few.
                if (counter % step == 0)
                    SetProgressBar(100.0f * counter / count);
                counter++;
            }
            DiagramVisible = true;

            // The check uses the selection held by the view rather than topCorner, so the information
            // message appears exactly when no block was selected.
            if (diagramView.SelectedDesignBlocks.Count == 0)
                NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Information, NORREFEN.Helper.GUI.HeaderImage.Information, UiResources.MessageNoElementsFound, string.Empty, false, false);
            else if (topCorner != null)
                diagramView.BringIntoView(topCorner);

            // Focus is returned to the diagram even when the message box has been shown.
            diagramView.SetFocus();
            SetProgressBar(0.0f);
        }

        /// <summary>
        ///     <para>
        ///         Method that brings the function blocks of the active container that belong to one of the given catalogues
        ///         into view
        ///     </para>
        /// </summary>
        /// <param name="catalogues">
        ///     <para>
        ///         The catalogues of the function blocks that must be selected
        ///     </para>
        /// </param>
        private void SelectBlocksOfCatalogues(params SelraTorFunctionBlockCatalogue[] catalogues)
        {
            // Unlike the public method, a null or empty catalogue list here means there is nothing
            // to look for, so the method returns before the diagram is hidden.
            if (catalogues == null || catalogues.Length == 0)
                return;

            DiagramItem topCorner = null;

            // The finally block always restores visibility, the progress bar and the command
            // states, even if the selection throws.
            try
            {
                DiagramVisible = false;

                PrepareContainerSelection(diagramView.ActiveContainer);
                IEnumerable<SelraTorFunctionBlock> functionBlocks =
                    diagramView.ActiveContainer.DesignItems.OfType<SelraTorFunctionBlock>();
                int count = functionBlocks.Count(),
                    counter = 0,
                    step = GetProgressInterval(count);

                // Loop through all function blocks and look for the ones that belong to one of the catalogues
                foreach (SelraTorFunctionBlock block in functionBlocks)
                {
                    for (int index = 0; index < catalogues.Length; index++)
                    {
                        SelraTorFunctionBlockCatalogue catalogue = catalogues[index];
                        if (SelraTorFunctionBlock.IsSameCatalogue(block, catalogue))
                        {
                            // Matching blocks are not marked here; topCorner only records the top corner
                            // for the matching nodes, and the selection itself is left to
                            // PrepareContainerSelection and CompleteSelection.
                            topCorner = CreatePrimitives.FindTopCorner(getNode(block), topCorner);
                            break;
                        }
                    }

                    // step is a modulus as above and must be greater than zero.
                    if (counter % step == 0)
                        SetProgressBar(100.0f * counter / count);
                    counter++;
                }

                CompleteSelection();
            }
            finally
            {
                // Because this runs in finally, the "no elements found" message is also shown
                // after an exception raised before any match was found.
                if (topCorner != null)
                    diagramView.BringIntoView(topCorner);
                else
                    NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Information, NORREFEN.Helper.GUI.HeaderImage.Information, UiResources.MessageNoElementsFound, string.Empty, false, false);

                UpdateCommandStates();
                SetProgressBar(0.0f);
                DiagramVisible = true;
            }
        }

        /// <summary>
        ///     <para>
        ///         Private method that opens the catalogue of the selected function blocks, provided that they all share
        ///         the same catalogue
        ///     </para>
        /// </summary>
        private void EditSelectedCatalogue()
        {
            // The catalogue dialog is opened only when every selected design block is a function
            // block of one shared catalogue; a mixed or empty selection does nothing.
            if (!AllBlocksShareCatalogue(diagramView.SelectedDesignBlocks))
                return;

            SelraTorFunctionBlock firstblock = diagramView.SelectedDesignBlocks.OfType<SelraTorFunctionBlock>().FirstOrDefault();

            if (firstblock != null)
                EditCatalogue(firstblock.Catalogue);
        }

        /// <summary>
        ///     <para>
        ///         Private method that opens the catalogue of the node selected in the tree of the active explorer bar group
        ///     </para>
        /// </summary>
        private void EditTreeSelection()
        {
            if (explorerBar.SelectedGroup == null)
                return;

            // Only the first control of the group's container is considered, and only when it is
            // an UltraTree.
            UltraTree tree = explorerBar.SelectedGroup.Container.Controls[0] as UltraTree;

            if (tree == null)
                return;

            if (tree.SelectedNodes == null || tree.SelectedNodes.Count == 0)
                return;

            // With several nodes selected, only the first one is used; a node whose Tag is not a
            // catalogue is turned into null, and EditCatalogue then ignores it.
            EditCatalogue(tree.SelectedNodes[0].Tag as SelraTorFunctionBlockCatalogue);
        }

        /// <summary>
        ///     <para>
        ///         Private method that opens up a details window for the given function block catalogue
        ///     </para>
        /// </summary>
        /// <param name="catalogue"></param>
        private void EditCatalogue(SelraTorFunctionBlockCatalogue catalogue)
        {
            // The cast to object compares references, so a null check here does not depend on any
            // == operator the catalogue type may define.
            if ((object)catalogue == null)
                return;

            using (var form = new FunctionBlockDetailsForm(catalogue)) form.ShowDialog(this);
        }

        /// <summary>
        ///     <para>
        ///         Method that checks whether all given flags belong to the same container
        ///     </para>
        /// </summary>
        /// <param name="flags">
        ///     <para>
        ///         The list of <see cref="SettingsContainerFlag" /> elements to check
        ///     </para>
        /// </param>
        /// <returns>
        ///     <para>
        ///         Returns true if the list is not empty and all flags share the same container otherwise false
        ///     </para>
        /// </returns>
        private bool AreFlagsInSameContainer(IEnumerable<SettingsContainerFlag> flags)
        {
            if (flags == null || !flags.Any())
                return false;

            SelraTorContainer container = null;

            foreach (SettingsContainerFlag flag in flags)
            {
                if (flag == null || flag.Parent == null)
                    return false;

                // The flags are compared by their grandparent, flag.Parent.Parent. A flag whose
                // grandparent is null resets the comparison, so the next flag becomes the new
                // reference.
                if (container == null)
                    container = flag.Parent.Container;
                else if (container != flag.Parent.Container)
                    return false;
            }

            return true;
        }

        /// <summary>
        ///     <para>
        ///         Method that validates if a <see cref="DesignBlock" /> sequence is within the boundaries of a certain
        ///         catalogue
        ///     </para>
        /// </summary>
        /// <param name="blocks">
        ///     <para>
        ///         The list of <see cref="DesignBlock" /> elements that may only contain <see cref="SelraTorFunctionBlock" />
        ///         elements
        ///     </para>
        /// </param>
        /// <returns>
        ///     <para>
        ///         Returns true if the list is not empty and holds only <see cref="SelraTorFunctionBlock" /> elements of the
        ///         same catalogue otherwise false
        ///     </para>
        /// </returns>
        private bool AllBlocksShareCatalogue(IEnumerable<DesignBlock> blocks)
        {
            if (blocks == null || !blocks.Any())
                return false;

            SelraTorFunctionBlockCatalogue catalogue = null;

            foreach (DesignBlock designBlock in blocks)
            {
                SelraTorFunctionBlock block = designBlock as SelraTorFunctionBlock;

                if (block == null)
                    return false;

                // The first block sets the reference catalogue, and each later block is checked
                // against it with IsSameCatalogue. If the first block's catalogue is null, the
                // next block takes over as the reference.
                if (catalogue == null)
                    catalogue = block.Catalogue;
                else if (!SelraTorFunctionBlock.IsSameCatalogue(block, catalogue))
                    return false;
            }

            return true;
        }
    }
}
