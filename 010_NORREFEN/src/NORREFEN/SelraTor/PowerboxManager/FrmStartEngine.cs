/*
 * A modal dialog that lets the user pick one configuration entry and hand it back to the caller.
 * The caller assigns ConfigEntries, which binds the combo box, then shows the form. Start copies
 * the selected item into SelectedEntry and closes with OK. Cancel closes through btnCancel's
 * DialogResult and the form's CancelButton without touching SelectedEntry.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using NORREFEN.Data.PowerboxManagement;
using System.Windows.Forms;
using Infragistics.Win;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Win32;
using System.Configuration;
using NORREFEN.Helper.GUI;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.PowerboxManager.Properties;


namespace NORREFEN.SelraTor.PowerboxManager
{
    /// <summary>
    /// The Start Engine Form.
    /// </summary>
    internal class FrmStartEngine : Form
    {
        #region Properties
        private List<ConfigEntry> mConfigEntries;

        /// <summary>
        /// Gets or sets the ConfigEntries.
        /// </summary>
        public List<ConfigEntry> ConfigEntries
        {
            get { return mConfigEntries; }
            // Each assignment rebinds the combo box, showing each entry's Value text and keeping
            // its Key as the item value.
            set
            {
                mConfigEntries = value;
                coConfigurations.DataSource = DisplayHelper.GetConfigEntriesDisplayValuesWithClient(mConfigEntries);
                coConfigurations.DisplayMember = "Value";
                coConfigurations.ValueMember = "Key";
            }
        }


        /// <summary>
        /// Set only by btnStart_Click, so it keeps its earlier value, or null, when the dialog is
        /// cancelled.
        /// </summary>
        private ConfigEntry mSelectedEntry;
        public ConfigEntry SelectedEntry
        {
            get { return mSelectedEntry; }
        }

        #endregion


        #region Constructor
        public FrmStartEngine()
        {
            InitializeComponent();
        }
        #endregion

        #region Functions

        #region buttons
        
        private void btnStart_Click(object sender, EventArgs e)
        {
            // With nothing selected the message is shown and DialogResult stays unset, so the
            // dialog remains open.
            if (coConfigurations.SelectedItem == null) CustomMessageBox.Show(WindowType.Dialog, HeaderImage.Exclamation, Resources.MessageChooseConfigurationFile, string.Empty);
            else
            {
                // The cast requires each Key built by the display helper to be the ConfigEntry
                // itself; any other type throws InvalidCastException here.
                mSelectedEntry = (ConfigEntry)coConfigurations.SelectedItem.DataValue;
                // Assigning DialogResult on a modal form closes it and makes ShowDialog return OK.
                DialogResult = DialogResult.OK;
                DialogResult = DialogResult.OK;
            }
        }
        #endregion
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                // Dispose all Controls
                for (int i = this.Controls.Count - 1; i >= 0; i--)
                {
                    // Clearing Parent removes the control from this.Controls, so the loop counts
                    // down to keep the remaining indices valid.
                    Control ctrl = this.Controls[i];

                    // make sure there is no parent
                    ctrl.Parent = null;

                    // and dispose
                    ctrl.Dispose();
                }

                this.Controls.Clear();

                if (components != null)
                {
                    components.Dispose();
                    // Nulling the field keeps a second Dispose call from disposing the container
                    // again.
                    components = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion  

        #region Windows Form Designer generated code

        private IContainer components;
        private UltraButton btnStart;
        private UltraButton btnCancel;
        private UltraComboEditor coConfigurations;
        private Panel pBottom;
        private Panel pLine;
        private UltraFormManager ultraFormManager;
        private Panel pFill;
        private UltraLabel ultraLabelConfiguration;
        private UltraFormDockArea _FrmStartEngine_UltraFormManager_Dock_Area_Left;
        private UltraFormDockArea _FrmStartEngine_UltraFormManager_Dock_Area_Right;
        private UltraFormDockArea _FrmStartEngine_UltraFormManager_Dock_Area_Top;
        private UltraFormDockArea _FrmStartEngine_UltraFormManager_Dock_Area_Bottom;
        private HeaderPanel headerPanel;

        /// <summary>
        /// Controls added later are docked first, so pBottom takes the bottom edge, pLine sits
        /// above it, headerPanel takes the top and pFill fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.btnStart = new UltraButton();
            this.btnCancel = new UltraButton();
            this.coConfigurations = new UltraComboEditor();
            this.pBottom = new Panel();
            this.pLine = new Panel();
            this.ultraFormManager = new UltraFormManager(this.components);
            this.pFill = new Panel();
            this.ultraLabelConfiguration = new UltraLabel();
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left = new UltraFormDockArea();
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right = new UltraFormDockArea();
            this._FrmStartEngine_UltraFormManager_Dock_Area_Top = new UltraFormDockArea();
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom = new UltraFormDockArea();
            this.headerPanel = new HeaderPanel();
            ((ISupportInitialize)(this.coConfigurations)).BeginInit();
            this.pBottom.SuspendLayout();
            ((ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.pFill.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Location = new Point(171, 15);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(75, 25);
            this.btnStart.TabIndex = 8;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(252, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // coConfigurations
            // 
            this.coConfigurations.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.coConfigurations.DropDownListWidth = -1;
            this.coConfigurations.DropDownStyle = DropDownStyle.DropDown;
            this.coConfigurations.Location = new Point(96, 15);
            this.coConfigurations.Name = "coConfigurations";
            this.coConfigurations.Size = new Size(231, 21);
            this.coConfigurations.TabIndex = 18;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.btnStart);
            this.pBottom.Controls.Add(this.btnCancel);
            this.pBottom.Dock = DockStyle.Bottom;
            this.pBottom.Location = new Point(8, 155);
            this.pBottom.Name = "pBottom";
            this.pBottom.Padding = new Padding(12);
            this.pBottom.Size = new Size(342, 55);
            this.pBottom.TabIndex = 23;
            // 
            // pLine
            // 
            this.pLine.BackColor = Color.Gray;
            this.pLine.Dock = DockStyle.Bottom;
            this.pLine.Location = new Point(8, 154);
            this.pLine.Name = "pLine";
            this.pLine.Size = new Size(342, 1);
            this.pLine.TabIndex = 0;
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // pFill
            // 
            this.pFill.Controls.Add(this.ultraLabelConfiguration);
            this.pFill.Controls.Add(this.coConfigurations);
            this.pFill.Cursor = Cursors.Default;
            this.pFill.Dock = DockStyle.Fill;
            this.pFill.Location = new Point(8, 102);
            this.pFill.Name = "pFill";
            this.pFill.Padding = new Padding(12);
            this.pFill.Size = new Size(342, 52);
            this.pFill.TabIndex = 0;
            // 
            // ultraLabelConfiguration
            // 
            this.ultraLabelConfiguration.AutoSize = true;
            this.ultraLabelConfiguration.Location = new Point(15, 19);
            this.ultraLabelConfiguration.Name = "ultraLabelConfiguration";
            this.ultraLabelConfiguration.Size = new Size(75, 14);
            this.ultraLabelConfiguration.TabIndex = 19;
            this.ultraLabelConfiguration.Text = "Configuration: ";
            // 
            // _FrmStartEngine_UltraFormManager_Dock_Area_Left
            // 
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left.Location = new Point(0, 32);
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left.Name = "_FrmStartEngine_UltraFormManager_Dock_Area_Left";
            this._FrmStartEngine_UltraFormManager_Dock_Area_Left.Size = new Size(8, 178);
            // 
            // _FrmStartEngine_UltraFormManager_Dock_Area_Right
            // 
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right.Location = new Point(350, 32);
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right.Name = "_FrmStartEngine_UltraFormManager_Dock_Area_Right";
            this._FrmStartEngine_UltraFormManager_Dock_Area_Right.Size = new Size(8, 178);
            // 
            // _FrmStartEngine_UltraFormManager_Dock_Area_Top
            // 
            this._FrmStartEngine_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
            this._FrmStartEngine_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Top.Location = new Point(0, 0);
            this._FrmStartEngine_UltraFormManager_Dock_Area_Top.Name = "_FrmStartEngine_UltraFormManager_Dock_Area_Top";
            this._FrmStartEngine_UltraFormManager_Dock_Area_Top.Size = new Size(358, 32);
            // 
            // _FrmStartEngine_UltraFormManager_Dock_Area_Bottom
            // 
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom.Location = new Point(0, 210);
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom.Name = "_FrmStartEngine_UltraFormManager_Dock_Area_Bottom";
            this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom.Size = new Size(358, 8);
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = SystemColors.Control;
            this.headerPanel.BackgroundImageLayout = ImageLayout.None;
            this.headerPanel.Caption = "Engine Start Parameter";
            this.headerPanel.Dock = DockStyle.Top;
            this.headerPanel.Font = new Font("SelraTor Medium", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.headerPanel.Location = new Point(8, 32);
            this.headerPanel.Margin = new Padding(6);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new Size(342, 70);
            this.headerPanel.TabIndex = 20;
            // 
            // FrmStartEngine
            // 
            this.AcceptButton = this.btnStart;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(358, 218);
            this.Controls.Add(this.pFill);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.pLine);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this._FrmStartEngine_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._FrmStartEngine_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._FrmStartEngine_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._FrmStartEngine_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmStartEngine";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = " Engine Start Parameter";
            ((ISupportInitialize)(this.coConfigurations)).EndInit();
            this.pBottom.ResumeLayout(false);
            ((ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.pFill.ResumeLayout(false);
            this.pFill.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
