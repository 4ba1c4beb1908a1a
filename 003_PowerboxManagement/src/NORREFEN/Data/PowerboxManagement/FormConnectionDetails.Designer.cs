namespace NORREFEN.Data.PowerboxManagement
{
    partial class FormConnectionDetails
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraButton1
            // 
            this.ultraButton1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ultraButton1.Location = new System.Drawing.Point(300, 13);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(75, 23);
            this.ultraButton1.TabIndex = 12;
            this.ultraButton1.Text = "Connect";
            this.ultraButton1.Click += new System.EventHandler(this.OnConnectClick);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(13, 18);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(87, 14);
            this.ultraLabel1.TabIndex = 11;
            this.ultraLabel1.Text = "Device address:";
            // 
            // ultraComboEditor1
            // 
            this.ultraComboEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraComboEditor1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditor1.Location = new System.Drawing.Point(106, 14);
            this.ultraComboEditor1.Name = "ultraComboEditor1";
            this.ultraComboEditor1.Size = new System.Drawing.Size(188, 21);
            this.ultraComboEditor1.TabIndex = 13;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraLabel1);
            this.panel1.Controls.Add(this.ultraButton1);
            this.panel1.Controls.Add(this.ultraComboEditor1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(8, 32);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10);
            this.panel1.Size = new System.Drawing.Size(388, 48);
            this.panel1.TabIndex = 18;
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            // 
            // _FormConnectionDetails_UltraFormManager_Dock_Area_Left
            // 
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager1;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left.Name = "_FormConnectionDetails_UltraFormManager_Dock_Area_Left";
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 48);
            // 
            // _FormConnectionDetails_UltraFormManager_Dock_Area_Right
            // 
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager1;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(396, 32);
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right.Name = "_FormConnectionDetails_UltraFormManager_Dock_Area_Right";
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 48);
            // 
            // _FormConnectionDetails_UltraFormManager_Dock_Area_Top
            // 
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager1;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Top.Name = "_FormConnectionDetails_UltraFormManager_Dock_Area_Top";
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(404, 32);
            // 
            // _FormConnectionDetails_UltraFormManager_Dock_Area_Bottom
            // 
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager1;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 80);
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom.Name = "_FormConnectionDetails_UltraFormManager_Dock_Area_Bottom";
            this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(404, 8);
            // 
            // FormConnectionDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 88);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._FormConnectionDetails_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._FormConnectionDetails_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._FormConnectionDetails_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._FormConnectionDetails_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConnectionDetails";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection Details";
            this.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FormConnectionDetails_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FormConnectionDetails_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FormConnectionDetails_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FormConnectionDetails_UltraFormManager_Dock_Area_Bottom;
    }
}
