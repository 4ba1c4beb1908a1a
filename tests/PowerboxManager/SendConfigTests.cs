/*
 * Checks Send config and Send config and Start from a tile. OpenTile builds a TestConfiguration,
 * points PBXInformation at a settings file in the devices folder with one position that maps the
 * device's address to Main's client, and then opens the tile. The theory runs both commands with
 * slot 1 already taken, answers the file dialog with the cfg, and checks what arrives in slot 2.
 * The other test adds a CAN-Out block and declines the warning, after which nothing may arrive.
 * Dispose puts PBXInformation's static state back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using NORREFEN.SelraTor.PowerboxManager;
using NORREFEN.Tests.EmbeddedMappingGenerator;
using NORREFEN.Tests.PowerboxDevice;
using Xunit;
using static NORREFEN.Tests.PowerboxManager.PowerboxManagerUi;

namespace NORREFEN.Tests.PowerboxManager
{
    /// <summary>
    /// Send config, and Send config and Start, from a tile: a .cfg made with 009's model is
    /// picked, the device's client of it is made into a container in the free slot, and the
    /// container, meta file and cfg arrive in the device's cfg: folder.
    /// </summary>
    public class SendConfigTests : IDisposable
    {
        private readonly StandInDevices devices = new StandInDevices();
        /// <summary>
        /// Keeps the static settings file name as it was before the test, so Dispose can put it
        /// back.
        /// </summary>
        private readonly string positions = PBXInformation.SettingsFileName;
        private FrmClusterManager form;
        private TestConfiguration configuration;

        public void Dispose()
        {
            CloseAfterDevices(form, devices);
            configuration?.Dispose();
            // PBXInformation is static; restoring the file name and clearing Infos keeps this
            // test's position out of other tests.
            PBXInformation.SettingsFileName = positions;
            PBXInformation.Infos.Clear();
        }

        private ClientInformationControl OpenTile(string address, Action<TestConfiguration> modify = null)
        {
            configuration = new TestConfiguration(modify);
            // The device's client is the one of its position.
            PBXInformation.SettingsFileName = Path.Combine(devices.Folder, "PBXInformation.xml");
            PBXInformation.Infos.Clear();
            // The address must equal the device's address, or the tile finds no position; PID 1
            // and Main's ID make up the position's client.
            PBXInformation.Infos.Add(new PBXInformation { Name = "Test", IP = IPAddress.Parse(address), PID = 1, ClientId = configuration.Main.Id });
            var tile = OpenOneTile(devices, out form);
            // Waits for the tile to list the device's configurations, so that the free slot is
            // known before a send.
            Assert.True(Pump(() => Field<List<ConfigEntry>>(tile, "ConfigEntries") != null));
            return tile;
        }

        private string[] Messages()
        {
            return Field<UltraListView>(form, "ultraListView").Items.Cast<UltraListViewItem>().Select(x => x.SubItemValues[0] as string).ToArray();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SendConfigPutsTheTripleInTheFreeSlot(bool start)
        {
            // The address given here must also be passed to OpenTile.
            var a = devices.AddDevice("a", start ? "127.0.13.2" : "127.0.13.3", "NodeId=12");
            // Occupies slot 1, so the free slot the send must use is 2.
            MainWindowTests.AddConfig(a, 1, "Pumps", 12);
            var tile = OpenTile(start ? "127.0.13.2" : "127.0.13.3");

            // Armed before the click so that the modal file dialog gets the configuration's path.
            AnswerFileDialog(configuration.FileName);
            Click(tile, start ? "UploadStartConfig" : "UploadConfig");

            var cfg = Path.Combine(a, "cfg:");
            Assert.True(Pump(() => Messages().Any(x => x.Contains("Configuration has been successfully sent.")), 20000));
            // The cfg must arrive byte for byte unchanged.
            Assert.Equal(File.ReadAllBytes(configuration.FileName), File.ReadAllBytes(Path.Combine(cfg, "FBCFG002CFG")));
            var meta = ConfigEntry.Load(Path.Combine(cfg, "FBCFG002VCM"));
            Assert.Equal("Test.cfg", meta.ConfigName);
            Assert.Equal("FBCFG002AFC", meta.ContainerName);
            Assert.Equal((ushort)configuration.Main.Id, meta.ClusterNodeId);
            // The container is made from the configuration, so only a non-empty file is required.
            Assert.True(new FileInfo(Path.Combine(cfg, "FBCFG002AFC")).Length > 0);

            if (start)
            {
                // The device lists the new configuration, and the engine starts with it.
                Assert.True(Pump(() => File.ReadAllLines(Path.Combine(a, "device.ini")).Contains("EngineState=Running"), 20000));
                Assert.Contains("Configuration=FBCFG002AFC", File.ReadAllLines(Path.Combine(a, "device.ini")));
            }
        }

        [Fact]
        public void SendConfigWithALegacyCanBlockWarnsAndStopsWhenDeclined()
        {
            // There is no AddConfig here, so any file in cfg: afterwards would have come from the
            // send.
            var a = devices.AddDevice("a", "127.0.13.4", "NodeId=12");
            var tile = OpenTile("127.0.13.4", cfg =>
            {
                var canOut = TestConfiguration.CreateCatalogue(SaveLoadHelper.CANOutCatalogueName);
                cfg.Elements.ImportCatalogue(canOut);
                var block = cfg.Elements.AddFunctionBlock(canOut, "CanOut1");
                cfg.Elements.AssignClient(cfg.Main, block);
                var description = new DeviceDescription();
                // One 16-bit CAN-out signal bound to the new block through its ID, stored as
                // Main's device description.
                description.CANSignals.Add(new CANSignal_Out_SIG { Name = "Speed", Identifier = 0x123, StartBit = 0, Length = 16, FunctionBlockId = block.ID });
                cfg.Main.SetWizardProperty(DeviceDescription.PropertyName, description);
            });

            var warnings = new List<string>();
            AnswerFileDialog(configuration.FileName);
            // Answers No and records the box's text.
            AnswerMessageBox(DialogResult.No, warnings);
            Click(tile, "UploadConfig");

            Assert.True(Pump(() => warnings.Count == 1));
            Assert.Contains("all CAN-In and -Out Blocks are disabled", warnings[0]);
            // Pumps a full second with a condition that never holds, giving a send the chance to
            // happen before the folder is checked.
            Pump(() => false, 1000);
            Assert.Empty(Directory.GetFiles(Path.Combine(a, "cfg:")));
        }
    }
}
