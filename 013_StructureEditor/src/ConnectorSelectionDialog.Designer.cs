partial class ConnectorSelectionDialog
{
    #region Vom Komponenten-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.panel6 = new System.Windows.Forms.Panel();
        this._cancelButton = new Infragistics.Win.Misc.UltraButton();
        this._okButton = new Infragistics.Win.Misc.UltraButton();
        this._selectAllButton = new System.Windows.Forms.Button();
        this._selectAllInputButton = new System.Windows.Forms.Button();
        this.panel7 = new System.Windows.Forms.Panel();
        this._selectInputButton = new System.Windows.Forms.Button();
        this._selectAllOutputButton = new System.Windows.Forms.Button();
        this._selectOutputButton = new System.Windows.Forms.Button();
        this._selectNoneButton = new System.Windows.Forms.Button();
        this.headerPanel2 = new NORREFEN.Helper.GUI.HeaderPanel();
        this._connectorGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
        this._toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
        this._leftPanel = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this._rightPanel = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this._bottomPanel = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this._topPanel = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.panel6.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._connectorGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
        this.SuspendLayout();
        // 
        // panel6
        // 
        this.panel6.BackColor = System.Drawing.SystemColors.Control;
        this.panel6.Controls.Add(this._cancelButton);
        this.panel6.Controls.Add(this._okButton);
        this.panel6.Controls.Add(this._selectAllButton);
        this.panel6.Controls.Add(this._selectAllInputButton);
        this.panel6.Controls.Add(this.panel7);
        this.panel6.Controls.Add(this._selectInputButton);
        this.panel6.Controls.Add(this._selectAllOutputButton);
        this.panel6.Controls.Add(this._selectOutputButton);
        this.panel6.Controls.Add(this._selectNoneButton);
        this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel6.Location = new System.Drawing.Point(8, 517);
        this.panel6.Name = "panel6";
        this.panel6.Size = new System.Drawing.Size(834, 55);
        this.panel6.TabIndex = 5;
        // 
        // _cancelButton
        // 
        this._cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this._cancelButton.Location = new System.Drawing.Point(746, 14);
        this._cancelButton.Name = "_cancelButton";
        this._cancelButton.Size = new System.Drawing.Size(75, 25);
        this._cancelButton.TabIndex = 76;
        this._cancelButton.Text = "Cancel";
        // 
        // _okButton
        // 
        this._okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this._okButton.Location = new System.Drawing.Point(665, 14);
        this._okButton.Name = "_okButton";
        this._okButton.Size = new System.Drawing.Size(75, 25);
        this._okButton.TabIndex = 75;
        this._okButton.Text = "OK";
        this._okButton.Click += new System.EventHandler(this.OK_Click);
        // 
        // _selectAllButton
        // 
        this._selectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._selectAllButton.Image = UiResources.SelectAllFunctionBlockConnectors_16x16;
        this._selectAllButton.Location = new System.Drawing.Point(9, 14);
        this._selectAllButton.Name = "_selectAllButton";
        this._selectAllButton.Size = new System.Drawing.Size(27, 27);
        this._selectAllButton.TabIndex = 2;
        this._toolTip.SetToolTip(this._selectAllButton, "Select all function block connecotrs/element connectors");
        this._selectAllButton.UseVisualStyleBackColor = true;
        this._selectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
        // 
        // _selectAllInputButton
        // 
        this._selectAllInputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._selectAllInputButton.Image = UiResources.SelectAllFunctionBlockInputConnectors_16x16;
        this._selectAllInputButton.Location = new System.Drawing.Point(75, 14);
        this._selectAllInputButton.Name = "_selectAllInputButton";
        this._selectAllInputButton.Size = new System.Drawing.Size(27, 27);
        this._selectAllInputButton.TabIndex = 4;
        this._toolTip.SetToolTip(this._selectAllInputButton, "Select all function block input connectors/element input connectors");
        this._selectAllInputButton.UseVisualStyleBackColor = true;
        this._selectAllInputButton.Click += new System.EventHandler(this.SelectAllInputsButton_Click);
        // 
        // panel7
        // 
        this.panel7.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel7.Location = new System.Drawing.Point(0, 0);
        this.panel7.Name = "panel7";
        this.panel7.Size = new System.Drawing.Size(834, 1);
        this.panel7.TabIndex = 0;
        // 
        // _selectInputButton
        // 
        this._selectInputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._selectInputButton.Image = UiResources.SelectFunctionBlockInputConnectors_16x16;
        this._selectInputButton.Location = new System.Drawing.Point(42, 14);
        this._selectInputButton.Name = "_selectInputButton";
        this._selectInputButton.Size = new System.Drawing.Size(27, 27);
        this._selectInputButton.TabIndex = 77;
        this._toolTip.SetToolTip(this._selectInputButton, "Select all element input connectors");
        this._selectInputButton.UseVisualStyleBackColor = true;
        this._selectInputButton.Click += new System.EventHandler(this.SelectInputButton_Click);
        // 
        // _selectAllOutputButton
        // 
        this._selectAllOutputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._selectAllOutputButton.Image = UiResources.SelectAllFunctionBlockOutputConnectors_16x16;
        this._selectAllOutputButton.Location = new System.Drawing.Point(141, 14);
        this._selectAllOutputButton.Name = "_selectAllOutputButton";
        this._selectAllOutputButton.Size = new System.Drawing.Size(27, 27);
        this._selectAllOutputButton.TabIndex = 5;
        this._toolTip.SetToolTip(this._selectAllOutputButton, "Select all function block output connectors/element output connectors");
        this._selectAllOutputButton.UseVisualStyleBackColor = true;
        this._selectAllOutputButton.Click += new System.EventHandler(this.SelectAllOutputs);
        // 
        // _selectOutputButton
        // 
        this._selectOutputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._selectOutputButton.Image = UiResources.SelectFunctionBlockOutputConnectors_16x16;
        this._selectOutputButton.Location = new System.Drawing.Point(108, 14);
        this._selectOutputButton.Name = "_selectOutputButton";
        this._selectOutputButton.Size = new System.Drawing.Size(27, 27);
        this._selectOutputButton.TabIndex = 78;
        this._toolTip.SetToolTip(this._selectOutputButton, "Select all element output connectors");
        this._selectOutputButton.UseVisualStyleBackColor = true;
        this._selectOutputButton.Click += new System.EventHandler(this.SelectOutputButton_Click);
        // 
        // _selectNoneButton
        // 
        this._selectNoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._selectNoneButton.Image = UiResources.CheckNone_16x16;
        this._selectNoneButton.Location = new System.Drawing.Point(174, 14);
        this._selectNoneButton.Name = "_selectNoneButton";
        this._selectNoneButton.Size = new System.Drawing.Size(27, 27);
        this._selectNoneButton.TabIndex = 3;
        this._toolTip.SetToolTip(this._selectNoneButton, "Deselect all function block connectors/element connectors");
        this._selectNoneButton.UseVisualStyleBackColor = true;
        this._selectNoneButton.Click += new System.EventHandler(this.SelectNoneButton_Click);
        // 
        // headerPanel2
        // 
        this.headerPanel2.BackColor = System.Drawing.SystemColors.Control;
        this.headerPanel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.headerPanel2.Caption = "   Auswahl der Verbindungspunkte/-Elemente";
        this.headerPanel2.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanel2.Font = new System.Drawing.Font("Segoe UI", 20F);
        this.headerPanel2.Location = new System.Drawing.Point(8, 32);
        this.headerPanel2.Margin = new System.Windows.Forms.Padding(6);
        this.headerPanel2.Name = "headerPanel2";
        this.headerPanel2.Size = new System.Drawing.Size(834, 70);
        this.headerPanel2.TabIndex = 6;
        this.headerPanel2.TabStop = false;
        // 
        // _connectorGrid
        // 
        this._connectorGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
        this._connectorGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
        this._connectorGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
        this._connectorGrid.DisplayLayout.MaxRowScrollRegions = 1;
        this._connectorGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
        this._connectorGrid.DisplayLayout.Override.FilterOperandStyle = Infragistics.Win.UltraWinGrid.FilterOperandStyle.Combo;
        this._connectorGrid.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
        this._connectorGrid.DisplayLayout.Override.FilterOperatorLocation = Infragistics.Win.UltraWinGrid.FilterOperatorLocation.Hidden;
        this._connectorGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
        this._connectorGrid.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.FixOrder;
        this._connectorGrid.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.AppearancesOnly;
        this._connectorGrid.DisplayLayout.Override.RowFilterMode = Infragistics.Win.UltraWinGrid.RowFilterMode.AllRowsInBand;
        this._connectorGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
        this._connectorGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
        this._connectorGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
        this._connectorGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this._connectorGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
        this._connectorGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this._connectorGrid.Location = new System.Drawing.Point(8, 102);
        this._connectorGrid.Name = "_connectorGrid";
        this._connectorGrid.Size = new System.Drawing.Size(834, 415);
        this._connectorGrid.TabIndex = 7;
        this._connectorGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ConnectorGrid_InitializeLayout);
        // 
        // ultraFormManager1
        // 
        this.ultraFormManager1.Form = this;
        // 
        // _leftPanel
        // 
        this._leftPanel.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._leftPanel.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this._leftPanel.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        this._leftPanel.ForeColor = System.Drawing.SystemColors.ControlText;
        this._leftPanel.FormManager = this.ultraFormManager1;
        this._leftPanel.InitialResizeAreaExtent = 8;
        this._leftPanel.Location = new System.Drawing.Point(0, 32);
        this._leftPanel.Name = "_leftPanel";
        this._leftPanel.Size = new System.Drawing.Size(8, 540);
        // 
        // _rightPanel
        // 
        this._rightPanel.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._rightPanel.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this._rightPanel.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        this._rightPanel.ForeColor = System.Drawing.SystemColors.ControlText;
        this._rightPanel.FormManager = this.ultraFormManager1;
        this._rightPanel.InitialResizeAreaExtent = 8;
        this._rightPanel.Location = new System.Drawing.Point(842, 32);
        this._rightPanel.Name = "_rightPanel";
        this._rightPanel.Size = new System.Drawing.Size(8, 540);
        // 
        // _bottomPanel
        // 
        this._bottomPanel.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._bottomPanel.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this._bottomPanel.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        this._bottomPanel.ForeColor = System.Drawing.SystemColors.ControlText;
        this._bottomPanel.FormManager = this.ultraFormManager1;
        this._bottomPanel.InitialResizeAreaExtent = 8;
        this._bottomPanel.Location = new System.Drawing.Point(0, 572);
        this._bottomPanel.Name = "_bottomPanel";
        this._bottomPanel.Size = new System.Drawing.Size(850, 8);
        // 
        // _topPanel
        // 
        this._topPanel.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._topPanel.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this._topPanel.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        this._topPanel.ForeColor = System.Drawing.SystemColors.ControlText;
        this._topPanel.FormManager = this.ultraFormManager1;
        this._topPanel.Location = new System.Drawing.Point(0, 0);
        this._topPanel.Name = "_topPanel";
        this._topPanel.Size = new System.Drawing.Size(850, 32);
        // 
        // ConnectorSelectionDialog
        // 
        this.AcceptButton = this._okButton;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this._cancelButton;
        this.ClientSize = new System.Drawing.Size(850, 580);
        this.Controls.Add(this._connectorGrid);
        this.Controls.Add(this.headerPanel2);
        this.Controls.Add(this.panel6);
        this.Controls.Add(this._leftPanel);
        this.Controls.Add(this._rightPanel);
        this.Controls.Add(this._topPanel);
        this.Controls.Add(this._bottomPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MinimizeBox = false;
        this.Name = "ConnectorSelectDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Verbindungspunkt-/Elementauswahl";
        this.panel6.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this._connectorGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion
}
