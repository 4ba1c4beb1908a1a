namespace NORREFEN.SelraTor.PowerboxManager
{
    partial class FrmDelete
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    System.Windows.Forms.Control control = Controls[i];
                    control.Parent = null;
                    control.Dispose();
                }
   
                Controls.Clear();
                
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.btnCheckAll = new Infragistics.Win.Misc.UltraButton();
            this.btnCheckNone = new Infragistics.Win.Misc.UltraButton();
            this.lViewFiles = new Infragistics.Win.UltraWinListView.UltraListView();
            this.pBottom = new System.Windows.Forms.Panel();
            this.ultraActivityIndicatorFiles = new Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator();
            this.pBottomLine = new System.Windows.Forms.Panel();
            this.pFill = new System.Windows.Forms.Panel();
            this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
            this.pButtonsLine = new System.Windows.Forms.Panel();
            this.pButtons = new System.Windows.Forms.Panel();
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._FrmDelete_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmDelete_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmDelete_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.lViewFiles)).BeginInit();
            this.pBottom.SuspendLayout();
            this.pFill.SuspendLayout();
            this.pButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(415, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(334, 15);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 25);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCheckAll
            // 
            appearance1.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.CheckAll_16x16;
            this.btnCheckAll.Appearance = appearance1;
            this.btnCheckAll.Location = new System.Drawing.Point(15, 6);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(27, 27);
            this.btnCheckAll.TabIndex = 5;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // btnCheckNone
            // 
            appearance2.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.CheckNone_16x16;
            this.btnCheckNone.Appearance = appearance2;
            this.btnCheckNone.Location = new System.Drawing.Point(48, 6);
            this.btnCheckNone.Name = "btnCheckNone";
            this.btnCheckNone.Size = new System.Drawing.Size(27, 27);
            this.btnCheckNone.TabIndex = 6;
            this.btnCheckNone.Click += new System.EventHandler(this.btnCheckNone_Click);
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
            this.lViewFiles.TabIndex = 7;
            this.lViewFiles.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.lViewFiles.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.lViewFiles.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this.lViewFiles.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.ultraActivityIndicatorFiles);
            this.pBottom.Controls.Add(this.btnDelete);
            this.pBottom.Controls.Add(this.btnCancel);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(8, 324);
            this.pBottom.Name = "pBottom";
            this.pBottom.Padding = new System.Windows.Forms.Padding(12);
            this.pBottom.Size = new System.Drawing.Size(505, 55);
            this.pBottom.TabIndex = 15;
            // 
            // ultraActivityIndicatorFiles
            // 
            this.ultraActivityIndicatorFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraActivityIndicatorFiles.AnimationEnabled = true;
            this.ultraActivityIndicatorFiles.AnimationSpeed = 10;
            this.ultraActivityIndicatorFiles.CausesValidation = true;
            this.ultraActivityIndicatorFiles.Location = new System.Drawing.Point(15, 15);
            this.ultraActivityIndicatorFiles.Name = "ultraActivityIndicatorFiles";
            this.ultraActivityIndicatorFiles.Size = new System.Drawing.Size(313, 25);
            this.ultraActivityIndicatorFiles.TabIndex = 15;
            this.ultraActivityIndicatorFiles.TabStop = true;
            this.ultraActivityIndicatorFiles.Visible = false;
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
            this.pFill.TabIndex = 20;
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
            this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.headerPanel.Caption = "Delete Configuration";
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Font = new System.Drawing.Font("SelraTor Medium", 20F);
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(505, 70);
            this.headerPanel.TabIndex = 8;
            // 
            // pButtonsLine
            // 
            this.pButtonsLine.BackColor = System.Drawing.Color.Gray;
            this.pButtonsLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pButtonsLine.Location = new System.Drawing.Point(8, 283);
            this.pButtonsLine.Name = "pButtonsLine";
            this.pButtonsLine.Size = new System.Drawing.Size(505, 1);
            this.pButtonsLine.TabIndex = 9;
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
            this.pButtons.TabIndex = 8;
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            this._FrmDelete_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDelete_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDelete_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._FrmDelete_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDelete_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager;
            this._FrmDelete_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._FrmDelete_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._FrmDelete_UltraFormManager_Dock_Area_Left.Name = "_FrmDelete_UltraFormManager_Dock_Area_Left";
            this._FrmDelete_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 347);
            // 
            // _FrmDelete_UltraFormManager_Dock_Area_Right
            // 
            this._FrmDelete_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDelete_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDelete_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._FrmDelete_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDelete_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager;
            this._FrmDelete_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._FrmDelete_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(513, 32);
            this._FrmDelete_UltraFormManager_Dock_Area_Right.Name = "_FrmDelete_UltraFormManager_Dock_Area_Right";
            this._FrmDelete_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 347);
            // 
            // _FrmDelete_UltraFormManager_Dock_Area_Top
            // 
            this._FrmDelete_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDelete_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDelete_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._FrmDelete_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDelete_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager;
            this._FrmDelete_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._FrmDelete_UltraFormManager_Dock_Area_Top.Name = "_FrmDelete_UltraFormManager_Dock_Area_Top";
            this._FrmDelete_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(521, 32);
            // 
            // _FrmDelete_UltraFormManager_Dock_Area_Bottom
            // 
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager;
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 379);
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom.Name = "_FrmDelete_UltraFormManager_Dock_Area_Bottom";
            this._FrmDelete_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(521, 8);
            // 
            // FrmDelete
            // 
            this.AcceptButton = this.btnDelete;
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
            this.Controls.Add(this._FrmDelete_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._FrmDelete_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._FrmDelete_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._FrmDelete_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDelete";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " Delete Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.lViewFiles)).EndInit();
            this.pBottom.ResumeLayout(false);
            this.pFill.ResumeLayout(false);
            this.pButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btnDelete;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnCheckAll;
        private Infragistics.Win.Misc.UltraButton btnCheckNone;
        private Infragistics.Win.UltraWinListView.UltraListView lViewFiles;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Panel pBottomLine;
        private System.Windows.Forms.Panel pFill;
        private System.Windows.Forms.Panel pButtons;
        private System.Windows.Forms.Panel pButtonsLine;
        private Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator ultraActivityIndicatorFiles;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmDelete_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmDelete_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmDelete_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FrmDelete_UltraFormManager_Dock_Area_Bottom;
        private Helper.GUI.HeaderPanel headerPanel;

    }
}
