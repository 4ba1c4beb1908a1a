/*
 * Shows a cluster node's configuration entries as a checked list and deletes the checked ones from
 * the node over FTP. The base class holds the node and entries and supplies CheckAll, CheckNone
 * and StartAction. This class provides the list view, filters the display values and switches the
 * controls between idle and running. The delete work is wrapped in a lambda handed to StartAction,
 * and every UI update inside it goes through Invoke.
 */
using System.Collections.Generic;
using System.Linq;
using NORREFEN.Data.PowerboxManagement.Ftp;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.Helper.GUI;
using Infragistics.Win.UltraWinListView;

namespace NORREFEN.SelraTor.PowerboxManager
{
	internal partial class FrmDelete : FrmDownloadDeleteBase
    {
        public FrmDelete(IdentifiedClusterNode node, List<ConfigEntry> configEntries)
            : base(node, configEntries)
        {
            InitializeComponent();

            // The title is the resource text followed by the display name derived from the node's
            // address.
            Text = Properties.Resources.TextDeleteConfig + " - " + DisplayHelper.GetDisplayMachineName(Node.ClusterNodeId.Address);
            headerPanel.Caption = Properties.Resources.TextDeleteConfig;
        }

        protected override UltraListView GetListView()
        {
            return lViewFiles;
        }

        protected override List<KeyValuePair<ConfigEntry, string>> GetConfigEntriesDisplayValues()
        {
            // Update display values
            List<KeyValuePair<ConfigEntry, string>> displayEntries = DisplayHelper.GetConfigEntriesDisplayValuesWithClient(ConfigEntries);
            
            // In Production or Flashed state, the entry whose container name equals the node's
            // configuration name is dropped, so it never appears for deletion. If no entry
            // matches, FirstOrDefault yields a default pair that equals no listed entry, and
            // Remove leaves the list unchanged.
            if (Node.Identification.EngineState == EngineStates.Production || Node.Identification.EngineState == EngineStates.Flashed)
            {
                displayEntries.Remove(displayEntries.FirstOrDefault(x => x.Key.ContainerName == Node.Identification.ConfigurationName));
            }

            return displayEntries;
        }

        protected override void SetGuiElementsRunningState(bool started)
        {
            // The method can be reached from the delete action, so it re-enters itself on the UI
            // thread before touching any control.
            if (InvokeRequired)
            {
                Invoke(new System.Action(() =>
                {
                    SetGuiElementsRunningState(started);
                }));
                return;
            }

            // While running, the indicator shows and every input, Cancel included, is disabled so
            // the selection cannot change and the dialog cannot be dismissed mid-delete.
            ultraActivityIndicatorFiles.Visible = started;
            btnCheckNone.Enabled = !started;
            btnCheckAll.Enabled = !started;
            btnCancel.Enabled = !started;
            btnDelete.Enabled = !started;
            lViewFiles.Enabled = !started;
        }

        private void btnCheckAll_Click(object sender, System.EventArgs e)
        {
            CheckAll();
        }

        private void btnCheckNone_Click(object sender, System.EventArgs e)
        {
            CheckNone();
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // Get all checked items
            List<ConfigEntry> selectedEntries = lViewFiles.CheckedItems.Where(x => x.Tag != null && x.Tag is ConfigEntry).Select(x => (ConfigEntry)x.Tag).ToList();
            // With nothing checked, a notice is shown and the dialog stays open.
            if (selectedEntries.Count == 0)
            {
                CustomMessageBox.Show(WindowType.ErrorWarning, HeaderImage.Information, Properties.Resources.MessageDeleteFiles, string.Empty);
                return;
            }

            switch (CustomMessageBox.Show(WindowType.OkCancel, HeaderImage.Question, Properties.Resources.MessageDeletingFiles, string.Empty))
            {
                // Cancel returns without deleting and leaves the dialog open.
                case System.Windows.Forms.DialogResult.Cancel:
                    return;

                case System.Windows.Forms.DialogResult.No:
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    break;
            }

            // Each selected entry expands through ConfigTriple to its config, container and meta
            // file, in that order, so two checked entries give six remote paths.
            string[] RemoteFiles = selectedEntries.Select(x => new ConfigTriple(x)).SelectMany(x => new[] { x.ConfigFile, x.ContainerFile, x.MetaFile }).ToArray();
            StartAction(() =>
            {
                SetActionStarted();
                string ErrorMessage = null;
                string ErrorMessageDetails = null;

                try
                {
                    // A false result and an exception both produce the same message; only an
                    // exception adds details.
                    if (!FtpFileManagement.DeleteFiles(Node.ClusterNodeId.Address.ToString(), "cfg:", RemoteFiles))
                    {
                        ErrorMessage = "An error occurred while deleting the selected configuration files.";
                    }
                }
                catch (System.Exception ex)
                {
                    ErrorMessage = "An error occurred while deleting the selected configuration files.";
                    ErrorMessageDetails = ex.ToString();
                }

                // Runs on both success and failure, before any message box is shown.
                SetActionFinished();

                if (ErrorMessage != null)
                {
                    Invoke(new System.Action(() =>
                    {
                        // The details option is enabled only when exception text was captured.
                        CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, ErrorMessage, ErrorMessageDetails, details: ErrorMessageDetails != null);
                    }));
                    return;
                }

                Invoke(new System.Action(() =>
                {
                    // Setting DialogResult closes the dialog with OK when it is shown modally.
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }));
            });
        }
    }
}
