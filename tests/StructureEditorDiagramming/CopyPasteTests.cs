using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using Xunit;

namespace NORREFEN.Tests.StructureEditorDiagramming
{
    public class CopyPasteTests
    {
        /// <summary>
        /// A copy takes the items into its own element set and may be pasted anywhere; a cut
        /// keeps the items (and everything inside a cut container) marked, may not be pasted back
        /// into its own container, into a cut container or into another project, and its blocks
        /// are drawn as cut out.
        /// </summary>
        [Fact]
        public void CopyAndCutOfDesignItemsFollowThePasteRules()
        {
            var elements = DiagramModel.Project();
            var root = elements.RootContainer;
            var box = elements.GetContainerByName("Box");
            var a1 = elements.GetFunctionBlockByName("A1");
            var a3 = elements.GetFunctionBlockByName("A3");
            var other = DiagramModel.Project();

            var copy = new CopyPaste(false, root, new DesignItem[] { a1 }, null);
            Assert.Contains(copy.Elements.ElementFunctionBlocks, f => f.Name == "A1");
            Assert.Empty(copy.CutOutDesignItems);
            Assert.True(copy.CanPaste(root));
            Assert.True(copy.CanPaste(box));
            Assert.True(copy.CanPaste(other.RootContainer));

            var cut = new CopyPaste(true, root, new DesignItem[] { a1, box }, null);
            Assert.Contains(a1, cut.CutOutDesignItems);
            Assert.Contains(box, cut.CutOutDesignItems);
            Assert.Contains(a3, cut.CutOutDesignItems);
            Assert.False(cut.CanPaste(root));
            Assert.False(cut.CanPaste(box));
            Assert.False(cut.CanPaste(other.RootContainer));
            var target = elements.AddContainer("Target", root);
            Assert.True(cut.CanPaste(target));
            Assert.False(new CopyPaste(true, root, new DesignItem[0], null).CanPaste(target));

            var view = DiagramModel.Show(root);
            view.CopyPaste = cut;
            Assert.True(((DesignBlockNode)a1.Tag).IsCutOut);
            Assert.False(((DesignBlockNode)elements.GetFunctionBlockByName("A2").Tag).IsCutOut);
            view.CopyPaste = copy;
            Assert.False(((DesignBlockNode)a1.Tag).IsCutOut);
        }
    }
}
