namespace NORREFEN.SelraTor.PowerboxManager
{
    partial class FrmDiscover
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            this.pFill = new System.Windows.Forms.Panel();
            this.ugDevices = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
            this.pBottom = new System.Windows.Forms.Panel();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.pLine = new System.Windows.Forms.Panel();
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._FrmDiscover_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmDiscover_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmDiscover_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.pFill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugDevices)).BeginInit();
            this.pBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.SuspendLayout();
            // 
            // pFill
            // 
            this.pFill.Controls.Add(this.ugDevices);
            this.pFill.Controls.Add(this.headerPanel);
            this.pFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pFill.Location = new System.Drawing.Point(8, 32);
            this.pFill.Name = "pFill";
            this.pFill.Size = new System.Drawing.Size(748, 360);
            this.pFill.TabIndex = 11;
            // 
            // ugDevices
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.White;
            this.ugDevices.DisplayLayout.Appearance = appearance1;
            this.ugDevices.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ugDevices.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance2.BackColor2 = System.Drawing.Color.CornflowerBlue;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            this.ugDevices.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.Color.White;
            this.ugDevices.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ugDevices.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.Color.Transparent;
            appearance4.BackColor2 = System.Drawing.Color.Transparent;
            appearance4.ForeColor = System.Drawing.Color.White;
            this.ugDevices.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ugDevices.DisplayLayout.MaxColScrollRegions = 1;
            this.ugDevices.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugDevices.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugDevices.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ugDevices.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ugDevices.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugDevices.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ugDevices.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.ugDevices.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugDevices.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugDevices.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ugDevices.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugDevices.DisplayLayout.Override.CellAppearance = appearance8;
            this.ugDevices.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ugDevices.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            this.ugDevices.DisplayLayout.Override.CellPadding = 0;
            this.ugDevices.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
            this.ugDevices.DisplayLayout.Override.FilterOperandStyle = Infragistics.Win.UltraWinGrid.FilterOperandStyle.DropDownList;
            this.ugDevices.DisplayLayout.Override.FilterOperatorLocation = Infragistics.Win.UltraWinGrid.FilterOperatorLocation.Hidden;
            this.ugDevices.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.ugDevices.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.FixOrder;
            appearance9.BackColor = System.Drawing.Color.White;
            appearance9.BackColor2 = System.Drawing.Color.White;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ugDevices.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.ugDevices.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ugDevices.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ugDevices.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            appearance11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ugDevices.DisplayLayout.Override.RowAlternateAppearance = appearance11;
            appearance12.BackColor = System.Drawing.Color.White;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.ugDevices.DisplayLayout.Override.RowAppearance = appearance12;
            this.ugDevices.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.AppearancesOnly;
            this.ugDevices.DisplayLayout.Override.RowFilterMode = Infragistics.Win.UltraWinGrid.RowFilterMode.AllRowsInBand;
            this.ugDevices.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ugDevices.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
            this.ugDevices.DisplayLayout.Override.RowSelectorWidth = 1;
            this.ugDevices.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this.ugDevices.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugDevices.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
            this.ugDevices.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.FixedRows;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugDevices.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.ugDevices.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
            this.ugDevices.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
            this.ugDevices.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ugDevices.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugDevices.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugDevices.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ugDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugDevices.Location = new System.Drawing.Point(0, 70);
            this.ugDevices.Name = "ugDevices";
            this.ugDevices.Size = new System.Drawing.Size(748, 290);
            this.ugDevices.TabIndex = 11;
            this.ugDevices.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugEvents_InitializeLayout);
            this.ugDevices.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ugEvents_InitializeRow);
            this.ugDevices.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ugDevices_CellChange);
            this.ugDevices.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.ugDevices_ClickCell);
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
            this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.headerPanel.Caption = "Discover Devices";
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Font = new System.Drawing.Font("SelraTor Medium", 20F);
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(748, 70);
            this.headerPanel.TabIndex = 12;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.btnOK);
            this.pBottom.Controls.Add(this.btnCancel);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(8, 393);
            this.pBottom.Name = "pBottom";
            this.pBottom.Padding = new System.Windows.Forms.Padding(12);
            this.pBottom.Size = new System.Drawing.Size(748, 55);
            this.pBottom.TabIndex = 9;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(577, 15);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(658, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // pLine
            // 
            this.pLine.BackColor = System.Drawing.Color.Gray;
            this.pLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pLine.Location = new System.Drawing.Point(8, 392);
            this.pLine.Name = "pLine";
            this.pLine.Size = new System.Drawing.Size(748, 1);
            this.pLine.TabIndex = 9;
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // _FrmDiscover_UltraFormManager_Dock_Area_Left
            // 
            this._FrmDiscover_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDiscover_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDiscover_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._FrmDiscover_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDiscover_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager;
            this._FrmDiscover_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._FrmDiscover_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._FrmDiscover_UltraFormManager_Dock_Area_Left.Name = "_FrmDiscover_UltraFormManager_Dock_Area_Left";
            this._FrmDiscover_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 416);
            // 
            // _FrmDiscover_UltraFormManager_Dock_Area_Right
            // 
            this._FrmDiscover_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDiscover_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDiscover_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._FrmDiscover_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDiscover_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager;
            this._FrmDiscover_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._FrmDiscover_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(756, 32);
            this._FrmDiscover_UltraFormManager_Dock_Area_Right.Name = "_FrmDiscover_UltraFormManager_Dock_Area_Right";
            this._FrmDiscover_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 416);
            // 
            // _FrmDiscover_UltraFormManager_Dock_Area_Top
            // 
            this._FrmDiscover_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDiscover_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDiscover_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._FrmDiscover_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDiscover_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager;
            this._FrmDiscover_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._FrmDiscover_UltraFormManager_Dock_Area_Top.Name = "_FrmDiscover_UltraFormManager_Dock_Area_Top";
            this._FrmDiscover_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(764, 32);
            // 
            // _FrmDiscover_UltraFormManager_Dock_Area_Bottom
            // 
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager;
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 448);
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom.Name = "_FrmDiscover_UltraFormManager_Dock_Area_Bottom";
            this._FrmDiscover_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(764, 8);
            // 
            // FrmDiscover
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(764, 456);
            this.Controls.Add(this.pFill);
            this.Controls.Add(this.pLine);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this._FrmDiscover_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._FrmDiscover_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._FrmDiscover_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._FrmDiscover_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.Name = "FrmDiscover";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " Discover Devices";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDiscover_FormClosing);
            this.Load += new System.EventHandler(this.FrmDiscover_Load);
            this.pFill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugDevices)).EndInit();
            this.pBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pFill;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugDevices;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Panel pLine;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmDiscover_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmDiscover_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmDiscover_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmDiscover_UltraFormManager_Dock_Area_Bottom;
        private NORREFEN.Helper.GUI.HeaderPanel headerPanel;
    }
}
