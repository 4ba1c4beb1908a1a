using NORREFEN.Helper.GUI;
using Infragistics.Win;
using Infragistics.Win.UltraActivityIndicator;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Windows.Forms;

namespace NORREFEN.Data.PowerboxManagement.Ftp
{
    partial class FormFtpManager
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private UltraActivityIndicator uaiActivityIndicator;
        private UltraFormManager ultraFormManager1;
        private UltraFormDockArea ultraFormDockArea1;
        private UltraFormDockArea ultraFormDockArea2;
        private UltraFormDockArea ultraFormDockArea3;
        private UltraFormDockArea ultraFormDockArea4;
        private UltraListView ultraListView;
        private UltraToolbarsDockArea RightToolbarDock;
        private UltraToolbarsManager utm;
        private UltraToolbarsDockArea LeftToolbarDock;
        private UltraToolbarsDockArea BottomToolbarDock;
        private UltraToolbarsDockArea TopToolbarDock;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonToolDeleteFiles");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonToolDownloadFiles");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonToolUploadFiles");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("RightClickMenu");
            this.panel1 = new System.Windows.Forms.Panel();
            this.uaiActivityIndicator = new Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator();
            this.ultraListView = new Infragistics.Win.UltraWinListView.UltraListView();
            this.BottomToolbarDock = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.LeftToolbarDock = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraFormDockArea1 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea2 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea3 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea4 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.RightToolbarDock = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utm = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.TopToolbarDock = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.uaiActivityIndicator);
            this.panel1.Controls.Add(this.ultraListView);
            this.panel1.Controls.Add(this.LeftToolbarDock);
            this.panel1.Controls.Add(this.RightToolbarDock);
            this.panel1.Controls.Add(this.BottomToolbarDock);
            this.panel1.Controls.Add(this.TopToolbarDock);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(8, 31);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(12);
            this.panel1.Size = new System.Drawing.Size(568, 476);
            this.panel1.TabIndex = 1;
            // 
            // uaiActivityIndicator
            // 
            this.uaiActivityIndicator.AnimationEnabled = true;
            this.uaiActivityIndicator.AnimationSpeed = 10;
            this.uaiActivityIndicator.CausesValidation = true;
            this.uaiActivityIndicator.Location = new System.Drawing.Point(15, 476);
            this.uaiActivityIndicator.Name = "uaiActivityIndicator";
            this.uaiActivityIndicator.Size = new System.Drawing.Size(554, 23);
            this.uaiActivityIndicator.TabIndex = 13;
            this.uaiActivityIndicator.TabStop = true;
            this.uaiActivityIndicator.Visible = false;
            // 
            // ultraListView
            // 
            this.ultraListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.ultraListView.Location = new System.Drawing.Point(15, 15);
            this.ultraListView.Name = "ultraListView";
            this.utm.SetContextMenuUltra(this.ultraListView, "RightClickMenu");
            this.ultraListView.Size = new System.Drawing.Size(538, 446);
            this.ultraListView.TabIndex = 14;
            this.ultraListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ultraListView.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.ultraListView_ItemSelectionChanged);
            ((Infragistics.Win.UltraWinListView.UltraListViewColumnBase)(this.ultraListView.MainColumn)).Text = "FileName";
            ((Infragistics.Win.UltraWinListView.UltraListViewColumnBase)(this.ultraListView.MainColumn)).Sorting = Infragistics.Win.UltraWinListView.Sorting.Ascending;
            this.ultraListView.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            // 
            // BottomToolbarDock
            // 
            this.BottomToolbarDock.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.BottomToolbarDock.BackColor = System.Drawing.SystemColors.Control;
            this.BottomToolbarDock.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this.BottomToolbarDock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BottomToolbarDock.Location = new System.Drawing.Point(12, 464);
            this.BottomToolbarDock.Name = "BottomToolbarDock";
            this.BottomToolbarDock.Size = new System.Drawing.Size(544, 0);
            this.BottomToolbarDock.ToolbarsManager = this.utm;
            // 
            // LeftToolbarDock
            // 
            this.LeftToolbarDock.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.LeftToolbarDock.BackColor = System.Drawing.SystemColors.Control;
            this.LeftToolbarDock.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this.LeftToolbarDock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LeftToolbarDock.Location = new System.Drawing.Point(12, 12);
            this.LeftToolbarDock.Name = "LeftToolbarDock";
            this.LeftToolbarDock.Size = new System.Drawing.Size(0, 452);
            this.LeftToolbarDock.ToolbarsManager = this.utm;
            // 
            // ultraFormDockArea1
            // 
            this.ultraFormDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea1.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.ultraFormDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea1.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea1.Location = new System.Drawing.Point(0, 0);
            this.ultraFormDockArea1.Name = "ultraFormDockArea1";
            this.ultraFormDockArea1.Size = new System.Drawing.Size(584, 31);
            // 
            // ultraFormDockArea2
            // 
            this.ultraFormDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea2.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.ultraFormDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea2.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea2.InitialResizeAreaExtent = 8;
            this.ultraFormDockArea2.Location = new System.Drawing.Point(0, 31);
            this.ultraFormDockArea2.Name = "ultraFormDockArea2";
            this.ultraFormDockArea2.Size = new System.Drawing.Size(8, 476);
            // 
            // ultraFormDockArea3
            // 
            this.ultraFormDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea3.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.ultraFormDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea3.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea3.InitialResizeAreaExtent = 8;
            this.ultraFormDockArea3.Location = new System.Drawing.Point(576, 31);
            this.ultraFormDockArea3.Name = "ultraFormDockArea3";
            this.ultraFormDockArea3.Size = new System.Drawing.Size(8, 476);
            // 
            // ultraFormDockArea4
            // 
            this.ultraFormDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea4.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.ultraFormDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea4.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea4.InitialResizeAreaExtent = 8;
            this.ultraFormDockArea4.Location = new System.Drawing.Point(0, 507);
            this.ultraFormDockArea4.Name = "ultraFormDockArea4";
            this.ultraFormDockArea4.Size = new System.Drawing.Size(584, 8);
            // 
            // RightToolbarDock
            // 
            this.RightToolbarDock.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.RightToolbarDock.BackColor = System.Drawing.SystemColors.Control;
            this.RightToolbarDock.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this.RightToolbarDock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RightToolbarDock.Location = new System.Drawing.Point(556, 12);
            this.RightToolbarDock.Name = "RightToolbarDock";
            this.RightToolbarDock.Size = new System.Drawing.Size(0, 452);
            this.RightToolbarDock.ToolbarsManager = this.utm;
            // 
            // utm
            // 
            this.utm.DesignerFlags = 0;
            this.utm.DockWithinContainer = this.panel1;
            this.utm.ShowFullMenusDelay = 500;
            buttonTool3.SharedPropsInternal.Caption = "Upload";
            buttonTool3.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            buttonTool2.SharedPropsInternal.Caption = "Delete";
            buttonTool2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
            buttonTool1.SharedPropsInternal.Caption = "Download";
            buttonTool1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonToolUploadFiles");
            ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonToolDownloadFiles");
            ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonToolDeleteFiles");
            popupMenuTool1.SharedPropsInternal.Caption = "RightClickFtpManagementMenu";
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            buttonTool7});
            this.utm.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool2,
            buttonTool1,
            popupMenuTool1});
            this.utm.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utm_ToolClick);
            // 
            // TopToolbarDock
            // 
            this.TopToolbarDock.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.TopToolbarDock.BackColor = System.Drawing.SystemColors.Control;
            this.TopToolbarDock.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this.TopToolbarDock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TopToolbarDock.Location = new System.Drawing.Point(12, 12);
            this.TopToolbarDock.Name = "TopToolbarDock";
            this.TopToolbarDock.Size = new System.Drawing.Size(544, 0);
            this.TopToolbarDock.ToolbarsManager = this.utm;
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.DesignerFlags = 0;
            this.ultraFormManager1.Form = this;
            // 
            // FormFtpManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 553);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ultraFormDockArea2);
            this.Controls.Add(this.ultraFormDockArea3);
            this.Controls.Add(this.ultraFormDockArea1);
            this.Controls.Add(this.ultraFormDockArea4);
            this.Name = "FormFtpManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FtpServerManagement";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormFtpManager_FormClosing);
            this.Load += new System.EventHandler(this.FormFtpManager_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
