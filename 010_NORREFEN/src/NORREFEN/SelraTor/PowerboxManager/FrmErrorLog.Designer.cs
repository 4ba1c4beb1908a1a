namespace NORREFEN.SelraTor.PowerboxManager
{
    partial class FrmErrorLog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmErrorLog));
            this.pFill = new System.Windows.Forms.Panel();
            this.ugErrors = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.overlay = new NORREFEN.SelraTor.PowerboxManager.Controls.Overlay();
            this._pFill_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._pFill_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._pFill_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._pFill_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
            this.pBottom = new System.Windows.Forms.Panel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.pLine = new System.Windows.Forms.Panel();
            this.timerReadErrorLog = new System.Windows.Forms.Timer(this.components);
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmErrorLog_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.pFill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
            this.pBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.SuspendLayout();
            // 
            // pFill
            // 
            this.pFill.Controls.Add(this.ugErrors);
            this.pFill.Controls.Add(this.overlay);
            this.pFill.Controls.Add(this._pFill_Toolbars_Dock_Area_Left);
            this.pFill.Controls.Add(this._pFill_Toolbars_Dock_Area_Right);
            this.pFill.Controls.Add(this._pFill_Toolbars_Dock_Area_Bottom);
            this.pFill.Controls.Add(this._pFill_Toolbars_Dock_Area_Top);
            this.pFill.Cursor = System.Windows.Forms.Cursors.Default;
            this.pFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pFill.Location = new System.Drawing.Point(8, 102);
            this.pFill.Name = "pFill";
            this.pFill.Size = new System.Drawing.Size(884, 334);
            this.pFill.TabIndex = 0;
            // 
            // ugErrors
            // 
            this.ugErrors.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.ugErrors.DisplayLayout.Appearance = appearance1;
            this.ugErrors.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            this.ugErrors.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ugErrors.DisplayLayout.MaxColScrollRegions = 1;
            this.ugErrors.DisplayLayout.MaxRowScrollRegions = 1;
            this.ugErrors.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ugErrors.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugErrors.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ugErrors.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ugErrors.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugErrors.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.False;
            this.ugErrors.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
            this.ugErrors.DisplayLayout.Override.FilterOperatorLocation = Infragistics.Win.UltraWinGrid.FilterOperatorLocation.Hidden;
            this.ugErrors.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.ugErrors.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.FixOrder;
            this.ugErrors.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ugErrors.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
            this.ugErrors.DisplayLayout.Override.RowFilterMode = Infragistics.Win.UltraWinGrid.RowFilterMode.AllRowsInBand;
            this.ugErrors.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.ugErrors.DisplayLayout.Override.RowSelectorWidth = 1;
            this.ugErrors.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this.ugErrors.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugErrors.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
            this.ugErrors.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.TemplateAddRow;
            this.ugErrors.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ugErrors.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugErrors.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugErrors.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ugErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugErrors.Location = new System.Drawing.Point(0, 25);
            this.ugErrors.Name = "ugErrors";
            this.ugErrors.Size = new System.Drawing.Size(884, 309);
            this.ugErrors.TabIndex = 18;
            this.ugErrors.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugEvents_InitializeLayout);
            this.ugErrors.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ugEvents_InitializeRow);
            // 
            // overlay
            // 
            this.overlay.Alpha = 180;
            this.overlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.overlay.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.overlay.Location = new System.Drawing.Point(0, 25);
            this.overlay.Message = "TIMEOUT";
            this.overlay.Name = "overlay";
            this.overlay.Size = new System.Drawing.Size(884, 309);
            this.overlay.TabIndex = 12;
            this.overlay.Visible = false;
            // 
            // _pFill_Toolbars_Dock_Area_Left
            // 
            this._pFill_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pFill_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._pFill_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._pFill_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pFill_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._pFill_Toolbars_Dock_Area_Left.Name = "_pFill_Toolbars_Dock_Area_Left";
            this._pFill_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 309);
            this._pFill_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // ultraToolbarsManager
            // 
            this.ultraToolbarsManager.DesignerFlags = 0;
            this.ultraToolbarsManager.DockWithinContainer = this.pFill;
            this.ultraToolbarsManager.LockToolbars = true;
            this.ultraToolbarsManager.Office2007UICompatibility = false;
            this.ultraToolbarsManager.Ribbon.AllowAutoHide = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.Default;
            this.ultraToolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
            this.ultraToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingLocation = new System.Drawing.Point(194, 334);
            ultraToolbar1.FloatingSize = new System.Drawing.Size(131, 24);
            buttonTool1.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            ultraToolbar1.Text = "Main";
            this.ultraToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance2.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.Clear_16x16;
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool2.SharedPropsInternal.Caption = "Clear Error Log";
            buttonTool2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.ultraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2});
            this.ultraToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager_ToolClick);
            // 
            // _pFill_Toolbars_Dock_Area_Right
            // 
            this._pFill_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pFill_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._pFill_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._pFill_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pFill_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(884, 25);
            this._pFill_Toolbars_Dock_Area_Right.Name = "_pFill_Toolbars_Dock_Area_Right";
            this._pFill_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 309);
            this._pFill_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _pFill_Toolbars_Dock_Area_Bottom
            // 
            this._pFill_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pFill_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._pFill_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._pFill_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pFill_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 334);
            this._pFill_Toolbars_Dock_Area_Bottom.Name = "_pFill_Toolbars_Dock_Area_Bottom";
            this._pFill_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(884, 0);
            this._pFill_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _pFill_Toolbars_Dock_Area_Top
            // 
            this._pFill_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pFill_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._pFill_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._pFill_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pFill_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._pFill_Toolbars_Dock_Area_Top.Name = "_pFill_Toolbars_Dock_Area_Top";
            this._pFill_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(884, 25);
            this._pFill_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
            this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.headerPanel.Caption = "Error Log";
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Font = new System.Drawing.Font("SelraTor Medium", 20F);
            this.headerPanel.Location = new System.Drawing.Point(8, 32);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(884, 70);
            this.headerPanel.TabIndex = 17;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.btnClose);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(8, 437);
            this.pBottom.Name = "pBottom";
            this.pBottom.Padding = new System.Windows.Forms.Padding(12);
            this.pBottom.Size = new System.Drawing.Size(884, 55);
            this.pBottom.TabIndex = 13;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(794, 15);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pLine
            // 
            this.pLine.BackColor = System.Drawing.Color.Gray;
            this.pLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pLine.Location = new System.Drawing.Point(8, 436);
            this.pLine.Name = "pLine";
            this.pLine.Size = new System.Drawing.Size(884, 1);
            this.pLine.TabIndex = 0;
            // 
            // timerReadErrorLog
            // 
            this.timerReadErrorLog.Enabled = true;
            this.timerReadErrorLog.Interval = 1000;
            this.timerReadErrorLog.Tick += new System.EventHandler(this.timerReadErrorLog_Tick);
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // _FrmErrorLog_UltraFormManager_Dock_Area_Left
            // 
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left.Name = "_FrmErrorLog_UltraFormManager_Dock_Area_Left";
            this._FrmErrorLog_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 460);
            // 
            // _FrmErrorLog_UltraFormManager_Dock_Area_Right
            // 
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(892, 32);
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right.Name = "_FrmErrorLog_UltraFormManager_Dock_Area_Right";
            this._FrmErrorLog_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 460);
            // 
            // _FrmErrorLog_UltraFormManager_Dock_Area_Top
            // 
            this._FrmErrorLog_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._FrmErrorLog_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._FrmErrorLog_UltraFormManager_Dock_Area_Top.Name = "_FrmErrorLog_UltraFormManager_Dock_Area_Top";
            this._FrmErrorLog_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(900, 32);
            // 
            // _FrmErrorLog_UltraFormManager_Dock_Area_Bottom
            // 
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 492);
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom.Name = "_FrmErrorLog_UltraFormManager_Dock_Area_Bottom";
            this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(900, 8);
            // 
            // FrmErrorLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.pFill);
            this.Controls.Add(this.pLine);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this._FrmErrorLog_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._FrmErrorLog_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._FrmErrorLog_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._FrmErrorLog_UltraFormManager_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "FrmErrorLog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Error Log Viewer";
            this.Load += new System.EventHandler(this.FrmErrorLog_Load);
            this.pFill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
            this.pBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pFill;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private System.Windows.Forms.Timer timerReadErrorLog;
        private NORREFEN.SelraTor.PowerboxManager.Controls.Overlay overlay;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Panel pLine;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmErrorLog_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmErrorLog_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmErrorLog_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmErrorLog_UltraFormManager_Dock_Area_Bottom;
        private NORREFEN.Helper.GUI.HeaderPanel headerPanel;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugErrors;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _pFill_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _pFill_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _pFill_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _pFill_Toolbars_Dock_Area_Left;
    }
}
