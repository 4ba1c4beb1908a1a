#region

using System;
using System.Windows.Forms;

#endregion

namespace NORREFEN.SelraTor.StructureEditor
{
	public partial class FrmPassword
	{
		#region Fields

		private NORREFEN.Helper.GUI.HeaderPanel headerPanel;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Panel panelSeparator;
		private Infragistics.Win.Misc.UltraButton buttonCancel;
		private Infragistics.Win.Misc.UltraButton buttonOk;
		private Infragistics.Win.UltraWinForm.UltraFormManager formManager;
		private System.Windows.Forms.Panel panelMain;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea dockAreaLeft;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea dockAreaRight;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea dockAreaTop;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea dockAreaBottom;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textPassword;
		private System.Windows.Forms.Label labelPassword;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textConfirm;
		private System.Windows.Forms.Label labelConfirm;

		#endregion

		#region Methods

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
			this.buttonOk = new Infragistics.Win.Misc.UltraButton();
			this.panelSeparator = new System.Windows.Forms.Panel();
			this.panelMain = new System.Windows.Forms.Panel();
			this.formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
			this.dockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.dockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.dockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.dockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.textPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textConfirm = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.labelConfirm = new System.Windows.Forms.Label();
			
			this.panelButtons.SuspendLayout();
			this.panelMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.formManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textConfirm)).BeginInit();
			this.SuspendLayout();
			// 
			// headerPanel
			// 
			this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
			this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.headerPanel.Caption = Module.bt<string>(705265384u);
			this.headerPanel.Font = new System.Drawing.Font(Module.bq<string>(2366609749u), 20F);
			this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPanel.Location = new System.Drawing.Point(0, 0);
			this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
			this.headerPanel.Name = Module.bt<string>(4110846837u);
			this.headerPanel.Size = new System.Drawing.Size(362, 70);
			this.headerPanel.TabIndex = 73;
			this.headerPanel.TabStop = false;
			// 
			// panelButtons
			// 
			this.panelButtons.BackColor = System.Drawing.SystemColors.Control;
			this.panelButtons.Controls.Add(this.buttonCancel);
			this.panelButtons.Controls.Add(this.buttonOk);
			this.panelButtons.Controls.Add(this.panelSeparator);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 162);
			this.panelButtons.Name = Module.bp<string>(3181384712u);
			this.panelButtons.Size = new System.Drawing.Size(362, 55);
			this.panelButtons.TabIndex = 86;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(276, 14);
			this.buttonCancel.Name = Module.bt<string>(3971345393u);
			this.buttonCancel.Size = new System.Drawing.Size(75, 25);
			this.buttonCancel.TabIndex = 76;
			this.buttonCancel.Text = Module.bs<string>(4053965382u);
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.Location = new System.Drawing.Point(195, 14);
			this.buttonOk.Name = Module.bs<string>(3947634035u);
			this.buttonOk.Size = new System.Drawing.Size(75, 25);
			this.buttonOk.TabIndex = 75;
			this.buttonOk.Text = Module.bp<string>(1243530657u);
			this.buttonOk.Click += new System.EventHandler(this.OnButtonOkClick);
			// 
			// panelSeparator
			// 
			this.panelSeparator.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.panelSeparator.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSeparator.Location = new System.Drawing.Point(0, 0);
			this.panelSeparator.Name = Module.br<string>(2209942050u);
			this.panelSeparator.Size = new System.Drawing.Size(362, 1);
			this.panelSeparator.TabIndex = 73;
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.panelButtons);
			this.panelMain.Controls.Add(this.headerPanel);
			this.panelMain.Controls.Add(this.textPassword);
			this.panelMain.Controls.Add(this.labelPassword);
			this.panelMain.Controls.Add(this.textConfirm);
			this.panelMain.Controls.Add(this.labelConfirm);
			this.panelMain.Cursor = System.Windows.Forms.Cursors.Default;
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(8, 32);
			this.panelMain.Name = Module.bs<string>(3297410650u);
			this.panelMain.Size = new System.Drawing.Size(362, 217);
			this.panelMain.TabIndex = 0;
			// 
			// formManager
			// 
			this.formManager.Form = this;
			// 
			// dockAreaRight
			// 
			this.dockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.dockAreaRight.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this.dockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this.dockAreaRight.FormManager = this.formManager;
			this.dockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dockAreaRight.InitialResizeAreaExtent = 8;
			this.dockAreaRight.Location = new System.Drawing.Point(370, 32);
			this.dockAreaRight.Name = Module.br<string>(2188707047u);
			this.dockAreaRight.Size = new System.Drawing.Size(8, 217);
			// 
			// dockAreaLeft
			// 
			this.dockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.dockAreaLeft.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this.dockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this.dockAreaLeft.FormManager = this.formManager;
			this.dockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dockAreaLeft.InitialResizeAreaExtent = 8;
			this.dockAreaLeft.Location = new System.Drawing.Point(0, 32);
			this.dockAreaLeft.Name = Module.bs<string>(3538691103u);
			this.dockAreaLeft.Size = new System.Drawing.Size(8, 217);
			// 
			// dockAreaBottom
			// 
			this.dockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.dockAreaBottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this.dockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this.dockAreaBottom.FormManager = this.formManager;
			this.dockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dockAreaBottom.InitialResizeAreaExtent = 8;
			this.dockAreaBottom.Location = new System.Drawing.Point(0, 249);
			this.dockAreaBottom.Name = Module.bp<string>(2604185510u);
			this.dockAreaBottom.Size = new System.Drawing.Size(378, 8);
			// 
			// dockAreaTop
			// 
			this.dockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.dockAreaTop.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this.dockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this.dockAreaTop.FormManager = this.formManager;
			this.dockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dockAreaTop.Location = new System.Drawing.Point(0, 0);
			this.dockAreaTop.Name = Module.bt<string>(3891492173u);
			this.dockAreaTop.Size = new System.Drawing.Size(378, 32);
			// 
			// textPassword
			// 
			this.textPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
			this.textPassword.Location = new System.Drawing.Point(107, 89);
			this.textPassword.Name = Module.bs<string>(2567804508u);
			this.textPassword.NullText = Module.bs<string>(1369541932u);
			this.textPassword.PasswordChar = '•';
			this.textPassword.Size = new System.Drawing.Size(244, 21);
			this.textPassword.TabIndex = 127;
			this.textPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPasswordKeyDown);
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.BackColor = System.Drawing.Color.Transparent;
			this.labelPassword.Location = new System.Drawing.Point(45, 93);
			this.labelPassword.Name = Module.bt<string>(1806734846u);
			this.labelPassword.Size = new System.Drawing.Size(56, 13);
			this.labelPassword.TabIndex = 128;
			this.labelPassword.Text = Module.bt<string>(3061754554u);
			// 
			// textConfirm
			// 
			this.textConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
			this.textConfirm.Location = new System.Drawing.Point(107, 116);
			this.textConfirm.Name = Module.bp<string>(2814301421u);
			this.textConfirm.NullText = Module.br<string>(1369388856u);
			this.textConfirm.PasswordChar = '•';
			this.textConfirm.Size = new System.Drawing.Size(244, 21);
			this.textConfirm.TabIndex = 129;
			this.textConfirm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPasswordKeyDown);
			// 
			// labelConfirm
			// 
			this.labelConfirm.AutoSize = true;
			this.labelConfirm.BackColor = System.Drawing.Color.Transparent;
			this.labelConfirm.Location = new System.Drawing.Point(7, 120);
			this.labelConfirm.Name = Module.bs<string>(958929831u);
			this.labelConfirm.Size = new System.Drawing.Size(94, 13);
			this.labelConfirm.TabIndex = 130;
			this.labelConfirm.Text = Module.br<string>(2277758150u);
			// 
			// FrmPassword
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(378, 257);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.dockAreaLeft);
			this.Controls.Add(this.dockAreaRight);
			this.Controls.Add(this.dockAreaBottom);
			this.Controls.Add(this.dockAreaTop);
			this.CancelButton = buttonCancel;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = Module.bp<string>(3411015507u);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Module.bp<string>(2241965399u);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.panelButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.formManager)).EndInit();
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textConfirm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textPassword)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
