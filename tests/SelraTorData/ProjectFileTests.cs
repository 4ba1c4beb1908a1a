/*
 * Saves the model project to a .cfg file, both plain and gzip-compressed, loads it back and checks
 * the result. Clients, catalogues, blocks, links, the container, the layer and the text label must
 * all come back. The temp folder is deleted in finally whatever the outcome.
 */
using System.IO;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using Xunit;

namespace NORREFEN.Tests.SelraTorData
{
    public class ProjectFileTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ProjectSavedAsCfgLoadsBackEqual(bool compressed)
        {
            var folder = SelraTorModel.TempFolder();
            try
            {
                var original = SelraTorModel.Project();
                var fileName = Path.Combine(folder, "plant.cfg");

                SelraTorElements.SaveFile(original, fileName, compressed);

                using (var file = File.OpenRead(fileName))
                    Assert.Equal(compressed ? CompressionModes.GZip : CompressionModes.None, Globals.ValidateCompression(file));

                var loaded = SelraTorElements.LoadFile(fileName);

                Assert.Equal(fileName, loaded.ConfigFileName);
                Assert.Equal("Plant", loaded.CommunicationGroup);
                Assert.Equal(new[] { "Server1" }, loaded.ElementClients.Select(c => c.Name));
                Assert.Equal(new[] { "Logic.Adder", "Logic.Switch" }, loaded.ElementFunctionBlockCatalogues.Select(c => c.ToStringWithNamespace()));
                // The loaded catalogue is a new object, so it is compared with IsSameCatalogue
                // rather than by reference.
                Assert.True(loaded.ElementFunctionBlockCatalogues.First().IsSameCatalogue(original.ElementFunctionBlockCatalogues.First()));
                // The names are sorted, so the load order of the blocks does not matter.
                Assert.Equal(new[] { "A1", "A2", "S1" }, loaded.ElementFunctionBlocks.Select(f => f.Name).OrderBy(n => n));
                // Every block must refer to the one loaded client object itself.
                Assert.All(loaded.ElementFunctionBlocks, f => Assert.Same(loaded.ElementClients.Single(), f.Client));
                Assert.Equal(SelraTorModel.Links(original), SelraTorModel.Links(loaded));

                var box = loaded.GetContainerByName("Box");
                Assert.Same(box, loaded.GetFunctionBlockByName("A2").Parent);
                Assert.Same(loaded.RootContainer, box.Parent);

                // The layer is looked up by communication group and name, and must hold A1 and A2.
                var layer = loaded.GetLayerByName("Plant", "Heating");
                Assert.Equal(new[] { "A1", "A2" }, layer.DesignBlocks.Select(b => b.Name).OrderBy(n => n));
                Assert.Equal(new[] { "Boiler room" }, loaded.ElementTextLabels.Select(l => l.Description));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
