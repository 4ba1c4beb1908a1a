/*
 * Shows a dialog where the user ticks configuration entries of a cluster node and downloads them
 * over FTP into a local folder. The form gives its base class the list control and the display
 * values for the entries, and it locks or unlocks its controls while work runs. The download
 * handler collects the ticked entries, asks for a target folder and confirms any overwrites. It
 * then builds matching remote and local path arrays and runs the transfer through StartAction. On
 * failure it shows an error box; on success it closes with OK. The action marshals UI calls with
 * Invoke, so it may run off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.Helper.GUI;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.Data.PowerboxManagement.Ftp;
using Infragistics.Shared;
using Infragistics.Win.UltraWinForm;

namespace NORREFEN.SelraTor.PowerboxManager
{
    internal class FrmDownload : FrmDownloadDeleteBase
    {
        public FrmDownload(IdentifiedClusterNode node, List<ConfigEntry> configEntries) :
            base(node, configEntries)
        {
            InitializeComponent();

            // The constructor overwrites the title and header caption set in InitializeComponent,
            // and the title adds the node's display name.
            Text = Properties.Resources.TextDownloadConfig + " - " + DisplayHelper.GetDisplayMachineName(Node.ClusterNodeId.Address);
            headerPanel.Caption = Properties.Resources.TextDownloadConfig;
        }

        #region Protected methods

        protected override UltraListView GetListView()
        {
            return lViewFiles;
        }

        protected override List<KeyValuePair<ConfigEntry, string>> GetConfigEntriesDisplayValues()
        {
            return DisplayHelper.GetConfigEntriesDisplayValues(ConfigEntries);
        }

        /// <summary>
        /// This may be called from a worker thread, so the call re-enters itself on the UI thread
        /// before it touches any control.
        /// </summary>
        protected override void SetGuiElementsRunningState(bool started)
        {
            if (InvokeRequired)
            {
                Invoke((Action)(() => SetGuiElementsRunningState(started)));
                return;
            }

            ultraActivityIndicator.Visible = started;

            // While a transfer runs, the list and every button are disabled, Cancel included, so
            // the selection can't change and the dialog can't be dismissed mid-transfer.
            btnCheckNone.Enabled = !started;
            btnCheckAll.Enabled = !started;
            btnCancel.Enabled = !started;
            btnDownload.Enabled = !started;
            lViewFiles.Enabled = !started;
        }

        #endregion

       #region Private methods

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            CheckAll();
        }

        private void btnCheckNone_Click(object sender, EventArgs e)
        {
            CheckNone();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            #region Collect config entries

            // Only ticked items whose Tag is a ConfigEntry are taken, and other ticked items are
            // silently ignored.
            var configEntries = (from UltraListViewItem item in lViewFiles.CheckedItems where
                                item.Tag != null && item.Tag is ConfigEntry select (ConfigEntry)item.Tag).ToList();

            // If nothing usable is ticked, an information message is shown and the folder dialog
            // never opens.
            if (configEntries.Count == 0)
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.InfoHeaderBar,
                    Properties.Resources.MessageFilesDownload, string.Empty, false, false);
                return;
            }
            #endregion

            #region Get target folder

            var dlg = new NORREFEN.Helper.GUI.Dialogs.VistaFolderBrowserDialog();
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            var downloadDestinationPath = dlg.SelectedPath;
            #endregion

            #region Check target files

            string targetFile;
            var targetFiles = new List<ConfigEntry>();
            // For each file that already exists, the user is asked. Cancel aborts the whole
            // download, Yes keeps the entry, and any other answer skips only that file.
            foreach (ConfigEntry configEntry in configEntries)
            {
                targetFile = Path.Combine(downloadDestinationPath, configEntry.ConfigName);
                if (File.Exists(targetFile))
                {
                    switch (CustomMessageBox.Show(WindowType.Confirmation, HeaderImage.ConfirmationHeaderBar,
                        string.Format("The file '{0}' already exists. {1}Do you want to replace existing file?",
                                      targetFile, Environment.NewLine), null, false, false))
                    {
                        case DialogResult.Cancel:
                            return;

                        case DialogResult.Yes:
                            targetFiles.Add(configEntry);
                            break;
                    }
                }
                else
                {
                    targetFiles.Add(configEntry);
                }
            }

            // If every file was declined, there is nothing to transfer.
            if (targetFiles.Count == 0)
                return;
            #endregion

            // Both arrays come from targetFiles in the same order, so index i of the remote array
            // pairs with index i of the local array.
            var remoteFiles = targetFiles.Select(x => new ConfigTriple(x).ConfigFile).ToArray();
            var localFiles = targetFiles.Select(x => 
                Path.Combine(downloadDestinationPath, x.ConfigName)).ToArray();

            #region Run and process download

            StartAction(() =>
            {
                SetActionStarted();

                string errorMessage = null;
                string errorMessageDetails = null;

                try
                {
                    // A false result and an exception produce the same message, but details exist
                    // only for an exception. Only then does the message box get its details flag.
                    var result = FtpFileManagement.DownloadFiles(Node.ClusterNodeId.Address.ToString(), "cfg:", remoteFiles, localFiles);
                    
                    if (!result)
                    {
                        errorMessage = "An error occurred while downloading the selected configuration files.";
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = "An error occurred while downloading the selected configuration files.";
                    errorMessageDetails = ex.ToString();
                }

                // SetActionFinished runs on both the success and the failure path, and it runs
                // before any message box appears.
                SetActionFinished();

                if (errorMessage != null)
                {
                    Invoke(new Action(() => CustomMessageBox.Show(WindowType.Error, HeaderImage.ErrorHeaderBar,
                                errorMessage, errorMessageDetails, false, errorMessageDetails != null)));

                    return;

                }

                // Setting DialogResult to OK on the UI thread closes the modal dialog only after a
                // successful download.
                Invoke(new Action(() => DialogResult = DialogResult.OK));
            });
            #endregion
        }

        /// <summary>
        /// Controls are walked from the end because setting Parent to null removes each one from
        /// Controls, which would shift forward indices.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    Control obj = Controls[i];
                    obj.Parent = null;
                    obj.Dispose();
                }
                Controls.Clear();

                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// The designer builds the layout. AcceptButton maps Enter to Download, and btnCancel
        /// carries DialogResult.Cancel, so it closes the dialog without a handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.btnDownload = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnCheckNone = new Infragistics.Win.Misc.UltraButton();
            this.btnCheckAll = new Infragistics.Win.Misc.UltraButton();
            this.lViewFiles = new Infragistics.Win.UltraWinListView.UltraListView();
            this.pBottom = new System.Windows.Forms.Panel();
            this.ultraActivityIndicator = new Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator();
            this.pBottomLine = new System.Windows.Forms.Panel();
            this.pFill = new System.Windows.Forms.Panel();
            this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
            this.pButtonsLine = new System.Windows.Forms.Panel();
            this.pButtons = new System.Windows.Forms.Panel();
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._FrmDownload_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmDownload_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmDownload_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.lViewFiles)).BeginInit();
            this.pBottom.SuspendLayout();
            this.pFill.SuspendLayout();
            this.pButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDownload
            // 
            this.btnDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDownload.Location = new System.Drawing.Point(334, 15);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(75, 25);
            this.btnDownload.TabIndex = 11;
            this.btnDownload.Text = "Download";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(415, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            // 
            // btnCheckNone
            // 
            appearance1.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.CheckNone_16x16;
            this.btnCheckNone.Appearance = appearance1;
            this.btnCheckNone.Location = new System.Drawing.Point(48, 6);
            this.btnCheckNone.Name = "btnCheckNone";
            this.btnCheckNone.Size = new System.Drawing.Size(27, 27);
            this.btnCheckNone.TabIndex = 8;
            this.btnCheckNone.Click += new System.EventHandler(this.btnCheckNone_Click);
            // 
            // btnCheckAll
            // 
            appearance2.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.CheckAll_16x16;
            this.btnCheckAll.Appearance = appearance2;
            this.btnCheckAll.Location = new System.Drawing.Point(15, 6);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(27, 27);
            this.btnCheckAll.TabIndex = 7;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // lViewFiles
            // 
            this.lViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lViewFiles.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.lViewFiles.Location = new System.Drawing.Point(0, 70);
            this.lViewFiles.MainColumn.Sorting = Infragistics.Win.UltraWinListView.Sorting.Ascending;
            this.lViewFiles.MainColumn.Text = "Files";
            this.lViewFiles.MainColumn.VisiblePositionInDetailsView = 0;
            this.lViewFiles.MainColumn.Width = 430;
            this.lViewFiles.Name = "lViewFiles";
            this.lViewFiles.Size = new System.Drawing.Size(505, 181);
            this.lViewFiles.TabIndex = 9;
            this.lViewFiles.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.lViewFiles.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.lViewFiles.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this.lViewFiles.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.ultraActivityIndicator);
            this.pBottom.Controls.Add(this.btnDownload);
            this.pBottom.Controls.Add(this.btnCancel);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(8, 324);
            this.pBottom.Name = "pBottom";
            this.pBottom.Padding = new System.Windows.Forms.Padding(12);
            this.pBottom.Size = new System.Drawing.Size(505, 55);
            this.pBottom.TabIndex = 14;
            // 
            // ultraActivityIndicator
            // 
            this.ultraActivityIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraActivityIndicator.AnimationEnabled = true;
            this.ultraActivityIndicator.AnimationSpeed = 10;
            this.ultraActivityIndicator.CausesValidation = true;
            this.ultraActivityIndicator.Location = new System.Drawing.Point(15, 15);
            this.ultraActivityIndicator.Name = "ultraActivityIndicator";
            this.ultraActivityIndicator.Size = new System.Drawing.Size(313, 25);
            this.ultraActivityIndicator.TabIndex = 12;
            this.ultraActivityIndicator.TabStop = true;
            this.ultraActivityIndicator.Visible = false;
            // 
            // pBottomLine
            // 
            this.pBottomLine.BackColor = System.Drawing.Color.Gray;
            this.pBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottomLine.Location = new System.Drawing.Point(8, 323);
            this.pBottomLine.Name = "pBottomLine";
            this.pBottomLine.Size = new System.Drawing.Size(505, 1);
            this.pBottomLine.TabIndex = 0;
            // 
            // pFill
            // 
            this.pFill.Controls.Add(this.lViewFiles);
            this.pFill.Controls.Add(this.headerPanel);
            this.pFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pFill.Location = new System.Drawing.Point(8, 32);
            this.pFill.Name = "pFill";
            this.pFill.Size = new System.Drawing.Size(505, 251);
            this.pFill.TabIndex = 19;
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
            this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.headerPanel.Caption = "Get Configuration";
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Font = new System.Drawing.Font("SelraTor Medium", 20F);
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(505, 70);
            this.headerPanel.TabIndex = 10;
            // 
            // pButtonsLine
            // 
            this.pButtonsLine.BackColor = System.Drawing.Color.Gray;
            this.pButtonsLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pButtonsLine.Location = new System.Drawing.Point(8, 283);
            this.pButtonsLine.Name = "pButtonsLine";
            this.pButtonsLine.Size = new System.Drawing.Size(505, 1);
            this.pButtonsLine.TabIndex = 1;
            // 
            // pButtons
            // 
            this.pButtons.Controls.Add(this.btnCheckAll);
            this.pButtons.Controls.Add(this.btnCheckNone);
            this.pButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pButtons.Location = new System.Drawing.Point(8, 284);
            this.pButtons.Name = "pButtons";
            this.pButtons.Padding = new System.Windows.Forms.Padding(12, 6, 12, 6);
            this.pButtons.Size = new System.Drawing.Size(505, 39);
            this.pButtons.TabIndex = 0;
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // _FrmDownload_UltraFormManager_Dock_Area_Left
            // 
            this._FrmDownload_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDownload_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDownload_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._FrmDownload_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDownload_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager;
            this._FrmDownload_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._FrmDownload_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._FrmDownload_UltraFormManager_Dock_Area_Left.Name = "_FrmDownload_UltraFormManager_Dock_Area_Left";
            this._FrmDownload_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 347);
            // 
            // _FrmDownload_UltraFormManager_Dock_Area_Right
            // 
            this._FrmDownload_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDownload_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDownload_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._FrmDownload_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDownload_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager;
            this._FrmDownload_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._FrmDownload_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(513, 32);
            this._FrmDownload_UltraFormManager_Dock_Area_Right.Name = "_FrmDownload_UltraFormManager_Dock_Area_Right";
            this._FrmDownload_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 347);
            // 
            // _FrmDownload_UltraFormManager_Dock_Area_Top
            // 
            this._FrmDownload_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDownload_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDownload_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._FrmDownload_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDownload_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager;
            this._FrmDownload_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._FrmDownload_UltraFormManager_Dock_Area_Top.Name = "_FrmDownload_UltraFormManager_Dock_Area_Top";
            this._FrmDownload_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(521, 32);
            // 
            // _FrmDownload_UltraFormManager_Dock_Area_Bottom
            // 
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager;
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 379);
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom.Name = "_FrmDownload_UltraFormManager_Dock_Area_Bottom";
            this._FrmDownload_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(521, 8);
            // 
            // FrmDownload
            // 
            this.AcceptButton = this.btnDownload;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(521, 387);
            this.Controls.Add(this.pFill);
            this.Controls.Add(this.pButtonsLine);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.pBottomLine);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this._FrmDownload_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._FrmDownload_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._FrmDownload_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._FrmDownload_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDownload";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Get Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.lViewFiles)).EndInit();
            this.pBottom.ResumeLayout(false);
            this.pFill.ResumeLayout(false);
            this.pButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Private fields

        /// <summary>
        /// This container owns ultraFormManager and is disposed and cleared in Dispose.
        /// </summary>
        private IContainer components;

        private UltraButton btnCheckNone;
        private UltraButton btnCheckAll;
        /// <summary>
        /// The list view shows the config entries with checkboxes. Each item's Tag is read back as
        /// a ConfigEntry when downloading.
        /// </summary>
        private UltraListView lViewFiles;
        private UltraButton btnDownload;
        private UltraButton btnCancel;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Panel pBottomLine;
        private System.Windows.Forms.Panel pFill;
        private Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator ultraActivityIndicator;
        private System.Windows.Forms.Panel pButtonsLine;
        private System.Windows.Forms.Panel pButtons;
        private UltraFormManager ultraFormManager;
        private UltraFormDockArea _FrmDownload_UltraFormManager_Dock_Area_Left;
        private UltraFormDockArea _FrmDownload_UltraFormManager_Dock_Area_Right;
        private UltraFormDockArea _FrmDownload_UltraFormManager_Dock_Area_Top;
        private UltraFormDockArea _FrmDownload_UltraFormManager_Dock_Area_Bottom;

        private HeaderPanel headerPanel;
        #endregion
    }
}
