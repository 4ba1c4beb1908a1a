/*
 * Tests the SelraTor data services. Block settings are converted between DataTable, XML and pipe
 * string and filtered by security level, and settings limits are validated. Further tests cover
 * placeholder descriptions, connection strings, binary saving of link and replace definitions,
 * pooling on links, encryption with the app configuration file, and license validation. Most tests
 * start from SelraTorModel.Project or from a small catalogue with one client.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Definitions;
using NORREFEN.SelraTor.Data.Elements;
using Xunit;

namespace NORREFEN.Tests.SelraTorData
{
    public class ServiceTests
    {
        [Fact]
        public void FunctionBlockSettingsConvertBetweenTableXmlAndPipeStringAndFilterBySecurityLevel()
        {
            using (var table = SelraTorModel.AdderSettings())
            {
                // The values are joined in row order with '|': Gain 2, Offset 2.5, Label abc.
                var pipe = SelraTorFunctionBlockConfiguration.GetPipeStringFromDataTable(table);
                Assert.Equal("2|2.5|abc", pipe);

                var xml = SelraTorFunctionBlockConfiguration.GetXmlStringFromDataTable(table);
                // The XML holds the same values, so the pipe string read back from it matches.
                Assert.Equal(pipe, SelraTorFunctionBlockConfiguration.GetPipeStringFromXmlString(xml));
                using (var fromXml = SelraTorFunctionBlockConfiguration.GetSettingDataTable(xml))
                    Assert.Equal(new[] { "Gain", "Offset", "Label" }, fromXml.Rows.Cast<DataRow>().Select(r => (string)r[SelraTorFunctionBlockConfiguration.ColumnName]));
            }

            var elements = SelraTorModel.Project();
            var a1 = elements.GetFunctionBlockByName("A1");

            // Writing the pipe string changes the block's settings, and the Parameter output's
            // default value carries the same string.
            SelraTorFunctionBlockConfiguration.SetSettingPipeString(a1, "7|1.5|xyz");
            Assert.Equal("7|1.5|xyz", SelraTorFunctionBlockConfiguration.GetSettingPipeString(a1));
            Assert.Equal("7|1.5|xyz", a1["Parameter", false].DefaultValue);
            // The values come back typed by data type: Gain as long 7, Offset as double 1.5, Label
            // as string.
            using (var settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(a1))
                Assert.Equal(new object[] { 7L, 1.5, "xyz" }, settings.Rows.Cast<DataRow>().Select(r => r[SelraTorFunctionBlockConfiguration.ColumnValue]));

            // Two values for three settings throw FormatException.
            Assert.Throws<FormatException>(() => SelraTorFunctionBlockConfiguration.SetSettingPipeString(a1, "1|2"));

            // Lists the names of the settings visible at a level, joined with commas.
            string Names(int level) => string.Join(",", SelraTorFunctionBlockConfiguration.GetSettingParameters(level, a1)
                .Select(r => (string)r[SelraTorFunctionBlockConfiguration.ColumnName]));
            // A setting is listed when its security level is at least the one asked for. Level 5
            // lists all three (5, 10, 20), level 10 drops Gain, level 20 keeps only Label and
            // level 21 lists none.
            Assert.Equal("Gain,Offset,Label", Names(5));
            Assert.Equal("Offset,Label", Names(10));
            Assert.Equal("Label", Names(20));
            Assert.Equal(string.Empty, Names(21));
        }

        [Fact]
        public void SettingsStoredWithTextValuesKeepTheirColumnsAndUmlauts()
        {
            string xml;
            using (var table = SelraTorFunctionBlockConfiguration.CreateSettingDataTable())
            {
                // The Value column is switched to string, so the values are stored as text.
                table.Columns[SelraTorFunctionBlockConfiguration.ColumnValue].DataType = typeof(string);
                // The name contains an umlaut, and a Long setting gets the text value "7".
                SelraTorModel.AddSetting(table, "Verstärkung", "7", SelraTorDataType.Long, 20);
                // An optional column is set to check that it survives the XML round trip.
                table.Rows[0][SelraTorFunctionBlockConfiguration.ColumnMaximum] = 9.0;
                xml = SelraTorFunctionBlockConfiguration.GetXmlStringFromDataTable(table);
            }

            using (var settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(xml))
            {
                // After the XML is read, Maximum comes back as a double and the security level as
                // a byte.
                Assert.Equal(9.0, settings.Rows[0][SelraTorFunctionBlockConfiguration.ColumnMaximum]);
                Assert.Equal((byte)20, settings.Rows[0][SelraTorFunctionBlockConfiguration.ColumnSecurityLevel]);
            }

            // The text value "7" gives the pipe string "7".
            Assert.Equal("7", SelraTorFunctionBlockConfiguration.GetPipeStringFromXmlString(xml));
        }

        [Fact]
        public void SettingLimitsAcceptNumericYesNoAndTheWholeLongRange()
        {
            // Boolean limits of 0 to 1 accept the numeric forms 1 and 0.
            Assert.True(StringTool.ValidateLimits(SelraTorDataType.Boolean, "1", 0, 1));
            Assert.True(StringTool.ValidateLimits(SelraTorDataType.Boolean, "0", 0, 1));
            // Limits equal to the Long type's own minimum and maximum must still accept 42.
            Assert.True(StringTool.ValidateLimits(SelraTorDataType.Long, "42",
                StringTool.GetDataTypeMinimum(SelraTorDataType.Long), StringTool.GetDataTypeMaximum(SelraTorDataType.Long)));
        }

        [Fact]
        public void ConnectorDescriptionShowsTheBlockSettings()
        {
            var a1 = SelraTorModel.Project().GetFunctionBlockByName("A1");

            // The placeholders refer to the block's settings by number. With Gain 2, Offset 2.5
            // and Label abc, {1} gives 2 and {3} gives abc, so the numbering starts at 1 with
            // Gain.
            a1["In1"].Description = "Gain {1}, label {3}";

            Assert.Equal("Gain 2, label abc", a1["In1"].Description);
        }

        [Fact]
        public void ConnectionStringBuildsAndParsesAddresses()
        {
            var elements = SelraTorModel.Project();
            var connector = elements.GetFunctionBlockByName("A2")["In1"];

            // The address has the form group.catalogue.block.connector, built from the project's
            // group "Plant".
            var address = ConnectionString.GetConnectionString(connector);

            Assert.Equal("Plant.Adder.A2.In1", address);
            Assert.Equal("Plant", ConnectionString.GetCommunicationGroup(address));
            Assert.Equal("Adder", ConnectionString.GetFunctionBlockCatalogueName(address));
            Assert.Equal("A2", ConnectionString.GetFunctionBlockName(address));
            Assert.Equal("In1", ConnectionString.GetConnectorName(address));
            // The parts are trimmed, so " G " becomes "G".
            Assert.Equal("G.Cat.FB.Con", ConnectionString.GetConnectionString(" G ", "Cat", "FB", "Con"));
            // An address with only three parts is not valid.
            Assert.False(ConnectionString.TryValidateFormat("G.Cat.FB"));
            Assert.Throws<FormatException>(() => ConnectionString.GetConnectorName("G.Cat.FB"));
            // A blank connector name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => ConnectionString.GetConnectionString("G", "Cat", "FB", " "));
        }

        /// <summary>
        /// Round trips an object through BinaryFormatter in memory. The binder passed in resolves
        /// the types on deserialisation.
        /// </summary>
        private static T SaveAndLoad<T>(T definition, System.Runtime.Serialization.SerializationBinder binder)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, definition);
                // Rewinding is needed, because otherwise Deserialize would start reading at the
                // end of the stream.
                stream.Position = 0;
                return (T)new BinaryFormatter { Binder = binder }.Deserialize(stream);
            }
        }

        [Fact]
        public void LinkAndReplaceDefinitionsAreSavedAndApplied()
        {
            var elements = SelraTorModel.Project();
            var display = new SelraTorFunctionBlockCatalogue("Logic", "Display");
            display.AddConnector("Value", true, SelraTorDataType.Double, "0");
            display.AddConnector("Shown", true, SelraTorDataType.Double, "0");
            elements.ImportCatalogue(display);

            var a1 = elements.GetFunctionBlockByName("A1");
            // D1 and D2 are added without a client, unlike the model's blocks.
            var d1 = elements.AddFunctionBlock(display, "D1");
            elements.AddVariable(a1["Out", false], d1["Value"]);

            // The link definition learnt from A1 -> D1 is saved, loaded and applied to another pair.
            var link = SaveAndLoad(LinkDefinition.Create("Show sum", "adder to display", a1, d1), new LinkDefinitionBinder());
            var a2 = elements.GetFunctionBlockByName("A2");
            var d2 = elements.AddFunctionBlock(display, "D2");
            Assert.Equal("Show sum", link.Name);
            // The loaded definition matches the same connector pair on other blocks of the same
            // catalogues: Out to Value, but not Out to Shown.
            Assert.True(link.ValidateDefinitionExist(a2["Out", false], d2["Value"]));
            Assert.False(link.ValidateDefinitionExist(a2["Out", false], d2["Shown"]));

            // The replace definition is saved, loaded and applied to the whole adder catalogue.
            var adderPro = SelraTorModel.Adder("Logic", "AdderPro");
            var adder = elements.GetCatalogueByName("Logic.Adder");
            var replace = SaveAndLoad(EditingTests.AdderToAdderPro(adder, adderPro), new ReplaceDefinitionBinder());

            // No blocks are passed. The asserts expect every adder block to be moved to AdderPro
            // and the adder to be no longer in use.
            elements.ReplaceCatalogue(replace);

            Assert.All(elements.ElementFunctionBlocks.Where(f => f.Name.StartsWith("A")), f => Assert.Equal("AdderPro", f.Catalogue.Name));
            Assert.False(elements.ValidateCatalogueInUse(adder));
            // A1's link to D1 stays, now under the AdderPro name.
            Assert.Contains("Plant.AdderPro.A1.Out -> Plant.Display.D1.Value", SelraTorModel.Links(elements));
        }

        [Theory]
        [InlineData("B", SelraTorPoolingMode.And, true, false, false)]
        [InlineData("B", SelraTorPoolingMode.Or, true, false, true)]
        [InlineData("D", SelraTorPoolingMode.Max, 2.5, 7.0, 7.0)]
        [InlineData("D", SelraTorPoolingMode.Avg, 2.5, 7.5, 5.0)]
        [InlineData("S", SelraTorPoolingMode.ConCat, "ab", "cd", "abcd")]
        public void PoolingCombinesTheLinkedValues(string input, SelraTorPoolingMode mode, object value1, object value2, object expected)
        {
            // Each type has an input and an output of the same name, and the indexer's bool
            // argument picks between them, with false giving the output.
            var mixer = new SelraTorFunctionBlockCatalogue("Logic", "Mixer");
            mixer.AddConnector("B", true, SelraTorDataType.Boolean, StringTool.False);
            mixer.AddConnector("D", true, SelraTorDataType.Double, "0");
            mixer.AddConnector("S", true, SelraTorDataType.String, "");
            mixer.AddConnector("B", false, SelraTorDataType.Boolean, StringTool.False);
            mixer.AddConnector("D", false, SelraTorDataType.Double, "0");
            mixer.AddConnector("S", false, SelraTorDataType.String, "");

            var elements = new SelraTorElements { CommunicationGroup = "Plant" };
            var client = elements.AddClient("Server1", ClientTypes.Server);
            elements.ImportCatalogue(mixer);
            var m1 = elements.AddFunctionBlock(mixer, "M1", client);
            var m2 = elements.AddFunctionBlock(mixer, "M2", client);
            var m3 = elements.AddFunctionBlock(mixer, "M3", client);

            var target = m3[input];
            target.PoolingMode = mode;
            // The target starts at a value other than the expected one (the negated bool, 0.0 or
            // empty), so an unpooled target fails the check.
            target.Value = expected is bool b ? (object)!b : expected is double ? (object)0.0 : string.Empty;

            var link1 = elements.AddVariable(m1[input, false], target);
            var link2 = elements.AddVariable(m2[input, false], target);
            // The values and changed flags are set on the links themselves, as if both sources had
            // just delivered.
            link1.Value = value1;
            link2.Value = value2;
            link1.IsChanged = link2.IsChanged = true;

            // Worked rows: And of true and false gives false, Or gives true, Max of 2.5 and 7.0
            // gives 7.0, Avg of 2.5 and 7.5 gives 5.0, and ConCat of ab and cd gives abcd.
            Pooling.PoolFunctionBlock(m3);

            Assert.Equal(expected, target.Value);
            Assert.True(target.IsChanged);
        }

        [Fact]
        public void SequencePoolingDeliversEveryQueuedText()
        {
            var texts = new SelraTorFunctionBlockCatalogue("Logic", "Texts");
            texts.AddConnector("S", true, SelraTorDataType.String, "");
            texts.AddConnector("S", false, SelraTorDataType.String, "");
            var elements = new SelraTorElements { CommunicationGroup = "Plant" };
            var client = elements.AddClient("Server1", ClientTypes.Server);
            elements.ImportCatalogue(texts);
            var t1 = elements.AddFunctionBlock(texts, "T1", client);
            var t2 = elements.AddFunctionBlock(texts, "T2", client);
            var target = t2["S"];
            target.PoolingMode = SelraTorPoolingMode.Sequence;
            // Called after the mode is set to Sequence and before the link is added.
            target.InitializeValues();
            var link = elements.AddVariable(t1["S", false], target);

            foreach (var text in new[] { "ab", "cd" })
            {
                t1["S", false].Value = text;
                // PoolQueue runs once for each written text, so both ab and cd are queued on the
                // link.
                Pooling.PoolQueue(link);
            }

            // Each pooling run delivers one queued text, in the order the texts were written.
            Pooling.PoolFunctionBlock(t2);
            Assert.Equal("ab", target.Value);
            Pooling.PoolFunctionBlock(t2);
            Assert.Equal("cd", target.Value);
        }

        [Fact]
        public void CryptographyRoundTripsAndGlobalsKeepTheAppConfig()
        {
            var key = new SecureString();
            foreach (var c in "0123456789abcdefghijklmn")
                key.AppendChar(c);
            var vector = new SecureString();
            foreach (var c in "ABCDEFGH")
                vector.AppendChar(c);
            using (var cryptography = new Cryptography(key, vector))
            {
                // Code page 1252 can hold the umlauts. The same two flags are passed to encrypt
                // and to decrypt.
                var encrypted = cryptography.TripleDESEncryptString("Pump 1 äöü", 1252, true, false);
                Assert.NotEqual("Pump 1 äöü", encrypted);
                Assert.Equal("Pump 1 äöü", cryptography.TripleDESDecryptString(encrypted, 1252, true, false));

                var bytes = new byte[] { 1, 2, 3, 250, 0, 77 };
                // Bytes such as 0 and 250 check binary data and not only text.
                Assert.Equal(bytes, cryptography.TripleDESDecryptByteArray(cryptography.TripleDESEncryptByteArray(bytes)));
            }

            // Rijndael takes a 16-character vector.
            var vector16 = new SecureString();
            foreach (var c in "ABCDEFGHIJKLMNOP")
                vector16.AppendChar(c);
            using (var cryptography = new Cryptography(key, vector16))
            {
                var bytes = new byte[] { 1, 2, 3, 250, 0, 77 };
                Assert.Equal(bytes, cryptography.RijndaelDecryptByteArray(cryptography.RijndaelEncryptByteArray(bytes)));
            }

            // Globals encrypts and decrypts strings without a key from the caller.
            Assert.Equal("Pump 1", Globals.StringDecrypt(Globals.StringEncrypt("Pump 1")));

            // The application configuration lives in the system configuration folder.
            var dataFolderCreated = !Directory.Exists(Globals.DataFolder);
            var folder = Globals.ResolveFolder(FolderType.SystemConfiguration);
            // The file name is the executable's name with the extension .appconfig.
            var file = Path.Combine(folder, Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".appconfig");
            try
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                                        "<add key=\"Server\" value=\"127.0.0.1\" /><add key=\"Port\" value=\"8000\" /></appSettings></configuration>");

                var settings = Globals.LoadAppConfig();
                Assert.Equal("8000", settings["Port"]);

                // Saving changes the known key Port to 8001 and keeps Server, which is not passed.
                // The unknown key is not written.
                Globals.SaveAppConfig(new NameValueCollection { { "Port", "8001" }, { "Unknown", "x" } });

                var saved = Globals.LoadAppConfig();
                Assert.Equal("8001", saved["Port"]);
                Assert.Equal("127.0.0.1", saved["Server"]);
                Assert.Null(saved["Unknown"]);
            }
            finally
            {
                File.Delete(file);
                if (dataFolderCreated)
                    Directory.Delete(Globals.DataFolder, true);
            }
        }

        [Fact]
        public void LicenseValidationIsRefused()
        {
            // Record.Exception lets the test require only that validation throws, with any
            // exception type.
            var exception = Record.Exception(() => License.ValidateLicense(false));

            Assert.NotNull(exception);
        }
    }
}
