using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using MindFusion.Diagramming;
using NORREFEN.Examples.ModeOneHost;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.StructureEditorMain;
using Xunit;

namespace NORREFEN.Tests.StructureEditor
{
    /// <summary>
    /// The structure of a configuration, edited from the diagram's context menu and the layer
    /// tree: containers, links moved between connectors, connectors propagated to a container,
    /// layers, and the container flags. The configuration is EditorSession.Project() with a
    /// block A4 in the container Box and three more links: A2 feeds A3's second input, a hidden
    /// SIL 4 link from A1 to A4's first input that the container does not show yet, and a hidden
    /// SIL 0 link from A4 to A2's second input.
    /// </summary>
    public class StructureEditorStructureTests : EditorTestBase
    {
        public StructureEditorStructureTests()
        {
            var elements = EditorSession.Project();
            var a1 = elements.GetFunctionBlockByName("A1");
            var a2 = elements.GetFunctionBlockByName("A2");
            var a3 = elements.GetFunctionBlockByName("A3");
            var a4 = elements.AddFunctionBlock(elements.ElementFunctionBlockCatalogues.Single(), "A4", elements.ElementClients.Single());
            elements.GetContainerByName("Box").AddDesignItems(a4);
            elements.AddVariable(a2["Out", false], a3["In2"]);
            elements.AddVariable(a1["Out", false], a4["In1"], true).SIL = 4;
            elements.AddVariable(a4["Out", false], a2["In2"], true);
            OpenProject(elements);
        }

        private ConfigEditor Editor => form.ActiveEditor;

        private SelraTorElements Elements => EditorSession.Elements(Editor);

        private Diagram Diagram => Editor.ActiveDiagram;

        private DesignBlockNode Node(string name) => Diagram.Nodes.OfType<DesignBlockNode>().Single(n => n.DesignBlock.Name == name);

        private string[] Shown() => Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock.Name).OrderBy(n => n).ToArray();

        private void Select(params string[] names)
        {
            Diagram.Selection.Clear();
            foreach (var name in names) Node(name).Selected = true;
        }

        private static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items) =>
            items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Items(i.DropDownItems)));

        /// <summary>Opens the diagram's context menu and clicks the item (by name, or the entry of a layer in a submenu).</summary>
        private void MenuClick(string name, SelraTorLayer layer = null)
        {
            var menu = (ContextMenuStrip)EditorSession.Field(Editor, "contextMenu");
            menu.Show((Control)EditorSession.Field(Editor, "diagramView"), new Point(20, 20));
            Application.DoEvents();
            var item = layer == null
                ? Items(menu.Items).Single(i => i.Name == name)
                : Items(((ToolStripMenuItem)EditorSession.Field(Editor, name)).DropDownItems).Single(i => i.Tag == layer);
            Assert.True(item.Available && item.Enabled, name);
            menu.Close();
            item.PerformClick();
            Application.DoEvents();
        }

        /// <summary>Clicks a tool of the layer tree's toolbar.</summary>
        private void LayerToolClick(string key)
        {
            var toolbars = (UltraToolbarsManager)EditorSession.Field(Editor, "ContextToolbars");
            EditorSession.Call(Editor, "HandleToolClick", toolbars, new ToolClickEventArgs(toolbars.Tools[key], null));
            Application.DoEvents();
        }

        private UltraTree LayerTree => (UltraTree)EditorSession.Field(Editor, "NavigationTree");

        private UltraTreeNode LayerNode(SelraTorLayer layer) => ((Dictionary<SelraTorLayer, UltraTreeNode>)EditorSession.Field(Editor, "LayerNodes"))[layer];

        [Fact]
        public void AContainerIsCreatedFromTheSelectedBlocksAndDissolvedAgain()
        {
            Select("A1", "A2");
            MenuClick("createContainerMenuItem");

            var container = Elements.ElementContainers.Single(c => c.Name != "Box" && !c.IsRoot);
            Assert.Equal(new[] { "A1", "A2" }, container.DesignItems.OfType<DesignBlock>().Select(b => b.Name).OrderBy(n => n));
            Assert.Same(Elements.RootContainer, container.Parent);
            Assert.Equal(new[] { "Box", container.Name }.OrderBy(n => n), Shown());
            Assert.True(Editor.CanUndo);

            // Dissolving needs exactly one selected container: with a block beside it nothing changes.
            Select(container.Name, "Box");
            MenuClick("dissolveContainerMenuItem");
            Assert.Contains(container, Elements.ElementContainers);

            Select(container.Name);
            MenuClick("dissolveContainerMenuItem");
            Assert.DoesNotContain(container, Elements.ElementContainers);
            Assert.Equal(new[] { "A1", "A2", "Box" }, Shown());
            Assert.All(new[] { "A1", "A2" }, n => Assert.Same(Elements.RootContainer, Elements.GetFunctionBlockByName(n).Parent));
            Assert.Contains(Diagram.Links.Cast<DiagramLink>(), l => l.Origin == Node("A1") && l.Destination == Node("A2"));
        }

        [Fact]
        public void ADraggedLinkEndMovesTheLinkToTheConnectorItIsDroppedOn()
        {
            // Links between two blocks are fixed; the link from a jump label (here A4's output,
            // shown beside A2 by the hidden link) may have its block end dropped on another input.
            var a1 = Elements.GetFunctionBlockByName("A1");
            var a2 = Elements.GetFunctionBlockByName("A2");
            var a4 = Elements.GetFunctionBlockByName("A4");
            Assert.All(Diagram.Links.Cast<DiagramLink>().Where(l => l.Origin is DesignBlockNode && l.Destination is DesignBlockNode), l => Assert.False(l.AllowMoveEnd || l.AllowMoveStart));
            var link = Diagram.Links.Cast<DiagramLink>().Single(l => l.Origin is FlagNodeJumpLabelInput input && input.Target == a4["Out", false] && l.Destination == Node("A2"));
            var target = Node("A1");
            var row = Enumerable.Range(0, target.RowCount).First(r => CreatePrimitives.GetConnector(target, r, true) == a1["In1"]);
            var rowRect = target.GetRowRect(row);

            var view = (DiagramView)EditorSession.Field(Editor, "diagramView");
            Diagram.Selection.Clear();
            link.Selected = true;
            var from = view.DocToClient(link.ControlPoints[link.ControlPoints.Count - 1]);
            var to = view.DocToClient(new PointF(rowRect.Left + 1, rowRect.Top + rowRect.Height / 2));
            using (new DialogWatcher { MessageAnswer = DialogResult.No })
            {
                Mouse(view, "OnMouseDown", from);
                Mouse(view, "OnMouseMove", new Point(from.X + 5, from.Y + 5));
                Mouse(view, "OnMouseMove", to);
                Mouse(view, "OnMouseUp", to);
            }

            Assert.DoesNotContain(a4["Out", false].Variables, v => v.Destination == a2["In2"]);
            Assert.Contains(a4["Out", false].Variables, v => v.Destination == a1["In1"] && v.Hidden);
            Assert.True(Editor.CanUndo);
        }

        private static void Mouse(Control view, string method, Point point)
        {
            EditorSession.Call(view, method, new MouseEventArgs(MouseButtons.Left, method == "OnMouseMove" ? 0 : 1, point.X, point.Y, 0));
            Application.DoEvents();
        }

        [Fact]
        public void ConnectorsArePropagatedToTheContainerAlongSil4LinksOnly()
        {
            var box = Elements.GetContainerByName("Box");
            var a4 = Elements.GetFunctionBlockByName("A4");
            Assert.DoesNotContain(a4["In1"], box.ConnectorInputs);

            Select("Box");
            MenuClick("containerConnectorsMenuItem");

            // The SIL 4 link from A1 brings A4's input to the border; the SIL 0 link from A4's
            // output does not.
            Assert.Contains(a4["In1"], box.ConnectorInputs);
            Assert.DoesNotContain(a4["Out", false], box.ConnectorOutputs);
            Assert.True(Editor.CanUndo);
        }

        [Fact]
        public void LayersAreAddedEditedFilledAndFilterTheDiagram()
        {
            // A new layer from the layer tree's tool takes the blocks of the diagram. A name that
            // exists in its namespace is refused with a message, and the dialog stays open until
            // the name is free.
            var seen = new List<string>();
            using (var watcher = new DialogWatcher { OtherDialog = dialog => FillLayer(dialog, seen, "Heating", "Pumps") })
            {
                LayerToolClick("tscLayersAdd");
                Assert.Equal(new[] { "LayerEditorForm", "message" }, watcher.Seen);
            }
            Assert.Equal(new[] { "None" }, seen);
            var pumps = Elements.ElementLayers.Single(l => l.Name == "Pumps");
            Assert.Equal("Plant", pumps.Namespace);
            Assert.Equal(new[] { "A1", "A2", "Box" }, pumps.DesignBlocks.Select(b => b.Name).OrderBy(n => n));

            // Editing the layer selected in the tree renames it.
            LayerTree.ActiveNode = LayerNode(pumps);
            using (var watcher = new DialogWatcher { OtherDialog = dialog => FillLayer(dialog, seen, null, "Valves") })
            {
                LayerToolClick("tscLayersEdit");
                Assert.Equal(new[] { "LayerEditorForm" }, watcher.Seen);
            }
            Assert.Equal("Valves", pumps.Name);
            Assert.StartsWith("Valves", LayerNode(pumps).Text);

            // From the context menu the selected blocks go into a layer and out of another.
            var heating = Elements.ElementLayers.Single(l => l.Name == "Heating");
            Select("Box");
            MenuClick("addLayerMenuItem", heating);
            Select("A2");
            MenuClick("middleMenuItem", heating);
            Assert.Equal(new[] { "A1", "Box" }, heating.DesignBlocks.Select(b => b.Name).OrderBy(n => n));

            // Double-clicking a layer draws its blocks only, when the present diagram is not kept.
            LayerTree.ActiveNode = LayerNode(heating);
            using (var watcher = new DialogWatcher { MessageAnswer = DialogResult.No })
            {
                EditorSession.Call(LayerTree, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Application.DoEvents();
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }
            Assert.Equal(new[] { "A1", "Box" }, Shown());
        }

        /// <summary>
        /// Fills in the layer dialog: first a name that is taken (when given), then the free one,
        /// each confirmed with OK.
        /// </summary>
        private static bool FillLayer(Form dialog, List<string> seen, string takenName, string name)
        {
            if (dialog.GetType().Name != "LayerEditorForm") return false;
            var nameEditor = (Control)EditorSession.Field(dialog, "nameTextEditor");
            ((Control)EditorSession.Field(dialog, "namespaceTextEditor")).Text = "Plant";
            dialog.BeginInvoke((Action)(() =>
            {
                if (takenName != null)
                {
                    nameEditor.Text = takenName;
                    EditorSession.Call(dialog, "OkButtonClick", dialog, EventArgs.Empty);
                    seen.Add(dialog.DialogResult.ToString());
                }
                nameEditor.Text = name;
                EditorSession.Call(dialog, "OkButtonClick", dialog, EventArgs.Empty);
            }));
            return true;
        }

        [Fact]
        public void TheLayerTreeToolsKeepTheBlocksOfALayerShown()
        {
            // With show-hidden off, neither the namespace colours nor hide-unassigned hide the
            // blocks that sit in a layer.
            var heating = LayerNode(Elements.ElementLayers.Single(l => l.Name == "Heating"));
            var toolbars = (UltraToolbarsManager)EditorSession.Field(Editor, "ContextToolbars");
            LayerToolClick("tscLayersToggleShowNamespaceColors");
            Assert.Equal(2, heating.Nodes.Cast<UltraTreeNode>().Count(n => n.Visible));
            ((StateButtonTool)toolbars.Tools["tscLayersHideUnassigned"]).Checked = true;
            LayerToolClick("tscLayersHideUnassigned");
            Assert.Equal(2, heating.Nodes.Cast<UltraTreeNode>().Count(n => n.Visible));
        }

        [Fact]
        public void ContainerFlagsAreReorderedInTheEditorWithItsPreview()
        {
            var box = Elements.GetContainerByName("Box");
            var a3 = Elements.GetFunctionBlockByName("A3");
            Assert.Equal(new[] { a3["In1"], a3["In2"] }, box.ConnectorInputs);

            string[] preview = null;
            using (var watcher = new DialogWatcher
            {
                OtherDialog = dialog =>
                {
                    if (dialog.GetType().Name != "ContainerFlagEditorForm") return false;
                    dialog.BeginInvoke((Action)(() =>
                    {
                        // The second input moves up; the preview shows the container in the new order.
                        var inputs = (ListBox)EditorSession.Field(dialog, "lbInputConnectors");
                        inputs.SelectedIndex = 1;
                        EditorSession.Call(dialog, "btnMoveConnectorUp_Click", dialog, EventArgs.Empty);
                        var node = ((DiagramView)EditorSession.Field(dialog, "diagramView")).Diagram.Nodes.OfType<DesignBlockNode>().Single();
                        preview = Enumerable.Range(0, node.RowCount).Select(r => CreatePrimitives.GetConnector(node, r, true)).Where(c => c != null).Select(c => c.Catalogue.Name).ToArray();
                        EditorSession.Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                    }));
                    return true;
                }
            })
            {
                Select("Box");
                MenuClick("editContainerMenuItem");
                Assert.Equal(new[] { "ContainerFlagEditorForm" }, watcher.Seen);
            }

            Assert.Equal(new[] { "In2", "In1" }, preview);
            Assert.Equal(new[] { a3["In2"], a3["In1"] }, box.ConnectorInputs);
            Assert.Equal(new[] { 1, 0 }, new[] { a3["In1"], a3["In2"] }.Select(c => box.GetContainerFlag(c).Index));
            Assert.True(Editor.CanUndo);
        }
    }
}
