using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using NORREFEN.SelraTor.PowerboxManager;
using NORREFEN.Tests.EmbeddedMappingGenerator;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;
using static NORREFEN.Tests.PowerboxManager.PowerboxManagerUi;

namespace NORREFEN.Tests.PowerboxManager
{
    /// <summary>
    /// The error log of a tile (FrmErrorLog): the fault texts come from the FaultMemory.xml of the
    /// running configuration, and the timer keeps the grid up to date with the device's log.
    /// </summary>
    public class ErrorLogViewTests : IDisposable
    {
        private readonly StandInDevices devices = new StandInDevices();
        private FrmClusterManager form;
        private TestConfiguration configuration;

        public void Dispose()
        {
            CloseAfterDevices(form, devices);
            configuration?.Dispose();
        }

        [Fact]
        public void ErrorLogShowsTheFaultTextsOfTheConfigurationAndFollowsTheDevice()
        {
            // The fault texts are a property of the client, under the key the manager reads them by.
            var faults = new FaultMemory
            {
                Locations = new FaultMemoryLocations { Default = "Unknown location", ErrorLocationDefinition = new[] { new FaultMemoryLocationsErrorLocationDefinition { Value = 3, Desc = "Pump motor" } } },
                Types = new FaultMemoryTypes { ErrorTypeDefinition = new[] { new FaultMemoryTypesErrorTypeDefinition { Value = 4, Desc = "Over current" } } },
                Information = new FaultMemoryInformation
                {
                    ErrorType = new[]
                    {
                        new FaultMemoryInformationErrorType
                        {
                            Value = 4,
                            ErrorLocations = new[] { new FaultMemoryInformationErrorTypeErrorLocations { ErrorText = "Check the motor wiring.", ErrorLocation = new[] { new FaultMemoryInformationErrorTypeErrorLocationsErrorLocation { Start = 1, End = 5 } } } }
                        }
                    }
                }
            };
            configuration = new TestConfiguration(cfg => cfg.Main.SetWizardProperty("cw3155134411", faults));

            var a = devices.AddDevice("a", "127.0.13.6", "NodeId=" + configuration.Main.Id, "Configuration=FBCFG001AFC", "EngineState=Running");
            MainWindowTests.AddConfig(a, 1, "Test.cfg", (ushort)configuration.Main.Id);
            File.Copy(configuration.FileName, Path.Combine(a, "cfg:", "FBCFG001CFG"), true);
            File.WriteAllLines(Path.Combine(a, "errorlog.txt"), new[] { "3;4;2024-01-02T03:04:05Z;1500;2;1" });
            var tile = OpenOneTile(devices, out form);
            Assert.True(Pump(() => Field<ConfigEntry>(tile, "CurrentConfigEntry") != null));

            Click(tile, "ReadErrorLog");
            FrmErrorLog log = null;
            Assert.True(Pump(() => (log = Application.OpenForms.OfType<FrmErrorLog>().FirstOrDefault()) != null && Field<UltraGrid>(log, "ugErrors").Rows.Count == 1, 20000));
            var row = Field<UltraGrid>(log, "ugErrors").Rows[0];
            Assert.Equal("Pump motor", row.Cells["Location"].Value);
            Assert.Equal("Over current", row.Cells["Type"].Value);
            Assert.Equal("Check the motor wiring.", row.Cells["Info"].Value);
            Assert.Equal(1.5, row.Cells["Duration"].Value);

            // A new entry on the device reaches the grid with the next tick of the timer; an id
            // the file does not name gets the default text.
            File.AppendAllLines(Path.Combine(a, "errorlog.txt"), new[] { "9;4;2024-01-02T03:04:06Z;200;1;0" });
            Assert.True(Pump(() => Field<UltraGrid>(log, "ugErrors").Rows.Count == 2, 5000));
            Assert.StartsWith("Unknown location", (string)Field<UltraGrid>(log, "ugErrors").Rows.Cast<UltraGridRow>().Single(x => (ushort)x.Cells["LocationId"].Value == 9).Cells["Location"].Value);
            log.Close();
        }
    }
}
