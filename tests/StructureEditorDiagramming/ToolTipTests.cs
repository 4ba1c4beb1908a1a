/*
 * Shows the root container of the shared model in a form-hosted view and checks what
 * CreatePrimitives.SetToolTip returns for three screen points: an input row of A2, the middle of
 * the A1-to-A2 link and an empty spot. Block positions are fixed first so the link has a span
 * between the blocks and the probe at (200,200) lies clear of both nodes and the link.
 */
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using Xunit;

namespace NORREFEN.Tests.StructureEditorDiagramming
{
    public class ToolTipTests
    {
        /// <summary>
        /// The item under the mouse gets its tooltip: the block shows the connector under the
        /// mouse (its data type and default value), a link names its two ends, and nothing is found
        /// over empty space.
        /// </summary>
        [Fact]
        public void ItemUnderTheMouseGetsItsToolTip()
        {
            var elements = DiagramModel.Project();
            var a1 = elements.GetFunctionBlockByName("A1");
            var a2 = elements.GetFunctionBlockByName("A2");
            a1.Location = new PointF(20, 20);
            a2.Location = new PointF(300, 20);
            a2["In1"].DefaultValue = "3.5";

            var view = DiagramModel.Show(elements.RootContainer);
            // The view goes into a shown, docked form so PointToScreen maps to a real window;
            // DoEvents lets the form finish showing and laying out before any point is converted.
            using (var form = new Form { ClientSize = new Size(1000, 700) })
            {
                view.Dock = DockStyle.Fill;
                form.Controls.Add(view);
                form.Show();
                Application.DoEvents();
                // SetToolTip takes screen coordinates, so each document point goes through
                // DocToClient and then PointToScreen.
                Point Screen(PointF doc) => view.PointToScreen(view.DocToClient(doc));

                var a2Node = (DesignBlockNode)a2.Tag;
                var row = CreatePrimitives.GetDesignBlockRowIndex(a2Node, a2["In1"]);
                // One unit inside the left edge, which keeps the point within the node, at the
                // vertical middle of the row that GetDesignBlockRowIndex gives for In1.
                var rowCentre = new PointF(a2Node.Bounds.Left + 1, a2Node.GetRowRect(row).Top + a2Node.GetRowRect(row).Height / 2);
                Assert.Same(a2Node, CreatePrimitives.SetToolTip(view, Screen(rowCentre)));
                Assert.Contains(a2["In1"].Catalogue.DataType.ToString(), a2Node.ToolTip);
                Assert.Contains("3.5", a2Node.ToolTip);

                var link = (DiagramLink)SelraTorElements.GetVariable(a1["Out", false], a2["In1"]).Tag;
                // With rectangular links off the link is a single straight segment, so the
                // midpoint of its start and end points lies on it.
                var middle = new PointF((link.StartPoint.X + link.EndPoint.X) / 2, (link.StartPoint.Y + link.EndPoint.Y) / 2);
                Assert.Same(link, CreatePrimitives.SetToolTip(view, Screen(middle)));
                Assert.Contains("A1 - Out", link.ToolTip);
                Assert.Contains("A2 - In1", link.ToolTip);

                Assert.Null(CreatePrimitives.SetToolTip(view, Screen(new PointF(200, 200))));
            }
        }
    }
}
