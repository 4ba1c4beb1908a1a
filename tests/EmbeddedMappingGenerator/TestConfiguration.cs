using System;
using System.Data;
using System.IO;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.Tests.EmbeddedMappingGenerator
{
    /// <summary>
    /// A configuration built with 009's model and saved as .cfg in a temp folder. Client "Main"
    /// runs A1 then A2 (catalogue Gen: input In, input Setting, output Out, all Long except the
    /// String Setting); client "Other" runs B1. Links: A1.Out -> A2.In (internal),
    /// B1.Out -> A1.In (external input of Main), A2.Out -> B1.In (external output of Main);
    /// A2.Out is event enabled (visu output and logging).
    /// </summary>
    internal sealed class TestConfiguration : IDisposable
    {
        public const long CatalogId = 42;
        public const long MemorySize = 16;

        public readonly string Folder;
        public readonly string FileName;
        public readonly SelraTorElements Elements;
        public readonly SelraTorClient Main;
        public readonly SelraTorClient Other;
        public readonly SelraTorFunctionBlock A1, A2, B1;

        public TestConfiguration(Action<TestConfiguration> modify = null)
        {
            Folder = Path.Combine(Path.GetTempPath(), "h007-" + Guid.NewGuid().ToString("N"));
            FileName = Path.Combine(Folder, "Test.cfg");

            Elements = new SelraTorElements();
            SelraTorFunctionBlockCatalogue gen = CreateCatalogue("Gen");
            Elements.ImportCatalogue(gen);

            Main = Elements.AddClient("Main", ClientTypes.MiniServer);
            Other = Elements.AddClient("Other", ClientTypes.MiniServer);

            A1 = Elements.AddFunctionBlock(gen, "A1");
            A2 = Elements.AddFunctionBlock(gen, "A2");
            B1 = Elements.AddFunctionBlock(gen, "B1");
            Elements.AssignClient(Main, A1, A2);
            Elements.AssignClient(Other, B1);

            Elements.AddVariable(A1["Out", false], A2["In"]);
            Elements.AddVariable(B1["Out", false], A1["In"]);
            Elements.AddVariable(A2["Out", false], B1["In"]);
            A2["Out", false].EventEnabled = true;

            modify?.Invoke(this);
            // Made last, so a configuration that fails to build leaves no folder behind.
            Directory.CreateDirectory(Folder);
            SelraTorElements.Serialize(Elements, FileName);
        }

        /// <summary>
        /// A catalogue with the settings CatalogId, FBConfigLength and Gain (2.5).
        /// </summary>
        public static SelraTorFunctionBlockCatalogue CreateCatalogue(string name)
        {
            SelraTorFunctionBlockCatalogue catalogue = new SelraTorFunctionBlockCatalogue("Test", name) { TargetClientType = TargetClientTypes.MiniServer };
            using (DataTable settings = SelraTorFunctionBlockConfiguration.CreateSettingDataTable())
            {
                AddSetting(settings, SelraTorFunctionBlockConfiguration.CatalogIdParameterName, 3, CatalogId);
                AddSetting(settings, SelraTorFunctionBlockConfiguration.FBConfigLengthParameterName, 3, MemorySize);
                AddSetting(settings, "Gain", 2, 2.5);
                catalogue.Configuration = SelraTorFunctionBlockConfiguration.GetXmlStringFromDataTable(settings);
            }
            catalogue.AddConnector("In", true, SelraTorDataType.Long, "0");
            catalogue.AddConnector("Setting", true, SelraTorDataType.String, CatalogId + "|" + MemorySize + "|2.5");
            catalogue.AddConnector("Out", false, SelraTorDataType.Long, "7");
            return catalogue;
        }

        private static void AddSetting(DataTable settings, string name, int dataType, object value)
        {
            DataRow row = settings.NewRow();
            row[SelraTorFunctionBlockConfiguration.ColumnName] = name;
            row[SelraTorFunctionBlockConfiguration.ColumnValue] = value;
            row[SelraTorFunctionBlockConfiguration.ColumnDataType] = dataType;
            settings.Rows.Add(row);
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
