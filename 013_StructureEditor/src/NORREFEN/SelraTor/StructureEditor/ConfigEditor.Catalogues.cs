using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor
{
    /// <summary>
    /// The catalogue commands of one document: replacing a catalogue (ribbon DefineReplacements)
    /// and the parameters of a function block (double-click on its node).
    /// </summary>
    public partial class ConfigEditor
    {
        /// <summary>
        /// Replaces the catalogue of the selected function blocks (or the catalogue selected in the
        /// catalogue tree) by one from an export file: ConnectorEditorForm maps the connectors and
        /// settings, replaces it in the project and may save the replace definition.
        /// </summary>
        public void ReplaceCatalogue()
        {
            var catalogue = AllBlocksShareCatalogue(diagramView.SelectedDesignBlocks)
                ? diagramView.SelectedDesignBlocks.OfType<SelraTorFunctionBlock>().First().Catalogue
                : catalogueTree.SelectedNodes.Count > 0 ? catalogueTree.SelectedNodes[0].Tag as SelraTorFunctionBlockCatalogue : null;
            if (catalogue == null)
                return;

            using (var form = new ConnectorEditorForm(catalogue, elements))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            // The blocks of the old catalogue were replaced by new ones: every view is drawn anew.
            ContainerDiagrams.Clear();
            FillElements(true, true, true);
            FillCatalogues();
            IsChanged = true;
            RecordUndoState();
        }

        /// <summary>
        /// A double-click on a function block opens its parameters (FrmFunctionBlockSettings), with
        /// the other selected blocks of its catalogue.
        /// </summary>
        private void HandleDiagramDoubleClick(object sender, MouseEventArgs e)
        {
            var block = (diagramView.Diagram.GetNodeAt(diagramView.ClientToDoc(e.Location)) as DesignBlockNode)?.DesignBlock as SelraTorFunctionBlock;
            if (block == null)
                return;

            var blocks = new[] { block }.Concat(diagramView.SelectedDesignBlocks.OfType<SelraTorFunctionBlock>()
                .Where(b => b != block && SelraTorFunctionBlock.IsSameCatalogue(b, block.Catalogue))).ToArray();
            using (var form = new FrmFunctionBlockSettings(blocks))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            IsChanged = true;
            RecordUndoState();
        }
    }
}
