using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
    /// Editing the diagram with the mouse and the keyboard, through the editor's diagram view
    /// (A1 and A2 feed each other, A1 feeds A3 in the container Box).
    /// </summary>
    public class StructureEditorMouseTests : EditorTestBase
    {
        public StructureEditorMouseTests()
        {
            OpenProject(EditorSession.Project());
        }

        private ConfigEditor Editor => form.ActiveEditor;

        private Diagram Diagram => Editor.ActiveDiagram;

        private DiagramViewEx View => (DiagramViewEx)EditorSession.Field(Editor, "diagramView");

        private SelraTorElements Elements => EditorSession.Elements(Editor);

        private DesignBlockNode Node(string name) => Diagram.Nodes.OfType<DesignBlockNode>().Single(n => n.DesignBlock.Name == name);

        /// <summary>Where a connector's row meets the block's edge: outputs on the right, inputs on the left.</summary>
        private PointF Anchor(string block, string connector, bool input) => Anchor(Node(block), connector, input);

        private PointF Anchor(DesignBlockNode node, string connector, bool input)
        {
            var row = ((TableNode.Cell)((SelraTorFunctionBlock)node.DesignBlock)[connector, input].Tag).Row;
            var rect = node.GetRowRect(row);
            return new PointF(input ? rect.Left + 0.5f : rect.Right - 0.5f, rect.Top + rect.Height / 2);
        }

        /// <summary>A left-button mouse event (OnMouseDown, OnMouseMove, OnMouseUp) at a document point.</summary>
        private void Mouse(string what, PointF doc)
        {
            var p = View.DocToClient(doc);
            EditorSession.Call(View, what, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Application.DoEvents();
        }

        /// <summary>Presses the left button at one point, drags in steps to another and lets go.</summary>
        private void Drag(PointF from, PointF to, Action beforeRelease = null)
        {
            Mouse("OnMouseDown", from);
            for (var i = 1; i <= 4; i++)
                Mouse("OnMouseMove", new PointF(from.X + (to.X - from.X) * i / 4, from.Y + (to.Y - from.Y) * i / 4));
            beforeRelease?.Invoke();
            Mouse("OnMouseUp", to);
        }

        private void Key(Keys key)
        {
            EditorSession.Call(View, "OnKeyDown", new KeyEventArgs(key));
            EditorSession.Call(View, "OnKeyUp", new KeyEventArgs(key));
            Application.DoEvents();
        }

        [Fact]
        public void ALinkDrawnFromAnOutputToAnInputBecomesAVariable()
        {
            var before = Elements.ElementVariables.Count();
            var output = ((SelraTorFunctionBlock)Node("A2").DesignBlock)["Out", false];
            using (var watcher = new DialogWatcher())
            {
                // While the link is drawn, the view knows the connector it starts from and the
                // block under the mouse shows all of its connectors.
                Drag(Anchor("A2", "Out", false), Anchor("A1", "In1", true), () =>
                {
                    Assert.Same(output, View.CreatingConnector);
                    Assert.NotNull(View.CreatingLink);
                    Assert.True(Node("A1").MouseEntered);
                    Assert.False(Node("A2").MouseEntered);
                });
                Assert.Empty(watcher.Texts);
            }
            Assert.Null(View.CreatingLink);
            Assert.Null(View.CreatingConnector);

            Assert.Equal(before + 1, Elements.ElementVariables.Count());
            var a1 = (SelraTorFunctionBlock)Node("A1").DesignBlock;
            var variable = Assert.Single(a1["In1"].Variables);
            Assert.Same(output, variable.Source);
            var link = Assert.IsType<DiagramLink>(variable.Tag);
            Assert.Same(Diagram, link.Parent);
            Assert.Same(Node("A2"), link.Origin);
            Assert.Same(Node("A1"), link.Destination);
            Assert.True(Editor.CanUndo);
        }

        [Fact]
        public void ABlockDraggedByItsCaptionMovesAndItsPlaceIsStored()
        {
            var node = Node("A1");
            var before = node.Bounds;
            var grip = new PointF(before.X + before.Width / 2, before.Y + node.CaptionHeight / 2);
            Drag(grip, new PointF(grip.X + 30, grip.Y + 20));

            Assert.Equal(new[] { node }, Diagram.Selection.Nodes.Cast<DiagramNode>());
            Assert.InRange(node.Bounds.X - before.X, 30 - Diagram.GridSizeX, 30 + Diagram.GridSizeX);
            Assert.InRange(node.Bounds.Y - before.Y, 20 - Diagram.GridSizeY, 20 + Diagram.GridSizeY);
            Assert.Equal(node.Bounds.Location, node.DesignBlock.Location);
            Assert.True(Editor.CanUndo);
        }

        [Fact]
        public void ALinkTheModelRefusesOrThatEndsOffAnInputIsNotKept()
        {
            var before = Elements.ElementVariables.Count();

            // A1's output already feeds A2's first input: the model refuses a second variable and
            // the editor says so.
            using (var watcher = new DialogWatcher())
            {
                Drag(Anchor("A1", "Out", false), Anchor("A2", "In1", true));
                Assert.Equal(new[] { "message" }, watcher.Seen);
            }

            // Dropped on a row of A1 that holds no input (its icon): no connector takes it.
            var icon = Node("A1").GetRowRect(1);
            using (var watcher = new DialogWatcher())
            {
                Drag(Anchor("A2", "Out", false), new PointF(icon.Left + 1, icon.Top + icon.Height / 2));
                Assert.Empty(watcher.Seen);
            }

            Assert.Equal(before, Elements.ElementVariables.Count());
            Assert.Equal(before, Diagram.Links.Cast<DiagramLink>().Count(l => l.Tag is SelraTorVariable));
            Assert.False(Editor.CanUndo);
        }

        [Fact]
        public void ABlockClickedAndDeletedWithTheDeleteKeyLeavesTheModel()
        {
            // A click on A2 selects it; Delete takes it and its variables out of the model.
            var a2 = Node("A2");
            var centre = new PointF(a2.Bounds.X + a2.Bounds.Width / 2, a2.Bounds.Y + a2.Bounds.Height / 2);
            Mouse("OnMouseDown", centre);
            Mouse("OnMouseUp", centre);
            Assert.Equal(new DiagramItem[] { a2 }, Diagram.Selection.Items.ToArray());
            Key(Keys.Delete);

            Assert.DoesNotContain(Elements.ElementFunctionBlocks, b => b.Name == "A2");
            Assert.Null(a2.Parent);
            Assert.Single(Elements.ElementVariables);
            Assert.DoesNotContain(Diagram.Links.Cast<DiagramLink>(), l => l.Origin == a2 || l.Destination == a2);
            Assert.True(Editor.IsChanged);

            // The links of variables are locked: Delete leaves a selected one alone.
            var link = Diagram.Links.Cast<DiagramLink>().Single(l => l.Tag is SelraTorVariable);
            link.Selected = true;
            Key(Keys.Delete);
            Assert.Same(Diagram, link.Parent);
            Assert.Single(Elements.ElementVariables);

            // The deletion is one undo step.
            EditorSession.Click(form, "com_Undo");
            Assert.Contains(Elements.ElementFunctionBlocks, b => b.Name == "A2");
            Assert.Equal(3, Elements.ElementVariables.Count());
        }

        /// <summary>The explorer's catalogue is dropped on the diagram at a document point.</summary>
        private void Drop(object data, PointF doc)
        {
            var screen = View.PointToScreen(View.DocToClient(doc));
            var enter = new DragEventArgs(new DataObject(data), 1, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
            EditorSession.Call(View, "OnDragEnter", enter);
            Assert.Equal(data is SelraTorFunctionBlockCatalogue ? DragDropEffects.Copy : DragDropEffects.None, enter.Effect);
            EditorSession.Call(View, "OnDragDrop", new DragEventArgs(new DataObject(data), 1, screen.X, screen.Y, DragDropEffects.All, enter.Effect));
            Application.DoEvents();
        }

        [Fact]
        public void ABlockIsAddedFromTheCatalogueAndLinked()
        {
            // A catalogue dragged from the explorer onto the diagram becomes a block where it lands.
            var catalogue = Elements.ElementFunctionBlockCatalogues.Single();
            var a1 = Node("A1").Bounds;
            var at = new PointF(a1.Left, a1.Bottom + 40);
            Drop(catalogue, at);

            var added = Elements.RootContainer.DesignItems.OfType<SelraTorFunctionBlock>().Single(b => b.Name != "A1" && b.Name != "A2");
            Assert.Same(catalogue, added.Catalogue);
            var node = Assert.IsType<DesignBlockNode>(added.Tag);
            Assert.Same(Diagram, node.Parent);
            Assert.True(Math.Abs(node.Bounds.X - at.X) <= Diagram.GridSizeX && Math.Abs(node.Bounds.Y - at.Y) <= Diagram.GridSizeY, node.Bounds.ToString());
            Assert.True(Editor.CanUndo);

            // Its input is linked to A1's output with the mouse.
            Drag(Anchor("A1", "Out", false), Anchor(node, "In2", true));
            var variable = Assert.Single(added["In2"].Variables);
            Assert.Same(((SelraTorFunctionBlock)Node("A1").DesignBlock)["Out", false], variable.Source);
            Assert.Same(node, ((DiagramLink)variable.Tag).Destination);

            // Anything else dropped adds nothing.
            Drop("text", at);
            Assert.Equal(4, Elements.ElementFunctionBlocks.Count());
        }

        [Fact]
        public void PastedReferencesKeepTheLinksToTheBlocksOutsideTheCopy()
        {
            // A2 is fed by A1 and feeds A1: copied as references, the pasted block keeps both links.
            Diagram.Selection.Clear();
            Node("A2").Selected = true;
            EditorSession.Click(form, "com_PasteReferences");
            EditorSession.Click(form, "com_PasteDesignBlocks");

            var a1 = (SelraTorFunctionBlock)Node("A1").DesignBlock;
            var a2 = (SelraTorFunctionBlock)Node("A2").DesignBlock;
            var pasted = Elements.ElementFunctionBlocks.Single(b => b != a1 && b != a2 && b.Parent == Elements.RootContainer);
            Assert.Equal(new[] { a1["Out", false] }, pasted["In1"].Variables.Select(v => v.Source));
            Assert.Equal(new[] { a1["In2"] }, pasted["Out", false].Variables.Select(v => v.Destination));
            Assert.Contains(Diagram.Links.Cast<DiagramLink>(), l => l.Origin == Node("A1") && l.Destination == pasted.Tag);

            // A plain copy of A2 takes no link with it.
            Diagram.Selection.Clear();
            Node("A2").Selected = true;
            EditorSession.Click(form, "com_Copy");
            EditorSession.Click(form, "com_PasteDesignBlocks");
            var copy = Elements.ElementFunctionBlocks.Last();
            Assert.DoesNotContain(copy, new[] { a1, a2, pasted });
            Assert.Empty(copy.ConnectorInputs.Concat(copy.ConnectorOutputs).SelectMany(c => c.Variables));
        }
    }
}
