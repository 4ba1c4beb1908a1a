using System;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using MindFusion.Diagramming;
using NORREFEN.Examples.ModeOneHost;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Definitions;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.StructureEditorMain;
using Xunit;

namespace NORREFEN.Tests.StructureEditor
{
    /// <summary>
    /// The catalogue jobs of an open configuration (A1, A2, A3 of the catalogue Adder; C1, C2 of
    /// the catalogue Controller with parameters; S1, S2 of the catalogue Switch, which has the
    /// connectors of Controller and no parameters): replacing a catalogue, importing catalogues,
    /// the catalogue documentation and the parameters of function blocks.
    /// </summary>
    public class StructureEditorCatalogueTests : EditorTestBase
    {
        public StructureEditorCatalogueTests()
        {
            var elements = EditorSession.Project();
            var controller = Rows(StructureEditorDiagramming.DiagramModel.Controller());
            controller.Documentation.Descriptions.Add(new Language("de-DE", @"{\rtf1\ansi Regler}"));
            controller.Documentation.Descriptions.Add(new Language("en-US", @"{\rtf1\ansi Controller}"));
            elements.ImportCatalogue(controller);
            var client = elements.ElementClients.First();
            var c1 = elements.AddFunctionBlock(controller, "C1", client);
            var c2 = elements.AddFunctionBlock(controller, "C2", client);
            elements.AddVariable(c1["Out", false], c2["In"]);
            SelraTorFunctionBlockConfiguration.SetSettingPipeString(c1, "2|7.25|abc");
            var switches = WithoutSettings("Switch");
            elements.ImportCatalogue(switches);
            elements.AddVariable(elements.AddFunctionBlock(switches, "S1", client)["Out", false], elements.AddFunctionBlock(switches, "S2", client)["In"]);
            OpenProject(elements);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The editor keeps the replace definitions saved in the session (ConfigEditor.AddDefinition)
            // and reads them with the link definitions: forget those of the folder that goes.
            var saved = (System.Collections.IDictionary)typeof(ConfigEditor).GetField("Definitions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            foreach (var file in saved.Keys.Cast<string>().Where(f => f.StartsWith(folder, StringComparison.OrdinalIgnoreCase)).ToArray())
                saved.Remove(file);
        }

        private ConfigEditor Editor => form.ActiveEditor;

        private SelraTorElements Elements => EditorSession.Elements(Editor);

        private Diagram Diagram => Editor.ActiveDiagram;

        private DesignBlockNode Node(string name) => Diagram.Nodes.OfType<DesignBlockNode>().Single(n => n.DesignBlock.Name == name);

        /// <summary>
        /// A catalogue with the connectors of Controller (inputs In and Setting, outputs Out and
        /// Parameter) and settings (Gain, Offset, Label) under another name.
        /// </summary>
        private static SelraTorFunctionBlockCatalogue Catalogue(string name)
        {
            var controller = StructureEditorDiagramming.DiagramModel.Controller();
            var catalogue = new SelraTorFunctionBlockCatalogue("Logic", name) { Category = "Control", Configuration = controller.Configuration };
            foreach (var connector in controller.ConnectorInputs.Concat(controller.ConnectorOutputs))
                catalogue.AddConnector(connector.Name, connector.IsInput, connector.DataType, connector.DefaultValue);
            return Rows(catalogue);
        }

        /// <summary>
        /// A catalogue with the connectors of Controller under another name, without settings:
        /// its Setting input and Parameter output carry an empty pipe string.
        /// </summary>
        private static SelraTorFunctionBlockCatalogue WithoutSettings(string name)
        {
            var catalogue = Catalogue(name);
            catalogue.Configuration = string.Empty;
            catalogue["Setting", true].DefaultValue = catalogue["Parameter", false].DefaultValue = string.Empty;
            return catalogue;
        }

        /// <summary>The row of each connector on the block, as a catalogue file gives it.</summary>
        private static SelraTorFunctionBlockCatalogue Rows(SelraTorFunctionBlockCatalogue catalogue)
        {
            for (var i = 0; i < catalogue.ConnectorInputs.Count; i++) catalogue.ConnectorInputs[i].CatalogueRowIndex = i;
            for (var i = 0; i < catalogue.ConnectorOutputs.Count; i++) catalogue.ConnectorOutputs[i].CatalogueRowIndex = i;
            return catalogue;
        }

        /// <summary>Writes catalogues with 009's own writer (compressed or not).</summary>
        private string WriteCatalogues(string name, bool compressed, params SelraTorFunctionBlockCatalogue[] catalogues)
        {
            var export = new SelraTorElements();
            foreach (var catalogue in catalogues)
                export.ImportCatalogue(catalogue);
            var path = Path.Combine(folder, name);
            SelraTorElements.SaveFile(export, path, compressed);
            return path;
        }

        /// <summary>Clicks a tool of one of the editor's own toolbars (explorer, grid, layers).</summary>
        private void ClickEditorTool(string manager, string handler, string key)
        {
            var tool = ((UltraToolbarsManager)EditorSession.Field(Editor, manager)).Tools[key];
            EditorSession.Call(Editor, handler, Editor, new ToolClickEventArgs(tool, null));
            Application.DoEvents();
        }

        /// <summary>Types a file name into the framework's open dialog and presses Open.</summary>
        private static bool OpenFile(Form dialog, string path)
        {
            var open = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open");
            if (open == null) return false;
            dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
            dialog.BeginInvoke((Action)(() => open.PerformClick()));
            return true;
        }

        /// <summary>Selects a block and runs the ribbon's replace command on an export file.</summary>
        private DialogWatcher Replace(string block, string export, DialogResult messageAnswer, params Func<Form, bool>[] steps)
        {
            Diagram.Selection.Clear();
            Node(block).Selected = true;
            var watcher = Answer(messageAnswer, new Func<Form, bool>[] { dialog => OpenFile(dialog, export) }.Concat(steps).ToArray());
            EditorSession.Click(form, "DefineReplacements");
            watcher.Dispose();
            return watcher;
        }

        /// <summary>Picks the catalogue of the given name in the picker and presses OK.</summary>
        private static Func<Form, bool> Pick(string name) => dialog =>
        {
            if (!dialog.GetType().Name.StartsWith("InstancePickerForm")) return false;
            var grid = (UltraGrid)EditorSession.Field(dialog, "grid");
            grid.ActiveRow = grid.Rows.Cast<UltraGridRow>().Single(r => r.Cells["Name"].Value.ToString().EndsWith("." + name));
            dialog.BeginInvoke((Action)(() => ((UltraButton)EditorSession.Field(dialog, "btOk")).PerformClick()));
            return true;
        };

        /// <summary>What the commit button's click threw (its handler does not catch it).</summary>
        private Exception commitError;

        /// <summary>
        /// Shows the connector editor's edit view and presses its commit button. An exception of
        /// the click is kept in commitError; the dialog's own loop goes on, as after the
        /// framework's exception dialog.
        /// </summary>
        private bool Commit(Form dialog)
        {
            if (dialog.GetType().Name != "ConnectorEditorForm") return false;
            dialog.BeginInvoke((Action)(() =>
            {
                ((Button)EditorSession.Field(dialog, "importButton")).PerformClick();
                try
                {
                    ((Button)EditorSession.Field(dialog, "commitButton")).PerformClick();
                }
                catch (Exception ex)
                {
                    commitError = ex;
                }
            }));
            return true;
        }

        /// <summary>Presses the connector editor's cancel button.</summary>
        private static bool Cancel(Form dialog)
        {
            if (dialog.GetType().Name != "ConnectorEditorForm") return false;
            dialog.BeginInvoke((Action)(() => ((Button)EditorSession.Field(dialog, "cancelButton")).PerformClick()));
            return true;
        }

        /// <summary>
        /// Answers the dialogs in turn: each step handles the newest dialog when it is the one it
        /// expects. Message boxes are left to the watcher. A dialog that no step takes within
        /// 30 seconds is closed (and recorded as stuck), so that a test fails instead of hanging.
        /// </summary>
        private static DialogWatcher Answer(DialogResult messageAnswer, params Func<Form, bool>[] steps)
        {
            var next = 0;
            var clock = Stopwatch.StartNew();
            var watcher = new DialogWatcher { MessageAnswer = messageAnswer };
            watcher.OtherDialog = dialog =>
            {
                var name = dialog.GetType().Namespace == typeof(Form).Namespace ? "file" : dialog.GetType().Name;
                if (next < steps.Length && steps[next](dialog))
                {
                    watcher.Seen.Add(name);
                    next++;
                }
                else if (clock.Elapsed > TimeSpan.FromSeconds(30))
                {
                    watcher.Seen.Add("stuck " + name);
                    dialog.DialogResult = DialogResult.Cancel;
                }
                return false;
            };
            return watcher;
        }

        /// <summary>
        /// The ribbon's replace command swaps the catalogue of the selected block for one picked
        /// from an export file, in every block of the catalogue, and saves the replace definition.
        /// Switch has no settings, so the pairing of settings has no row to read.
        /// </summary>
        [Fact]
        public void ACatalogueWithoutSettingsIsReplacedAndItsReplaceDefinitionSaved()
        {
            // The export holds two catalogues, so the picker asks which one replaces Switch. The
            // connectors pair by position; the definition is saved under the name the link
            // dialog offers.
            var export = WriteCatalogues("export.cfg", true, WithoutSettings("Switch2"), Catalogue("Regulator"));
            var watcher = Replace("S1", export, DialogResult.Yes, Pick("Switch2"), Commit,
                dialog =>
                {
                    if (dialog.GetType().Name != "LinkDefinitionForm") return false;
                    dialog.BeginInvoke((Action)(() => ((UltraButton)EditorSession.Field(dialog, "okButton")).PerformClick()));
                    return true;
                });
            Assert.Equal(new[] { "file", "InstancePickerForm`1", "ConnectorEditorForm", "message", "LinkDefinitionForm" }, watcher.Seen);
            Assert.Null(commitError);
            Assert.StartsWith("MessageSaveReplaceDefinition", watcher.Texts.Single());

            // Every block of Switch is now a block of Switch2, with its links; Switch is gone,
            // Controller stays.
            Assert.Equal(new[] { "Switch2", "Switch2" }, Elements.ElementFunctionBlocks.Where(b => b.Name.StartsWith("S")).Select(b => b.Catalogue.Name));
            Assert.DoesNotContain(Elements.ElementFunctionBlockCatalogues, c => c.Name == "Switch");
            Assert.Equal("Controller", Elements.ElementFunctionBlocks.Single(b => b.Name == "C1").Catalogue.Name);
            var s1 = Elements.ElementFunctionBlocks.Single(b => b.Name == "S1");
            Assert.Contains(s1["Out", false].Variables, v => v.Destination.FunctionBlock.Name == "S2");
            Assert.Equal("Switch2", ((SelraTorFunctionBlock)Node("S1").DesignBlock).Catalogue.Name);
            Assert.True(Editor.CanUndo);

            // The replace definition is written beside the configuration and known to the editor.
            var file = Path.Combine(folder, "Switch - Switch2" + ConfigEditor.DefinitionFileExtension);
            using (var stream = File.OpenRead(file))
            {
                var definition = (ReplaceDefinition)new BinaryFormatter { Binder = new ReplaceDefinitionBinder() }.Deserialize(stream);
                Assert.Equal("Switch", definition.FunctionBlockCatalogue1.Name);
                Assert.Equal("Switch2", definition.FunctionBlockCatalogue2.Name);
            }
            Editor.FillReplaceDefinitions();
            Assert.Contains(file, Editor.ReplaceDefinitions);
        }

        /// <summary>
        /// A catalogue with settings (Controller by Controller2): the edit view shows the settings
        /// of both, and commit pairs them by their type column, whose key is a hidden string that
        /// names no column of the settings table. The lookup throws out of the click (no handler
        /// takes it; the framework reports it), the connector editor stays open, and cancel then
        /// changes nothing.
        /// </summary>
        [Fact]
        public void ReplacingACatalogueWithSettingsStopsAtTheHiddenSettingColumns()
        {
            var export = WriteCatalogues("export.cfg", true, Catalogue("Controller2"), Catalogue("Regulator"));
            int[] rows = null;
            var watcher = Replace("C1", export, DialogResult.Yes, Pick("Controller2"),
                dialog =>
                {
                    if (!Commit(dialog)) return false;
                    rows = new[] { "leftGrid", "originalSettingsGrid" }.Select(g => ((UltraGrid)EditorSession.Field(dialog, g)).Rows.Count).ToArray();
                    return true;
                },
                Cancel);
            Assert.Equal(new[] { "file", "InstancePickerForm`1", "ConnectorEditorForm", "ConnectorEditorForm" }, watcher.Seen);
            Assert.Equal(new[] { 3, 3 }, rows);

            // The connectors paired; the first settings row is read under the hidden key.
            Assert.IsType<ArgumentException>(commitError);
            Assert.Contains("bu4278939173", commitError.Message);
            var frames = new StackTrace(commitError).GetFrames().Select(f => f.GetMethod()).Where(m => m.DeclaringType?.Name == "ConnectorEditorForm").Select(m => m.Name);
            Assert.Equal(new[] { "GetSettingRelations", "OnSaveClicked" }, frames.Take(2));

            // The question about saving never came; the project is as it was.
            Assert.Empty(watcher.Texts);
            var c1 = Elements.ElementFunctionBlocks.Single(b => b.Name == "C1");
            Assert.Equal("Controller", c1.Catalogue.Name);
            Assert.Equal("2|7.25|abc", SelraTorFunctionBlockConfiguration.GetSettingPipeString(c1));
            Assert.DoesNotContain(Elements.ElementFunctionBlockCatalogues, c => c.Name == "Controller2");
            Assert.False(Editor.CanUndo);
            Assert.Empty(Directory.GetFiles(folder, "*" + ConfigEditor.DefinitionFileExtension));
        }

        /// <summary>
        /// Connectors of other data types are refused before any setting is read, and the dialog
        /// stays open (cancel then changes nothing); a replace whose definition the user does not
        /// want saved writes no definition file. That replace (Switch by Controller3) runs because
        /// the pairing of settings goes over the rows of the replaced catalogue, and Switch has none.
        /// </summary>
        [Fact]
        public void IncompatibleConnectorsAreRefusedAndADeclinedDefinitionIsNotSaved()
        {
            var mismatch = Catalogue("Mismatch");
            mismatch.ConnectorInputs.Single(c => c.Name == "In").DataType = SelraTorDataType.Boolean;
            var watcher = Replace("C1", WriteCatalogues("mismatch.cfg", false, mismatch), DialogResult.OK, Commit, Cancel);
            Assert.Equal(new[] { "file", "ConnectorEditorForm", "message", "ConnectorEditorForm" }, watcher.Seen);
            Assert.Null(commitError);
            Assert.StartsWith("MessageConnectorDataTypesIncompatible", watcher.Texts.Single());
            Assert.Equal("Controller", ((SelraTorFunctionBlock)Node("C1").DesignBlock).Catalogue.Name);
            Assert.False(Editor.CanUndo);

            // "No" to saving the definition: the blocks are replaced, no file is written.
            watcher = Replace("S1", WriteCatalogues("single.cfg", true, Catalogue("Controller3")), DialogResult.No, Commit);
            Assert.Equal(new[] { "file", "ConnectorEditorForm", "message" }, watcher.Seen);
            Assert.Null(commitError);
            Assert.StartsWith("MessageSaveReplaceDefinition", watcher.Texts.Single());
            Assert.Equal(new[] { "Controller3", "Controller3" }, Elements.ElementFunctionBlocks.Where(b => b.Name.StartsWith("S")).Select(b => b.Catalogue.Name));
            Assert.Equal("Controller3", ((SelraTorFunctionBlock)Node("S1").DesignBlock).Catalogue.Name);
            Assert.Empty(Directory.GetFiles(folder, "*" + ConfigEditor.DefinitionFileExtension));
        }

        /// <summary>
        /// The explorer's import tool reads each file kind the import dialog offers (the project
        /// file written by 009, plain or GZip): the dialog lists the file's catalogues that the
        /// project lacks, and OK imports the checked ones.
        /// </summary>
        [Fact]
        public void CataloguesAreImportedFromEachFileKind()
        {
            var kinds = new[] { ".a1x", ".a2x", ".api", ".at3" };
            for (var i = 0; i < kinds.Length; i++)
            {
                var name = "Kind" + kinds[i].Substring(1);
                var file = WriteCatalogues("catalogues" + kinds[i], i % 2 == 0, Catalogue(name), StructureEditorDiagramming.DiagramModel.Adder());
                string[] offered = null;
                using (var watcher = Answer(DialogResult.OK,
                    dialog => OpenFile(dialog, file),
                    dialog =>
                    {
                        if (dialog.GetType().Name != "CatalogueImportForm") return false;
                        // The dialog shows itself before it reads the file: wait for the tree.
                        var tree = (UltraTree)EditorSession.Field(dialog, "_catalogueTree");
                        if (tree.Nodes.Count == 0 || ((Control)EditorSession.Field(dialog, "_progressBar")).Visible) return false;
                        offered = Leaves(tree.Nodes).Select(n => n.Key).ToArray();
                        var tools = (UltraToolbarsManager)EditorSession.Field(dialog, "_toolbarsManager");
                        EditorSession.Call(dialog, "OnToolClick", tools, new ToolClickEventArgs(tools.Tools["tbSelectAll"], null));
                        dialog.BeginInvoke((Action)(() => ((UltraButton)EditorSession.Field(dialog, "_okButton")).PerformClick()));
                        return true;
                    }))
                {
                    ClickEditorTool("MainToolbars", "HandleExplorerToolClick", "ToolButtonImportCatalogues");
                    Assert.Equal(new[] { "file", "CatalogueImportForm" }, watcher.Seen);
                    Assert.Empty(watcher.Texts);
                }

                // Adder is in the project already, so only the new catalogue was offered.
                Assert.Equal(new[] { "Logic." + name }, offered);
                Assert.Contains(Elements.ElementFunctionBlockCatalogues, c => c.Name == name);
                Assert.Contains(Leaves(((UltraTree)EditorSession.Field(Editor, "catalogueTree")).Nodes), n => n.Text == name);
            }
            Assert.Equal(3 + kinds.Length, Elements.ElementFunctionBlockCatalogues.Count());
            Assert.True(Editor.CanUndo);
        }

        /// <summary>
        /// The explorer's edit tool shows the documentation of the catalogue selected in the
        /// catalogue tree, in the user's language. The reader is WPF: where WPF is missing (Mono)
        /// the command gets as far as the dialog, which cannot load its reader.
        /// </summary>
        [Fact]
        public void TheCatalogueDocumentationIsShownFromTheExplorer()
        {
            var ui = System.Threading.Thread.CurrentThread.CurrentUICulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
                var catalogue = Elements.ElementFunctionBlockCatalogues.Single(c => c.Name == "Controller");
                Assert.Equal(@"{\rtf1\ansi Regler}", SelraTorFunctionBlockCatalogue.GetDescription(catalogue));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = ui;
            }

            var tree = (UltraTree)EditorSession.Field(Editor, "catalogueTree");
            Leaves(tree.Nodes).Single(n => n.Text == "Controller").Selected = true;
            if (Type.GetType("System.Windows.Forms.Integration.ElementHost, WindowsFormsIntegration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") == null)
            {
                var error = Assert.ThrowsAny<Exception>(() => ClickEditorTool("MainToolbars", "HandleExplorerToolClick", "ToolButtonEdit")).ToString();
                Assert.Contains("FunctionBlockDetailsForm", error);
                Assert.Contains("WindowsFormsIntegration", error);
                return;
            }

            string title = null;
            using (var watcher = Answer(DialogResult.OK, dialog =>
            {
                if (dialog.GetType().Name != "FunctionBlockDetailsForm") return false;
                title = dialog.Text;
                dialog.BeginInvoke((Action)(() => ((UltraButton)EditorSession.Field(dialog, "closeButton")).PerformClick()));
                return true;
            }))
            {
                ClickEditorTool("MainToolbars", "HandleExplorerToolClick", "ToolButtonEdit");
                Assert.Equal(new[] { "FunctionBlockDetailsForm" }, watcher.Seen);
            }
            Assert.EndsWith("Logic.Controller", title);
        }

        /// <summary>
        /// A double-click on a function block opens its parameters with the other selected
        /// blocks of its catalogue; an edited value goes to each of them on OK.
        /// </summary>
        [Fact]
        public void ParametersOfTheSelectedBlocksAreEditedFromADoubleClick()
        {
            Diagram.Selection.Clear();
            Node("C1").Selected = true;
            Node("C2").Selected = true;
            Node("A1").Selected = true;
            string[] rows = null;
            using (var watcher = Answer(DialogResult.OK, dialog =>
            {
                if (!(dialog is FrmFunctionBlockSettings)) return false;
                var grid = (UltraGrid)EditorSession.Field(dialog, "ultraGridConfig");
                if (grid.Rows.Count == 0) return false;
                rows = grid.Rows.Cast<UltraGridRow>().Select(r => r.Cells["Name"].Value.ToString()).ToArray();
                dialog.BeginInvoke((Action)(() =>
                {
                    grid.ActiveCell = grid.Rows.Cast<UltraGridRow>().Single(r => (string)r.Cells["Name"].Value == "Label").Cells["Value"];
                    grid.PerformAction(UltraGridAction.EnterEditMode);
                    grid.Controls.OfType<TextBox>().Single().Text = "xyz";
                    grid.PerformAction(UltraGridAction.ExitEditMode);
                    ((UltraButton)EditorSession.Field(dialog, "ultraButtonOk")).PerformClick();
                }));
                return true;
            }))
            {
                var view = (DiagramView)EditorSession.Field(Editor, "diagramView");
                var centre = view.DocToClient(new System.Drawing.PointF(Node("C2").Bounds.X + Node("C2").Bounds.Width / 2, Node("C2").Bounds.Y + 2));
                typeof(Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 2, centre.X, centre.Y, 0) });
                Assert.Equal(new[] { "FrmFunctionBlockSettings" }, watcher.Seen);
            }

            Assert.Contains("Label", rows);
            Assert.Equal(new[] { "2|7.25|xyz", "2|2.5|xyz" }, new[] { "C1", "C2" }.Select(n => SelraTorFunctionBlockConfiguration.GetSettingPipeString(Elements.ElementFunctionBlocks.Single(b => b.Name == n))));
            Assert.True(Editor.IsChanged);
            Assert.True(Editor.CanUndo);
        }

        private static System.Collections.Generic.IEnumerable<UltraTreeNode> Leaves(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                if (node.Tag is SelraTorFunctionBlockCatalogue) yield return node;
                foreach (var leaf in Leaves(node.Nodes)) yield return leaf;
            }
        }
    }
}
