using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.StructureEditor
{
    /// <summary>
    /// The clients: the diagram's context menu assigns the selected blocks to a client
    /// (OnClientItemClicked) and shows the logged data of the selected connector (DataGridForm);
    /// a client's row in the client table opens ClientEditForm.
    /// </summary>
    public partial class ConfigEditor
    {
        private ToolStripMenuItem clientMenuItem;
        private ToolStripMenuItem loggedDataMenuItem;

        /// <summary>Adds the client and logged-data entries to the diagram's context menu.</summary>
        private void AddClientMenuItems()
        {
            clientMenuItem = new ToolStripMenuItem("Client", UiResources.Client_FB_Select_16x16) { Name = "clientMenuItem" };
            clientMenuItem.DropDownItemClicked += OnClientItemClicked;
            loggedDataMenuItem = new ToolStripMenuItem("Logged Data", UiResources.Client_Show_16x16, (s, e) => ShowLoggedData()) { Name = "loggedDataMenuItem" };
            contextMenu.Items.AddRange(new ToolStripItem[] { clientMenuItem, loggedDataMenuItem });
            contextMenu.Opening += (s, e) => RefreshClientMenu();
        }

        /// <summary>One entry per client; the first entry, without a client, clears the assignment.</summary>
        private void RefreshClientMenu()
        {
            clientMenuItem.DropDownItems.Clear();
            clientMenuItem.DropDownItems.Add(new ToolStripMenuItem("(None)"));
            foreach (var client in elements.ElementClients)
                clientMenuItem.DropDownItems.Add(new ToolStripMenuItem(client.Name, UiResources.Client_Edit_16x16) { Tag = client });
            clientMenuItem.Enabled = diagramView.SelectedDesignBlocks.Count > 0;
            loggedDataMenuItem.Enabled = diagramView.SelectedConnectors.Count == 1;
        }

        /// <summary>The data that the client of the selected connector's block logged for it.</summary>
        private void ShowLoggedData()
        {
            var connector = diagramView.SelectedConnectors.Keys.FirstOrDefault();
            if (connector == null) return;
            using (var form = new DataGridForm(connector))
                form.ShowDialog(this);
        }

        /// <summary>A row of the client table edits its client.</summary>
        private void EditClientRow(UltraGridRow gridRow)
        {
            var row = (gridRow?.ListObject as DataRowView)?.Row;
            if (row == null || row.Table != ElementTable || !(row[global::Module.bq<string>(310133081u)] is SelraTorClient client)) return;
            using (var form = new ClientEditForm(elements, client))
            {
                if (form.ShowDialog(this) != DialogResult.OK) return;
            }
            AddClientRows(client);
            RecordUndoState();
        }
    }
}
