using System;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.PBXCommon;

namespace NORREFEN.Data.PowerboxManagement
{
    public partial class FormConnectionDetails : Form
    {
        public string DeviceAddress { get; private set; }


        public FormConnectionDetails()
        {
            InitializeComponent();
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            PBXInformation pbx = GetLastDevice();
            bool autoSelect = pbx != null;

            ultraComboEditor1.DataSource = PBXInformation.Infos;
            ultraComboEditor1.DisplayMember = "DisplayFormat";
            // Value takes the whole PBXInformation object and is null when no previous device is
            // listed; the first entry is then chosen instead.
            ultraComboEditor1.Value = pbx;
            if (!autoSelect)
            {
                ultraComboEditor1.SelectedIndex = 0;
            }
        }

        private void OnConnectClick(object sender, EventArgs e)
        {
            // The cast expects Value to hold a PBXInformation, not only the IP value member.
            DeviceAddress = ((PBXInformation)ultraComboEditor1.Value).IP.ToString();
            // Compared before the setting is overwritten below, so this checks against the address
            // stored by the previous confirm; OK is always set once the address is stored.
            if (string.Compare(NORREFEN.Data.PowerboxManagement.Properties.Settings.Default.LastDeviceAddress, DeviceAddress, StringComparison.Ordinal) == 0)
            {
                DialogResult = DialogResult.OK;
            }
            NORREFEN.Data.PowerboxManagement.Properties.Settings.Default.LastDeviceAddress = DeviceAddress;
            NORREFEN.Data.PowerboxManagement.Properties.Settings.Default.Save();
            DialogResult = DialogResult.OK;
            
        }

        private PBXInformation GetLastDevice()
        {
            // The lookup ignores case, unlike the ordinal check on confirm; it yields null when
            // nothing stored matches any listed device.
            PBXInformation pbx =
                PBXInformation.Infos.Where(
                    x =>
                        string.Compare(x.IP.ToString(), Data.PowerboxManagement.Properties.Settings.Default.LastDeviceAddress,
                            StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
            return pbx;
        }

        /// <summary>
        /// Processes a dialog key.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This method overrides <b>Form.ProcessDialogKey</b>. It handles the Escape key without modifiers, which closes the form.
        /// </p></remarks>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            var processed = false;

            // Escape only closes the form when pressed without modifiers; every other key goes to
            // the base handling.
            if (Control.ModifierKeys == Keys.None && keyData == Keys.Escape)
            {
                Close();
                processed = true;
            }
            else
            {
                processed = base.ProcessDialogKey(keyData);
            }

            return processed;
        }
    }
}
