/*
 * Tests three helpers. The first saves the list of known devices to a settings XML file and loads
 * it back. The second reads typed XML out of a client's wizard property. The third rewrites type
 * names from an older assembly so they bind to current types. PBXInformation keeps its settings
 * path and its device list in static members, so the first test points the path at a temporary
 * folder and puts the old path back in its finally block. The other two tests build their own data
 * and share nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.Elements.Events;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using Xunit;

namespace NORREFEN.Tests.EmbeddedMappingGenerator
{
    public class PBXCommonTests
    {
        [Fact]
        public void PBXInformation_KnownDevicesAreSavedToAndLoadedFromSettingsFile()
        {
            // The path is static, so it is saved here. Otherwise later tests in the same process
            // would keep reading the temporary file.
            string savedSettingsFile = PBXInformation.SettingsFileName;
            // The "N" format gives 32 hex digits without hyphens, so each run gets its own folder.
            string folder = Path.Combine(Path.GetTempPath(), "h007-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The folder does not exist yet, so there is no file for the list to come from,
                // and only the default entry is present.
                PBXInformation.SettingsFileName = Path.Combine(folder, "PBXInformation.xml");
                // Without a file there is one default position, without an address.
                Assert.True(PBXInformation.Infos.Single().IsDefault);

                // This entry is added beside the default one, so the saved file should hold two
                // entries.
                PBXInformation.Infos.Add(new PBXInformation { Name = "Rear", IP = IPAddress.Loopback, PID = 3, ClientId = 2 });
                PBXInformation.Save();

                // Assigning the same path again is expected to make Infos reflect the saved file.
                // A count of 2 shows that the default entry was written too.
                PBXInformation.SettingsFileName = Path.Combine(folder, "PBXInformation.xml");
                PBXInformation rear = PBXInformation.Infos.Single(x => x.IP.Equals(IPAddress.Loopback));
                Assert.Equal(2, PBXInformation.Infos.Count);
                // Comparing boxed values needs exact types, so PID is written as (ushort)3 and
                // ClientId as an int. DisplayFormat is the name followed by the address in
                // parentheses.
                Assert.Equal(new object[] { "Rear", (ushort)3, 2, false, "Rear (127.0.0.1)" },
                    new object[] { rear.Name, rear.PID, rear.ClientId, rear.IsDefault, rear.DisplayFormat });
            }
            finally
            {
                PBXInformation.SettingsFileName = savedSettingsFile;
                // The folder exists only if Save created it, so a failure before Save leaves
                // nothing to delete.
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ReadPropertyFromClient_ReadsFaultMemoryXml_AndGivesNullForOtherXml()
        {
            SelraTorElements elements = new SelraTorElements();
            SelraTorClient client = elements.AddClient("Main", ClientTypes.MiniServer);
            // One location (1), one type (2) and one information entry, which gives type 2 the
            // text and the location range 1 to 5.
            client.SetWizardProperty("FaultMemory",
                "<FaultMemory><Locations Default=\"Unknown location\"><ErrorLocationDefinition Value=\"1\" Desc=\"Engine\" /></Locations>" +
                "<Types><ErrorTypeDefinition Value=\"2\" Desc=\"Overheat\" /></Types>" +
                "<Information><ErrorType Value=\"2\"><ErrorLocations ErrorText=\"Check cooling\"><ErrorLocation Start=\"1\" End=\"5\" /></ErrorLocations></ErrorType></Information></FaultMemory>");
            // Holds valid XML whose root element is not FaultMemory.
            client.SetWizardProperty("Other", "<Other />");

            FaultMemory faultMemory = SaveLoadHelper.ReadPropertyFromClient<FaultMemory>("FaultMemory", client);
            Assert.Equal("Unknown location", faultMemory.Locations.Default);
            Assert.Equal("Engine", faultMemory.Locations.ErrorLocationDefinition.Single(d => d.Value == 1).Desc);
            Assert.Equal("Overheat", faultMemory.Types.ErrorTypeDefinition.Single().Desc);
            FaultMemoryInformationErrorTypeErrorLocations locations = faultMemory.Information.ErrorType.Single(t => t.Value == 2).ErrorLocations.Single();
            Assert.Equal("Check cooling", locations.ErrorText);
            // Start and End are ushort values, so the expected array uses that element type.
            Assert.Equal(new ushort[] { 1, 5 }, new[] { locations.ErrorLocation[0].Start, locations.ErrorLocation[0].End });

            Assert.Null(SaveLoadHelper.ReadPropertyFromClient<FaultMemory>("Other", client));
            Assert.Null(SaveLoadHelper.ReadPropertyFromClient<FaultMemory>("Missing", client));
        }

        /// <summary>
        /// In the second data row, this assembly name appears inside the generic argument, not as
        /// the outer assembly.
        /// </summary>
        private const string LegacyAssembly = "NORREFEN.SelraTor.Data.PBXCommon, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null";

        [Theory]
        [InlineData(LegacyAssembly, "NORREFEN.SelraTor.Data.PBXCommon.PST.DeviceDescription", typeof(DeviceDescription))]
        [InlineData("mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089",
            "System.Collections.Generic.List`1[[NORREFEN.SelraTor.Data.PBXCommon.CANDataModel.CANSignal, " + LegacyAssembly + "]]",
            typeof(System.Collections.Generic.List<NORREFEN.SelraTor.Data.PBXCommon.CANDataModel.CANSignal>))]
        public void DeviceDescription_CustomBindToType_BindsTypesOfFormerPBXCommonAssembly(string assemblyName, string typeName, Type expected)
        {
            // CustomBindToType is expected to change the assembly and type names in place on these
            // event arguments.
            CustomBindToTypeEventArgs e = new CustomBindToTypeEventArgs(assemblyName, typeName);

            DeviceDescription.CustomBindToType(e);

            // Passing true for throwOnError makes a name that cannot be resolved fail the test
            // with an exception rather than a null.
            Assert.Equal(expected, Type.GetType(e.TypeName + ", " + e.AssemblyName, true));
        }
    }
}
