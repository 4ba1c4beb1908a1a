/*
 * Checks a tile's live-data viewer from start to finish. A TestConfiguration with event-enabled
 * connectors is saved and its connector IDs are read back from the file. A device is set up
 * running that configuration, with connectors.txt holding one "id;type;value" line per connector.
 * The viewer must show those values, write an edited input back to the file and show new values
 * after a restart. It then exports to .xlsx and reads the texts out of the zip, groups rows
 * through a non-public sort to check Expand and Collapse All, and copies a cell.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.PowerboxManager;
using NORREFEN.Tests.EmbeddedMappingGenerator;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;
using static NORREFEN.Tests.PowerboxManager.PowerboxManagerUi;

namespace NORREFEN.Tests.PowerboxManager
{
    /// <summary>
    /// Live data of a tile (FrmLiveDataViewer): the connectors of the running configuration with
    /// the device's values, export to .xlsx, group expand/collapse and copy a cell.
    /// </summary>
    public class LiveDataTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own devices.
        /// </summary>
        private readonly StandInDevices devices = new StandInDevices();
        /// <summary>
        /// Filled through OpenOneTile's out parameter; if it stays null, CloseAfterDevices only
        /// disposes the devices.
        /// </summary>
        private FrmClusterManager form;
        private TestConfiguration configuration;

        public void Dispose()
        {
            // The devices are disposed before the form so that the window can still take replies
            // that are on their way; the configuration is disposed last.
            CloseAfterDevices(form, devices);
            configuration?.Dispose();
        }

        private static UltraGridRow Row(UltraGrid grid, string block, string connector)
        {
            // GetAllNonGroupByRows still reaches the data rows once the grid is grouped. The
            // result is null while no row matches, which is why the waits use ?. on it.
            return grid.Rows.GetAllNonGroupByRows().FirstOrDefault(x => (string)x.Cells["FunctionBlockName"].Value == block && (string)x.Cells["ConnectorName"].Value == connector);
        }

        [Fact]
        public void LiveDataShowsAndExportsTheConnectorValues()
        {
            // A2.Out (output) and A1.In (input) of client Main are sent as events.
            configuration = new TestConfiguration(cfg =>
            {
                cfg.A1.EventMode = SelraTorEventMode.All;
                cfg.A2.EventMode = SelraTorEventMode.All;
                cfg.A1["In"].EventEnabled = true;
                cfg.Elements.CommunicationGroup = "Plant";
            });
            // Reading the saved file back gives the IDs as they were written, which are the IDs
            // the device's copy of the file holds.
            var saved = SelraTorElements.Deserialize(configuration.FileName);
            // Single throws on no match or on several matches, so a wrong configuration fails here
            // rather than later.
            var outId = saved.ElementConnectors.Single(x => x.FunctionBlock.Name == "A2" && x.Catalogue.Name == "Out").IDSimple;
            var inId = saved.ElementConnectors.Single(x => x.FunctionBlock.Name == "A1" && x.Catalogue.Name == "In").IDSimple;

            var a = devices.AddDevice("a", "127.0.13.8", "NodeId=" + configuration.Main.Id, "Configuration=FBCFG001AFC", "EngineState=Running");
            // Slot 1 gives the FBCFG001 names that match the Configuration=FBCFG001AFC the device
            // reports.
            MainWindowTests.AddConfig(a, 1, "Test.cfg", (ushort)configuration.Main.Id);
            // Overwrites the short text that AddConfig wrote as the cfg with the real
            // configuration; the true argument allows the overwrite.
            File.Copy(configuration.FileName, Path.Combine(a, "cfg:", "FBCFG001CFG"), true);
            var connectors = Path.Combine(a, "connectors.txt");
            // Out starts at 7 and In at 0; the wait below looks for the 7.
            File.WriteAllLines(connectors, new[] { outId + ";int;7", inId + ";int;0" });
            var tile = OpenOneTile(devices, out form);
            // Waits until the tile has resolved its current configuration entry before the viewer
            // is opened.
            Assert.True(Pump(() => Field<ConfigEntry>(tile, "CurrentConfigEntry") != null));

            Click(tile, "ViewLiveData");
            FrmLiveDataViewer viewer = null;
            UltraGrid grid = null;
            // The condition keeps reassigning viewer and grid, so once it holds both refer to the
            // open form and its grid. It allows 20000 ms instead of Pump's default of 10000.
            Assert.True(Pump(() => (viewer = Application.OpenForms.OfType<FrmLiveDataViewer>().FirstOrDefault()) != null
                && Row(grid = Field<UltraGrid>(viewer, "ultraWinGrid"), "A2", "Out")?.Cells["EventValue"].Value as string == "7", 20000), "values shown");

            // An input value typed into the grid reaches the device.
            grid.ActiveCell = Row(grid, "A1", "In").Cells["EventValue"];
            // EnterEditMode returns true only if edit mode was entered; the editor is then reached
            // through its private editControl field.
            Assert.True(grid.PerformAction(UltraGridAction.EnterEditMode));
            Field<Control>(grid, "editControl").Text = "5";
            // Leaving edit mode commits the typed 5, which the device must then write into
            // connectors.txt as "id;int;5".
            grid.PerformAction(UltraGridAction.ExitEditMode);
            Assert.True(Pump(() => File.ReadAllLines(connectors).Contains(inId + ";int;5")), "input written");

            // New values on the device show once the engine restarts with the configuration.
            File.WriteAllLines(connectors, new[] { outId + ";int;9", inId + ";int;5" });
            Click(tile, "RestartEngine");
            Assert.True(Pump(() => Row(grid, "A2", "Out")?.Cells["EventValue"].Value as string == "9", 20000), "values updated");

            // Export to .xlsx, read back.
            var xlsx = Path.Combine(devices.Folder, "live.xlsx");
            // The handler is armed before the click because the save dialog is modal. Its timer
            // fires inside the dialog's own message loop.
            AnswerFileDialog(xlsx);
            Field<UltraButton>(viewer, "exportToExcel").PerformClick();
            Assert.True(File.Exists(xlsx));
            // The workbook's texts, read back from its parts (shared strings and inline values).
            var texts = new List<string>();
            // An .xlsx file is a zip archive. Only the xml parts under xl/ are read, and every
            // leaf t or v element is collected, so a value counts whether it is stored as a shared
            // string or inline.
            using (var workbook = Ionic.Zip.ZipFile.Read(xlsx))
                foreach (var entry in workbook.Entries.Where(x => x.FileName.StartsWith("xl/", StringComparison.Ordinal) && x.FileName.EndsWith(".xml", StringComparison.Ordinal)))
                    using (var reader = entry.OpenReader())
                        texts.AddRange(XDocument.Load(reader).Descendants().Where(x => (x.Name.LocalName == "t" || x.Name.LocalName == "v") && !x.HasElements).Select(x => x.Value));
            Assert.Contains("A2", texts);
            Assert.Contains("9", texts);

            // Grouped by block as the header's "group by" does, Expand All and Collapse All open
            // and close the groups.
            var band = grid.DisplayLayout.Bands[0];
            // Calls UltraGridBase's non-public ChangeSort with the band and the FunctionBlockName
            // column. Afterwards the top-level rows are group-by rows, which the casts below rely
            // on.
            typeof(UltraGridBase).GetMethod("ChangeSort", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(grid, new object[] { band, new List<UltraGridColumn> { band.Columns["FunctionBlockName"] }, band.Columns["FunctionBlockName"], false, true });
            Field<UltraButton>(viewer, "expandAllUltraButton").PerformClick();
            // Each top-level row is cast to UltraGridGroupByRow; a row that is not a group row
            // fails the test with a cast exception.
            Assert.All(grid.Rows.Cast<UltraGridRow>(), x => Assert.True(((UltraGridGroupByRow)x).Expanded));
            Field<UltraButton>(viewer, "collapseAllUltraButton").PerformClick();
            Assert.All(grid.Rows.Cast<UltraGridRow>(), x => Assert.False(((UltraGridGroupByRow)x).Expanded));

            // Copy of the cell the right mouse button was pressed on.
            typeof(FrmLiveDataViewer).GetField("rightMouseButtonCell", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(viewer, Row(grid, "A2", "Out").Cells["EventComment"]);
            Row(grid, "A2", "Out").Cells["EventComment"].Value = "Pressure";
            Field<ToolStripMenuItem>(viewer, "miCopy").PerformClick();
            Assert.Equal("Pressure", Clipboard.GetText());
            // Closed here so that the viewer is gone before Dispose disposes the main window.
            viewer.Close();
        }
    }
}
