/*
 * Checks how the container generator treats CAN-Out blocks, on configurations that
 * TestConfiguration builds with an optional callback adding blocks and wizard properties to client
 * Main. A CAN signal can be kept in two forms: the legacy DeviceDescription object, which
 * LoadLegacyModel returns, or a CANConfigModel serialized to XML. With only the legacy form,
 * GenerateContainer writes no CANCfg.bin. With the XML form it writes one holding the device PID
 * and one record per input of the CAN-Out block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.CANConfguration;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.Data.Embedded.FileContainer;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using Xunit;

namespace NORREFEN.Tests.EmbeddedMappingGenerator
{
    public class CanConfigurationTests
    {
        /// <summary>
        /// Adds a CAN-Out block to client Main whose signal is kept in the legacy form (the
        /// device description) only.
        /// </summary>
        private static void AddLegacyCanBlock(TestConfiguration cfg)
        {
            // The catalogue must be imported before a block can be added from it; AssignClient
            // then puts the block on Main.
            SelraTorFunctionBlockCatalogue canOut = TestConfiguration.CreateCatalogue(SaveLoadHelper.CANOutCatalogueName);
            cfg.Elements.ImportCatalogue(canOut);
            SelraTorFunctionBlock block = cfg.Elements.AddFunctionBlock(canOut, "CanOut1");
            cfg.Elements.AssignClient(cfg.Main, block);

            DeviceDescription description = new DeviceDescription();
            // FunctionBlockId ties the signal to the new block.
            description.CANSignals.Add(new CANSignal_Out_SIG { Name = "Speed", Identifier = 0x123, StartBit = 0, Length = 16, FunctionBlockId = block.ID });
            cfg.Main.SetWizardProperty(DeviceDescription.PropertyName, description);
        }

        [Fact]
        public void LegacyCanBlock_GivesTheUploadWarningCondition_AndNoCanFileIsGenerated()
        {
            using (TestConfiguration cfg = new TestConfiguration(AddLegacyCanBlock))
            {
                string error;
                SelraTorClient client = Generator.GetClient(cfg.FileName, cfg.Main.Id, out error);

                // The condition under which 010 warns that CAN-In and -Out blocks are disabled.
                Assert.Single(SaveLoadHelper.GetListOfCANBlocks(client));
                // GetListOfCANBlocks finds the one block, and LoadLegacyModel returns its signal
                // with identifier 0x123.
                Assert.Equal(0x123u, SaveLoadHelper.LoadLegacyModel(client).Single().Identifier);

                string container = Path.Combine(cfg.Folder, "Main.AFC");
                // Generation still succeeds (on failure error would be shown as the assertion
                // message), and CANCfg.bin is simply left out.
                Assert.True(Generator.GenerateContainer(client, container, false, out error), error);
                Assert.DoesNotContain(FileContainer.Read(container, Globals.FileContainerVersion), e => e.IndexEntry.Name == "CANCfg.bin");
            }
        }

        [Fact]
        public void ClientWithoutCanBlocks_GivesNoWarningCondition()
        {
            using (TestConfiguration cfg = new TestConfiguration())
            {
                string error;
                SelraTorClient client = Generator.GetClient(cfg.FileName, cfg.Main.Id, out error);

                // Without CAN blocks the list is empty and the legacy model is null rather than
                // empty.
                Assert.Empty(SaveLoadHelper.GetListOfCANBlocks(client));
                Assert.Null(SaveLoadHelper.LoadLegacyModel(client));
            }
        }
   
        [Fact]
        public void CanModel_GivesCanFileWithDevicePidAndImageOffsetsOfCanOutBlockInputs()
        {
            string savedSettingsFile = PBXInformation.SettingsFileName;
            // Set inside the configuration callback so the model's signals can carry the block's
            // ID.
            SelraTorFunctionBlock canBlock = null;
            using (TestConfiguration cfg = new TestConfiguration(c =>
            {
                SelraTorFunctionBlockCatalogue canOut = TestConfiguration.CreateCatalogue(SaveLoadHelper.CANOutCatalogueName);
                c.Elements.ImportCatalogue(canOut);
                canBlock = c.Elements.AddFunctionBlock(canOut, "CanOut1");
                c.Elements.AssignClient(c.Main, canBlock);

                CANConfigModel model = new CANConfigModel();
                model.Signals.Add(new CANSignal_Out_SIG { Name = "Speed", Identifier = 0x123, StartBit = 8, Length = 16, FunctionBlockId = canBlock.ID });
                // Has no FunctionBlockId, so it matches no block and yields no record; the file
                // below holds only 0x123 records.
                model.Signals.Add(new CANSignal_Out_SIG { Name = "Unused", Identifier = 0x124 });
                using (StringWriter writer = new StringWriter())
                {
                    // The model is stored as its XML text under CANConfigModel.PropertyName, not
                    // as an object.
                    new XmlSerializer(typeof(CANConfigModel)).Serialize(writer, model);
                    c.Main.SetWizardProperty(CANConfigModel.PropertyName, writer.ToString());
                }
            }))
            {
                try
                {
                    // SettingsFileName is static, so it is pointed into the configuration's folder
                    // here and restored in finally for later tests.
                    PBXInformation.SettingsFileName = Path.Combine(cfg.Folder, "PBXInformation.xml");
                    // PID 7 for client Main; the file begins with this PID.
                    PBXInformation.Infos.Add(new PBXInformation { Name = "Front", IP = IPAddress.Loopback, PID = 7, ClientId = cfg.Main.Id });

                    string error;
                    SelraTorClient client = Generator.GetClient(cfg.FileName, cfg.Main.Id, out error);
                    // With the XML form present, no legacy model is reported.
                    Assert.Null(SaveLoadHelper.LoadLegacyModel(client));

                    string container = Path.Combine(cfg.Folder, "Main.AFC");
                    Assert.True(Generator.GenerateContainer(client, container, false, out error), error);
                    byte[] data = FileContainer.Read(container, Globals.FileContainerVersion).Single(e => e.IndexEntry.Name == "CANCfg.bin").Data;

                    // PID 7, then one entry per input (In, Setting) of the CAN-Out block, which
                    // runs third, after the 4-byte cache and two 520-byte block images.
                    using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
                    {
                        // Layout: UInt16 PID, UInt16 record count, then per record a UInt32
                        // identifier, UInt16 start bit, UInt16 length and UInt32 image offset, 12
                        // bytes each.
                        Assert.Equal(7, reader.ReadUInt16());
                        Assert.Equal(2, reader.ReadUInt16());
                        // The third block starts at 4 + 520 + 520 = 1044, where In lies; Setting
                        // follows the 4-byte In at 1048.
                        foreach (uint offset in new uint[] { 1044, 1048 })
                        {
                            Assert.Equal(0x123u, reader.ReadUInt32());
                            Assert.Equal(8, reader.ReadUInt16());
                            Assert.Equal(16, reader.ReadUInt16());
                            Assert.Equal(offset, reader.ReadUInt32());
                        }
                        // 4 + 2 × 12 = 28 bytes, so the file ends right after the second record.
                        Assert.Equal(data.Length, reader.BaseStream.Position);
                    }
                }
                finally
                {
                    PBXInformation.SettingsFileName = savedSettingsFile;
                }
            }
        }
    }
}
