using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.Tests.SelraTorData;
using MindFusion.Diagramming;

namespace NORREFEN.Tests.StructureEditorDiagramming
{
    /// <summary>
    /// Builds a SelraTor project with 009's model and shows one of its containers the way the
    /// editor draws it: a view, its DiagramEx, a node per design item, then the links.
    /// </summary>
    internal static class DiagramModel
    {
        internal static SelraTorFunctionBlockCatalogue Adder()
        {
            var catalogue = new SelraTorFunctionBlockCatalogue("Logic", "Adder") { Category = "Math" };
            catalogue.AddConnector("In1", true, SelraTorDataType.Double, "0");
            catalogue.AddConnector("In2", true, SelraTorDataType.Double, "0");
            catalogue.AddConnector("Out", false, SelraTorDataType.Double, "0");
            // the row of each connector on the block, as a catalogue file gives it
            for (var i = 0; i < catalogue.ConnectorInputs.Count; i++) catalogue.ConnectorInputs[i].CatalogueRowIndex = i;
            for (var i = 0; i < catalogue.ConnectorOutputs.Count; i++) catalogue.ConnectorOutputs[i].CatalogueRowIndex = i;
            return catalogue;
        }

        /// <summary>
        /// A catalogue with settings Gain (long, level 5), Offset (double, level 10) and Label
        /// (text, level 20), carried by its "Setting" input and "Parameter" output.
        /// </summary>
        internal static SelraTorFunctionBlockCatalogue Controller()
        {
            var catalogue = new SelraTorFunctionBlockCatalogue("Logic", "Controller") { Category = "Control" };
            using (var settings = SelraTorModel.AdderSettings())
            {
                catalogue.Configuration = SelraTorFunctionBlockConfiguration.GetXmlStringFromDataTable(settings);
                var pipe = SelraTorFunctionBlockConfiguration.GetPipeStringFromDataTable(settings);
                catalogue.AddConnector("In", true, SelraTorDataType.Double, "0");
                catalogue.AddConnector("Setting", true, SelraTorDataType.String, pipe);
                catalogue.AddConnector("Out", false, SelraTorDataType.Double, "0");
                catalogue.AddConnector("Parameter", false, SelraTorDataType.String, pipe);
            }
            return catalogue;
        }

        /// <summary>
        /// A1 and A2 in the root, A1.Out to A2.In1 and A2.Out to A1.In2; A3 in the container
        /// "Box", fed from A1.Out; a text label in the root.
        /// </summary>
        internal static SelraTorElements Project()
        {
            var elements = new SelraTorElements { CommunicationGroup = "Plant" };
            var client = elements.AddClient("Server1", ClientTypes.Server);
            var adder = Adder();
            elements.ImportCatalogue(adder);

            var a1 = elements.AddFunctionBlock(adder, "A1", client);
            var a2 = elements.AddFunctionBlock(adder, "A2", client);
            var a3 = elements.AddFunctionBlock(adder, "A3", client);
            elements.AddContainer("Box", elements.RootContainer, a3);
            elements.AddTextLabel("Boiler room", elements.RootContainer);

            elements.AddVariable(a1["Out", false], a2["In1"]);
            elements.AddVariable(a2["Out", false], a1["In2"]);
            elements.AddVariable(a1["Out", false], a3["In1"]);
            return elements;
        }

        /// <summary>Draws the container's items and links as the editor does.</summary>
        internal static DiagramViewEx Show(SelraTorContainer container, bool rectangularLinks = false)
        {
            var view = new DiagramViewEx { RectangularLinks = rectangularLinks };
            new DiagramEx(view);
            view.ActiveContainer = container;

            foreach (var item in container.DesignItems.ToList())
                CreatePrimitives.CreateDesignItem(view, item, false);
            foreach (var block in container.DesignItems.OfType<DesignBlock>().ToList())
                CreatePrimitives.CreateLinks(view, block);
            return view;
        }
    }
}
