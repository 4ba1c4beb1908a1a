using System;
using System.Data;
using System.IO;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.Tests.SelraTorData
{
    /// <summary>
    /// Builds the projects the tests work on, the way the structure editor does: catalogues with
    /// their connectors and settings, imported into a project, and blocks made from them.
    /// </summary>
    internal static class SelraTorModel
    {
        /// <summary>
        /// Settings of the adder catalogue: Gain (long, level 5), Offset (double, level 10) and
        /// Label (text, level 20).
        /// </summary>
        internal static DataTable AdderSettings()
        {
            var table = SelraTorFunctionBlockConfiguration.CreateSettingDataTable();
            AddSetting(table, "Gain", 2L, SelraTorDataType.Long, 5);
            AddSetting(table, "Offset", 2.5, SelraTorDataType.Double, 10);
            AddSetting(table, "Label", "abc", SelraTorDataType.String, 20);
            return table;
        }

        internal static void AddSetting(DataTable table, string name, object value, SelraTorDataType dataType, byte securityLevel)
        {
            var row = table.NewRow();
            row[SelraTorFunctionBlockConfiguration.ColumnName] = name;
            row[SelraTorFunctionBlockConfiguration.ColumnValue] = value;
            row[SelraTorFunctionBlockConfiguration.ColumnDataType] = (int)dataType;
            row[SelraTorFunctionBlockConfiguration.ColumnSecurityLevel] = securityLevel;
            table.Rows.Add(row);
        }

        /// <summary>
        /// A catalogue with two numeric inputs, one output and the "Setting" input and
        /// "Parameter" output that carry the settings pipe string.
        /// </summary>
        internal static SelraTorFunctionBlockCatalogue Adder(string nameSpace = "Logic", string name = "Adder")
        {
            var catalogue = new SelraTorFunctionBlockCatalogue(nameSpace, name) { Category = "Math" };

            using (var settings = AdderSettings())
            {
                catalogue.Configuration = SelraTorFunctionBlockConfiguration.GetXmlStringFromDataTable(settings);
                catalogue.AddConnector("In1", true, SelraTorDataType.Double, "0");
                catalogue.AddConnector("In2", true, SelraTorDataType.Double, "0");
                catalogue.AddConnector("Setting", true, SelraTorDataType.String, SelraTorFunctionBlockConfiguration.GetPipeStringFromDataTable(settings));
                catalogue.AddConnector("Out", false, SelraTorDataType.Double, "0");
                catalogue.AddConnector("Parameter", false, SelraTorDataType.String, SelraTorFunctionBlockConfiguration.GetPipeStringFromDataTable(settings));
            }

            return catalogue;
        }

        internal static SelraTorFunctionBlockCatalogue Switch()
        {
            var catalogue = new SelraTorFunctionBlockCatalogue("Logic", "Switch") { Category = "Digital" };
            catalogue.AddConnector("On", true, SelraTorDataType.Boolean, StringTool.False);
            catalogue.AddConnector("State", false, SelraTorDataType.Boolean, StringTool.False);
            return catalogue;
        }

        /// <summary>
        /// A project with a client, both catalogues, three blocks (one in a container), a layer,
        /// a text label and two links.
        /// </summary>
        internal static SelraTorElements Project()
        {
            var elements = new SelraTorElements { CommunicationGroup = "Plant" };

            var client = elements.AddClient("Server1", ClientTypes.Server);

            var adder = Adder();
            var @switch = Switch();
            elements.ImportCatalogue(adder);
            elements.ImportCatalogue(@switch);

            var a1 = elements.AddFunctionBlock(adder, "A1", client);
            var a2 = elements.AddFunctionBlock(adder, "A2", client);
            var s1 = elements.AddFunctionBlock(@switch, "S1", client);

            var container = elements.AddContainer("Box", elements.RootContainer, a2);
            var layer = elements.AddLayer("Plant", "Heating", "Heating circuit");
            layer.AddDesignBlocks(a1, a2);
            elements.AddTextLabel("Boiler room", elements.RootContainer);

            elements.AddVariable(a1["Out", false], a2["In1"]);
            elements.AddVariable(a2["Out", false], a1["In2"]);

            return elements;
        }

        internal static string TempFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "norrefen-009-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The links of a project as "source -> destination" connection strings.
        /// </summary>
        internal static string[] Links(SelraTorElements elements) =>
            elements.ElementVariables
                .Select(v => ConnectionString.GetConnectionString(v.Source) + " -> " + ConnectionString.GetConnectionString(v.Destination))
                .OrderBy(s => s)
                .ToArray();
    }
}
