using System;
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
    /// container Box): analysis of the links, and the export of the diagram.
    /// </summary>
    public class StructureEditorCommandTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "se-" + Guid.NewGuid().ToString("N"));
        private readonly FrmModeOneHost host;
        private readonly NORREFEN.ModeOne.Data.IModeOneModule plugin = EditorSession.NewPlugin();
        private readonly FrmStructureEditor form;

        public StructureEditorCommandTests()
        {
            Directory.CreateDirectory(folder);
            EditorSession.Setting("RecentFiles", new StringCollection());
            host = new FrmModeOneHost(folder);
            form = EditorSession.OpenEditor(host, plugin);
            EditorSession.Call(form, "OpenFile", EditorSession.WriteProject(folder));
        }

        public void Dispose()
        {
            EditorSession.Setting("Options", string.Empty);
            foreach (var tab in EditorSession.Tabs(form).Tabs)
                if (tab.Tag is ConfigEditor editor) editor.IsChanged = false;
            ((IDisposable)plugin).Dispose();
            host.Dispose();
            EditorSession.EndSession();
            EditorSession.Setting("RecentFiles", new StringCollection());
            Directory.Delete(folder, true);
        }

        private Diagram Diagram => form.ActiveEditor.ActiveDiagram;

        private DesignBlockNode Node(string name) => Diagram.Nodes.OfType<DesignBlockNode>().Single(n => n.DesignBlock.Name == name);

        private string[] SelectedBlocks() => Diagram.Selection.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n).ToArray();

        private DiagramLink[] SelectedLinks() => Diagram.Links.Cast<DiagramLink>().Where(l => l.Selected).ToArray();

        private void Select(params string[] names)
        {
            Diagram.Selection.Clear();
            foreach (var name in names) Node(name).Selected = true;
        }

        [Fact]
        public void CircularDependenciesConnectedBlocksAndLinksAreFound()
        {
            EditorSession.Click(form, "com_FindCircularDependencies");
            Assert.Equal(new[] { "A1", "A2" }, SelectedBlocks());

            // A2's block before it (one step back over its inputs) is A1.
            Select("A2");
            EditorSession.Click(form, "com_PrevFindConnectedDesignBlocks");
            Assert.Equal(new[] { "A1", "A2" }, SelectedBlocks());

            // Every block A1 reaches: A2 and, through the container, Box.
            Select("A1");
            EditorSession.Click(form, "com_FindPath");
            Assert.Equal(new[] { "A1", "A2", "Box" }, SelectedBlocks());

            // The links A2 sends, then every link of every block.
            Select("A2");
            EditorSession.Click(form, "com_SelectSendLinksOnly");
            Assert.All(SelectedLinks(), l => Assert.Same(Node("A2"), l.Origin));
            Assert.Contains(SelectedLinks(), l => l.Destination == Node("A1"));
            EditorSession.Click(form, "com_SelectAllLinks");
            Assert.Equal(Diagram.Links.Cast<DiagramLink>().Count(l => l.IsConnected && (l.Origin is DesignBlockNode || l.Destination is DesignBlockNode)), SelectedLinks().Length);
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
                Assert.Empty(watcher.Texts);
            }
            Assert.Equal(5, elements.ElementFunctionBlocks.Count());
            Assert.Equal(4, Diagram.Nodes.OfType<DesignBlockNode>().Count(n => n.DesignBlock is NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock));
            Assert.True(form.ActiveEditor.CanUndo);

            // Inverting selects every other block; clearing selects none.
            Select("A1");
            EditorSession.Click(form, "mnu_DesignInvertSelection");
            Assert.DoesNotContain("A1", SelectedBlocks());
            Assert.Contains("Box", SelectedBlocks());
            EditorSession.Click(form, "mnu_DesignClearSelection");
            Assert.Empty(Diagram.Selection.Nodes);

            // A cut block leaves the root when it is pasted into the container.
            Select("A2");
            EditorSession.Click(form, "com_DeleteDesignBlocks");
            var box = (NORREFEN.SelraTor.Data.Elements.SelraTorContainer)Node("Box").DesignBlock;
            EditorSession.Call(form.ActiveEditor, "NavigateTo", box);
            EditorSession.Click(form, "com_PasteDesignBlocks");
            Assert.Equal(5, elements.ElementFunctionBlocks.Count());
            Assert.DoesNotContain(elements.RootContainer.DesignItems.OfType<NORREFEN.SelraTor.Data.Elements.DesignBlock>(), b => b.Name == "A2");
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
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }

            // Without a communication group the save stops at a message and writes nothing.
            var saved = File.ReadAllBytes(editor.FileName);
            elements.CommunicationGroup = string.Empty;
            using (var watcher = new DialogWatcher())
            {
                EditorSession.Click(form, "com_Save");
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }
            Assert.Equal(saved, File.ReadAllBytes(editor.FileName));

            // With the catalogue check on, an unused catalogue is offered for deletion; Yes
            // deletes it and the save goes on.
            elements.CommunicationGroup = "Plant";
            elements.ImportCatalogue(new NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlockCatalogue("Logic", "Unused"));
            ((Infragistics.Win.UltraWinToolbars.StateButtonTool)EditorSession.Toolbars(form).Tools["v674815284"]).Checked = true;
            using (var watcher = new DialogWatcher { MessageAnswer = System.Windows.Forms.DialogResult.Yes })
            {
                EditorSession.Click(form, "com_Save");
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }
            Assert.Equal(new[] { "Adder" }, NORREFEN.SelraTor.Data.Elements.SelraTorElements.LoadFile(editor.FileName).ElementFunctionBlockCatalogues.Select(c => c.Name));
        }

        /// <summary>Fills in the rename dialog and presses Go.</summary>
        private void Rename(string find, string replace, string prefix, string suffix)
        {
            using (var watcher = new DialogWatcher
            {
                OtherDialog = dialog =>
                {
                    if (dialog.GetType().Name != "FindReplaceDialog") return false;
                    ((System.Windows.Forms.Control)EditorSession.Field(dialog, "findWhatTextEditor")).Text = find;
                    ((System.Windows.Forms.Control)EditorSession.Field(dialog, "replaceWithTextEditor")).Text = replace;
                    ((System.Windows.Forms.Control)EditorSession.Field(dialog, "prefixTextEditor")).Text = prefix;
                    ((System.Windows.Forms.Control)EditorSession.Field(dialog, "suffixTextEditor")).Text = suffix;
                    dialog.BeginInvoke((Action)(() => EditorSession.Call(dialog, "GoButton_Click", dialog, EventArgs.Empty)));
                    return true;
                }
            })
            {
                EditorSession.Click(form, "com_RenameDesignBlocks");
                Assert.Equal(new[] { "FindReplaceDialog" }, watcher.Seen);
            }
        }

        [Fact]
        public void BlocksAreRenamedByFindReplaceAndPrefixSuffix()
        {
            var elements = EditorSession.Elements(form.ActiveEditor);

            // The selected blocks only: "A" becomes "P" and the prefix goes in front.
            Select("A1", "A2");
            Rename("a", "P", "X_", "");
            Assert.Equal(new[] { "A3", "X_P1", "X_P2" }, elements.ElementFunctionBlocks.Select(b => b.Name).OrderBy(n => n));
            Assert.NotNull(Node("X_P1"));

            // Without a selection every block of the diagram gets the suffix, once.
            Diagram.Selection.Clear();
            Rename("", "", "", "_s");
            Rename("", "", "", "_s");
            Assert.Equal(new[] { "Box_s", "X_P1_s", "X_P2_s" }, Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n));
            Assert.True(form.ActiveEditor.CanUndo);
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
            var state = (Infragistics.Win.UltraWinToolbars.StateButtonTool)EditorSession.Toolbars(form).Tools[toggle];
            var value = typeof(ConfigEditor).GetProperty(property);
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
            EditorSession.Click(form, "mnu_ConfigurationCrossingArc_Config");
            Assert.Equal(LinkCrossings.Arcs, Diagram.LinkCrossings);
            EditorSession.Click(form, "mnu_ConfigurationCrossingJump_Config");
            Assert.Equal(LinkCrossings.Cut, Diagram.LinkCrossings);

            ((Infragistics.Win.UltraWinToolbars.StateButtonTool)EditorSession.Toolbars(form).Tools["v1096943167"]).Checked = !Diagram.ShowGrid;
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
                using (var watcher = new DialogWatcher { SaveAs = export.Item2 })
                {
                    EditorSession.Click(form, export.Item1);
                    Assert.Equal(new[] { "save" }, watcher.Seen);
                }
            }

            using (var image = System.Drawing.Image.FromFile(png))
                Assert.True(image.Width > 0 && image.Height > 0);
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
            foreach (var diagram in new[] { Diagram, NewDocumentDiagram() })
            {
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), diagram.GridColor.ToArgb());
                Assert.Equal(GridStyle.Lines, diagram.GridStyle);
                Assert.Equal(System.Drawing.Color.Beige.ToArgb(), ((MindFusion.Drawing.SolidBrush)diagram.BackBrush).Color.ToArgb());
            }
        }

        private Diagram NewDocumentDiagram()
        {
            EditorSession.Click(form, "com_ClearFilter");
            return Diagram;
        }
    }
}
