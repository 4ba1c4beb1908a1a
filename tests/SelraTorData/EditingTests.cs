/*
 * Tests editing operations on the project built by SelraTorModel.Project. They cover importing
 * catalogues from a file, pasting design items with their internal links, and replacing a
 * catalogue while links and values stay. They also cover adding a client with wide cycle times and
 * refusing invalid links. AdderToAdderPro builds the connector mapping used here and, after being
 * saved and loaded, in the service tests.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Definitions;
using NORREFEN.SelraTor.Data.Elements;
using Xunit;

namespace NORREFEN.Tests.SelraTorData
{
    public class EditingTests
    {
        /// <summary>
        /// Relations of the adder's connectors to a second version of the adder. No setting
        /// relation is given: ApplyReplaceDefinition finds setting rows by column names that are
        /// hidden strings, which the settings table does not have.
        /// </summary>
        internal static ReplaceDefinition AdderToAdderPro(SelraTorFunctionBlockCatalogue adder, SelraTorFunctionBlockCatalogue adderPro)
        {
            // Pairs each adder connector, inputs first and then outputs, with the AdderPro
            // connector of the same name and direction.
            var connectors = adder.ConnectorInputs.Concat(adder.ConnectorOutputs)
                .Select(c => new RelationItem<SelraTorConnectorCatalogue>(c, c.IsInput ? adderPro.GetConnectorInputByName(c.Name) : adderPro.GetConnectorOutputByName(c.Name)))
                .ToArray();

            // An empty array, not null, is passed for the setting relations.
            return ReplaceDefinition.Create("Adder to AdderPro", "new adder", connectors, new RelationItem<DataRow>[0]);
        }

        [Fact]
        public void CatalogueIsImportedDesignItemsArePastedAndCatalogueIsReplaced()
        {
            var folder = SelraTorModel.TempFolder();
            try
            {
                // A catalogue file is a project that holds catalogues.
                var catalogueFile = Path.Combine(folder, "catalogues.cfg");
                var library = new SelraTorElements();
                library.ImportCatalogue(SelraTorModel.Adder("Logic", "AdderPro"));
                // Saved to disk so that ImportCatalogues reads the catalogue through the file
                // path.
                SelraTorElements.SaveFile(library, catalogueFile);

                var elements = SelraTorModel.Project();
                elements.ImportCatalogues(catalogueFile);
                var adderPro = elements.GetCatalogueByName("Logic.AdderPro");
                Assert.NotNull(adderPro);
                // Importing a catalogue the project already has throws ArgumentException.
                Assert.Throws<ArgumentException>(() => elements.ImportCatalogue(adderPro));

                // Paste A1 and A2 with the links between them.
                var a1 = elements.GetFunctionBlockByName("A1");
                var a2 = elements.GetFunctionBlockByName("A2");
                // A non-default value is set before pasting to show that connector values travel
                // with the copy.
                a1["In1"].DefaultValue = "4.5";
                // Box holds A2, so pasting A1 and Box copies both blocks. DesignItemsInternalLinks
                // carries the two links between them over to the copies.
                var pasted = elements.PasteDesignItems(new DesignItem[] { a1, elements.GetContainerByName("Box") }, elements.RootContainer, PasteMode.DesignItemsInternalLinks);

                var a1Copy = (SelraTorFunctionBlock)pasted.GetRelationItem(a1);
                Assert.NotEqual("A1", a1Copy.Name);
                Assert.Equal("4.5", a1Copy["In1"].DefaultValue);
                Assert.Equal(5, elements.ElementFunctionBlocks.Count());
                // The A2 copy is the one block that is neither under the root container nor A2
                // itself, because it sits in the pasted copy of Box.
                var a2Copy = elements.ElementFunctionBlocks.Single(f => f.Parent != elements.RootContainer && f != a2);
                Assert.NotNull(SelraTorElements.GetVariable(a1Copy["Out", false], a2Copy["In1"]));
                Assert.NotNull(SelraTorElements.GetVariable(a2Copy["Out", false], a1Copy["In2"]));

                // Replace the adder catalogue of A1 and A2 by AdderPro; the links, the container
                // and the connector values stay.
                var adder = elements.GetCatalogueByName("Logic.Adder");
                // The link count before the replacement: the two original links plus the two
                // copied ones, 4 here.
                var links = SelraTorModel.Links(elements).Length;

                // A1 and A2 are passed as the blocks to replace.
                elements.ReplaceCatalogue(AdderToAdderPro(adder, adderPro), a1, a2);

                var newA1 = elements.GetFunctionBlockByName("A1");
                Assert.Same(adderPro, newA1.Catalogue);
                Assert.Same(adderPro, elements.GetFunctionBlockByName("A2").Catalogue);
                Assert.Same(elements.GetContainerByName("Box"), elements.GetFunctionBlockByName("A2").Parent);
                Assert.Equal("4.5", newA1["In1"].DefaultValue);
                Assert.Equal(links, SelraTorModel.Links(elements).Length);
                // The connection string includes the catalogue name, so A1's link now reads
                // AdderPro.
                Assert.Contains("Plant.AdderPro.A1.Out -> Plant.AdderPro.A2.In1", SelraTorModel.Links(elements));
                // The old adder catalogue is still in the project.
                Assert.NotNull(elements.GetCatalogueByName("Logic.Adder"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ClientTakesCycleTimesAboveTheDefaultMaximum()
        {
            // The cycle time minimum 2000 and maximum 5000 must be kept exactly as given.
            var client = new SelraTorElements().AddClient("Server1", ClientTypes.Server, 2000, 5000);

            Assert.Equal(2000, client.CycleTimeMin);
            Assert.Equal(5000, client.CycleTimeMax);
        }

        /// <summary>
        /// Each row gives the source block and output, the destination block and connector, and the
        /// exception type AddVariables must throw.
        /// </summary>
        public static TheoryData<string, string, string, string, Type> BrokenLinks => new TheoryData<string, string, string, string, Type>
        {
            // data types that do not fit
            { "S1", "State", "A1", "In1", typeof(InvalidOperationException) },
            // output to output
            { "A1", "Out", "A2", "Out", typeof(ArgumentException) },
            // a block linked to itself
            { "A1", "Out", "A1", "In1", typeof(ArgumentException) },
            // a link that exists already
            { "A1", "Out", "A2", "In1", typeof(ArgumentException) },
        };

        [Theory]
        [MemberData(nameof(BrokenLinks))]
        public void ValidationReportsBrokenLink(string sourceBlock, string sourceConnector, string destinationBlock, string destinationConnector, Type expected)
        {
            var elements = SelraTorModel.Project();
            var before = SelraTorModel.Links(elements);

            var source = elements.GetFunctionBlockByName(sourceBlock)[sourceConnector, false];
            var destinationFb = elements.GetFunctionBlockByName(destinationBlock);
            // The destination is looked up as an input first and then as an output, so the
            // output-to-output row finds A2's Out.
            var destination = destinationFb[destinationConnector, true] ?? destinationFb[destinationConnector, false];

            // Record.Exception catches the throw, so the links can still be compared afterwards.
            var exception = Record.Exception(() => elements.AddVariables(new VariableCreationInformation(source, destination, false, null)));

            Assert.IsType(expected, exception);
            // A refused link leaves the project's links unchanged.
            Assert.Equal(before, SelraTorModel.Links(elements));
        }
    }
}
