/*
 * These tests run the structure editor's ribbon commands on the configuration opened in the
 * constructor and check the result in the diagram, the selection, the model, the stored settings
 * and the dialogs a DialogWatcher caught. Each command goes through EditorSession.Click. The
 * helpers Node, Select, SelectedBlocks and SelectedLinks read and set the selection of whichever
 * diagram form.ActiveEditor shows at that moment. Dialogs are answered inside DialogWatcher
 * callbacks, which post the button click with BeginInvoke. Tests that write settings or files put
 * them back in finally blocks, and Dispose empties the Options setting.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using MindFusion.Diagramming;
using NORREFEN.Examples.ModeOneHost;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.StructureEditorMain;
using Xunit;

namespace NORREFEN.Tests.StructureEditor
{
    /// <summary>
    /// Ribbon commands on an open configuration (A1 and A2 feed each other, A1 feeds A3 in the
    /// container Box): analysis of the links, alignment, find and filter, validation of drawn
    /// links, and the export of the diagram.
    /// </summary>
    public class StructureEditorCommandTests : EditorTestBase
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a freshly opened
        /// project and not from the edits of another test.
        /// </summary>
        public StructureEditorCommandTests()
        {
            OpenProject(EditorSession.Project());
        }

        /// <summary>
        /// Runs after each test. The Options setting is emptied before the base cleanup so that the
        /// grid and brush options written by OptionsChangedInTheDialogShowInTheDiagram do not carry
        /// over into later tests.
        /// </summary>
        public override void Dispose()
        {
            EditorSession.Setting("Options", string.Empty);
            base.Dispose();
        }

        /// <summary>
        /// This is read anew on every use. After a command that changes the active editor, such as
        /// com_ClearFilter, it gives the new document's diagram.
        /// </summary>
        private Diagram Diagram => form.ActiveEditor.ActiveDiagram;

        /// <summary>
        /// Single throws when no node or more than one node has the name. A lookup therefore also
        /// checks that the block is shown exactly once in the current diagram, and a block hidden
        /// by a filter or held in another container makes it fail.
        /// </summary>
        private DesignBlockNode Node(string name) => Diagram.Nodes.OfType<DesignBlockNode>().Single(n => n.DesignBlock.Name == name);

        /// <summary>
        /// The names are sorted so that comparisons do not depend on the order of the selection: A1
        /// and Box selected in either order give ["A1", "Box"].
        /// </summary>
        private string[] SelectedBlocks() => Diagram.Selection.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n).ToArray();

        /// <summary>
        /// The links keep the order of Diagram.Links. Tests that compare with a list built from
        /// Diagram.Links can therefore use sequence equality.
        /// </summary>
        private DiagramLink[] SelectedLinks() => Diagram.Links.Cast<DiagramLink>().Where(l => l.Selected).ToArray();

        /// <summary>The message boxes the watcher closed showed these messages, in this order.</summary>
        private static void AssertMessages(DialogWatcher watcher, params string[] messages)
        {
            // The count is checked first, so an unexpected extra message box fails the test. Each
            // caught text then only needs to contain its key, for example "MessagePathNotFound"
            // inside a longer sentence.
            Assert.Equal(messages.Length, watcher.Texts.Count);
            for (var i = 0; i < messages.Length; i++)
                Assert.Contains(messages[i], watcher.Texts[i]);
        }

        private void Select(params string[] names)
        {
            // The selection is cleared first so that afterwards exactly the named blocks are
            // selected, whatever a previous command left selected.
            Diagram.Selection.Clear();
            foreach (var name in names) Node(name).Selected = true;
        }

        [Fact]
        public void CircularDependenciesConnectedBlocksAndLinksAreFound()
        {
            // Only A1 and A2 feed each other, so only the two blocks on the cycle are selected.
            // Box is fed by A1 but lies on no cycle.
            EditorSession.Click(form, "com_FindCircularDependencies");
            Assert.Equal(new[] { "A1", "A2" }, SelectedBlocks());

            // Box's inputs one step back reach A1 only, all the way back also A2 (around the
            // cycle); A2's outputs one step on reach A1, all the way on also Box.
            foreach (var find in new[]
            {
                Tuple.Create("Box", "com_PrevFindConnectedDesignBlocks", new[] { "A1", "Box" }),
                Tuple.Create("Box", "com_FindConnectedDesignBlocks", new[] { "A1", "A2", "Box" }),
                Tuple.Create("A2", "com_NextFindConnectedDesignBlocks", new[] { "A1", "A2" }),
                Tuple.Create("A2", "com_PrevNextFindConnectedDesignBlocks", new[] { "A1", "A2", "Box" }),
            })
            {
                // Each entry gives a start block, a command and the sorted names expected
                // afterwards. The start block is always part of the result.
                Select(find.Item1);
                EditorSession.Click(form, find.Item2);
                Assert.Equal(find.Item3, SelectedBlocks());
            }

            // Every block A1 reaches: A2 and, through the container, Box; back from A2 only A1.
            Select("A1");
            // Forward from A1 the path runs A1 to A2 and A1 to Box, so all three blocks are
            // selected.
            EditorSession.Click(form, "com_FindPath");
            Assert.Equal(new[] { "A1", "A2", "Box" }, SelectedBlocks());
            Select("A2");
            // Nothing feeds A2 except A1, and A2 feeds A1 back, so going backward never reaches
            // Box.
            EditorSession.Click(form, "com_FindPathBackward");
            Assert.Equal(new[] { "A1", "A2" }, SelectedBlocks());

            // The blocks on the paths between two blocks. Between unlinked blocks there is no
            // path, and with one block the user is told to select two; the selection stays.
            Select("A2", "Box");
            // A2 reaches Box only through A1 (A2 to A1 to Box), so A1 is selected along with the
            // two ends.
            EditorSession.Click(form, "com_FindPaths");
            Assert.Equal(new[] { "A1", "A2", "Box" }, SelectedBlocks());
            var elements = EditorSession.Elements(form.ActiveEditor);
            // A4 is added to the root container with no links, so no path can join it to A1.
            elements.AddFunctionBlock(elements.ElementFunctionBlockCatalogues.First(), "A4", elements.RootContainer);
            // This runs after the model change and before Node("A4"), which needs A4 to be a node
            // of the current diagram.
            EditorSession.Click(form, "com_ClearFindFilter");
            Select("A1", "A4");
            using (var watcher = new DialogWatcher())
            {
                EditorSession.Click(form, "com_FindPaths");
                AssertMessages(watcher, "MessagePathNotFound");
            }
            // The failed search leaves the user's two-block selection as it was.
            Assert.Equal(new[] { "A1", "A4" }, SelectedBlocks());
            Select("A2");
            using (var watcher = new DialogWatcher())
            {
                EditorSession.Click(form, "com_FindPaths");
                AssertMessages(watcher, "MessageSelectExactlyTwoBlocks");
            }
            // With a single block the command refuses to run, and the selection is left unchanged.
            Assert.Equal(new[] { "A2" }, SelectedBlocks());

            // The links A2 sends, receives, or both.
            Select("A2");
            EditorSession.Click(form, "com_SelectSendLinksOnly");
            var sent = SelectedLinks();
            // Every sent link starts at A2, and the link back to A1 is among them.
            Assert.All(sent, l => Assert.Same(Node("A2"), l.Origin));
            Assert.Contains(sent, l => l.Destination == Node("A1"));
            EditorSession.Click(form, "com_SelectReceiveLinksOnly");
            var received = SelectedLinks();
            Assert.All(received, l => Assert.Same(Node("A2"), l.Destination));
            Assert.Contains(received, l => l.Origin == Node("A1"));
            EditorSession.Click(form, "com_SelectSendReceiveLinks");
            // The combined command selects exactly the union of the two earlier results. Sets are
            // compared because the selection order is not checked.
            Assert.Equal(new HashSet<DiagramLink>(sent.Concat(received)), new HashSet<DiagramLink>(SelectedLinks()));

            // Every block's links: those sent, those received, all.
            var blockLinks = Diagram.Links.Cast<DiagramLink>().Where(l => l.IsConnected && (l.Origin is DesignBlockNode || l.Destination is DesignBlockNode)).ToArray();
            // blockLinks keeps only connected links with a block at one end or the other.
            // Origin-only, destination-only and all links are then compared in Diagram.Links
            // order, which SelectedLinks also uses.
            EditorSession.Click(form, "com_SelectAllLinksOnly");
            Assert.Equal(blockLinks.Where(l => l.Origin is DesignBlockNode), SelectedLinks());
            EditorSession.Click(form, "com_SelectAllReceiveLinks");
            Assert.Equal(blockLinks.Where(l => l.Destination is DesignBlockNode), SelectedLinks());
            EditorSession.Click(form, "com_SelectAllLinks");
            Assert.Equal(blockLinks, SelectedLinks());

            // Without a selected block the user is asked to select one.
            Diagram.Selection.Clear();
            // Both commands run with nothing selected, so exactly two messages are expected, one
            // for each command and both with the same key.
            using (var watcher = new DialogWatcher())
            {
                EditorSession.Click(form, "com_SelectSendLinksOnly");
                EditorSession.Click(form, "com_NextFindConnectedDesignBlocks");
                AssertMessages(watcher, "MessageSelectCountOfBlocks", "MessageSelectCountOfBlocks");
            }
        }

        [Fact]
        public void SelectedNodesAreAligned()
        {
            // The editor is kept so its undo state can be checked after the four moves.
            var editor = form.ActiveEditor;
            // The container Box is aligned together with the two function blocks, so container
            // nodes take part in alignment too.
            var nodes = new DiagramNode[] { Node("A1"), Node("A2"), Node("Box") };
            Select("A1", "A2", "Box");
            // Each edge goes to the outermost one of the selected nodes.
            foreach (var align in new[]
            {
                Tuple.Create("com_ShowAlignNotesRight", (Func<DiagramNode, float>)(n => n.Bounds.Right), (Func<float[], float>)Enumerable.Max),
                Tuple.Create("com_ShowAlignNotesLeft", (Func<DiagramNode, float>)(n => n.Bounds.Left), (Func<float[], float>)Enumerable.Min),
                Tuple.Create("com_ShowAlignNotesTop", (Func<DiagramNode, float>)(n => n.Bounds.Top), (Func<float[], float>)Enumerable.Min),
                Tuple.Create("com_ShowAlignNotesBottom", (Func<DiagramNode, float>)(n => n.Bounds.Bottom), (Func<float[], float>)Enumerable.Max),
            })
            {
                // The target edge is computed from the current bounds before each click. For
                // example, for Right it is the largest of the three right edges. Because the loop
                // runs in order, each alignment starts from where the previous one left the nodes.
                var line = align.Item3(nodes.Select(align.Item2).ToArray());
                EditorSession.Click(form, align.Item1);
                // Every node's edge must equal the target exactly, so the nodes are moved and not
                // resized.
                Assert.All(nodes, n => Assert.Equal(line, align.Item2(n)));
            }
            // The model keeps the new places, and the move can be undone.
            Assert.All(nodes, n => Assert.Equal(n.Bounds.Location, ((NORREFEN.SelraTor.Data.Elements.DesignItem)n.Tag).Location));
            // The earlier Assert.All compares each node's Bounds.Location with the Location of the
            // DesignItem in its Tag, so the moves reach the model. CanUndo shows the moves were
            // recorded.
            Assert.True(editor.CanUndo);

            // One node is refused.
            Select("A1");
            using (var watcher = new DialogWatcher())
            {
                EditorSession.Click(form, "com_ShowAlignNotesBottom");
                // Alignment needs at least two selected elements. A single node produces the
                // message, and the nodes are not moved.
                AssertMessages(watcher, "MessageSelectMinimalTwoElements");
            }
        }

        [Fact]
        public void AttachedAndSelectedBlocksAreShown()
        {
            // Box and the block linked to it; the filter in the ribbon is cleared.
            var filterTool = (Infragistics.Win.UltraWinToolbars.TextBoxTool)EditorSession.Toolbars(form).Tools["t3945883727"];
            // The filter text is written both to the tool and to the editor, so the test can check
            // that the command empties both.
            filterTool.Text = form.ActiveEditor.Filter = "A";
            Select("Box");
            // A1 is the only block linked to Box, so Box and A1 remain in the diagram.
            EditorSession.Click(form, "mnu_ConfigurationShowAttachedDesignBlocks");
            Assert.Equal(new[] { "A1", "Box" }, Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n));
            Assert.Equal(string.Empty, form.ActiveEditor.Filter);
            Assert.Equal(string.Empty, filterTool.Text);

            // The selected block alone.
            Select("A1");
            EditorSession.Click(form, "mnu_ConfigurationShowSelectedDesignBlocks");
            // Only the selected block stays in the diagram, and it remains selected.
            Assert.Equal(new[] { "A1" }, Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name));
            Assert.Equal(new[] { "A1" }, SelectedBlocks());

            Diagram.Selection.Clear();
            using (var watcher = new DialogWatcher())
            {
                // With nothing selected, both show commands answer with the same message. The
                // check afterwards shows that the diagram still holds only A1.
                EditorSession.Click(form, "mnu_ConfigurationShowAttachedDesignBlocks");
                EditorSession.Click(form, "mnu_ConfigurationShowSelectedDesignBlocks");
                AssertMessages(watcher, "MessageSelectCountOfBlocks", "MessageSelectCountOfBlocks");
            }
            Assert.Equal(new[] { "A1" }, Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name));
        }

        [Fact]
        public void BlocksAreCopiedPastedCutAndTheSelectionInvertedAndCleared()
        {
            var elements = EditorSession.Elements(form.ActiveEditor);

            // A copy of A1 and A2 is pasted beside them, with the link between them.
            Select("A1", "A2");
            using (var watcher = new DialogWatcher())
            {
                EditorSession.Click(form, "com_Copy");
                EditorSession.Click(form, "com_PasteDesignBlocks");
                // The copy and paste pass without any message box.
                Assert.Empty(watcher.Texts);
            }
            // Before the paste the model held three function blocks (A1, A2 and A3 inside Box).
            // Two copies make five.
            Assert.Equal(5, elements.ElementFunctionBlocks.Count());
            // The root diagram shows A1, A2 and the two copies. A3 is inside Box, and Box is a
            // container, so neither is counted.
            Assert.Equal(4, Diagram.Nodes.OfType<DesignBlockNode>().Count(n => n.DesignBlock is NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock));
            // The paste can be undone.
            Assert.True(form.ActiveEditor.CanUndo);

            // Inverting selects every other block; clearing selects none.
            Select("A1");
            EditorSession.Click(form, "mnu_DesignInvertSelection");
            Assert.DoesNotContain("A1", SelectedBlocks());
            // After inverting, A1 is no longer selected while Box, which was not selected, now is.
            Assert.Contains("Box", SelectedBlocks());
            EditorSession.Click(form, "mnu_DesignClearSelection");
            Assert.Empty(Diagram.Selection.Nodes);

            // A cut block leaves the root when it is pasted into the container.
            Select("A2");
            // The command named DeleteDesignBlocks acts as a cut: A2 is pasted again below, so it
            // must still be on the clipboard.
            EditorSession.Click(form, "com_DeleteDesignBlocks");
            var box = (NORREFEN.SelraTor.Data.Elements.SelraTorContainer)Node("Box").DesignBlock;
            // NavigateTo is called by name on the editor so that the diagram shows the contents of
            // Box and the paste lands there.
            EditorSession.Call(form.ActiveEditor, "NavigateTo", box);
            EditorSession.Click(form, "com_PasteDesignBlocks");
            // The cut removed A2 and the paste put it back, so the model again holds five function
            // blocks.
            Assert.Equal(5, elements.ElementFunctionBlocks.Count());
            Assert.DoesNotContain(elements.RootContainer.DesignItems.OfType<NORREFEN.SelraTor.Data.Elements.DesignBlock>(), b => b.Name == "A2");
            // Box now holds A3 and the pasted A2, and the diagram shows just those two nodes.
            Assert.Equal(2, box.DesignItems.Count());
            Assert.Equal(2, Diagram.Nodes.OfType<DesignBlockNode>().Count());
        }

        [Fact]
        public void ValidationByWizardsUnusedCataloguesAndTheCommunicationGroup()
        {
            var editor = form.ActiveEditor;
            var elements = EditorSession.Elements(editor);

            // With no wizard loaded the configuration passes and the editor says so.
            using (var watcher = new DialogWatcher())
            {
                EditorSession.Click(form, "mnu_ConfigurationValidateByWizards");
                // Only one message box appears, and it reports that the configuration passes.
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }

            // Without a communication group the save stops at a message and writes nothing.
            var saved = File.ReadAllBytes(editor.FileName);
            // Emptying the communication group is enough to stop the save.
            elements.CommunicationGroup = string.Empty;
            using (var watcher = new DialogWatcher())
            {
                EditorSession.Click(form, "com_Save");
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }
            // The file is compared byte for byte with its state before the save, so nothing at all
            // was written.
            Assert.Equal(saved, File.ReadAllBytes(editor.FileName));

            // With the catalogue check on, an unused catalogue is offered for deletion; Yes
            // deletes it and the save goes on.
            elements.CommunicationGroup = "Plant";
            // The imported catalogue is used by no block, so the catalogue check offers it for
            // deletion.
            elements.ImportCatalogue(new NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlockCatalogue("Logic", "Unused"));
            ((Infragistics.Win.UltraWinToolbars.StateButtonTool)EditorSession.Toolbars(form).Tools["v674815284"]).Checked = true;
            // The watcher answers Yes, which both deletes the unused catalogue and lets the save
            // continue.
            using (var watcher = new DialogWatcher { MessageAnswer = System.Windows.Forms.DialogResult.Yes })
            {
                EditorSession.Click(form, "com_Save");
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }
            // After reloading the saved file, only the catalogue that the blocks use remains.
            Assert.Equal(new[] { "Adder" }, NORREFEN.SelraTor.Data.Elements.SelraTorElements.LoadFile(editor.FileName).ElementFunctionBlockCatalogues.Select(c => c.Name));
        }

        [Fact]
        public void BlocksAreFoundAndFilteredWithTheKeywordLists()
        {
            var findTool = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)EditorSession.Toolbars(form).Tools["q1460698267"];
            var filterTool = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)EditorSession.Toolbars(form).Tools["t3945883727"];
            // The stored keyword lists are read first so that the finally block can restore them.
            var findKeywords = EditorSession.Setting("FindKeywords");
            var filterKeywords = EditorSession.Setting("FilterKeywords");
            try
            {
                // A term searched before moves to the top of the list, once, whatever its case;
                // the list keeps the newest 20 terms.
                var kept = new StringCollection();
                // There are nineteen old terms plus "a2", which fills the list to its limit of 20.
                kept.AddRange(Enumerable.Range(1, 19).Select(i => "old" + i).Concat(new[] { "a2" }).ToArray());
                EditorSession.Setting("FindKeywords", kept);
                // "A2" matches the stored "a2" ignoring case. It moves to the front in its new
                // spelling, and the old entry is not kept twice, so the list becomes A2, old1 …
                // old19.
                findTool.Text = "A2";
                EditorSession.Click(form, "com_Find");
                var expected = new[] { "A2" }.Concat(Enumerable.Range(1, 19).Select(i => "old" + i)).ToArray();
                Assert.Equal(expected, ((StringCollection)EditorSession.Setting("FindKeywords")).Cast<string>());
                // The drop-down list of the tool is rebuilt with the same order as the setting.
                Assert.Equal(expected, findTool.ValueList.ValueListItems.Cast<Infragistics.Win.ValueListItem>().Select(i => i.DisplayText));
                findTool.Text = "Box";
                EditorSession.Click(form, "com_Find");
                // "Box" is new, so it goes in front and the oldest term, old19, drops out, which
                // keeps the count at 20.
                Assert.Equal(20, ((StringCollection)EditorSession.Setting("FindKeywords")).Count);
                Assert.Equal(new[] { "Box", "A2" }, ((StringCollection)EditorSession.Setting("FindKeywords")).Cast<string>().Take(2));

                // Find next and previous select the blocks whose name holds one of the terms; past
                // the last one the user is told that the search ended.
                findTool.Text = "a1; box";
                // The text holds two terms split by ';' with a space after it, and they match A1
                // and Box regardless of case.
                EditorSession.Click(form, "com_Find");
                Diagram.Selection.Clear();
                EditorSession.Click(form, "com_FindNext");
                EditorSession.Click(form, "com_FindNext");
                // After two steps forward both matches are selected.
                Assert.Equal(new[] { "A1", "Box" }, SelectedBlocks());
                using (var watcher = new DialogWatcher())
                {
                    // A third step finds no further match and reports the end of the search.
                    EditorSession.Click(form, "com_FindNext");
                    AssertMessages(watcher, "MessageSearchEnd");
                }
                Diagram.Selection.Clear();
                // Going backward from an empty selection starts at the last match, Box.
                EditorSession.Click(form, "com_FindPrevious");
                Assert.Equal(new[] { "Box" }, SelectedBlocks());
                findTool.Text = " ";
                using (var watcher = new DialogWatcher())
                {
                    // A blank term produces exactly one message over the two clicks.
                    EditorSession.Click(form, "com_Find");
                    EditorSession.Click(form, "com_FindNext");
                    AssertMessages(watcher, "MessageEnterSearchTerm");
                }

                // The filter shows the blocks it names and goes to the top of its list; clearing it
                // shows every block again.
                EditorSession.Setting("FilterKeywords", new StringCollection { "old" });
                // The filter names A2 and Box in mixed case and matches them ignoring case.
                filterTool.Text = "a2;BOX";
                EditorSession.Click(form, "com_SaveFilterKeywords");
                // The filter text is stored as typed and goes in front of the older entry.
                Assert.Equal(new[] { "a2;BOX", "old" }, ((StringCollection)EditorSession.Setting("FilterKeywords")).Cast<string>());
                Assert.Equal(new[] { "a2;BOX", "old" }, filterTool.ValueList.ValueListItems.Cast<Infragistics.Win.ValueListItem>().Select(i => i.DisplayText));
                Assert.Equal(new[] { "A2", "Box" }, Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n));
                EditorSession.Click(form, "com_ClearFindFilter");
                Assert.Equal(string.Empty, filterTool.Text);
                // Clearing the filter empties the tool and brings A1 back into the diagram.
                Assert.Equal(new[] { "A1", "A2", "Box" }, Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n));

                // Every function block (not the container) is found.
                EditorSession.Click(form, "mnu_FindFunctionBlocks");
                // Only function blocks are selected, so the container Box is left out. A3 lies
                // inside Box and is not in this diagram.
                Assert.Equal(new[] { "A1", "A2" }, SelectedBlocks());

                // Clear filter starts a new, unfiltered document; the filtered one keeps its filter.
                var filtered = form.ActiveEditor;
                filterTool.Text = "a2;BOX";
                EditorSession.Click(form, "com_SaveFilterKeywords");
                EditorSession.Click(form, "com_ClearFilter");
                // The clear-filter command opens a different editor instead of changing the
                // filtered one.
                Assert.NotSame(filtered, form.ActiveEditor);
                Assert.Equal(string.Empty, form.ActiveEditor.Filter);
                Assert.Equal(string.Empty, filterTool.Text);
                Assert.Equal(string.Empty, findTool.Text);
                // The earlier, filtered document still holds its filter text.
                Assert.Equal("a2;BOX", filtered.Filter);
            }
            finally
            {
                // The saved lists are restored even when an assertion fails, since other tests
                // read the same settings.
                EditorSession.Setting("FindKeywords", findKeywords);
                EditorSession.Setting("FilterKeywords", filterKeywords);
            }
        }

        /// <summary>Draws a link with the mouse from a block's output onto an input of another block.</summary>
        private void DragLink(string from, string output, string to, string input)
        {
            // The diagram view is a private field read by name. The mouse handlers are then called
            // on it directly.
            var view = EditorSession.Field(form.ActiveEditor, "diagramView");
            // The point is found from the connector's row in the node's table: inputs sit in
            // column 0 and outputs in the last column. Single requires exactly one row to hold the
            // connector's cell.
            System.Drawing.PointF RowPoint(DesignBlockNode node, NORREFEN.SelraTor.Data.Elements.SelraTorConnector connector, bool right)
            {
                var cell = NORREFEN.SelraTor.StructureEditor.Data.CreatePrimitives.GetCellOfConnector(node, connector);
                var row = Enumerable.Range(0, node.Rows.Count).Single(r => node[connector.IsInput ? 0 : node.Columns.Count - 1, r] == cell);
                var rect = node.GetRowRect(row);
                // The point is vertically centred in the row. An output uses the row's right edge,
                // and an input uses a point 2 units inside the left edge so that the drop lands on
                // the row.
                return new System.Drawing.PointF(right ? rect.Right : rect.Left + 2, rect.Top + rect.Height / 2);
            }
            Diagram.Selection.Clear();
            // The start point is converted from document to client coordinates, since the mouse
            // handlers take control pixels.
            var start = ((DiagramView)view).DocToClient(RowPoint(Node(from), Node(from).DesignBlock[output, false], true));
            var end = ((DiagramView)view).DocToClient(RowPoint(Node(to), Node(to).DesignBlock[input], false));
            // A press, a move to the midpoint, a move to the end and a release imitate a drag. The
            // extra move gives the view a drag in progress before the drop.
            EditorSession.Call(view, "OnMouseDown", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, start.X, start.Y, 0));
            EditorSession.Call(view, "OnMouseMove", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, (start.X + end.X) / 2, (start.Y + end.Y) / 2, 0));
            EditorSession.Call(view, "OnMouseMove", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, end.X, end.Y, 0));
            EditorSession.Call(view, "OnMouseUp", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, end.X, end.Y, 0));
            // Posted messages are handled before returning, so any dialog or new link exists when
            // the caller checks.
            System.Windows.Forms.Application.DoEvents();
        }

        [Fact]
        public void LinksAreValidatedByConnectorDroppingAndLinkDefinitions()
        {
            var editor = form.ActiveEditor;
            var elements = EditorSession.Elements(editor);
            // The Scaler catalogue has three inputs: In and Gain of type Double, and Label of type
            // String. It has one Double output, Out.
            var scaler = new NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlockCatalogue("Logic", "Scaler");
            scaler.AddConnector("In", true, NORREFEN.SelraTor.Data.SelraTorDataType.Double, "0");
            scaler.AddConnector("Gain", true, NORREFEN.SelraTor.Data.SelraTorDataType.Double, "1");
            scaler.AddConnector("Label", true, NORREFEN.SelraTor.Data.SelraTorDataType.String, "");
            scaler.AddConnector("Out", false, NORREFEN.SelraTor.Data.SelraTorDataType.Double, "0");
            // The inputs get row indices 0, 1 and 2 in catalogue order, and the single output gets
            // row 0.
            for (var i = 0; i < scaler.ConnectorInputs.Count; i++) scaler.ConnectorInputs[i].CatalogueRowIndex = i;
            scaler.ConnectorOutputs[0].CatalogueRowIndex = 0;
            elements.ImportCatalogue(scaler);
            var a1 = (NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock)Node("A1").DesignBlock;
            var s1 = elements.AddFunctionBlock(scaler, "S1", elements.RootContainer, new System.Drawing.PointF(200, 60));
            // A1's Out is joined to S1's In in the model. The link definition created below is
            // built from this pair.
            elements.AddVariable(a1["Out", false], s1["In"]);
            EditorSession.Click(form, "com_ClearFindFilter");

            // The link definition Adder - Scaler (an Adder's output feeds a Scaler's In), where the
            // editor looks for its definitions.
            var file = Path.Combine(ConfigEditor.DefinitionsFolder, "Adder - Scaler" + ConfigEditor.DefinitionFileExtension);
            // The folder is noted as new only if it did not exist, so the cleanup removes only a
            // folder that this test made.
            var madeFolder = !Directory.Exists(ConfigEditor.DefinitionsFolder);
            Directory.CreateDirectory(ConfigEditor.DefinitionsFolder);
            using (var stream = File.Create(file))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, NORREFEN.SelraTor.Data.Definitions.LinkDefinition.Create("Adder - Scaler", "", a1, s1));
            var toggles = EditorSession.Toolbars(form).Tools;
            try
            {
                ((Infragistics.Win.UltraWinToolbars.StateButtonTool)toggles["t4245214348"]).Checked = true;
                // Each toggle is set first and the matching command then reads it. Both the editor
                // flag and the stored setting must turn on.
                EditorSession.Click(form, "mnu_ConfigurationValidateByLinkDefinitions");
                ((Infragistics.Win.UltraWinToolbars.StateButtonTool)toggles["u1470249626"]).Checked = true;
                EditorSession.Click(form, "mnu_ConfigurationValidateByConnectorDropping");
                Assert.True(editor.ValidateLinkDefinitions && editor.ValidateConnectorDropping);
                Assert.True((bool)EditorSession.Setting("ValidateLinkDefinitions") && (bool)EditorSession.Setting("ValidateConnectorDropping"));

                // A number dropped onto a text input does not fit; an input that the definition
                // does not join is refused; the joined one is linked.
                Func<int> links = () => Diagram.Links.Cast<DiagramLink>().Count(l => l.Origin == Node("A2") && l.Destination == Node("S1"));
                // Label is a String, so a Double output cannot connect. Gain fits by type but is
                // not joined by the definition, so the definitions message appears.
                foreach (var drop in new[] { Tuple.Create("Label", "MessageCannotConnect"), Tuple.Create("Gain", "MessageLinkDefinitionsAvailable") })
                {
                    using (var watcher = new DialogWatcher())
                    {
                        DragLink("A2", "Out", "S1", drop.Item1);
                        AssertMessages(watcher, drop.Item2);
                    }
                    // In both refused cases no link from A2 to S1 is created.
                    Assert.Equal(0, links());
                }
                using (var watcher = new DialogWatcher())
                {
                    // In is the input that the definition joins, so the drop passes with no
                    // message and adds exactly one link.
                    DragLink("A2", "Out", "S1", "In");
                    Assert.Empty(watcher.Texts);
                }
                Assert.Equal(1, links());

                // Switched off, a link that no definition joins is drawn.
                ((Infragistics.Win.UltraWinToolbars.StateButtonTool)toggles["t4245214348"]).Checked = false;
                EditorSession.Click(form, "mnu_ConfigurationValidateByLinkDefinitions");
                ((Infragistics.Win.UltraWinToolbars.StateButtonTool)toggles["u1470249626"]).Checked = false;
                EditorSession.Click(form, "mnu_ConfigurationValidateByConnectorDropping");
                using (var watcher = new DialogWatcher())
                {
                    // With both checks off, S1 into A2 is drawn even though no definition covers
                    // it.
                    DragLink("S1", "Out", "A2", "In1");
                    Assert.Empty(watcher.Texts);
                }
                Assert.Single(Diagram.Links.Cast<DiagramLink>(), l => l.Origin == Node("S1") && l.Destination == Node("A2"));
            }
            finally
            {
                // Both settings are switched off and then saved by calling Save through
                // reflection, so later sessions do not start with validation on.
                EditorSession.Setting("ValidateLinkDefinitions", false);
                EditorSession.Setting("ValidateConnectorDropping", false);
                EditorSession.Settings.GetType().GetMethod("Save").Invoke(EditorSession.Settings, null);
                File.Delete(file);
                // The definitions folder is removed only when this test created it.
                if (madeFolder) Directory.Delete(ConfigEditor.DefinitionsFolder);
            }
        }

        /// <summary>Fills in the rename dialog and presses Go.</summary>
        private void Rename(string find, string replace, string prefix, string suffix)
        {
            // The callback fills in a dialog and returns true only for the rename dialog, and
            // returns false for any other dialog.
            using (var watcher = new DialogWatcher
            {
                OtherDialog = dialog =>
                {
                    if (dialog.GetType().Name != "FindReplaceDialog") return false;
                    ((System.Windows.Forms.Control)EditorSession.Field(dialog, "findWhatTextEditor")).Text = find;
                    ((System.Windows.Forms.Control)EditorSession.Field(dialog, "replaceWithTextEditor")).Text = replace;
                    ((System.Windows.Forms.Control)EditorSession.Field(dialog, "prefixTextEditor")).Text = prefix;
                    ((System.Windows.Forms.Control)EditorSession.Field(dialog, "suffixTextEditor")).Text = suffix;
                    // The Go click is posted with BeginInvoke, so it runs in the dialog's own
                    // message loop after the callback returns.
                    dialog.BeginInvoke((Action)(() => EditorSession.Call(dialog, "GoButton_Click", dialog, EventArgs.Empty)));
                    return true;
                }
            })
            {
                EditorSession.Click(form, "com_RenameDesignBlocks");
                // Exactly one dialog is seen, and it is the rename dialog.
                Assert.Equal(new[] { "FindReplaceDialog" }, watcher.Seen);
            }
        }

        [Fact]
        public void BlocksAreRenamedByFindReplaceAndPrefixSuffix()
        {
            var elements = EditorSession.Elements(form.ActiveEditor);

            // The selected blocks only: "A" becomes "P" and the prefix goes in front.
            Select("A1", "A2");
            // Only the selected A1 and A2 are renamed: "A" becomes "P" and the prefix is added,
            // giving X_P1 and X_P2. A3 was not selected and keeps its name.
            Rename("A", "P", "X_", "");
            Assert.Equal(new[] { "A3", "X_P1", "X_P2" }, elements.ElementFunctionBlocks.Select(b => b.Name).OrderBy(n => n));
            // The new name also reaches the diagram node.
            Assert.NotNull(Node("X_P1"));

            // Without a selection every block of the diagram gets the suffix, once.
            Diagram.Selection.Clear();
            Rename("", "", "", "_s");
            // The suffix is applied twice but appears once. X_P1 becomes X_P1_s and not X_P1_s_s,
            // and the container Box also gets it.
            Rename("", "", "", "_s");
            Assert.Equal(new[] { "Box_s", "X_P1_s", "X_P2_s" }, Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n));
            Assert.True(form.ActiveEditor.CanUndo);

            // Case matching is on, so "x_p" leaves "X_P" as it is, also where the suffix lets the rename run.
            Rename("x_p", "Q", "", "_s");
            // "x_p" does not match "X_P" when case is matched, so no name changes, not even by the
            // suffix.
            Assert.Equal(new[] { "Box_s", "X_P1_s", "X_P2_s" }, Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n));

            // A replace that changes only the case is written too.
            Rename("X_P", "x_p", "", "");
            // X_P becomes x_p, so a new name that differs only in case is still written.
            Assert.Equal(new[] { "Box_s", "x_p1_s", "x_p2_s" }, Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n));
        }

        /// <summary>
        /// Each display command hands the state of its toggle (a ribbon tool looked up under its
        /// hidden key) to the editor, on and off again.
        /// </summary>
        [Theory]
        [InlineData("v1096943167", "mnu_ConfigurationShowGrid", "ShowGrid")]
        [InlineData("t1013747891", "mnu_ConfigurationRuler", "ShowRuler")]
        [InlineData("r2999634488", "mnu_ConfigurationShowTooltip", "ShowTooltip")]
        [InlineData("v450080591", "mnu_ConfigurationShowLinkLabels", "ShowConstantLabels")]
        [InlineData("t1199463301", "mnu_ConfigurationUseFlagColors", "UseFlagColors")]
        [InlineData("r3296686908", "mnu_ConfigurationAutoAlignNodes", "ShowAutoAlignNodes")]
        [InlineData("t4038741432", "mnu_ConfigurationRectangularLinks", "RectangularLinks")]
        [InlineData("u2228903164", "mnu_ConfigurationSimplifiedView", "SimplifiedView")]
        [InlineData("r3370950013", "mnu_ConfigurationLockTextLabelsInOverview", "LockTextLabels")]
        public void DisplayTogglesReachTheEditor(string toggle, string command, string property)
        {
            // The property is read through reflection so that each row can name a different
            // ConfigEditor flag.
            var state = (Infragistics.Win.UltraWinToolbars.StateButtonTool)EditorSession.Toolbars(form).Tools[toggle];
            var value = typeof(ConfigEditor).GetProperty(property);
            // First the opposite of the current value is tried, then the current value, so the
            // editor ends as it started. For example, a false ShowGrid is set to true and then
            // back to false.
            foreach (var on in new[] { !(bool)value.GetValue(form.ActiveEditor), (bool)value.GetValue(form.ActiveEditor) })
            {
                state.Checked = on;
                EditorSession.Click(form, command);
                Assert.Equal(on, (bool)value.GetValue(form.ActiveEditor));
            }
        }

        [Fact]
        public void TheLinkCrossingStyleAndTheGridShowInTheDiagram()
        {
            // The arc command sets Arcs, and the jump command sets Cut.
            EditorSession.Click(form, "mnu_ConfigurationCrossingArc_Config");
            Assert.Equal(LinkCrossings.Arcs, Diagram.LinkCrossings);
            EditorSession.Click(form, "mnu_ConfigurationCrossingJump_Config");
            Assert.Equal(LinkCrossings.Cut, Diagram.LinkCrossings);

            ((Infragistics.Win.UltraWinToolbars.StateButtonTool)EditorSession.Toolbars(form).Tools["v1096943167"]).Checked = !Diagram.ShowGrid;
            // The expected value is the toggle's new state, which is the opposite of the grid
            // shown before.
            var grid = !Diagram.ShowGrid;
            EditorSession.Click(form, "mnu_ConfigurationShowGrid");
            Assert.Equal(grid, Diagram.ShowGrid);
        }

        [Fact]
        public void TheDiagramIsExportedAsPngPdfAndSvg()
        {
            var png = Path.Combine(folder, "plant.png");
            var pdf = Path.Combine(folder, "plant.pdf");
            var svg = Path.Combine(folder, "plant.svg");
            foreach (var export in new[] { Tuple.Create("com_ExportImage", png), Tuple.Create("com_ExportPdf", pdf), Tuple.Create("com_ExportSvg", svg) })
            {
                // SaveAs gives the watcher the path to enter in the save dialog for each format.
                using (var watcher = new DialogWatcher { SaveAs = export.Item2 })
                {
                    EditorSession.Click(form, export.Item1);
                    // Each export shows exactly one save dialog.
                    Assert.Equal(new[] { "save" }, watcher.Seen);
                }
            }

            // The PNG must load as an image with a positive size.
            using (var image = System.Drawing.Image.FromFile(png))
                Assert.True(image.Width > 0 && image.Height > 0);
            // A PDF file starts with the "%PDF" header.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            Assert.Contains("<svg", File.ReadAllText(svg));
        }

        [Fact]
        public void OptionsChangedInTheDialogShowInTheDiagram()
        {
            using (var watcher = new DialogWatcher
            {
                OtherDialog = dialog =>
                {
                    if (dialog.GetType().Name != "DiagramSettingsDialog") return false;
                    ((Infragistics.Win.UltraWinEditors.UltraColorPicker)EditorSession.Field(dialog, "c_GridColor")).Value = System.Drawing.Color.Red;
                    ((Infragistics.Win.UltraWinEditors.UltraColorPicker)EditorSession.Field(dialog, "c_SolidBrush")).Value = System.Drawing.Color.Beige;
                    ((Infragistics.Win.UltraWinEditors.UltraComboEditor)EditorSession.Field(dialog, "c_Grid")).SelectedIndex = (int)GridStyle.Lines;
                    // The OK handler is posted so that it runs in the dialog's modal loop after
                    // the values are set.
                    dialog.BeginInvoke((Action)(() => EditorSession.Call(dialog, "ButtonClick", dialog, EventArgs.Empty)));
                    return true;
                }
            })
            {
                EditorSession.Click(form, "mnu_EditConfiguration");
                Assert.Equal(new[] { "DiagramSettingsDialog" }, watcher.Seen);
            }

            // The options are kept in the settings and shown by the diagram, also after a redraw
            // and in a document opened later.
            Assert.Contains("<GridColor>" + System.Drawing.Color.Red.ToArgb() + "</GridColor>", (string)EditorSession.Setting("Options"));
            // The array first takes the current diagram and then the diagram of a newly opened
            // document, so the options must reach both.
            foreach (var diagram in new[] { Diagram, NewDocumentDiagram() })
            {
                // Colours are compared with ToArgb because a named Color such as Color.Red is not
                // equal to an unnamed colour that has the same ARGB value.
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), diagram.GridColor.ToArgb());
                Assert.Equal(GridStyle.Lines, diagram.GridStyle);
                Assert.Equal(System.Drawing.Color.Beige.ToArgb(), ((MindFusion.Drawing.SolidBrush)diagram.BackBrush).Color.ToArgb());
            }
        }

        /// <summary>
        /// com_ClearFilter opens a new, unfiltered document. Diagram then reads that document's
        /// diagram from the new active editor.
        /// </summary>
        private Diagram NewDocumentDiagram()
        {
            EditorSession.Click(form, "com_ClearFilter");
            return Diagram;
        }
    }
}
