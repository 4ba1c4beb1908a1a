using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace NORREFEN.Tests.StructureEditorDiagramming
{
    public class FunctionBlockSettingsTests
    {
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        private static string[] RowNames(UltraGrid grid) =>
            grid.Rows.Cast<UltraGridRow>().Select(r => r.Cells["Name"].Value.ToString()).ToArray();

        private static string Setting(SelraTorFunctionBlock block, string name)
        {
            using (var table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(block))
                return table.Rows.Cast<DataRow>().Single(r => (string)r["Name"] == name)["Value"].ToString();
        }

        /// <summary>
        /// The dialog lists the parameters the user's security level may see, an edited value is
        /// written to every selected block on OK, and copied values paste into another block.
        /// </summary>
        [Fact]
        public void ParametersAreFilteredByLevelEditedAndCopiedBetweenBlocks()
        {
            var elements = new SelraTorElements { CommunicationGroup = "Plant" };
            var client = elements.AddClient("Server1", ClientTypes.Server);
            var controller = DiagramModel.Controller();
            elements.ImportCatalogue(controller);
            var c1 = elements.AddFunctionBlock(controller, "C1", client);
            var c2 = elements.AddFunctionBlock(controller, "C2", client);

            // the level the licence sets: 10 shows the parameters of level 10 and above
            ApplicationLicense.__n1309a81d5310f4a5197476bc(10);
            using (var form = new FrmFunctionBlockSettings(c1))
            {
                form.Show();
                Application.DoEvents();
                var grid = Field<UltraGrid>(form, "ultraGridConfig");
                Assert.Equal(new[] { "Offset", "Label" }, RowNames(grid));
                // a Double row shows its value, not a fixed text
                Assert.Equal(2.5.ToString(), grid.Rows[0].Cells["Value"].Text);

                // edit Offset as the user does: in the cell's editor
                grid.ActiveCell = grid.Rows[0].Cells["Value"];
                grid.PerformAction(UltraGridAction.EnterEditMode);
                grid.Controls.OfType<TextBox>().Single().Text = "7.25";
                grid.PerformAction(UltraGridAction.ExitEditMode);
                Assert.True(form.DataChanged);

                // copy the values for the other block, then OK writes the edit to C1 only
                Field<UltraButton>(form, "ultraButtonCopy").PerformClick();
                Field<UltraButton>(form, "ultraButtonOk").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("7.25", Setting(c1, "Offset"));
            Assert.Equal("2.5", Setting(c2, "Offset"));
            Assert.Equal("2", Setting(c1, "Gain"));

            // developer mode (level 0) shows every parameter; the copied values paste into C2
            ApplicationLicense.__n1309a81d5310f4a5197476bc(0);
            try
            {
                using (var form = new FrmFunctionBlockSettings(c2))
                {
                    form.Show();
                    Application.DoEvents();
                    var grid = Field<UltraGrid>(form, "ultraGridConfig");
                    Assert.Equal(new[] { "Gain", "Offset", "Label" }, RowNames(grid));

                    var paste = Field<UltraButton>(form, "ultraButtonPaste");
                    Assert.True(paste.Enabled);
                    paste.PerformClick();
                    Field<UltraButton>(form, "ultraButtonOk").PerformClick();
                }
                Assert.Equal("7.25", Setting(c2, "Offset"));
            }
            finally
            {
                ApplicationLicense.__n1309a81d5310f4a5197476bc(10);
            }
        }
    }
}
