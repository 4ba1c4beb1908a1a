using System.Drawing;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using Xunit;

namespace NORREFEN.Tests.StructureEditorDiagramming
{
    public class LinkAppearanceTests
    {
        /// <summary>
        /// The view's rectangular-links switch sets the diagram's link shape and routing; a link
        /// drawn selected, disabled or plain gets its colour and width, with a disabled link
        /// never drawn as selected; a link's description becomes its label.
        /// </summary>
        [Fact]
        public void LinkShapeFollowsTheViewAndLinkStylesFollowSelectionAndState()
        {
            var elements = DiagramModel.Project();
            var a1 = elements.GetFunctionBlockByName("A1");
            var a2 = elements.GetFunctionBlockByName("A2");
            a2.Location = new PointF(100, 40);

            var view = DiagramModel.Show(elements.RootContainer, rectangularLinks: true);
            var diagram = view.DiagramEx;
            Assert.Equal(LinkShape.Cascading, diagram.LinkShape);
            Assert.True(diagram.RouteLinks);
            view.RectangularLinks = false;
            Assert.Equal(LinkShape.Polyline, diagram.LinkShape);
            Assert.False(diagram.RouteLinks);
            Assert.Equal(1, diagram.LinkSegments);

            var variable = SelraTorElements.GetVariable(a1["Out", false], a2["In1"]);
            var link = (DiagramLink)variable.Tag;

            CreatePrimitives.SetLink(true, variable);
            Assert.Equal(DrawingSettings.DefaultLinkColorSelected, link.Pen.Color);
            Assert.Equal(DrawingSettings.DefaultLinkWidthSelected, link.Pen.Width);

            variable.Enabled = false;
            CreatePrimitives.SetLink(true, variable);
            Assert.Equal(DrawingSettings.DefaultLinkColorDisabled, link.Pen.Color);
            Assert.Equal(DrawingSettings.DefaultLinkWidthDisabled, link.Pen.Width);

            variable.Enabled = true;
            variable.Description = "flow";
            CreatePrimitives.SetLink(false, variable);
            Assert.Equal(DrawingSettings.DefaultLinkColor, link.Pen.Color);
            Assert.Equal(0f, link.Pen.Width);
            Assert.Equal("flow", Assert.Single(link.Labels).Text);
        }

        /// <summary>
        /// Stored bends are made grid-aligned and right-angled: the first and last segments run
        /// horizontally, points that do not turn the route are dropped.
        /// </summary>
        [Fact]
        public void ControlPointsAreNormalizedToRightAngles()
        {
            var view = DiagramModel.Show(DiagramModel.Project().RootContainer);
            var grid = view.Diagram.GridSizeX;

            var points = CreatePrimitives.NormalizeControlPoints(view,
                new PointF(0, 0), new PointF(10, 0.4f), new PointF(20, 0), new PointF(20, 20), new PointF(40, 20)).ToArray();

            Assert.Equal(new[] { new PointF(0, 0), new PointF(20, 0), new PointF(20, 20), new PointF(40, 20) }, points);
            Assert.All(points, p => Assert.Equal(0, p.X % grid));
        }
    }
}
