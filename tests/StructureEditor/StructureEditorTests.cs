/*
 * Tests that drive the Structure Editor window the way a user would, through reflection on its
 * non-public members: ribbon tools go through EditorSession.Click, and private handlers such as
 * OpenFile, HandleTabClosing and OnMouseUp go through EditorSession.Call. Each test starts from
 * EditorTestBase, which gives a host with the editor open, an empty recent-files setting and a
 * temporary folder. Most tests then write the shared project with WriteProject and open it. Any
 * step that can raise a modal dialog is wrapped in a DialogWatcher, which answers the dialog and
 * records what it saw. The assertions read the active ConfigEditor, the tab control, the ribbon
 * tools and the plug-in's settings.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using MindFusion.Diagramming;
using NORREFEN.Examples.ModeOneHost;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.StructureEditorMain;
using Xunit;

namespace NORREFEN.Tests.StructureEditor
{
    /// <summary>
    /// The Structure Editor (015 with 013 and 014) under Xvfb, opened from the plug-in the way its
    /// explorer item does: one test per job of the editor window and its documents.
    /// </summary>
    public class StructureEditorTests : EditorTestBase
    {
        /// <summary>
        /// Re-read on every use, so after a tab opens or closes it names whichever editor the form
        /// reports as active at that moment.
        /// </summary>
        private ConfigEditor Active => form.ActiveEditor;

        [Fact]
        public void TheEditorWindowOpensInTheHost()
        {
            Assert.NotNull(form);
            Assert.True(form.Visible);
            Assert.Same(host, form.MdiParent);
            var toolbars = EditorSession.Toolbars(form);
            // The ribbon tab's caption is read from the plug-in's resources through
            // EditorSession.Internal, so the check does not depend on a literal caption.
            Assert.True(toolbars.Ribbon.Tabs.Exists((string)EditorSession.Internal("Properties.Resources", "ConfigTab")));
            Assert.True(toolbars.Tools.Exists("com_Open"));
            Assert.Equal(0, EditorSession.Tabs(form).Tabs.Count);
        }

        [Fact]
        public void FileNewGivesAnEmptyDocumentTab()
        {
            // Pressing the tool keyed com_ClearFilter is what adds the new, empty document checked
            // below.
            EditorSession.Click(form, "com_ClearFilter");

            var tabs = EditorSession.Tabs(form);
            Assert.Equal(1, tabs.Tabs.Count);
            // Only the caption's prefix is checked.
            Assert.StartsWith("Structure-Editor-", tabs.Tabs[0].Text);
            Assert.Same(Active, tabs.Tabs[0].Tag);
            // A fresh document has no file name and counts as unchanged.
            // OpeningAFileClosesOnlyTheUnchangedNewDocuments relies on that state.
            Assert.True(string.IsNullOrEmpty(Active.FileName));
            Assert.False(Active.IsChanged);
            Assert.Empty(EditorSession.Elements(Active).RootContainer.DesignItems);
            Assert.True(Active.IsDiagramView);
        }

        /// <summary>
        /// Calls the form's OpenFile with the path directly, so no open-file dialog appears. Any
        /// password prompt or message it raises must be answered by a DialogWatcher running around
        /// the call.
        /// </summary>
        private void Open(string path) => EditorSession.Call(form, "OpenFile", path);

        /// <summary>
        /// Single throws when no block node has the name or when more than one has it, so a lookup
        /// also checks that the block is drawn exactly once.
        /// </summary>
        private DiagramNode Node(string name) =>
            Active.ActiveDiagram.Nodes.OfType<DesignBlockNode>().Single(n => n.DesignBlock.Name == name);

        /// <summary>Clicks one of the editor's view buttons in its navigation bar.</summary>
        private void ShowView(string view)
        {
            var bar = (Control)EditorSession.Field(Active, "navigationBar");
            // Descendants searches every nesting level of the bar. Single fails when the caption
            // is missing or appears twice.
            var button = Descendants(bar).OfType<Button>().Single(b => b.Text == view);
            button.PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Depth-first and lazy: each control is yielded before its own children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var c in Descendants(child)) yield return c;
            }
        }

        [Fact]
        public void AConfigurationOpensInTheDiagramListAndTasksViews()
        {
            var path = EditorSession.WriteProject(folder);
            using (var watcher = new DialogWatcher())
            {
                Open(path);
                Assert.Empty(watcher.Texts);
            }

            Assert.Equal(path, Active.FileName);
            // The tab caption is the file name without its folder.
            Assert.Equal("plant.cfg", EditorSession.Tabs(form).Tabs[0].Text);

            // Diagram view: the blocks with their connectors, the container, the label, the links.
            Assert.True(Active.IsDiagramView);
            var diagram = Active.ActiveDiagram;
            var blocks = diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n).ToList();
            // Only top-level items are drawn: A3 sits inside Box, so it has no node of its own
            // here.
            Assert.Equal(new[] { "A1", "A2", "Box" }, blocks);
            var a1 = (SelraTorFunctionBlock)((DesignBlockNode)Node("A1")).DesignBlock;
            // Every connector of A1 is tied to a table cell of its node through its Tag.
            Assert.All(a1.ConnectorInputs.Concat(a1.ConnectorOutputs), c => Assert.IsType<TableNode.Cell>(c.Tag));
            Assert.Single(diagram.Nodes.OfType<TextLabelNode>());
            // The two catalogue blocks are linked both ways, so there is one link in each
            // direction.
            Assert.Contains(diagram.Links.Cast<DiagramLink>(), l => l.Origin == Node("A1") && l.Destination == Node("A2"));
            Assert.Contains(diagram.Links.Cast<DiagramLink>(), l => l.Origin == Node("A2") && l.Destination == Node("A1"));

            // List view: one row per element of the configuration.
            ShowView("List");
            Assert.True(Active.IsListView);
            var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)EditorSession.Field(Active, "grid2");
            // The list view's grid is bound to a DataTable, and the rows are read by their Name
            // column. It also lists A3, which the diagram does not draw at top level.
            var rows = ((System.Data.DataTable)grid.DataSource).Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]).ToList();
            Assert.Contains("A1", rows);
            Assert.Contains("A3", rows);
            Assert.Contains("Box", rows);
            Assert.Contains("Boiler room", rows);

            // Tasks view, and back to the diagram.
            ShowView("Tasks");
            Assert.True(Active.IsTasksView);
            ShowView("Diagram");
            Assert.True(Active.IsDiagramView);
        }

        [Fact]
        public void SaveAndSaveAsWriteAConfigurationThatOpensTheSame()
        {
            var path = EditorSession.WriteProject(folder);
            Open(path);
            var moved = Node("A2");
            moved.Move(moved.Bounds.X + 40, moved.Bounds.Y + 20);
            var expected = moved.Bounds.Location;
            // No mouse event follows Move, so StoreDiagramState is called directly. The A2
            // location saved in both files is compared with expected below.
            EditorSession.Call(Active, "StoreDiagramState");

            using (var watcher = new DialogWatcher())
            {
                // The file already has a path, so Save writes it without asking for a file name.
                // An empty Texts list means no message box was shown.
                EditorSession.Click(form, "com_Save");
                Assert.Empty(watcher.Texts);
            }
            var copy = Path.Combine(folder, "copy.cfg");
            // SaveAs makes the watcher type copy into the framework's save dialog and press Save.
            // Seen must hold exactly "save", so no other dialog opened.
            using (var watcher = new DialogWatcher { SaveAs = copy })
            {
                EditorSession.Click(form, "com_SaveAs");
                Assert.Equal(new[] { "save" }, watcher.Seen);
            }

            Assert.Equal(copy, Active.FileName);
            Assert.Equal("copy.cfg", EditorSession.Tabs(form).Tabs[0].Text);
            foreach (var file in new[] { path, copy })
            {
                var saved = SelraTorElements.LoadFile(file);
                Assert.Equal(new[] { "A1", "A2", "A3" }, saved.ElementFunctionBlocks.Select(b => b.Name).OrderBy(n => n));
                // Three variables: the two links between A1 and A2, plus the one from A1 that
                // feeds A3 inside Box.
                Assert.Equal(3, saved.ElementVariables.Count());
                Assert.Contains(saved.ElementContainers, c => c.Name == "Box");
                Assert.Single(saved.ElementTextLabels);
                Assert.Contains(saved.ElementLayers, l => l.Name == "Heating" && l.DesignBlocks.Count() == 2);
                Assert.Equal(expected, saved.ElementFunctionBlocks.Single(b => b.Name == "A2").Location);
            }
        }

        [Fact]
        public void ACopySavedWithAPasswordAsksForItAndThreeWrongOnesRefuse()
        {
            Open(EditorSession.WriteProject(folder));
            var copy = Path.Combine(folder, "secret.cfg");
            // The watcher types s3cret into both the password and confirm fields. Seen shows that
            // the password is asked for after the file name.
            using (var watcher = new DialogWatcher("s3cret") { SaveAs = copy })
            {
                EditorSession.Click(form, "com_SaveAsCopy");
                Assert.Equal(new[] { "save", "password" }, watcher.Seen);
            }
            EditorSession.Click(form, "com_ClearFilter");
            // Tab 0 is the unchanged plant.cfg, so it closes without a prompt. The copy is then
            // opened afresh below.
            EditorSession.Call(form, "HandleTabClosing", form, new Infragistics.Win.UltraWinTabControl.TabClosingEventArgs(EditorSession.Tabs(form).Tabs[0], 0));

            // Three wrong passwords are each told off; after them the dialog refuses the next
            // attempt, even the right password, and no tab opens.
            using (var watcher = new DialogWatcher("a", "b", "c", "s3cret"))
            {
                Open(copy);
                // The watcher types each queued password only after the previous verdict. The
                // fourth, correct password is still answered with a message, so the sequence is
                // password then message, four times over.
                Assert.Equal(new[] { "password", "message", "password", "message", "password", "message", "password", "message" }, watcher.Seen);
            }
            Assert.DoesNotContain(EditorSession.Tabs(form).Tabs, t => ((ConfigEditor)t.Tag).FileName == copy);

            // The right password opens it.
            using (var watcher = new DialogWatcher("s3cret"))
            {
                // A new watcher starts with a fresh queue, so this attempt is counted anew and
                // succeeds.
                Open(copy);
                Assert.DoesNotContain("message", watcher.Seen);
            }
            Assert.Equal(copy, Active.FileName);
        }

        [Fact]
        public void RecentFilesListTheLastFilesOpened()
        {
            var first = EditorSession.WriteProject(folder, "first.cfg");
            var second = EditorSession.WriteProject(folder, "second.cfg");
            Open(first);
            Open(second);

            var recent = (StringCollection)EditorSession.Setting("RecentFiles");
            // EditorTestBase empties RecentFiles, so after two opens the collection holds first
            // then second. The ribbon lists them the other way round: RecentFile1 is second and
            // RecentFile2 is first. RecentFile3 stays hidden because only two files were opened.
            Assert.Equal(new[] { first, second }, recent.Cast<string>());
            var tools = EditorSession.Toolbars(form).Tools;
            Assert.Equal(second, tools["RecentFile1"].SharedProps.Tag);
            Assert.Equal(first, tools["RecentFile2"].SharedProps.Tag);
            Assert.True(tools["RecentFile2"].SharedProps.Visible);
            Assert.False(tools["RecentFile3"].SharedProps.Visible);

            // The entry opens its file again once its tab was closed.
            var tabs = EditorSession.Tabs(form);
            // Tab 0 holds first.cfg, which is unchanged, so it closes without a prompt.
            EditorSession.Call(form, "HandleTabClosing", form, new Infragistics.Win.UltraWinTabControl.TabClosingEventArgs(tabs.Tabs[0], 0));
            Assert.DoesNotContain(tabs.Tabs, t => ((ConfigEditor)t.Tag).FileName == first);
            EditorSession.Call(form, "OnRecentFileClick", tools["RecentFile2"], new ToolClickEventArgs(tools["RecentFile2"], null));
            Assert.Equal(first, Active.FileName);
            // Reopening first moves it to the end of the collection, giving second then first.
            Assert.Equal(new[] { second, first }, ((StringCollection)EditorSession.Setting("RecentFiles")).Cast<string>());
        }

        [Fact]
        public void UndoAndRedoAChangeToTheDiagram()
        {
            Open(EditorSession.WriteProject(folder));
            var undo = EditorSession.Toolbars(form).Tools["UndoMenuTag"];
            Assert.False(Active.CanUndo);
            var node = Node("A1");
            var before = node.Bounds.Location;

            // The user drags A1: the mouse-up stores the move and records it.
            node.Selected = true;
            // Move alone records nothing. The OnMouseUp call below stores the move and makes it
            // undoable; its point of 10,10 only has to be a left-button release.
            node.Move(before.X + 50, before.Y + 30);
            var after = node.Bounds.Location;
            var view = (Control)EditorSession.Field(Active, "diagramView");
            EditorSession.Call(view, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Assert.True(Active.CanUndo);
            Assert.True(Active.IsChanged);
            Assert.True(undo.SharedProps.Enabled);

            EditorSession.Click(form, "com_Undo");
            Assert.Equal(before, Node("A1").Bounds.Location);
            // Only one action was recorded, so after undoing it nothing is left to undo and
            // exactly one step can be redone.
            Assert.False(Active.CanUndo);
            Assert.True(Active.CanRedo);

            EditorSession.Click(form, "com_Redo");
            Assert.Equal(after, Node("A1").Bounds.Location);
            Assert.True(Active.CanUndo);
            Assert.False(Active.CanRedo);
        }

        [Fact]
        public void ZoomInOutToFitAndOneToOne()
        {
            Open(EditorSession.WriteProject(folder));
            // The zoom combo box on the ribbon, found by its key as it stands. Its text follows
            // the zoom factor.
            var zoom = (ComboBoxTool)EditorSession.Toolbars(form).Tools["v935227523"];

            EditorSession.Click(form, "com_Fit1_1");
            // Worked sequence: 1:1 gives 75; ZoomIn goes from 75 to 100; two ZoomOuts go from 100
            // to 75 and then to 50. In this range each step is therefore 25.
            Assert.Equal(75f, Active.ZoomFactor);
            EditorSession.Click(form, "com_ZoomIn");
            Assert.Equal(100f, Active.ZoomFactor);
            Assert.Equal("100%", zoom.Text);
            EditorSession.Click(form, "com_ZoomOut");
            EditorSession.Click(form, "com_ZoomOut");
            Assert.Equal(50f, Active.ZoomFactor);

            EditorSession.Click(form, "com_ZoomToFit");
            var view = (DiagramViewEx)EditorSession.Field(Active, "diagramView");
            // The union of every node's bounds must lie inside the viewport after fitting.
            // Aggregate without a seed needs at least one node, which the opened project provides.
            var content = Active.ActiveDiagram.Nodes.Cast<DiagramNode>().Select(n => n.Bounds).Aggregate(RectangleUnion);
            var viewport = view.GetViewport();
            Assert.True(viewport.Contains(content), viewport + " does not hold " + content);
        }

        private static System.Drawing.RectangleF RectangleUnion(System.Drawing.RectangleF a, System.Drawing.RectangleF b) => System.Drawing.RectangleF.Union(a, b);

        [Fact]
        public void ASecondDocumentGetsItsOwnTabAndClosingAChangedTabAsksToSave()
        {
            var first = EditorSession.WriteProject(folder, "first.cfg");
            var second = EditorSession.WriteProject(folder, "second.cfg");
            Open(first);
            var firstEditor = Active;
            Open(second);

            var tabs = EditorSession.Tabs(form);
            // A second file gets a tab of its own, and the captions keep the opening order.
            Assert.Equal(2, tabs.Tabs.Count);
            Assert.NotSame(firstEditor, Active);
            Assert.Equal(new[] { "first.cfg", "second.cfg" }, tabs.Tabs.Select(t => t.Text));

            // A changed document (A1 dragged): closing its tab asks; Cancel keeps it, No closes
            // without saving.
            var node = Node("A1");
            node.Selected = true;
            node.Move(node.Bounds.X + 30, node.Bounds.Y);
            // The mouse-up records the drag, which marks the document as changed.
            EditorSession.Call((Control)EditorSession.Field(Active, "diagramView"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Assert.True(Active.IsChanged);
            // The write time is kept so that the test can prove that answering No closed the tab
            // without saving the file.
            var written = File.GetLastWriteTimeUtc(second);
            using (var watcher = new DialogWatcher { MessageAnswer = DialogResult.Cancel })
            {
                // Cancel answers the save prompt, so the tab stays and there are still two tabs.
                EditorSession.Call(form, "HandleTabClosing", form, new Infragistics.Win.UltraWinTabControl.TabClosingEventArgs(tabs.Tabs[1], 0));
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }
            Assert.Equal(2, tabs.Tabs.Count);
            using (var watcher = new DialogWatcher { MessageAnswer = DialogResult.No })
            {
                // No closes the tab without saving. The first editor becomes active again, and
                // second.cfg keeps its earlier write time.
                EditorSession.Call(form, "HandleTabClosing", form, new Infragistics.Win.UltraWinTabControl.TabClosingEventArgs(tabs.Tabs[1], 0));
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }
            Assert.Equal(1, tabs.Tabs.Count);
            Assert.Same(firstEditor, Active);
            Assert.Equal(written, File.GetLastWriteTimeUtc(second));

            // An unchanged document closes without asking.
            using (var watcher = new DialogWatcher())
            {
                // The first document was never changed, so its tab closes without any dialog.
                EditorSession.Call(form, "HandleTabClosing", form, new Infragistics.Win.UltraWinTabControl.TabClosingEventArgs(tabs.Tabs[0], 0));
                Assert.Empty(watcher.Seen);
            }
            Assert.Equal(0, tabs.Tabs.Count);
        }

        [Fact]
        public void OpeningAFileClosesOnlyTheUnchangedNewDocuments()
        {
            // Two new documents, the second one edited; the first is active when a file opens.
            EditorSession.Click(form, "com_ClearFilter");
            EditorSession.Click(form, "com_ClearFilter");
            var tabs = EditorSession.Tabs(form);
            var edited = (ConfigEditor)tabs.Tabs[1].Tag;
            // The second new document is marked changed by setting IsChanged directly, with no
            // real edit.
            edited.IsChanged = true;
            tabs.SelectedTab = tabs.Tabs[0];

            using (var watcher = new DialogWatcher())
            {
                // Opening the file closes the unchanged new document without asking. The edited
                // one stays first, and the new file's editor follows it and becomes active.
                Open(EditorSession.WriteProject(folder));
                Assert.Empty(watcher.Seen);
            }
            Assert.Equal(new ConfigEditor[] { edited, Active }, tabs.Tabs.Select(t => t.Tag));
            Assert.True(edited.IsChanged);
        }
    }
}
