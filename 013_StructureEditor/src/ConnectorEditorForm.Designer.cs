internal partial class ConnectorEditorForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Creates the controls of the form and lays them out
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
        commitButton = new System.Windows.Forms.Button();
        cancelButton = new System.Windows.Forms.Button();
        leftLabel = new Infragistics.Win.Misc.UltraLabel();
        rightLabel = new Infragistics.Win.Misc.UltraLabel();
        selectedNameLabel = new Infragistics.Win.Misc.UltraLabel();
        originalNameLabel = new Infragistics.Win.Misc.UltraLabel();
        selectedDetailLabel = new Infragistics.Win.Misc.UltraLabel();
        originalDetailLabel = new Infragistics.Win.Misc.UltraLabel();
        selectedSourceLabel = new Infragistics.Win.Misc.UltraLabel();
        selectedTargetLabel = new Infragistics.Win.Misc.UltraLabel();
        originalSourceLabel = new Infragistics.Win.Misc.UltraLabel();
        originalTargetLabel = new Infragistics.Win.Misc.UltraLabel();
        LeftMoveUpButton = new Infragistics.Win.Misc.UltraButton();
        LeftMoveDownButton = new Infragistics.Win.Misc.UltraButton();
        LeftMoveTopButton = new Infragistics.Win.Misc.UltraButton();
        LeftMoveBottomButton = new Infragistics.Win.Misc.UltraButton();
        LeftAddButton = new Infragistics.Win.Misc.UltraButton();
        LeftRemoveButton = new Infragistics.Win.Misc.UltraButton();
        RightRemoveButton = new Infragistics.Win.Misc.UltraButton();
        RightAddButton = new Infragistics.Win.Misc.UltraButton();
        lowerTargetBox = new NORREFEN.SelraTor.StructureEditor.ConnectorListBox();
        leftPanel = new System.Windows.Forms.Panel();
        importButton = new System.Windows.Forms.Button();
        rightPanel = new System.Windows.Forms.Panel();
        LeftConnectorList = new NORREFEN.SelraTor.StructureEditor.ConnectorListBox();
        originalInputs = new NORREFEN.SelraTor.StructureEditor.ConnectorListBox();
        RightConnectorList = new NORREFEN.SelraTor.StructureEditor.ConnectorListBox();
        listPanel = new Infragistics.Win.Misc.UltraPanel();
        fourthSplitPanel = new System.Windows.Forms.Panel();
        selectedButtonPanel = new System.Windows.Forms.Panel();
        originalListPanel = new System.Windows.Forms.Panel();
        firstSplitPanel = new System.Windows.Forms.Panel();
        selectedSplitPanel = new System.Windows.Forms.Panel();
        originalGridPanel = new System.Windows.Forms.Panel();
        RightMoveDownButton = new Infragistics.Win.Misc.UltraButton();
        RightMoveUpButton = new Infragistics.Win.Misc.UltraButton();
        RightMoveTopButton = new Infragistics.Win.Misc.UltraButton();
        selectedListPanel = new System.Windows.Forms.Panel();
        RightMoveBottomButton = new Infragistics.Win.Misc.UltraButton();
        originalSplitPanel = new System.Windows.Forms.Panel();
        editPanel = new Infragistics.Win.Misc.UltraPanel();
        selectedEmptyLabel = new Infragistics.Win.Misc.UltraLabel();
        leftHalfPanel = new System.Windows.Forms.Panel();
        contentPanel = new System.Windows.Forms.Panel();
        originalEmptyLabel = new Infragistics.Win.Misc.UltraLabel();
        statusPanel = new System.Windows.Forms.Panel();
        statusLabel = new Infragistics.Win.Misc.UltraLabel();
        leftGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
        originalHeaderLabel = new Infragistics.Win.Misc.UltraLabel();
        originalFooterPanel = new System.Windows.Forms.Panel();
        selectedExportButton = new Infragistics.Win.Misc.UltraButton();
        originalSettingsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
        originalExportButton = new Infragistics.Win.Misc.UltraButton();
        selectedHeaderLabel = new Infragistics.Win.Misc.UltraLabel();
        originalApplyButton = new Infragistics.Win.Misc.UltraButton();
        selectedApplyButton = new Infragistics.Win.Misc.UltraButton();
        headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
        formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(components);
        dockHostPanel = new System.Windows.Forms.Panel();
        topDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        bottomDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        leftDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        rightDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        leftPanel.SuspendLayout();
        listPanel.ClientArea.SuspendLayout();
        listPanel.SuspendLayout();
        fourthSplitPanel.SuspendLayout();
        selectedListPanel.SuspendLayout();
        selectedButtonPanel.SuspendLayout();
        originalListPanel.SuspendLayout();
        firstSplitPanel.SuspendLayout();
        selectedSplitPanel.SuspendLayout();
        originalGridPanel.SuspendLayout();
        originalSplitPanel.SuspendLayout();
        editPanel.ClientArea.SuspendLayout();
        editPanel.SuspendLayout();
        leftHalfPanel.SuspendLayout();
        contentPanel.SuspendLayout();
        statusPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)leftGrid).BeginInit();
        originalFooterPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)originalSettingsGrid).BeginInit();
        ((System.ComponentModel.ISupportInitialize)formManager).BeginInit();
        dockHostPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // lowerTargetBox
        // 
        lowerTargetBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        lowerTargetBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        lowerTargetBox.FormattingEnabled = true;
        lowerTargetBox.Location = new System.Drawing.Point(10, 52);
        lowerTargetBox.Name = "";
        lowerTargetBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        lowerTargetBox.Size = new System.Drawing.Size(170, 355);
        lowerTargetBox.TabIndex = 0;
        // 
        // leftPanel
        // 
        leftPanel.BackColor = System.Drawing.SystemColors.Control;
        leftPanel.Controls.Add(importButton);
        leftPanel.Controls.Add(commitButton);
        leftPanel.Controls.Add(rightPanel);
        leftPanel.Controls.Add(cancelButton);
        leftPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        leftPanel.Location = new System.Drawing.Point(0, 535);
        leftPanel.Name = "";
        leftPanel.Size = new System.Drawing.Size(891, 55);
        leftPanel.TabIndex = 78;
        // 
        // importButton
        // 
        importButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        importButton.Location = new System.Drawing.Point(723, 14);
        importButton.Name = "";
        importButton.Size = new System.Drawing.Size(75, 25);
        importButton.TabIndex = 1;
        importButton.Text = "";
        importButton.UseVisualStyleBackColor = true;
        importButton.Click += new System.EventHandler(UpdateButtonState);
        // 
        // commitButton
        // 
        commitButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        commitButton.Location = new System.Drawing.Point(642, 14);
        commitButton.Name = "";
        commitButton.Size = new System.Drawing.Size(75, 25);
        commitButton.TabIndex = 0;
        commitButton.Text = "";
        commitButton.UseVisualStyleBackColor = true;
        commitButton.Visible = false;
        commitButton.Click += new System.EventHandler(OnSaveClicked);
        // 
        // rightPanel
        // 
        rightPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        rightPanel.Dock = System.Windows.Forms.DockStyle.Top;
        rightPanel.ImeMode = System.Windows.Forms.ImeMode.On;
        rightPanel.Location = new System.Drawing.Point(0, 0);
        rightPanel.Name = "";
        rightPanel.Size = new System.Drawing.Size(891, 1);
        rightPanel.TabIndex = 73;
        // 
        // cancelButton
        // 
        cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cancelButton.Location = new System.Drawing.Point(804, 14);
        cancelButton.Name = "";
        cancelButton.Size = new System.Drawing.Size(75, 25);
        cancelButton.TabIndex = 2;
        cancelButton.Text = "";
        cancelButton.UseVisualStyleBackColor = true;
        // 
        // leftLabel
        // 
        appearance1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
        appearance1.TextHAlignAsString = "";
        appearance1.TextVAlignAsString = "";
        leftLabel.Appearance = appearance1;
        leftLabel.Font = new System.Drawing.Font("", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        appearance2.TextHAlignAsString = "";
        leftLabel.HotTrackAppearance = appearance2;
        leftLabel.Location = new System.Drawing.Point(0, 1);
        leftLabel.Name = "";
        leftLabel.Size = new System.Drawing.Size(446, 31);
        leftLabel.TabIndex = 80;
        leftLabel.Text = "";
        // 
        // rightLabel
        // 
        appearance3.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
        appearance3.TextHAlignAsString = "";
        appearance3.TextVAlignAsString = "";
        rightLabel.Appearance = appearance3;
        rightLabel.Font = new System.Drawing.Font("", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        rightLabel.Location = new System.Drawing.Point(446, 1);
        rightLabel.Name = "";
        rightLabel.Size = new System.Drawing.Size(446, 31);
        rightLabel.TabIndex = 81;
        rightLabel.Text = "";
        // 
        // selectedNameLabel
        // 
        selectedNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance4.TextHAlignAsString = "";
        selectedNameLabel.Appearance = appearance4;
        selectedNameLabel.Font = new System.Drawing.Font("", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        selectedNameLabel.Location = new System.Drawing.Point(10, 30);
        selectedNameLabel.Name = "";
        selectedNameLabel.Size = new System.Drawing.Size(170, 19);
        selectedNameLabel.TabIndex = 82;
        selectedNameLabel.Text = "";
        // 
        // originalNameLabel
        // 
        originalNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance5.TextHAlignAsString = "";
        originalNameLabel.Appearance = appearance5;
        originalNameLabel.Font = new System.Drawing.Font("", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        originalNameLabel.Location = new System.Drawing.Point(10, 30);
        originalNameLabel.Name = "";
        originalNameLabel.Size = new System.Drawing.Size(180, 19);
        originalNameLabel.TabIndex = 83;
        originalNameLabel.Text = "";
        // 
        // selectedDetailLabel
        // 
        selectedDetailLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance6.TextHAlignAsString = "";
        selectedDetailLabel.Appearance = appearance6;
        selectedDetailLabel.Font = new System.Drawing.Font("", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        selectedDetailLabel.Location = new System.Drawing.Point(10, 30);
        selectedDetailLabel.Name = "";
        selectedDetailLabel.Size = new System.Drawing.Size(169, 19);
        selectedDetailLabel.TabIndex = 85;
        selectedDetailLabel.Text = "";
        // 
        // originalDetailLabel
        // 
        originalDetailLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance7.TextHAlignAsString = "";
        originalDetailLabel.Appearance = appearance7;
        originalDetailLabel.Font = new System.Drawing.Font("", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        originalDetailLabel.Location = new System.Drawing.Point(10, 30);
        originalDetailLabel.Name = "";
        originalDetailLabel.Size = new System.Drawing.Size(180, 19);
        originalDetailLabel.TabIndex = 84;
        originalDetailLabel.Text = "";
        // 
        // selectedSourceLabel
        // 
        selectedSourceLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance8.BackColor = System.Drawing.Color.LightGray;
        appearance8.TextHAlignAsString = "";
        selectedSourceLabel.Appearance = appearance8;
        selectedSourceLabel.Font = new System.Drawing.Font("", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        selectedSourceLabel.Location = new System.Drawing.Point(10, 0);
        selectedSourceLabel.Name = "";
        selectedSourceLabel.Size = new System.Drawing.Size(170, 21);
        selectedSourceLabel.TabIndex = 86;
        selectedSourceLabel.Text = "";
        // 
        // selectedTargetLabel
        // 
        selectedTargetLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance9.BackColor = System.Drawing.Color.LightGray;
        appearance9.TextHAlignAsString = "";
        selectedTargetLabel.Appearance = appearance9;
        selectedTargetLabel.Font = new System.Drawing.Font("", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        selectedTargetLabel.Location = new System.Drawing.Point(10, 0);
        selectedTargetLabel.Name = "";
        selectedTargetLabel.Size = new System.Drawing.Size(169, 21);
        selectedTargetLabel.TabIndex = 87;
        selectedTargetLabel.Text = "";
        // 
        // originalSourceLabel
        // 
        originalSourceLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance10.BackColor = System.Drawing.Color.LightGray;
        appearance10.TextHAlignAsString = "";
        originalSourceLabel.Appearance = appearance10;
        originalSourceLabel.Font = new System.Drawing.Font("", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        originalSourceLabel.Location = new System.Drawing.Point(10, 0);
        originalSourceLabel.Name = "";
        originalSourceLabel.Size = new System.Drawing.Size(180, 21);
        originalSourceLabel.TabIndex = 88;
        originalSourceLabel.Text = "";
        // 
        // originalTargetLabel
        // 
        originalTargetLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance11.BackColor = System.Drawing.Color.LightGray;
        appearance11.TextHAlignAsString = "";
        originalTargetLabel.Appearance = appearance11;
        originalTargetLabel.Font = new System.Drawing.Font("", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        originalTargetLabel.Location = new System.Drawing.Point(10, 0);
        originalTargetLabel.Name = "";
        originalTargetLabel.Size = new System.Drawing.Size(180, 21);
        originalTargetLabel.TabIndex = 89;
        originalTargetLabel.Text = "";
        // 
        // LeftMoveUpButton
        // 
        LeftMoveUpButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance12.Image = UiResources.MoveUp_16x16;
        appearance12.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance12.ImageVAlign = Infragistics.Win.VAlign.Middle;
        LeftMoveUpButton.Appearance = appearance12;
        LeftMoveUpButton.Location = new System.Drawing.Point(186, 99);
        LeftMoveUpButton.Name = "";
        LeftMoveUpButton.Size = new System.Drawing.Size(28, 28);
        LeftMoveUpButton.TabIndex = 2;
        LeftMoveUpButton.Click += new System.EventHandler(OnLeftMoveUpClick);
        // 
        // LeftMoveDownButton
        // 
        LeftMoveDownButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance13.Image = UiResources.MoveDown_16x16;
        appearance13.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance13.ImageVAlign = Infragistics.Win.VAlign.Middle;
        LeftMoveDownButton.Appearance = appearance13;
        LeftMoveDownButton.Location = new System.Drawing.Point(186, 133);
        LeftMoveDownButton.Name = "";
        LeftMoveDownButton.Size = new System.Drawing.Size(28, 28);
        LeftMoveDownButton.TabIndex = 3;
        LeftMoveDownButton.Click += new System.EventHandler(OnLeftMoveDownClick);
        // 
        // LeftMoveTopButton
        // 
        LeftMoveTopButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance14.Image = UiResources.MoveDown_16x16;
        appearance14.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance14.ImageVAlign = Infragistics.Win.VAlign.Middle;
        LeftMoveTopButton.Appearance = appearance14;
        LeftMoveTopButton.Location = new System.Drawing.Point(186, 133);
        LeftMoveTopButton.Name = "";
        LeftMoveTopButton.Size = new System.Drawing.Size(28, 28);
        LeftMoveTopButton.TabIndex = 3;
        LeftMoveTopButton.Click += new System.EventHandler(OnRightMoveDownClick);
        // 
        // LeftMoveBottomButton
        // 
        LeftMoveBottomButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance15.Image = UiResources.MoveUp_16x16;
        appearance15.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance15.ImageVAlign = Infragistics.Win.VAlign.Middle;
        LeftMoveBottomButton.Appearance = appearance15;
        LeftMoveBottomButton.Location = new System.Drawing.Point(186, 99);
        LeftMoveBottomButton.Name = "";
        LeftMoveBottomButton.Size = new System.Drawing.Size(28, 28);
        LeftMoveBottomButton.TabIndex = 2;
        LeftMoveBottomButton.Click += new System.EventHandler(OnRightMoveUpClick);
        // 
        // LeftAddButton
        // 
        LeftAddButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance16.Image = UiResources.Add_16x16;
        appearance16.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance16.ImageVAlign = Infragistics.Win.VAlign.Middle;
        LeftAddButton.Appearance = appearance16;
        LeftAddButton.Location = new System.Drawing.Point(186, 213);
        LeftAddButton.Name = "";
        LeftAddButton.Size = new System.Drawing.Size(28, 28);
        LeftAddButton.TabIndex = 5;
        LeftAddButton.Click += new System.EventHandler(OnLeftSelectFirstClick);
        // 
        // LeftRemoveButton
        // 
        LeftRemoveButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance17.Image = UiResources.Delete_16x16;
        appearance17.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance17.ImageVAlign = Infragistics.Win.VAlign.Middle;
        LeftRemoveButton.Appearance = appearance17;
        LeftRemoveButton.Location = new System.Drawing.Point(186, 247);
        LeftRemoveButton.Name = "";
        LeftRemoveButton.Size = new System.Drawing.Size(28, 28);
        LeftRemoveButton.TabIndex = 6;
        LeftRemoveButton.Click += new System.EventHandler(OnLeftSelectLastClick);
        // 
        // RightRemoveButton
        // 
        RightRemoveButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance18.Image = UiResources.Delete_16x16;
        appearance18.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance18.ImageVAlign = Infragistics.Win.VAlign.Middle;
        RightRemoveButton.Appearance = appearance18;
        RightRemoveButton.Location = new System.Drawing.Point(186, 247);
        RightRemoveButton.Name = "";
        RightRemoveButton.Size = new System.Drawing.Size(28, 28);
        RightRemoveButton.TabIndex = 6;
        RightRemoveButton.Click += new System.EventHandler(OnRightSelectLastClick);
        // 
        // RightAddButton
        // 
        RightAddButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance19.Image = UiResources.Add_16x16;
        appearance19.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance19.ImageVAlign = Infragistics.Win.VAlign.Middle;
        RightAddButton.Appearance = appearance19;
        RightAddButton.Location = new System.Drawing.Point(186, 213);
        RightAddButton.Name = "";
        RightAddButton.Size = new System.Drawing.Size(28, 28);
        RightAddButton.TabIndex = 5;
        RightAddButton.Click += new System.EventHandler(OnRightSelectFirstClick);
        // 
        // RightMoveBottomButton
        // 
        RightMoveBottomButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance20.Image = UiResources.MoveUpFirst_16x16;
        appearance20.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance20.ImageVAlign = Infragistics.Win.VAlign.Middle;
        RightMoveBottomButton.Appearance = appearance20;
        RightMoveBottomButton.Location = new System.Drawing.Point(186, 65);
        RightMoveBottomButton.Name = "";
        RightMoveBottomButton.Size = new System.Drawing.Size(28, 28);
        RightMoveBottomButton.TabIndex = 1;
        RightMoveBottomButton.Click += new System.EventHandler(OnRightMoveTopClick);
        // 
        // RightMoveTopButton
        // 
        RightMoveTopButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance21.Image = UiResources.MoveDownLast_16x16;
        appearance21.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance21.ImageVAlign = Infragistics.Win.VAlign.Middle;
        RightMoveTopButton.Appearance = appearance21;
        RightMoveTopButton.Location = new System.Drawing.Point(186, 167);
        RightMoveTopButton.Name = "";
        RightMoveTopButton.Size = new System.Drawing.Size(28, 28);
        RightMoveTopButton.TabIndex = 4;
        RightMoveTopButton.Click += new System.EventHandler(OnRightMoveBottomClick);
        // 
        // RightMoveDownButton
        // 
        RightMoveDownButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance22.Image = UiResources.MoveUpFirst_16x16;
        appearance22.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance22.ImageVAlign = Infragistics.Win.VAlign.Middle;
        RightMoveDownButton.Appearance = appearance22;
        RightMoveDownButton.Location = new System.Drawing.Point(186, 65);
        RightMoveDownButton.Name = "";
        RightMoveDownButton.Size = new System.Drawing.Size(28, 28);
        RightMoveDownButton.TabIndex = 1;
        RightMoveDownButton.Click += new System.EventHandler(OnLeftMoveTopClick);
        // 
        // RightMoveUpButton
        // 
        RightMoveUpButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance23.Image = UiResources.MoveDownLast_16x16;
        appearance23.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance23.ImageVAlign = Infragistics.Win.VAlign.Middle;
        RightMoveUpButton.Appearance = appearance23;
        RightMoveUpButton.Location = new System.Drawing.Point(186, 167);
        RightMoveUpButton.Name = "";
        RightMoveUpButton.Size = new System.Drawing.Size(28, 28);
        RightMoveUpButton.TabIndex = 4;
        RightMoveUpButton.Click += new System.EventHandler(OnLeftMoveBottomClick);
        // 
        // LeftConnectorList
        // 
        LeftConnectorList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        LeftConnectorList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        LeftConnectorList.FormattingEnabled = true;
        LeftConnectorList.Location = new System.Drawing.Point(10, 52);
        LeftConnectorList.Name = "";
        LeftConnectorList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        LeftConnectorList.Size = new System.Drawing.Size(170, 355);
        LeftConnectorList.TabIndex = 0;
        LeftConnectorList.Click += new System.EventHandler(ClearOtherListSelection);
        LeftConnectorList.SelectedIndexChanged += new System.EventHandler(HandleSelectionChanged);
        LeftConnectorList.KeyDown += new System.Windows.Forms.KeyEventHandler(OnListKeyDown);
        // 
        // originalInputs
        // 
        originalInputs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        originalInputs.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        originalInputs.FormattingEnabled = true;
        originalInputs.Location = new System.Drawing.Point(10, 52);
        originalInputs.Name = "";
        originalInputs.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        originalInputs.Size = new System.Drawing.Size(170, 355);
        originalInputs.TabIndex = 0;
        // 
        // RightConnectorList
        // 
        RightConnectorList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        RightConnectorList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        RightConnectorList.FormattingEnabled = true;
        RightConnectorList.Location = new System.Drawing.Point(10, 52);
        RightConnectorList.Name = "";
        RightConnectorList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        RightConnectorList.Size = new System.Drawing.Size(170, 355);
        RightConnectorList.TabIndex = 0;
        RightConnectorList.Click += new System.EventHandler(ClearOtherListSelection);
        RightConnectorList.SelectedIndexChanged += new System.EventHandler(HandleSelectionChanged);
        RightConnectorList.KeyDown += new System.Windows.Forms.KeyEventHandler(OnListKeyDown);
        // 
        // listPanel
        // 
        listPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        listPanel.ClientArea.Controls.Add(fourthSplitPanel);
        listPanel.ClientArea.Controls.Add(selectedButtonPanel);
        listPanel.ClientArea.Controls.Add(firstSplitPanel);
        listPanel.ClientArea.Controls.Add(originalGridPanel);
        listPanel.ClientArea.Controls.Add(leftLabel);
        listPanel.ClientArea.Controls.Add(rightLabel);
        listPanel.Location = new System.Drawing.Point(0, 70);
        listPanel.Name = "";
        listPanel.Size = new System.Drawing.Size(891, 465);
        listPanel.TabIndex = 98;
        listPanel.Resize += new System.EventHandler(LayoutPanels);
        // 
        // fourthSplitPanel
        // 
        fourthSplitPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        fourthSplitPanel.Controls.Add(RightMoveBottomButton);
        fourthSplitPanel.Controls.Add(RightAddButton);
        fourthSplitPanel.Controls.Add(RightMoveTopButton);
        fourthSplitPanel.Controls.Add(RightRemoveButton);
        fourthSplitPanel.Controls.Add(LeftMoveTopButton);
        fourthSplitPanel.Controls.Add(LeftMoveBottomButton);
        fourthSplitPanel.Controls.Add(RightConnectorList);
        fourthSplitPanel.Controls.Add(selectedListPanel);
        fourthSplitPanel.Controls.Add(selectedDetailLabel);
        fourthSplitPanel.Location = new System.Drawing.Point(669, 31);
        fourthSplitPanel.Name = "";
        fourthSplitPanel.Size = new System.Drawing.Size(222, 434);
        fourthSplitPanel.TabIndex = 101;
        // 
        // selectedListPanel
        // 
        selectedListPanel.BackColor = System.Drawing.Color.LightGray;
        selectedListPanel.Controls.Add(selectedTargetLabel);
        selectedListPanel.Dock = System.Windows.Forms.DockStyle.Top;
        selectedListPanel.Location = new System.Drawing.Point(0, 0);
        selectedListPanel.Name = "";
        selectedListPanel.Size = new System.Drawing.Size(222, 25);
        selectedListPanel.TabIndex = 98;
        // 
        // selectedButtonPanel
        // 
        selectedButtonPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        selectedButtonPanel.Controls.Add(originalDetailLabel);
        selectedButtonPanel.Controls.Add(lowerTargetBox);
        selectedButtonPanel.Controls.Add(originalListPanel);
        selectedButtonPanel.Location = new System.Drawing.Point(446, 31);
        selectedButtonPanel.Name = "";
        selectedButtonPanel.Size = new System.Drawing.Size(223, 434);
        selectedButtonPanel.TabIndex = 100;
        // 
        // originalListPanel
        // 
        originalListPanel.BackColor = System.Drawing.Color.LightGray;
        originalListPanel.Controls.Add(originalTargetLabel);
        originalListPanel.Dock = System.Windows.Forms.DockStyle.Top;
        originalListPanel.Location = new System.Drawing.Point(0, 0);
        originalListPanel.Name = "";
        originalListPanel.Size = new System.Drawing.Size(223, 25);
        originalListPanel.TabIndex = 97;
        // 
        // firstSplitPanel
        // 
        firstSplitPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        firstSplitPanel.Controls.Add(selectedSplitPanel);
        firstSplitPanel.Controls.Add(originalNameLabel);
        firstSplitPanel.Controls.Add(originalInputs);
        firstSplitPanel.Location = new System.Drawing.Point(223, 31);
        firstSplitPanel.Name = "";
        firstSplitPanel.Size = new System.Drawing.Size(223, 434);
        firstSplitPanel.TabIndex = 99;
        // 
        // selectedSplitPanel
        // 
        selectedSplitPanel.BackColor = System.Drawing.Color.LightGray;
        selectedSplitPanel.Controls.Add(originalSourceLabel);
        selectedSplitPanel.Dock = System.Windows.Forms.DockStyle.Top;
        selectedSplitPanel.Location = new System.Drawing.Point(0, 0);
        selectedSplitPanel.Name = "";
        selectedSplitPanel.Size = new System.Drawing.Size(223, 25);
        selectedSplitPanel.TabIndex = 97;
        // 
        // originalGridPanel
        // 
        originalGridPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        originalGridPanel.Controls.Add(LeftAddButton);
        originalGridPanel.Controls.Add(originalSplitPanel);
        originalGridPanel.Controls.Add(selectedNameLabel);
        originalGridPanel.Controls.Add(LeftRemoveButton);
        originalGridPanel.Controls.Add(LeftMoveDownButton);
        originalGridPanel.Controls.Add(LeftMoveUpButton);
        originalGridPanel.Controls.Add(RightMoveDownButton);
        originalGridPanel.Controls.Add(RightMoveUpButton);
        originalGridPanel.Controls.Add(LeftConnectorList);
        originalGridPanel.Location = new System.Drawing.Point(0, 31);
        originalGridPanel.Name = "";
        originalGridPanel.Size = new System.Drawing.Size(223, 434);
        originalGridPanel.TabIndex = 98;
        // 
        // originalSplitPanel
        // 
        originalSplitPanel.BackColor = System.Drawing.Color.LightGray;
        originalSplitPanel.Controls.Add(selectedSourceLabel);
        originalSplitPanel.Dock = System.Windows.Forms.DockStyle.Top;
        originalSplitPanel.Location = new System.Drawing.Point(0, 0);
        originalSplitPanel.Name = "";
        originalSplitPanel.Size = new System.Drawing.Size(223, 25);
        originalSplitPanel.TabIndex = 96;
        // 
        // editPanel
        // 
        editPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        editPanel.ClientArea.Controls.Add(leftHalfPanel);
        editPanel.ClientArea.Controls.Add(originalFooterPanel);
        editPanel.ClientArea.Controls.Add(selectedEmptyLabel);
        editPanel.Location = new System.Drawing.Point(0, 70);
        editPanel.Name = "";
        editPanel.Size = new System.Drawing.Size(891, 465);
        editPanel.TabIndex = 98;
        // 
        // selectedEmptyLabel
        // 
        appearance24.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
        appearance24.TextHAlignAsString = "";
        appearance24.TextVAlignAsString = "";
        selectedEmptyLabel.Appearance = appearance24;
        selectedEmptyLabel.Dock = System.Windows.Forms.DockStyle.Top;
        selectedEmptyLabel.Font = new System.Drawing.Font("", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        appearance25.TextHAlignAsString = "";
        selectedEmptyLabel.HotTrackAppearance = appearance25;
        selectedEmptyLabel.Location = new System.Drawing.Point(0, 0);
        selectedEmptyLabel.Name = "";
        selectedEmptyLabel.Size = new System.Drawing.Size(891, 32);
        selectedEmptyLabel.TabIndex = 109;
        selectedEmptyLabel.Text = "";
        // 
        // leftHalfPanel
        // 
        leftHalfPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        leftHalfPanel.BackColor = System.Drawing.SystemColors.Control;
        leftHalfPanel.Controls.Add(contentPanel);
        leftHalfPanel.Controls.Add(leftGrid);
        leftHalfPanel.Controls.Add(originalHeaderLabel);
        leftHalfPanel.Location = new System.Drawing.Point(0, 31);
        leftHalfPanel.Name = "";
        leftHalfPanel.Size = new System.Drawing.Size(446, 434);
        leftHalfPanel.TabIndex = 110;
        // 
        // contentPanel
        // 
        contentPanel.BackColor = System.Drawing.Color.LightGray;
        contentPanel.Controls.Add(originalEmptyLabel);
        contentPanel.Dock = System.Windows.Forms.DockStyle.Top;
        contentPanel.Location = new System.Drawing.Point(0, 0);
        contentPanel.Name = "";
        contentPanel.Size = new System.Drawing.Size(446, 25);
        contentPanel.TabIndex = 108;
        // 
        // originalEmptyLabel
        // 
        appearance26.TextHAlignAsString = "";
        appearance26.TextVAlignAsString = "";
        originalEmptyLabel.Appearance = appearance26;
        originalEmptyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        originalEmptyLabel.Font = new System.Drawing.Font("", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        originalEmptyLabel.Location = new System.Drawing.Point(0, 0);
        originalEmptyLabel.Name = "";
        originalEmptyLabel.Size = new System.Drawing.Size(446, 25);
        originalEmptyLabel.TabIndex = 89;
        originalEmptyLabel.Text = "";
        // 
        // leftGrid
        // 
        leftGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        leftGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
        leftGrid.DisplayLayout.MaxColScrollRegions = 1;
        leftGrid.DisplayLayout.MaxRowScrollRegions = 1;
        leftGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
        leftGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
        leftGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
        leftGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
        leftGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        leftGrid.Location = new System.Drawing.Point(19, 52);
        leftGrid.Name = "";
        leftGrid.Size = new System.Drawing.Size(386, 366);
        leftGrid.TabIndex = 107;
        leftGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(ConfigureGridLayout);
        leftGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(OnInitializeRow);
        // 
        // originalHeaderLabel
        // 
        originalHeaderLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance27.TextHAlignAsString = "";
        appearance27.TextVAlignAsString = "";
        originalHeaderLabel.Appearance = appearance27;
        originalHeaderLabel.Font = new System.Drawing.Font("", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        originalHeaderLabel.Location = new System.Drawing.Point(19, 27);
        originalHeaderLabel.Name = "";
        originalHeaderLabel.Size = new System.Drawing.Size(420, 21);
        originalHeaderLabel.TabIndex = 99;
        originalHeaderLabel.Text = "";
        // 
        // originalFooterPanel
        // 
        originalFooterPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        originalFooterPanel.BackColor = System.Drawing.SystemColors.Control;
        originalFooterPanel.Controls.Add(statusPanel);
        originalFooterPanel.Controls.Add(selectedExportButton);
        originalFooterPanel.Controls.Add(originalExportButton);
        originalFooterPanel.Controls.Add(originalApplyButton);
        originalFooterPanel.Controls.Add(selectedApplyButton);
        originalFooterPanel.Controls.Add(originalSettingsGrid);
        originalFooterPanel.Controls.Add(selectedHeaderLabel);
        originalFooterPanel.Location = new System.Drawing.Point(446, 31);
        originalFooterPanel.Name = "";
        originalFooterPanel.Size = new System.Drawing.Size(446, 434);
        originalFooterPanel.TabIndex = 111;
        // 
        // statusPanel
        // 
        statusPanel.BackColor = System.Drawing.Color.LightGray;
        statusPanel.Controls.Add(statusLabel);
        statusPanel.Dock = System.Windows.Forms.DockStyle.Top;
        statusPanel.Location = new System.Drawing.Point(0, 0);
        statusPanel.Name = "";
        statusPanel.Size = new System.Drawing.Size(446, 25);
        statusPanel.TabIndex = 109;
        // 
        // statusLabel
        // 
        appearance28.TextHAlignAsString = "";
        appearance28.TextVAlignAsString = "";
        statusLabel.Appearance = appearance28;
        statusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        statusLabel.Font = new System.Drawing.Font("", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        statusLabel.Location = new System.Drawing.Point(0, 0);
        statusLabel.Name = "";
        statusLabel.Size = new System.Drawing.Size(446, 25);
        statusLabel.TabIndex = 87;
        statusLabel.Text = "";
        // 
        // selectedExportButton
        // 
        selectedExportButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance29.Image = UiResources.Delete_16x16;
        appearance29.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance29.ImageVAlign = Infragistics.Win.VAlign.Middle;
        selectedExportButton.Appearance = appearance29;
        selectedExportButton.Location = new System.Drawing.Point(409, 181);
        selectedExportButton.Name = "";
        selectedExportButton.Size = new System.Drawing.Size(28, 28);
        selectedExportButton.TabIndex = 105;
        selectedExportButton.Click += new System.EventHandler(DeleteRow);
        // 
        // originalExportButton
        // 
        originalExportButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance30.Image = UiResources.Add_16x16;
        appearance30.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance30.ImageVAlign = Infragistics.Win.VAlign.Middle;
        originalExportButton.Appearance = appearance30;
        originalExportButton.Location = new System.Drawing.Point(409, 151);
        originalExportButton.Name = "";
        originalExportButton.Size = new System.Drawing.Size(28, 28);
        originalExportButton.TabIndex = 104;
        originalExportButton.Click += new System.EventHandler(AddRow);
        // 
        // originalApplyButton
        // 
        originalApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance32.Image = UiResources.MoveUp_16x16;
        appearance32.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance32.ImageVAlign = Infragistics.Win.VAlign.Middle;
        originalApplyButton.Appearance = appearance32;
        originalApplyButton.Location = new System.Drawing.Point(409, 64);
        originalApplyButton.Name = "";
        originalApplyButton.Size = new System.Drawing.Size(28, 28);
        originalApplyButton.TabIndex = 102;
        originalApplyButton.Click += new System.EventHandler(MoveRowUp);
        // 
        // selectedApplyButton
        // 
        selectedApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance33.Image = UiResources.MoveDown_16x16;
        appearance33.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance33.ImageVAlign = Infragistics.Win.VAlign.Middle;
        selectedApplyButton.Appearance = appearance33;
        selectedApplyButton.Location = new System.Drawing.Point(409, 94);
        selectedApplyButton.Name = "";
        selectedApplyButton.Size = new System.Drawing.Size(28, 28);
        selectedApplyButton.TabIndex = 103;
        selectedApplyButton.Click += new System.EventHandler(MoveRowDown);
        // 
        // originalSettingsGrid
        // 
        originalSettingsGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        originalSettingsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
        originalSettingsGrid.DisplayLayout.MaxColScrollRegions = 1;
        originalSettingsGrid.DisplayLayout.MaxRowScrollRegions = 1;
        originalSettingsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
        originalSettingsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
        originalSettingsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
        originalSettingsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
        originalSettingsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        originalSettingsGrid.Location = new System.Drawing.Point(17, 52);
        originalSettingsGrid.Name = "";
        originalSettingsGrid.Size = new System.Drawing.Size(386, 366);
        originalSettingsGrid.TabIndex = 108;
        originalSettingsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(ConfigureGridLayout);
        originalSettingsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(HideRowCells);
        // 
        // selectedHeaderLabel
        // 
        selectedHeaderLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance31.TextHAlignAsString = "";
        appearance31.TextVAlignAsString = "";
        selectedHeaderLabel.Appearance = appearance31;
        selectedHeaderLabel.Font = new System.Drawing.Font("", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
        selectedHeaderLabel.Location = new System.Drawing.Point(17, 27);
        selectedHeaderLabel.Name = "";
        selectedHeaderLabel.Size = new System.Drawing.Size(420, 21);
        selectedHeaderLabel.TabIndex = 98;
        selectedHeaderLabel.Text = "";
        // 
        // headerPanel
        // 
        headerPanel.BackColor = System.Drawing.SystemColors.Control;
        headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        headerPanel.Caption = "";
        headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        headerPanel.Font = new System.Drawing.Font("", 20f);
        headerPanel.Location = new System.Drawing.Point(0, 0);
        headerPanel.Margin = new System.Windows.Forms.Padding(6);
        headerPanel.Name = "";
        headerPanel.Size = new System.Drawing.Size(891, 70);
        headerPanel.TabIndex = 99;
        // 
        // formManager
        // 
        formManager.Form = this;
        // 
        // dockHostPanel
        // 
        dockHostPanel.Controls.Add(headerPanel);
        dockHostPanel.Controls.Add(leftPanel);
        dockHostPanel.Controls.Add(editPanel);
        dockHostPanel.Controls.Add(listPanel);
        dockHostPanel.Cursor = System.Windows.Forms.Cursors.Default;
        dockHostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        dockHostPanel.Location = new System.Drawing.Point(8, 32);
        dockHostPanel.Name = "";
        dockHostPanel.Size = new System.Drawing.Size(891, 590);
        dockHostPanel.TabIndex = 0;
        // 
        // topDockArea
        // 
        topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        topDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        topDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        topDockArea.FormManager = formManager;
        topDockArea.InitialResizeAreaExtent = 8;
        topDockArea.Location = new System.Drawing.Point(0, 32);
        topDockArea.Name = "";
        topDockArea.Size = new System.Drawing.Size(8, 590);
        // 
        // bottomDockArea
        // 
        bottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        bottomDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        bottomDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        bottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        bottomDockArea.FormManager = formManager;
        bottomDockArea.InitialResizeAreaExtent = 8;
        bottomDockArea.Location = new System.Drawing.Point(899, 32);
        bottomDockArea.Name = "";
        bottomDockArea.Size = new System.Drawing.Size(8, 590);
        // 
        // leftDockArea
        // 
        leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        leftDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        leftDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        leftDockArea.FormManager = formManager;
        leftDockArea.Location = new System.Drawing.Point(0, 0);
        leftDockArea.Name = "";
        leftDockArea.Size = new System.Drawing.Size(907, 32);
        // 
        // rightDockArea
        // 
        rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        rightDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        rightDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        rightDockArea.FormManager = formManager;
        rightDockArea.InitialResizeAreaExtent = 8;
        rightDockArea.Location = new System.Drawing.Point(0, 622);
        rightDockArea.Name = "";
        rightDockArea.Size = new System.Drawing.Size(907, 8);
        // 
        // ConnectorEditorForm
        // 
        AcceptButton = commitButton;
        CancelButton = cancelButton;
        ClientSize = new System.Drawing.Size(907, 630);
        this.Controls.Add(dockHostPanel);
        this.Controls.Add(topDockArea);
        this.Controls.Add(bottomDockArea);
        this.Controls.Add(leftDockArea);
        this.Controls.Add(rightDockArea);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MinimizeBox = false;
        this.Name = "";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "";
        leftPanel.ResumeLayout(false);
        listPanel.ClientArea.ResumeLayout(false);
        listPanel.ResumeLayout(false);
        fourthSplitPanel.ResumeLayout(false);
        selectedListPanel.ResumeLayout(false);
        selectedButtonPanel.ResumeLayout(false);
        originalListPanel.ResumeLayout(false);
        firstSplitPanel.ResumeLayout(false);
        selectedSplitPanel.ResumeLayout(false);
        originalGridPanel.ResumeLayout(false);
        originalSplitPanel.ResumeLayout(false);
        editPanel.ClientArea.ResumeLayout(false);
        editPanel.ResumeLayout(false);
        leftHalfPanel.ResumeLayout(false);
        contentPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)leftGrid).EndInit();
        originalFooterPanel.ResumeLayout(false);
        statusPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)originalSettingsGrid).EndInit();
        ((System.ComponentModel.ISupportInitialize)formManager).EndInit();
        dockHostPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
