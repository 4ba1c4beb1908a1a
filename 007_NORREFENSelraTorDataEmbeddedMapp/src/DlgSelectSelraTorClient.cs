using System;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator
{
    /// <summary>
    /// Lists the clients of a configuration and returns the one chosen. OK is enabled only while a
    /// client is selected; a double click on a client chooses it.
    /// </summary>
    public partial class DlgSelectSelraTorClient : Form
    {
        public DlgSelectSelraTorClient(SelraTorElements elements)
        {
            if (elements == null)
                throw new ArgumentNullException("elements");

            InitializeComponent();

            listClients.Items.AddRange(elements.ElementClients.Cast<object>().ToArray());
            UpdateButtons();
        }

        /// <summary>
        /// The selected client; null when none is selected. Setting a client that is not listed
        /// clears the selection.
        /// </summary>
        public SelraTorClient SelectedClient
        {
            get { return listClients.SelectedItem as SelraTorClient; }
            set { listClients.SelectedIndex = value == null ? -1 : listClients.Items.IndexOf(value); }
        }

        private void UpdateButtons()
        {
            btnOk.Enabled = listClients.SelectedItem != null;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (listClients.SelectedItem != null)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
