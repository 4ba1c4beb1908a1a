using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using Xunit;

namespace NORREFEN.Tests.StructureEditorDiagramming
{
    public class DiagramBuildTests
    {
        [Fact]
        public void ContainerOfAModelIsDrawnWithItsBlocksLabelAndLinks()
        {
            var elements = DiagramModel.Project();
            var view = DiagramModel.Show(elements.RootContainer);
            var diagram = view.DiagramEx;

            var a1 = elements.GetFunctionBlockByName("A1");
            var a2 = elements.GetFunctionBlockByName("A2");
            var box = elements.GetContainerByName("Box");

            // one node per item of the root: A1, A2, the container and the label
            Assert.Equal(3, diagram.Nodes.OfType<DesignBlockNode>().Count());
            Assert.Single(diagram.Nodes.OfType<TextLabelNode>());
            Assert.Same(a1, ((DesignBlockNode)a1.Tag).DesignBlock);
            Assert.Same(box, ((DesignBlockNode)box.Tag).DesignBlock);

            // A1 -> A2, A2 -> A1 between rows of the two blocks, and A1 -> A3 ending at the
            // container that holds A3
            var links = diagram.Links.Where(l => l.Tag is SelraTorVariable).ToList();
            Assert.Equal(3, links.Count);
            var toA2 = (DiagramLink)SelraTorElements.GetVariable(a1["Out", false], a2["In1"]).Tag;
            Assert.Same(a1.Tag, toA2.Origin);
            Assert.Same(a2.Tag, toA2.Destination);
            Assert.Equal(CreatePrimitives.GetDesignBlockRowIndex((DesignBlockNode)a2.Tag, a2["In1"]), toA2.DestinationIndex);
            var toA3 = (DiagramLink)SelraTorElements.GetVariable(a1["Out", false], elements.GetFunctionBlockByName("A3")["In1"]).Tag;
            Assert.Same(box.Tag, toA3.Destination);
        }

        /// <summary>
        /// Inside a container, a connector that links out of it is shown with a container flag
        /// beside its row, linked to that row and placed left of an input.
        /// </summary>
        [Fact]
        public void ContainerContentsShowTheirContainerFlags()
        {
            var elements = DiagramModel.Project();
            var box = elements.GetContainerByName("Box");
            var a3 = elements.GetFunctionBlockByName("A3");
            a3.Location = new System.Drawing.PointF(100, 50);

            var view = DiagramModel.Show(box);
            var a3Node = (DesignBlockNode)a3.Tag;

            var flag = Assert.Single(view.DiagramEx.Nodes.OfType<FlagNodeContainer>());
            Assert.Same(a3["In1"], flag.Connector);
            Assert.Same(flag, box.GetContainerFlag(a3["In1"]).Settings.Tag);
            var link = (DiagramLink)flag.Tag;
            Assert.Same(a3Node, link.Destination);
            Assert.Equal(CreatePrimitives.GetDesignBlockRowIndex(a3Node, a3["In1"]), link.DestinationIndex);
            Assert.True(flag.Bounds.Right < a3Node.Bounds.Left);
        }

        /// <summary>
        /// With constant labels switched on, an input that shows its constant and has no link
        /// gets a label with its value linked to its row; a linked input gets none, and the label
        /// goes when the input no longer shows its constant.
        /// </summary>
        [Fact]
        public void ConstantLabelsFollowTheInputsThatShowThem()
        {
            var elements = DiagramModel.Project();
            var a3 = elements.GetFunctionBlockByName("A3");
            var box = elements.GetContainerByName("Box");
            a3["In2"].DefaultValue = "4.5";
            a3["In2"].ShowConstantLabel = true;
            a3["In1"].ShowConstantLabel = true;

            var view = DiagramModel.Show(box);
            view.ShowConstantLabels = true;
            CreatePrimitives.RefreshConstantLabels(view, a3);

            var label = Assert.Single(view.DiagramEx.Nodes.OfType<FlagNodeConstantLabel>());
            Assert.Same(a3["In2"], label.Connector);
            Assert.Same(label, CreatePrimitives.GetConstantLabel(a3, a3["In2"]));
            Assert.Null(CreatePrimitives.GetConstantLabel(a3, a3["In1"]));
            var link = (DiagramLink)label.Tag;
            Assert.Equal(CreatePrimitives.GetDesignBlockRowIndex((DesignBlockNode)a3.Tag, a3["In2"]), link.DestinationIndex);

            a3["In2"].ShowConstantLabel = false;
            CreatePrimitives.RefreshConstantLabels(view, a3);
            Assert.Empty(view.DiagramEx.Nodes.OfType<FlagNodeConstantLabel>());
        }
    }
}
