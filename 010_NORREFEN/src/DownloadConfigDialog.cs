/*
 * Shows a node's configuration entries in a checkable list and downloads the checked ones over FTP
 * into a folder the user picks. It overrides the base form's hooks for the list view, the extra
 * entries and the running state. The click handler gathers the selection, asks about each file
 * that already exists, and builds matching source and target arrays. The transfer then runs
 * through RunInBackground, and results come back to the UI thread through Invoke.
 */
using NORREFEN.Data.PowerboxManagement.Ftp;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.Helper.GUI;
using NORREFEN.Helper.GUI.Dialogs;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraActivityIndicator;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinListView;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal class DownloadConfigDialog : ConfigListFormBase
{
    private System.ComponentModel.IContainer components;
    private UltraButton SelectNoneButton;
    private UltraButton SelectAllButton;
    private UltraListView ConfigListView;
    private UltraButton OkButton;
    private UltraButton CancelDownloadButton;
    private Panel ButtonPanel;
    private Panel BottomLinePanel;
    private Panel MainPanel;
    private UltraActivityIndicator UpdatingIndiactor;
    private Panel SeparatorPanel;
    private Panel SelectionPanel;
    private UltraFormManager FormManager;
    private UltraFormDockArea FormDockAreaLeft;
    private UltraFormDockArea FormDockAreaRight;
    private UltraFormDockArea FormDockAreaTop;
    private UltraFormDockArea FormDockAreaBottom;
    private HeaderPanel HeaderPanel;

    public DownloadConfigDialog(IdentifiedClusterNode node, List<ConfigEntry> configEntries)
        : base(node, configEntries)
    {
        InitializeComponent();

        //Configure
        Text = UiResources.TextDownloadConfig + @" - " + ConfigurationHelper.FindPbxNameByAddress(clusterNode.ClusterNodeId.Address);
        HeaderPanel.Caption = UiResources.TextDownloadConfig;
    }

    protected override UltraListView GetListView()
    {
        return ConfigListView;
    }

    protected override List<KeyValuePair<ConfigEntry, string>> GetAdditionalConfigEntries()
    {
        return ConfigurationHelper.ListDistinctEntries(entries);
    }

    /// <summary>
    /// This can be called off the UI thread, so it re-enters itself through Invoke first. While
    /// started is true, every input is disabled, including Cancel, so the dialog cannot be closed
    /// with the Cancel button mid-download.
    /// </summary>
    protected override void ApplyRunningState(bool started)
    {
        if (InvokeRequired)
        {
            Invoke(new Action(() => ApplyRunningState(started)));
            return;
        }

        UpdatingIndiactor.Visible = started;
        ConfigListView.Enabled = !started;
        SelectAllButton.Enabled = !started;
        SelectNoneButton.Enabled = !started;
        OkButton.Enabled = !started;
        CancelDownloadButton.Enabled = !started;
    }

    private void SelectAllButtonClick(object sender, EventArgs e)
    {
        CheckAll();
    }

    private void SelectNoneButtonClick(object sender, EventArgs e)
    {
        UncheckAll();
    }

    private void DownloadButtonClick(object sender, EventArgs e)
    {
        // Only checked rows whose Tag is a ConfigEntry count; any other checked row is ignored.
        var checkedEntries = ConfigListView.CheckedItems.Where(x => x.Tag != null && x.Tag is ConfigEntry).Select(x => (ConfigEntry)x.Tag).ToList();

        if (checkedEntries.Count == 0)
        {
            //No selection made
            CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, UiResources.MessageFilesDownload, string.Empty, false, false);

            return;
        }

        var dialog = new VistaFolderBrowserDialog();

        //Chose download destination
        if (dialog.ShowDialog() != DialogResult.OK)
            return;

        var targetFolder = dialog.SelectedPath;
        var configEntries = new List<ConfigEntry>();

        // For each file that already exists, Cancel aborts the whole download and Yes keeps the
        // file. Any other answer skips just that file. Example: with three checked files, two of
        // them existing, answering Yes then No downloads two files.
        foreach (var item in checkedEntries)
        {
            var filePath = Path.Combine(targetFolder, item.ConfigName);

            if (File.Exists(filePath))
            {
                //Ask for overwriting
                var result = CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, String.Format(UiResources.MessageFilesOverwrite, filePath, Environment.NewLine), null, false, false);

                if (result == DialogResult.Cancel)
                {
                    return;
                }

                if (result != DialogResult.Yes)
                {
                    //Download only non-existing files
                    continue;
                }
            }

            configEntries.Add(item);
        }

        if (!configEntries.Any())
        {
            //No file left for downloading
            return;
        }

        // Both arrays come from the same list in the same order, so index i of sourcePaths pairs
        // with index i of targetPaths.
        var sourcePaths = configEntries.Select(x => new ConfigTriple(x).ConfigFile).ToArray();
        var targetPaths = configEntries.Select(x => Path.Combine(targetFolder, x.ConfigName)).ToArray();

        //Start download
        RunInBackground(() =>
        {
            BeginAction();

            string caption = null;
            string details = null;

            try
            {
                // A false return produces a caption without details. An exception also fills in
                // details, and only then is the last message-box argument true.
                if (!FtpFileManagement.DownloadFiles(clusterNode.ClusterNodeId.Address.ToString(), "root", sourcePaths, targetPaths))
                {
                    caption = UiResources.MessageFilesDownloadFailed;
                }
            }
            catch (Exception ex)
            {
                caption = UiResources.MessageFilesDownloadFailed;
                details = ex.ToString();
            }

            // EndAction sits after the try/catch, so it runs whether the download failed or
            // succeeded.
            EndAction();

            if (caption != null)
            {
                // On failure the dialog stays open so the user can retry. On success, setting
                // DialogResult closes the modal dialog.
                Invoke(new Action(() => CustomMessageBox.Show(WindowType.Warning, HeaderImage.Warning, caption, details, false, details != null)));
                return;
            }

            Invoke(new Action(() => DialogResult = DialogResult.OK));
        });
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            if (components != null)
            {
                // Children are detached and disposed from the last to the first so removal does
                // not shift the remaining indices. Because components is set to null afterwards, a
                // second disposing call skips this block.
                for (var i = Controls.Count - 1; i >= 0; i--)
                {
                    var control = Controls[i]; control.Parent = null; control.Dispose();
                }

                Controls.Clear();
                components.Dispose();
                components = null;
            }

        base.Dispose(disposing);
    }

    /// <summary>
    /// OkButton is the AcceptButton and runs DownloadButtonClick. CancelDownloadButton closes the
    /// dialog through its DialogResult of Cancel, with no handler of its own.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        Infragistics.Win.Appearance selectNoneAppearance = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance selectAllAppearance = new Infragistics.Win.Appearance();
        ButtonPanel = new Panel();
        UpdatingIndiactor = new UltraActivityIndicator();
        OkButton = new UltraButton();
        CancelDownloadButton = new UltraButton();
        BottomLinePanel = new Panel();
        MainPanel = new Panel();
        HeaderPanel = new HeaderPanel();
        ConfigListView = new UltraListView();
        SeparatorPanel = new Panel();
        SelectionPanel = new Panel();
        SelectNoneButton = new UltraButton();
        SelectAllButton = new UltraButton();
        FormManager = new UltraFormManager(components);
        FormDockAreaLeft = new UltraFormDockArea();
        FormDockAreaRight = new UltraFormDockArea();
        FormDockAreaTop = new UltraFormDockArea();
        FormDockAreaBottom = new UltraFormDockArea();
        ButtonPanel.SuspendLayout();
        MainPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)ConfigListView).BeginInit();
        SelectionPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)FormManager).BeginInit();
        SuspendLayout();
        // 
        // ButtonPanel
        // 
        ButtonPanel.Controls.Add(UpdatingIndiactor);
        ButtonPanel.Controls.Add(OkButton);
        ButtonPanel.Controls.Add(CancelDownloadButton);
        ButtonPanel.Dock = DockStyle.Bottom;
        ButtonPanel.Location = new Point(8, 324);
        ButtonPanel.Name = "ButtonPanel";
        ButtonPanel.Padding = new Padding(12);
        ButtonPanel.Size = new Size(505, 55);
        ButtonPanel.TabIndex = 14;
        // 
        // UpdatingIndiactor
        // 
        UpdatingIndiactor.AnimationEnabled = true;
        UpdatingIndiactor.AnimationSpeed = 10;
        UpdatingIndiactor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        UpdatingIndiactor.CausesValidation = true;
        UpdatingIndiactor.Location = new Point(15, 15);
        UpdatingIndiactor.Name = "UpdatingIndiactor";
        UpdatingIndiactor.Size = new Size(313, 25);
        UpdatingIndiactor.TabIndex = 12;
        UpdatingIndiactor.TabStop = true;
        UpdatingIndiactor.Visible = false;
        // 
        // OkButton
        // 
        OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        OkButton.Location = new Point(334, 15);
        OkButton.Name = "OkButton";
        OkButton.Size = new Size(75, 25);
        OkButton.TabIndex = 11;
        OkButton.Text = "Download";
        OkButton.Click += new EventHandler(DownloadButtonClick);
        // 
        // CancelDownloadButton
        // 
        CancelDownloadButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        CancelDownloadButton.DialogResult = DialogResult.Cancel;
        CancelDownloadButton.Location = new Point(415, 15);
        CancelDownloadButton.Name = "CancelDownloadButton";
        CancelDownloadButton.Size = new Size(75, 25);
        CancelDownloadButton.TabIndex = 10;
        CancelDownloadButton.Text = "Cancel";
        // 
        // BottomLinePanel
        // 
        BottomLinePanel.BackColor = Color.Gray;
        BottomLinePanel.Dock = DockStyle.Bottom;
        BottomLinePanel.Location = new Point(8, 323);
        BottomLinePanel.Name = "BottomLinePanel";
        BottomLinePanel.Size = new Size(505, 1);
        BottomLinePanel.TabIndex = 0;
        // 
        // MainPanel
        // 
        MainPanel.Controls.Add(ConfigListView);
        MainPanel.Controls.Add(HeaderPanel);
        MainPanel.Dock = DockStyle.Fill;
        MainPanel.Location = new Point(8, 32);
        MainPanel.Name = "MainPanel";
        MainPanel.Size = new Size(505, 251);
        MainPanel.TabIndex = 19;
        // 
        // HeaderPanel
        // 
        HeaderPanel.BackColor = SystemColors.Control;
        HeaderPanel.BackgroundImageLayout = ImageLayout.None;
        HeaderPanel.Caption = "Download configuration";
        HeaderPanel.Dock = DockStyle.Top;
        HeaderPanel.Font = new Font("Segoe UI", 20F);
        HeaderPanel.Location = new Point(0, 0);
        HeaderPanel.Margin = new Padding(6);
        HeaderPanel.Name = "HeaderPanel";
        HeaderPanel.Size = new Size(505, 70);
        HeaderPanel.TabIndex = 10;
        // 
        // ConfigListView
        // 
        ConfigListView.Dock = DockStyle.Fill;
        ConfigListView.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
        ConfigListView.Location = new Point(0, 70);
        ConfigListView.MainColumn.Sorting = Infragistics.Win.UltraWinListView.Sorting.Ascending;
        ConfigListView.MainColumn.Text = "Configuration";
        ConfigListView.MainColumn.VisiblePositionInDetailsView = 0;
        ConfigListView.MainColumn.Width = 430;
        ConfigListView.Name = "ConfigListView";
        ConfigListView.Size = new Size(505, 181);
        ConfigListView.TabIndex = 9;
        ConfigListView.View = UltraListViewStyle.Details;
        ConfigListView.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
        ConfigListView.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
        ConfigListView.ViewSettingsDetails.ImageSize = new Size(0, 0);
        // 
        // SeparatorPanel
        // 
        SeparatorPanel.BackColor = Color.Gray;
        SeparatorPanel.Dock = DockStyle.Bottom;
        SeparatorPanel.Location = new Point(8, 283);
        SeparatorPanel.Name = "SeparatorPanel";
        SeparatorPanel.Size = new Size(505, 1);
        SeparatorPanel.TabIndex = 1;
        // 
        // SelectionPanel
        // 
        SelectionPanel.Controls.Add(SelectNoneButton);
        SelectionPanel.Controls.Add(SelectAllButton);
        SelectionPanel.Dock = DockStyle.Bottom;
        SelectionPanel.Location = new Point(8, 284);
        SelectionPanel.Name = "SelectionPanel";
        SelectionPanel.Padding = new Padding(12, 6, 12, 6);
        SelectionPanel.Size = new Size(505, 39);
        SelectionPanel.TabIndex = 0;
        // 
        // SelectNoneButton
        // 
        selectNoneAppearance.Image = UiResources.CheckNone_16x16;
        SelectNoneButton.Appearance = selectNoneAppearance;
        SelectNoneButton.Location = new Point(48, 6);
        SelectNoneButton.Name = "SelectNoneButton";
        SelectNoneButton.Size = new Size(27, 27);
        SelectNoneButton.TabIndex = 8;
        SelectNoneButton.Click += new EventHandler(SelectNoneButtonClick);
        // 
        // SelectAllButton
        // 
        selectAllAppearance.Image = UiResources.CheckAll_16x16;
        SelectAllButton.Appearance = selectAllAppearance;
        SelectAllButton.Location = new Point(15, 6);
        SelectAllButton.Name = "SelectAllButton";
        SelectAllButton.Size = new Size(27, 27);
        SelectAllButton.TabIndex = 7;
        SelectAllButton.Click += new EventHandler(SelectAllButtonClick);
        // 
        // FormManager
        // 
        FormManager.Form = this;
        // 
        // FormDockAreaLeft
        // 
        FormDockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
        FormDockAreaLeft.BackColor = Color.FromArgb(191, 219, 255);
        FormDockAreaLeft.DockedPosition = DockedPosition.Left;
        FormDockAreaLeft.ForeColor = SystemColors.ControlText;
        FormDockAreaLeft.FormManager = FormManager;
        FormDockAreaLeft.InitialResizeAreaExtent = 8;
        FormDockAreaLeft.Location = new Point(0, 32);
        FormDockAreaLeft.Name = "FormDockAreaLeft";
        FormDockAreaLeft.Size = new Size(8, 347);
        // 
        // FormDockAreaRight
        // 
        FormDockAreaRight.AccessibleRole = AccessibleRole.Grouping;
        FormDockAreaRight.BackColor = Color.FromArgb(191, 219, 255);
        FormDockAreaRight.DockedPosition = DockedPosition.Right;
        FormDockAreaRight.ForeColor = SystemColors.ControlText;
        FormDockAreaRight.FormManager = FormManager;
        FormDockAreaRight.InitialResizeAreaExtent = 8;
        FormDockAreaRight.Location = new Point(513, 32);
        FormDockAreaRight.Name = "FormDockAreaRight";
        FormDockAreaRight.Size = new Size(8, 347);
        // 
        // FormDockAreaTop
        // 
        FormDockAreaTop.AccessibleRole = AccessibleRole.Grouping;
        FormDockAreaTop.BackColor = Color.FromArgb(191, 219, 255);
        FormDockAreaTop.DockedPosition = DockedPosition.Top;
        FormDockAreaTop.ForeColor = SystemColors.ControlText;
        FormDockAreaTop.FormManager = FormManager;
        FormDockAreaTop.Location = new Point(0, 0);
        FormDockAreaTop.Name = "FormDockAreaTop";
        FormDockAreaTop.Size = new Size(521, 32);
        // 
        // FormDockAreaBottom
        // 
        FormDockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
        FormDockAreaBottom.BackColor = Color.FromArgb(191, 219, 255);
        FormDockAreaBottom.DockedPosition = DockedPosition.Bottom;
        FormDockAreaBottom.ForeColor = SystemColors.ControlText;
        FormDockAreaBottom.FormManager = FormManager;
        FormDockAreaBottom.InitialResizeAreaExtent = 8;
        FormDockAreaBottom.Location = new Point(0, 379);
        FormDockAreaBottom.Name = "FormDockAreaBottom";
        FormDockAreaBottom.Size = new Size(521, 8);
        // 
        // DownloadConfigDialog
        // 
        AcceptButton = OkButton;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = SystemColors.Control;
        CancelButton = CancelDownloadButton;
        ClientSize = new Size(521, 387);
        Controls.Add(MainPanel);
        Controls.Add(SeparatorPanel);
        Controls.Add(SelectionPanel);
        Controls.Add(BottomLinePanel);
        Controls.Add(ButtonPanel);
        Controls.Add(FormDockAreaLeft);
        Controls.Add(FormDockAreaRight);
        Controls.Add(FormDockAreaTop);
        Controls.Add(FormDockAreaBottom);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DownloadConfigDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Download configuration";
        ((System.ComponentModel.ISupportInitialize)ConfigListView).EndInit();
        ButtonPanel.ResumeLayout(false);
        MainPanel.ResumeLayout(false);
        SelectionPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)FormManager).EndInit();
        ResumeLayout(false);
    }
}
