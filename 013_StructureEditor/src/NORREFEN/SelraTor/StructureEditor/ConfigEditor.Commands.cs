/*
 * Carries out the editor's document commands: dialogs, print and image export, a clipboard for
 * design items, link analysis over the diagram, checks before saving and on dropped links, and the
 * lists of definition files. Copy and cut store the items in diagramView.CopyPaste and set
 * pasteReferences, which PasteDesignItems later reads to choose the paste mode, so a paste does
 * nothing until one of them has run. The analysis commands turn the connected links into a graph
 * with BuildBlockGraph and walk it with Reachable, then mark the found blocks as selected.
 * ValidateLink reads link definition files from disk on every call, while the static Definitions
 * registry is shared by every editor and merged into both file lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Definitions;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using CreatePrimitives = NORREFEN.SelraTor.StructureEditor.Data.CreatePrimitives;

namespace NORREFEN.SelraTor.StructureEditor
{
    /// <summary>
    /// The ribbon commands of the host window that act on one document: dialogs, export and
    /// print, clipboard, analysis of the links, validation and the definitions.
    /// </summary>
    public partial class ConfigEditor
    {
        #region Dialogs

        public void ShowProjectInformation()
        {
            using (var dialog = new ProjectDetailsDialog(elements.Information))
            {
                // Only an OK answer marks the document changed; no undo state is recorded here.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    IsChanged = true;
            }
        }

        public void ShowStatistic()
        {
            using (var form = new BlockStatsForm(diagramView.Diagram.Nodes))
                form.ShowDialog(this);
        }

        public void ShowElementOverview()
        {
            using (var form = new ElementOverviewForm(elements))
                form.ShowDialog(this);
        }

        public void RenameDesignBlocks()
        {
            using (var dialog = new FindReplaceDialog(elements, diagramView.DiagramEx))
            {
                // Cancel leaves both the drawing and the undo history untouched.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    DrawElements(DrawStyles.DrawCurrent, false);
                    RecordUndoState();
                }
            }
        }

        /// <summary>Shows the List view with the client table, where the nodes are assigned.</summary>
        public void SelectTabNodes(bool select)
        {
            // Only selecting the tab does anything; a call with false returns at once.
            if (!select) return;
            // The table is filled before it becomes the grid's data source and the view switches
            // to List.
            FillNodes();
            grid2.DataSource = ElementTable;
            ViewStyle = View.List;
        }

        #endregion

        #region Print and export

        public void Print() => diagramView.Print();

        public void PrintPreview() => diagramView.PrintPreview();

        /// <summary>
        /// PNG saves the diagram as one image, while PDF and SVG go through the MindFusion
        /// exporters; all three go through Export below.
        /// </summary>
        public void ExportPng() => Export("PNG (*.png)|*.png", path => diagramView.Diagram.CreateImage().Save(path, ImageFormat.Png));

        public void ExportPdf() => Export("PDF (*.pdf)|*.pdf", path => new MindFusion.Diagramming.Export.PdfExporter().Export(diagramView.Diagram, path));

        public void ExportSvg() => Export("SVG (*.svg)|*.svg", path => new MindFusion.Diagramming.Export.SvgExporter().Export(diagramView.Diagram, path));

        /// <summary>
        /// The filter picks the file type and AddExtension appends it, so a document "Plant.cfg" is
        /// offered as "Plant" and saved as "Plant.png". A cancelled dialog writes nothing.
        /// </summary>
        private void Export(string filter, Action<string> write)
        {
            using (var dialog = new SaveFileDialog { Filter = filter, AddExtension = true })
            {
                // A blank FileName leaves the dialog's suggestion empty.
                if (!string.IsNullOrWhiteSpace(FileName))
                    dialog.FileName = Path.GetFileNameWithoutExtension(FileName);
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    // Any exception from the writer is shown with its message and full text as
                    // detail and is not thrown on.
                    write(dialog.FileName);
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, ex.Message, ex.ToString(), false, true);
                }
            }
        }

        #endregion

        #region Clipboard

        /// <summary>Keeps the selected items for a later paste; a cut removes them when pasted.</summary>
        public void CopyDesignItems(bool references)
        {
            var items = CreatePrimitives.GetDesignItems(diagramView, true).ToList();
            // An empty selection returns before the clipboard is touched, so an earlier copy stays
            // available.
            if (items.Count == 0) return;
            // The before-hook can veto the copy; then neither the clipboard nor pasteReferences
            // changes.
            if (!CallCopyBeforeHook(elements, items)) return;
            // The first argument false marks a copy; PasteDesignItems reads it back as copy.Cut.
            diagramView.CopyPaste = new CopyPaste(false, diagramView.ActiveContainer, items, elements.WizardProperties);
            // With references set, a later paste also keeps links that lead to items outside the
            // copied set.
            pasteReferences = references;
            CallCopyHook(elements, items);
        }

        public void CutDesignItems()
        {
            var items = CreatePrimitives.GetDesignItems(diagramView, true).ToList();
            if (items.Count == 0) return;
            if (!CallCopyBeforeHook(elements, items)) return;
            diagramView.CopyPaste = new CopyPaste(true, diagramView.ActiveContainer, items, elements.WizardProperties);
            // A cut already pastes with external links through copy.Cut, so the flag is reset
            // here.
            pasteReferences = false;
            CallCopyHook(elements, items);
        }

        private bool pasteReferences;

        /// <summary>Pastes the copied items into the active container.</summary>
        public void PasteDesignItems()
        {
            var copy = diagramView.CopyPaste;
            // Nothing happens without a clipboard or when it cannot be pasted into the current
            // container.
            if (copy == null || !copy.CanPaste(diagramView.ActiveContainer)) return;
            if (!CallPasteBeforeHook(elements, copy.Elements)) return;
            try
            {
                // Processing is true only while the paste runs; the finally block resets it even
                // if the paste throws. A cut or a reference copy pastes with internal and external
                // links, a plain copy with internal links only.
                copy.Processing = true;
                var result = elements.PasteDesignItems(copy.DesignItems, diagramView.ActiveContainer,
                    copy.Cut || pasteReferences ? PasteMode.DesignItemsInternalExternalLinks : PasteMode.DesignItemsInternalLinks, true);
                CallPasteHook(result);
            }
            finally
            {
                copy.Processing = false;
            }
            // The paste made copies; a cut takes the originals away.
            if (copy.Cut)
            {
                elements.DeleteDesignItems(copy.DesignItems.ToArray());
                // Clearing the clipboard after a cut stops the same items from being pasted twice;
                // a copy stays and can be pasted again.
                diagramView.CopyPaste = null;
            }
            // The pasted items are new to the active container's diagram, so all of its items are drawn.
            DrawElements(DrawStyles.DrawAll, false);
            RecordUndoState();
        }

        #endregion

        #region Analysis

        /// <summary>Highlights and selects the blocks connected to the selected blocks.</summary>
        public void FindConnectedDesignBlocks(bool inputs, bool recursive)
        {
            // The selection is copied to a list before nodes are selected further down.
            var selected = diagramView.SelectedDesignBlocks.ToList();
            if (selected.Count == 0)
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, string.Format(UiResources.MessageSelectCountOfBlocks, 1), string.Empty, false, false);
                return;
            }
            // Links keep their normal style until HighlightBlockLinks marks the ones it follows; the
            // blocks at their far ends are the connected blocks.
            foreach (DiagramLink link in diagramView.Diagram.Links)
            {
                link.Pen.Color = DrawingSettings.DefaultLinkColor;
                CreatePrimitives.SetNodeLinkStyle(link);
            }
            // Blocks is emptied so each run starts afresh; found then begins with what Blocks
            // holds after the highlighting pass.
            Blocks.Clear();
            foreach (var block in selected)
                HighlightBlockLinks(block, inputs, recursive);
            var found = new HashSet<DesignBlock>(Blocks);
            // The far end depends on direction: for inputs it is the link's Origin, for outputs
            // its Destination. Example: searching outputs of A, a highlighted link A→B adds B.
            foreach (DiagramLink link in diagramView.Diagram.Links)
                if (link.IsConnected && link.Pen.Color == DrawingSettings.DefaultLinkColorHighlighted
                    && (inputs ? link.Origin.Tag : link.Destination.Tag) is DesignBlock end)
                    found.Add(end);
            // Only nodes that sit directly in the shown diagram are selected; the earlier
            // selection is not cleared.
            foreach (var block in found)
                if (block.Tag is DiagramNode node && node.Parent == diagramView.Diagram)
                    node.Selected = true;
            diagramView.Invalidate();
        }

        /// <summary>Selects the blocks that lie on a cycle of links.</summary>
        public void FindCircularDependencies()
        {
            var graph = BuildBlockGraph();
            // A block is on a cycle when the walk from it reaches it again, because Reachable adds
            // the start only when a link leads back to it. Example: A→B→A gives Reachable(A) = {B,
            // A}, so A is kept; a link A→A counts too.
            var onCycle = graph.Keys.Where(b => Reachable(graph, b, false).Contains(b)).ToList();
            // The selection is cleared first, so afterwards only blocks on cycles are selected.
            diagramView.Diagram.Selection.Clear();
            foreach (var block in onCycle)
                if (block.Tag is DiagramNode node) node.Selected = true;
            if (onCycle.Count == 0)
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessageNoCyleFound, string.Empty, false, false);
            diagramView.Invalidate();
        }

        /// <summary>Selects every block on a path from the first selected block onwards (or back to it).</summary>
        public void FindPath(bool forward)
        {
            // Only the first selected block is used as the start.
            var start = diagramView.SelectedDesignBlocks.FirstOrDefault();
            if (start == null)
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, string.Format(UiResources.MessageSelectCountOfBlocks, 1), string.Empty, false, false);
                return;
            }
            // The start itself is added by the walk only if it lies on a cycle.
            foreach (var block in Reachable(BuildBlockGraph(), start, !forward))
                if (block.Tag is DiagramNode node) node.Selected = true;
            diagramView.Invalidate();
        }

        /// <summary>Selects the blocks on the paths between the two selected blocks.</summary>
        public void FindPaths()
        {
            var selected = diagramView.SelectedDesignBlocks.ToList();
            if (selected.Count != 2)
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessageSelectExactlyTwoBlocks, string.Empty, false, false);
                return;
            }
            var graph = BuildBlockGraph();
            var between = new HashSet<DesignBlock>();
            // Both orders are tried, so it does not matter which of the two blocks was selected
            // first.
            for (var i = 0; i < 2; i++)
            {
                var from = selected[i];
                var to = selected[1 - i];
                var after = Reachable(graph, from, false);
                var before = Reachable(graph, to, true);
                // A block lies between when it can be reached from the first and can reach the
                // second. Example: A→C→B and D→B give after(A) = {C, B} and before(B) = {C, A, D};
                // the intersection {C} plus A and B is selected, D is not.
                if (after.Contains(to))
                    between.UnionWith(after.Intersect(before).Concat(new[] { from, to }));
            }
            if (between.Count == 0)
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessagePathNotFound, string.Empty, false, false);
            foreach (var block in between)
                if (block.Tag is DiagramNode node) node.Selected = true;
            diagramView.Invalidate();
        }

        /// <summary>The links of the diagram as a graph of blocks (origin block to destination block).</summary>
        private Dictionary<DesignBlock, HashSet<DesignBlock>> BuildBlockGraph()
        {
            var graph = new Dictionary<DesignBlock, HashSet<DesignBlock>>();
            // Every block node gets an entry first, so blocks without links are still keys with no
            // successors.
            foreach (DiagramNode node in diagramView.Diagram.Nodes)
                if (node is DesignBlockNode blockNode && blockNode.DesignBlock != null && !graph.ContainsKey(blockNode.DesignBlock))
                    graph[blockNode.DesignBlock] = new HashSet<DesignBlock>();
            foreach (DiagramLink link in diagramView.Diagram.Links)
            {
                if (!link.IsConnected) continue;
                // Links whose origin block has no node in this diagram are left out; the HashSet
                // folds several links between the same two blocks into one edge.
                if (link.Origin.Tag is DesignBlock from && link.Destination.Tag is DesignBlock to && graph.ContainsKey(from))
                    graph[from].Add(to);
            }
            return graph;
        }

        /// <summary>
        /// A depth-first walk with an explicit stack; seen is both the result and the visited mark,
        /// so cycles end the walk.
        /// </summary>
        private static HashSet<DesignBlock> Reachable(Dictionary<DesignBlock, HashSet<DesignBlock>> graph, DesignBlock start, bool backward)
        {
            var seen = new HashSet<DesignBlock>();
            var stack = new Stack<DesignBlock>();
            stack.Push(start);
            while (stack.Count > 0)
            {
                var current = stack.Pop();
                // Going backward scans every entry for predecessors, one pass over the whole graph
                // per popped block; going forward, a block that is not a key has no successors.
                var next = backward
                    ? graph.Where(p => p.Value.Contains(current)).Select(p => p.Key)
                    : graph.TryGetValue(current, out var targets) ? targets : Enumerable.Empty<DesignBlock>();
                foreach (var block in next)
                    if (seen.Add(block))
                        stack.Push(block);
            }
            return seen;
        }

        /// <summary>
        /// Selects links: those sent (outputs) and/or received (inputs) by the selected blocks, or
        /// by every block of the diagram when allBlocks is set.
        /// </summary>
        public void SelectConnectors(bool allBlocks, bool send, bool receive)
        {
            // With allBlocks set, every block node of the shown diagram counts, regardless of the
            // selection.
            var blocks = allBlocks
                ? diagramView.Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock).ToList()
                : diagramView.SelectedDesignBlocks.ToList();
            if (blocks.Count == 0)
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, string.Format(UiResources.MessageSelectCountOfBlocks, 1), string.Empty, false, false);
                return;
            }
            foreach (DiagramLink link in diagramView.Diagram.Links)
            {
                if (!link.IsConnected) continue;
                var sent = link.Origin.Tag is DesignBlock from && blocks.Contains(from);
                var received = link.Destination.Tag is DesignBlock to && blocks.Contains(to);
                // Selected is assigned for every connected link, so links that match neither
                // switch are deselected. Example: with send only, a link from selected A to B is
                // selected and a link into A is cleared; unconnected links are not touched.
                link.Selected = send && sent || receive && received;
            }
            diagramView.Invalidate();
        }

        #endregion

        #region Validation

        /// <summary>
        /// Catalogues that no block uses are offered for removal before saving; the answer Cancel
        /// stops the save.
        /// </summary>
        public bool ValidateForUnusedCatalogues()
        {
            // A catalogue counts as used when at least one function block of the project refers to
            // it.
            var used = new HashSet<SelraTorFunctionBlockCatalogue>(elements.ElementFunctionBlocks.Select(b => b.Catalogue));
            var unused = elements.ElementFunctionBlockCatalogues.Where(c => !used.Contains(c)).ToList();
            if (unused.Count == 0) return true;
            var answer = CustomMessageBox.Show(WindowType.YesNoCancel, HeaderImage.Question,
                UiResources.MessageDeleteUnusedCatalogues + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, unused.Select(c => c.Name)),
                string.Empty, false, false);
            // Cancel returns false to stop the save; No keeps the catalogues and returns true; Yes
            // deletes them, refreshes the tree and records an undo state.
            if (answer == DialogResult.Cancel) return false;
            if (answer == DialogResult.Yes)
            {
                foreach (var catalogue in unused)
                    elements.DeleteCatalogue(catalogue);
                FillCatalogues();
                RecordUndoState();
            }
            return true;
        }

        /// <summary>
        /// Checks a link dropped from the source connector onto the destination connector, as far
        /// as the validation switches ask. Connector dropping: the two connectors must fit as the
        /// diagram shows them while a link is dragged (an output onto an input of another block,
        /// same data type, fitting function block configuration). Link definitions: where link
        /// definitions in the definitions folder join the catalogues of the two blocks, the pair
        /// must be one of theirs.
        /// </summary>
        public bool ValidateLink(SelraTorConnector source, SelraTorConnector destination)
        {
            // With the switch on, any of these rejects the link: the source is an input, the
            // destination is not, both sit on one block, or the data type or function block
            // configuration does not match. The message names the destination connector.
            if (validateConnectorDropping && (source.IsInput || !destination.IsInput || ReferenceEquals(source.FunctionBlock, destination.FunctionBlock)
                || !SelraTorConnector.CompatibilityOfDataType(source, destination) || !SelraTorConnector.CompatibilityOfFbConfig(source, destination)))
            {
                CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, UiResources.MessageCannotConnect + Environment.NewLine + Environment.NewLine + destination, string.Empty, false, false);
                return false;
            }
            // With the switch off, or when either connector's block is not a function block, the
            // link is accepted.
            if (!validateLinkDefinitions || !(source.FunctionBlock is SelraTorFunctionBlock from) || !(destination.FunctionBlock is SelraTorFunctionBlock to))
                return true;
            var definitions = new List<LinkDefinition>();
            // The file list is refreshed and every file read again on each call, so new definition
            // files count at once.
            FillLinkDefinitions();
            foreach (var file in LinkDefinitions)
            {
                try
                {
                    using (var stream = File.OpenRead(file))
                        if (new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new LinkDefinitionBinder() }.Deserialize(stream) is LinkDefinition definition)
                            definitions.Add(definition);
                }
                catch (Exception ex)
                {
                    // A file that fails to load is reported and skipped; the others still count.
                    CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, UiResources.MessageErrorLoadingLinkDefinitions + Environment.NewLine + file, ex.ToString(), false, true);
                }
            }
            // A definition joins the two blocks in either direction, source to destination or the
            // other way round.
            var joining = definitions.Where(d => SelraTorFunctionBlock.IsSameCatalogue(from, d.Source) && SelraTorFunctionBlock.IsSameCatalogue(to, d.Destination)
                                                 || SelraTorFunctionBlock.IsSameCatalogue(from, d.Destination) && SelraTorFunctionBlock.IsSameCatalogue(to, d.Source)).ToList();
            // With no joining definition the link is accepted; otherwise at least one of them must
            // contain the pair, and the rejection lists their names.
            if (joining.Count == 0 || joining.Any(d => d.ValidateDefinitionExist(source, destination)))
                return true;
            CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessageLinkDefinitionsAvailable + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, joining.Select(d => d.Name)), string.Empty, false, false);
            return false;
        }

        #endregion

        #region Definitions

        /// <summary>The replace definitions saved in this session, by file.</summary>
        private static readonly Dictionary<string, ReplaceDefinition> Definitions = new Dictionary<string, ReplaceDefinition>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Registers a replace definition that was written to fileName.</summary>
        public static void AddDefinition(string fileName, ReplaceDefinition definition)
        {
            // A second definition for the same file replaces the first.
            Definitions[fileName] = definition;
        }

        /// <summary>The replace definitions in the definitions folder.</summary>
        public IList<string> ReplaceDefinitions { get; } = new List<string>();

        /// <summary>The link definitions in the definitions folder.</summary>
        public IList<string> LinkDefinitions { get; } = new List<string>();

        public void FillReplaceDefinitions() => FillDefinitions(ReplaceDefinitions);

        public void FillLinkDefinitions() => FillDefinitions(LinkDefinitions);

        private static void FillDefinitions(IList<string> list)
        {
            list.Clear();
            // Files with the definition extension in the folder are merged with the registered
            // ones, listed once each ignoring case, and sorted by name; a missing folder leaves
            // only the registered files.
            foreach (var file in (Directory.Exists(DefinitionsFolder) ? Directory.GetFiles(DefinitionsFolder, "*" + DefinitionFileExtension) : new string[0]).Concat(Definitions.Keys).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(f => f))
                list.Add(file);
        }

        #endregion
    }
}
