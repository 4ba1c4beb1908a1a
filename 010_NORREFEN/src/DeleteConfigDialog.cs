/*
 * Shows a cluster node's configuration entries as a checked list and deletes the files of the
 * checked entries over FTP at the node's address. The base form fills the list from GetListView
 * and GetDisplayEntries and also provides check-all, background running and BeginAction/EndAction.
 * DeleteButtonClick gathers the checked entries, asks for confirmation, builds the file paths on
 * the UI thread and passes them to RunInBackground. DeleteSelectedFiles runs there and returns to
 * the UI thread through Invoke, either closing the dialog with OK or showing an error.
 */
using NORREFEN.Data.PowerboxManagement.Ftp;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.Helper.GUI;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraActivityIndicator;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinListView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal class DeleteConfigDialog : ConfigListFormBase {
    private IContainer components;

    private UltraButton deleteButton;

    private UltraButton cancelButton;

    private UltraButton checkAllButton;

    private UltraButton uncheckAllButton;

    private UltraListView configListView;

    private Panel buttonPanel;

    private Panel bottomSeparatorPanel;

    private Panel contentPanel;

    private Panel checkButtonPanel;

    private Panel separatorPanel;

    private UltraActivityIndicator activityIndicator;

    private UltraFormManager formManager;

    private UltraFormDockArea leftDockArea;

    private UltraFormDockArea rightDockArea;

    private UltraFormDockArea topDockArea;

    private UltraFormDockArea bottomDockArea;

    private HeaderPanel headerPanel;

    public DeleteConfigDialog(IdentifiedClusterNode node, List <ConfigEntry> configEntries) : base (node, configEntries) {
        InitializeComponent();
        headerPanel.Caption = UiResources.TextDeleteConfig;
        // The window title joins the delete caption, a string from Module.da and the name found
        // for the node's address.
        this.Text = UiResources.TextDeleteConfig + Module.da <string> (2592608526u) + ConfigurationHelper.FindPbxNameByAddress(this.clusterNode.ClusterNodeId.Address);
    }

    protected override UltraListView GetListView() {
        return configListView;
    }

    protected override List <KeyValuePair <ConfigEntry, string>> GetDisplayEntries() {
        List <KeyValuePair <ConfigEntry, string>> result = ConfigurationHelper.ListEntriesWithClient(this.entries);
        // When the engine state is Unknown or Mixed, the active configuration is left out, so it
        // cannot be checked for deletion.
        if (((IEngineState)this.clusterNode.Identification).EngineState == EngineStates.Unknown || ((IEngineState)this.clusterNode.Identification).EngineState == EngineStates.Mixed) {
            // Only the first match is removed. With no match, FirstOrDefault gives a default pair,
            // and Remove removes nothing unless the list holds such a pair.
            result.Remove(result.FirstOrDefault(IsActiveConfiguration));
        }
        return result;
    }

    protected override void ApplyRunningState(bool started) {
        // This can be called from the background thread, so it re-runs itself on the UI thread
        // before it touches any control.
        if (this.InvokeRequired) {
            this.Invoke(new Action(() => ApplyRunningState(started)));
            return;
        }
        this.activityIndicator.Visible = started;
        this.uncheckAllButton.Enabled = !started;
        configListView.Enabled = !started;
        checkAllButton.Enabled = !started;
        cancelButton.Enabled = !started;
        deleteButton.Enabled = !started;
    }

    private void CheckAllButtonClick(object sender, EventArgs e) {
        CheckAll();
    }

    private void UncheckAllButtonClick(object sender, EventArgs e) {
        UncheckAll();
    }

    private void DeleteButtonClick(object sender, EventArgs e) {
        // The `is` test already rejects a null Tag. Items whose Tag is not a ConfigEntry are
        // ignored.
        List <ConfigEntry> list = configListView.CheckedItems.Where(x => x.Tag != null && x.Tag is ConfigEntry)
                               .Select(x => (ConfigEntry) x.Tag)
                               .ToList();
        if (list.Count == 0) {
            CustomMessageBox.Show(WindowType.Info, HeaderImage.Information, UiResources.MessageDeleteFiles, string.Empty, false, false);
            return;
        }
        DialogResult dialogResult = CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Warning, UiResources.MessageDeletingFiles, string.Empty, false, false);
        // Any result other than Cancel or No goes on to delete.
        if (dialogResult == DialogResult.Cancel) {
            return;
        }
        // Answering No marks the dialog Cancel and returns without deleting anything.
        if (dialogResult == DialogResult.No) {
            DialogResult = DialogResult.Cancel;
            return;
        }
        // Each entry yields three paths in the order config, container, meta. Two checked entries
        // give six paths.
        string[] filePaths = list.Select(configEntry => new ConfigTriple(configEntry)).SelectMany(configTriple => new[] {
            configTriple.ConfigFile, configTriple.ContainerFile, configTriple.MetaFile
        })
                               .ToArray();
        // The paths are built before the switch to the background, so the worker never reads the
        // list view.
        RunInBackground(() => DeleteSelectedFiles(filePaths));
    }

    /// <summary>
    /// A false result from DeleteFiles and an exception both set a message, but only an exception
    /// sets details. Having details also turns on the message box's last flag. EndAction runs in
    /// both cases, before the outcome is shown.
    /// </summary>
    private void DeleteSelectedFiles(string[] filePaths) {
        BeginAction();
        string message = null;
        string details = null;
        try {
            if (!FtpFileManagement.DeleteFiles(this.clusterNode.ClusterNodeId.Address.ToString(), Module.cy <string> (756875563u), filePaths)) {
                message = Module.cx <string> (159952070u);
            }
        } catch (Exception ex) {
            message = Module.cz <string> (1702568936u);
            details = ex.ToString();
        }
        EndAction();
        if (message == null) {
            this.Invoke(new Action(CloseWithOk));
        } else {
            this.Invoke(new Action(() => CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, message, details, false, (details != null))));
        }
    }

    private void CloseWithOk() {
        // Setting DialogResult on a modal form closes it.
        this.DialogResult = DialogResult.OK;
    }

    protected override void Dispose(bool disposing) {
        if (disposing) {
            // Children are detached and disposed from last to first, so removing one does not
            // shift the indexes still to visit.
            for (int index = this.Controls.Count - 1; index >= 0; index--) {
                Control control = this.Controls[index];
                control.Parent = null;
                control.Dispose();
            }
            this.Controls.Clear();
            if (this.components != null) {
                this.components.Dispose();
                this.components = null;
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Docked controls are laid out in reverse order of adding. The Fill content panel is added
    /// first, so it takes the space left by the bottom panels and dock areas.
    /// </summary>
    private void InitializeComponent() {
        Infragistics.Win.Appearance checkAllAppearance = default, uncheckAllAppearance = default;
        this.components = new System.ComponentModel.Container();
        checkAllAppearance = new Infragistics.Win.Appearance();
        uncheckAllAppearance = new Infragistics.Win.Appearance();
        this.formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
        this.leftDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.rightDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.topDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.bottomDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.contentPanel = new System.Windows.Forms.Panel();
        this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
        this.separatorPanel = new System.Windows.Forms.Panel();
        this.configListView = new Infragistics.Win.UltraWinListView.UltraListView();
        this.buttonPanel = new System.Windows.Forms.Panel();
        this.activityIndicator = new Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator();
        this.cancelButton = new Infragistics.Win.Misc.UltraButton();
        this.deleteButton = new Infragistics.Win.Misc.UltraButton();
        this.bottomSeparatorPanel = new System.Windows.Forms.Panel();
        this.checkButtonPanel = new System.Windows.Forms.Panel();
        this.checkAllButton = new Infragistics.Win.Misc.UltraButton();
        this.uncheckAllButton = new Infragistics.Win.Misc.UltraButton();
        ((System.ComponentModel.ISupportInitialize)(this.formManager)).BeginInit();
        this.contentPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.configListView)).BeginInit();
        this.buttonPanel.SuspendLayout();
        this.checkButtonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // formManager
        // 
        this.formManager.Form = this;
        // 
        // leftDockArea
        // 
        this.leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.leftDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.leftDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        this.leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.leftDockArea.FormManager = this.formManager;
        this.leftDockArea.InitialResizeAreaExtent = 8;
        this.leftDockArea.Location = new System.Drawing.Point(0, 32);
        this.leftDockArea.Name = Module.cw <string> (3655569789u);
        this.leftDockArea.Size = new System.Drawing.Size(8, 347);
        // 
        // rightDockArea
        // 
        this.rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.rightDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.rightDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        this.rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.rightDockArea.FormManager = this.formManager;
        this.rightDockArea.InitialResizeAreaExtent = 8;
        this.rightDockArea.Location = new System.Drawing.Point(513, 32);
        this.rightDockArea.Name = Module.cx <string> (1271141847u);
        this.rightDockArea.Size = new System.Drawing.Size(8, 347);
        // 
        // topDockArea
        // 
        this.topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.topDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.topDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        this.topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.topDockArea.FormManager = this.formManager;
        this.topDockArea.Location = new System.Drawing.Point(0, 0);
        this.topDockArea.Name = Module.cw <string> (2872356453u);
        this.topDockArea.Size = new System.Drawing.Size(521, 32);
        // 
        // bottomDockArea
        // 
        this.bottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.bottomDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.bottomDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        this.bottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.bottomDockArea.FormManager = this.formManager;
        this.bottomDockArea.InitialResizeAreaExtent = 8;
        this.bottomDockArea.Location = new System.Drawing.Point(0, 379);
        this.bottomDockArea.Name = Module.da <string> (145892428u);
        this.bottomDockArea.Size = new System.Drawing.Size(521, 8);
        // 
        // contentPanel
        // 
        this.contentPanel.Controls.Add(this.configListView);
        this.contentPanel.Controls.Add(this.headerPanel);
        this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.contentPanel.Location = new System.Drawing.Point(8, 32);
        this.contentPanel.Name = Module.cw <string> (2665943323u);
        this.contentPanel.Size = new System.Drawing.Size(505, 251);
        this.contentPanel.TabIndex = 20;
        // 
        // configListView
        // 
        this.configListView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.configListView.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
        this.configListView.Location = new System.Drawing.Point(0, 70);
        this.configListView.MainColumn.Sorting = Infragistics.Win.UltraWinListView.Sorting.Ascending;
        this.configListView.MainColumn.Text = Module.cx <string> (750303355u);
        this.configListView.MainColumn.VisiblePositionInDetailsView = 0;
        this.configListView.MainColumn.Width = 430;
        this.configListView.Name = Module.da <string> (2914977921u);
        this.configListView.Size = new System.Drawing.Size(505, 181);
        this.configListView.TabIndex = 7;
        this.configListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
        this.configListView.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
        this.configListView.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
        this.configListView.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
        // 
        // headerPanel
        // 
        this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
        this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.headerPanel.Caption = Module.cw <string> (2142858720u);
        this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanel.Font = new System.Drawing.Font(Module.da <string> (215205446u), 20F);
        this.headerPanel.Location = new System.Drawing.Point(0, 0);
        this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
        this.headerPanel.Name = Module.cz <string> (1568935956u);
        this.headerPanel.Size = new System.Drawing.Size(505, 70);
        this.headerPanel.TabIndex = 8;
        // 
        // separatorPanel
        // 
        this.separatorPanel.BackColor = System.Drawing.Color.Gray;
        this.separatorPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.separatorPanel.Location = new System.Drawing.Point(8, 283);
        this.separatorPanel.Name = Module.cx <string> (1811562528u);
        this.separatorPanel.Size = new System.Drawing.Size(505, 1);
        this.separatorPanel.TabIndex = 9;
        // 
        // checkButtonPanel
        // 
        this.checkButtonPanel.Controls.Add(this.uncheckAllButton);
        this.checkButtonPanel.Controls.Add(this.checkAllButton);
        this.checkButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.checkButtonPanel.Location = new System.Drawing.Point(8, 284);
        this.checkButtonPanel.Name = Module.da <string> (2184273959u);
        this.checkButtonPanel.Padding = new System.Windows.Forms.Padding(12, 6, 12, 6);
        this.checkButtonPanel.Size = new System.Drawing.Size(505, 39);
        this.checkButtonPanel.TabIndex = 8;
        // 
        // checkAllButton
        // 
        checkAllAppearance.Image = UiResources.CheckAll_16x16;
        this.checkAllButton.Appearance = checkAllAppearance;
        this.checkAllButton.Location = new System.Drawing.Point(15, 6);
        this.checkAllButton.Name = Module.cz <string> (2339896375u);
        this.checkAllButton.Size = new System.Drawing.Size(27, 27);
        this.checkAllButton.TabIndex = 5;
        this.checkAllButton.Click += new System.EventHandler(this.CheckAllButtonClick);
        // 
        // uncheckAllButton
        // 
        uncheckAllAppearance.Image = UiResources.CheckNone_16x16;
        this.uncheckAllButton.Appearance = uncheckAllAppearance;
        this.uncheckAllButton.Location = new System.Drawing.Point(48, 6);
        this.uncheckAllButton.Name = Module.da <string> (2893486628u);
        this.uncheckAllButton.Size = new System.Drawing.Size(27, 27);
        this.uncheckAllButton.TabIndex = 6;
        this.uncheckAllButton.Click += new System.EventHandler(this.UncheckAllButtonClick);
        // 
        // bottomSeparatorPanel
        // 
        this.bottomSeparatorPanel.BackColor = System.Drawing.Color.Gray;
        this.bottomSeparatorPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.bottomSeparatorPanel.Location = new System.Drawing.Point(8, 323);
        this.bottomSeparatorPanel.Name = Module.cx <string> (3934080874u);
        this.bottomSeparatorPanel.Size = new System.Drawing.Size(505, 1);
        this.bottomSeparatorPanel.TabIndex = 0;
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.activityIndicator);
        this.buttonPanel.Controls.Add(this.deleteButton);
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.buttonPanel.Location = new System.Drawing.Point(8, 324);
        this.buttonPanel.Name = Module.cz <string> (3582196608u);
        this.buttonPanel.Padding = new System.Windows.Forms.Padding(12);
        this.buttonPanel.Size = new System.Drawing.Size(505, 55);
        this.buttonPanel.TabIndex = 15;
        // 
        // activityIndicator
        // 
        this.activityIndicator.AnimationEnabled = true;
        this.activityIndicator.AnimationSpeed = 10;
        this.activityIndicator.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.activityIndicator.CausesValidation = true;
        this.activityIndicator.Location = new System.Drawing.Point(15, 15);
        this.activityIndicator.Name = Module.da <string> (3000943093u);
        this.activityIndicator.Size = new System.Drawing.Size(313, 25);
        this.activityIndicator.TabIndex = 15;
        this.activityIndicator.TabStop = true;
        this.activityIndicator.Visible = false;
        // 
        // deleteButton
        // 
        this.deleteButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.deleteButton.Location = new System.Drawing.Point(334, 15);
        this.deleteButton.Name = Module.cy <string> (3054734204u);
        this.deleteButton.Size = new System.Drawing.Size(75, 25);
        this.deleteButton.TabIndex = 8;
        this.deleteButton.Text = Module.cw <string> (1848804343u);
        this.deleteButton.Click += new System.EventHandler(this.DeleteButtonClick);
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(415, 15);
        this.cancelButton.Name = Module.cx <string> (944174982u);
        this.cancelButton.Size = new System.Drawing.Size(75, 25);
        this.cancelButton.TabIndex = 7;
        this.cancelButton.Text = Module.cy <string> (2560199079u);
        // 
        // DeleteConfigDialog
        // 
        this.AcceptButton = this.deleteButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(521, 387);
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(this.separatorPanel);
        this.Controls.Add(this.checkButtonPanel);
        this.Controls.Add(this.bottomSeparatorPanel);
        this.Controls.Add(this.buttonPanel);
        this.Controls.Add(this.leftDockArea);
        this.Controls.Add(this.rightDockArea);
        this.Controls.Add(this.topDockArea);
        this.Controls.Add(this.bottomDockArea);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = Module.cx <string> (1221211243u);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = Module.cw <string> (87273089u);
        ((System.ComponentModel.ISupportInitialize)(this.formManager)).EndInit();
        this.contentPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.configListView)).EndInit();
        this.buttonPanel.ResumeLayout(false);
        this.checkButtonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private bool IsActiveConfiguration(KeyValuePair <ConfigEntry, string> entry) {
        // Uses ordinal, case-sensitive string equality between the entry's container name and the
        // node's configuration name.
        return entry.Key.ContainerName == ((IEngineState)this.clusterNode.Identification).ConfigurationName;
    }
}
