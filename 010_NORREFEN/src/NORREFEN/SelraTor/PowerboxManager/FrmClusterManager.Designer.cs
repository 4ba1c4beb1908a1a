using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using Infragistics.Win.UltraWinListView;

using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator;
using NORREFEN.EcuFlasher;
using NORREFEN.Helper.GUI;

namespace NORREFEN.SelraTor.PowerboxManager
{
    public partial class FrmClusterManager : Form
    {
        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopCommunication();
                for (int i = this.Controls.Count - 1; i >= 0; i--)
                {
                    Control ctl = this.Controls[i];
                    ctl.Parent = null;
                    ctl.Dispose();
                }
                this.Controls.Clear();
                
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("SubItemColumn 1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Start");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Actions");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmClusterManager));
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EmergencyFlash");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Debug");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateMapping");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FtpManager");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DiscoverDevices");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonRefresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonCreateMapping = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateMapping");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonFtpManager = new Infragistics.Win.UltraWinToolbars.ButtonTool("FtpManager");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonEmergencyFlash = new Infragistics.Win.UltraWinToolbars.ButtonTool("EmergencyFlash");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonDiscoverDevices = new Infragistics.Win.UltraWinToolbars.ButtonTool("DiscoverDevices");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbarsPartManagerTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearMessages");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool buttonMessagesContext = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenuMessages");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonMessagesClear = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearMessages");
            this.ultraListView = new Infragistics.Win.UltraWinListView.UltraListView();
            this.pFill = new System.Windows.Forms.Panel();
            this.layoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._FrmClusterManager_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._FrmClusterManager_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FrmClusterManager_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraSplitterMessages = new Infragistics.Win.Misc.UltraSplitter();
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView)).BeginInit();
            this.pFill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraListView
            // 
            this.ultraToolbarsManager.SetContextMenuUltra(this.ultraListView, "ContextMenuMessages");
            this.ultraListView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraListView.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Extended;
            this.ultraListView.Location = new System.Drawing.Point(8, 375);
            this.ultraListView.MainColumn.DataType = typeof(System.DateTime);
            this.ultraListView.MainColumn.Format = "dd.MM.yyyy HH:mm:ss";
            this.ultraListView.MainColumn.FormatProvider = new System.Globalization.CultureInfo("");
            this.ultraListView.MainColumn.Sorting = Infragistics.Win.UltraWinListView.Sorting.Descending;
            this.ultraListView.MainColumn.Text = "Date";
            this.ultraListView.MainColumn.Width = 150;
            this.ultraListView.Name = "ultraListView";
            this.ultraListView.Size = new System.Drawing.Size(855, 120);
            ultraListViewSubItemColumn1.Key = "SubItemColumn 1";
            ultraListViewSubItemColumn1.Text = "Message";
            this.ultraListView.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1});
            this.ultraListView.TabIndex = 15;
            this.ultraListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ultraListView.ViewSettingsDetails.AllowColumnMoving = false;
            this.ultraListView.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.ultraListView.ViewSettingsDetails.FullRowSelect = true;
            this.ultraListView.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // pFill
            // 
            this.pFill.Controls.Add(this.layoutPanel);
            this.pFill.Cursor = System.Windows.Forms.Cursors.Default;
            this.pFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pFill.Location = new System.Drawing.Point(8, 154);
            this.pFill.Name = "pFill";
            this.pFill.Size = new System.Drawing.Size(855, 221);
            this.pFill.TabIndex = 0;
            // 
            // layoutPanel
            // 
            this.layoutPanel.AutoScroll = true;
            this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.layoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this.layoutPanel.Name = "layoutPanel";
            this.layoutPanel.Size = new System.Drawing.Size(855, 221);
            this.layoutPanel.TabIndex = 0;
            // 
            // _FrmClusterManager_Toolbars_Dock_Area_Left
            // 
            this._FrmClusterManager_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmClusterManager_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this._FrmClusterManager_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._FrmClusterManager_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmClusterManager_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._FrmClusterManager_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 154);
            this._FrmClusterManager_Toolbars_Dock_Area_Left.Name = "_FrmClusterManager_Toolbars_Dock_Area_Left";
            this._FrmClusterManager_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 341);
            this._FrmClusterManager_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // ultraToolbarsManager
            // 
            this.ultraToolbarsManager.DesignerFlags = 1;
            this.ultraToolbarsManager.DockWithinContainer = this;
            this.ultraToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager.Office2007UICompatibility = false;
            this.ultraToolbarsManager.Ribbon.AllowAutoHide = Infragistics.Win.DefaultableBoolean.False;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            this.ultraToolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
            this.ultraToolbarsManager.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.ViewDrivenInApplicationMenu;
            ribbonTab1.Caption = "Start";
            ribbonGroup1.Caption = "Actions";
            ribbonGroup1.MergeOrder = 20;
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            ribbonGroup1.Settings.CollapsedAppearance = appearance1;
            buttonTool4.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool5.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5});
            ribbonGroup2.Caption = "Debug";
            ribbonGroup2.MergeOrder = 30;
            buttonTool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool6.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool3,
            buttonTool6});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2});
            this.ultraToolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraToolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
            this.ultraToolbarsManager.Ribbon.Visible = true;
            this.ultraToolbarsManager.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            appearance20.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.Refresh2_32x32;
            buttonRefresh.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            appearance21.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.Refresh2_16x16;
            buttonRefresh.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            buttonRefresh.SharedPropsInternal.Caption = "Refresh";
            buttonRefresh.SharedPropsInternal.MergeOrder = 30;
            buttonRefresh.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F5;
            appearance22.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.CreateMapping_32x32;
            buttonCreateMapping.SharedPropsInternal.AppearancesLarge.Appearance = appearance22;
            appearance25.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.CreateMapping_16x16;
            buttonCreateMapping.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            buttonCreateMapping.SharedPropsInternal.Caption = "Create Mapping";
            appearance26.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.FTPManager_32x32;
            buttonFtpManager.SharedPropsInternal.AppearancesLarge.Appearance = appearance26;
            appearance27.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.FTPManager_16x16;
            buttonFtpManager.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            buttonFtpManager.SharedPropsInternal.Caption = "FTP Manager";
            appearance28.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.EmergencyFlash_32x32;
            buttonEmergencyFlash.SharedPropsInternal.AppearancesLarge.Appearance = appearance28;
            appearance31.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.EmergencyFlash_16x16;
            buttonEmergencyFlash.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            buttonEmergencyFlash.SharedPropsInternal.Caption = "Emergency Flash";
            buttonEmergencyFlash.SharedPropsInternal.MergeOrder = 40;
            buttonEmergencyFlash.SharedPropsInternal.ToolTipTextFormatted = resources.GetString("resource.ToolTipTextFormatted");
            appearance32.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.Find_32x32;
            buttonDiscoverDevices.SharedPropsInternal.AppearancesLarge.Appearance = appearance32;
            appearance33.Image = global::NORREFEN.SelraTor.PowerboxManager.Properties.Resources.Find_16x16;
            buttonDiscoverDevices.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
            buttonDiscoverDevices.SharedPropsInternal.Caption = "Discover Devices";
            buttonDiscoverDevices.SharedPropsInternal.MergeOrder = 40;
            buttonDiscoverDevices.SharedPropsInternal.ToolTipTextFormatted = resources.GetString("resource.ToolTipTextFormatted1");
            ultraToolbarsPartManagerTool1.SharedPropsInternal.Caption = "Clear Messages";
            buttonMessagesContext.SharedPropsInternal.Caption = "ContextMenuMessages";
            buttonMessagesContext.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonMessagesClear});
            this.ultraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonRefresh,
            buttonCreateMapping,
            buttonFtpManager,
            buttonEmergencyFlash,
            buttonDiscoverDevices,
            ultraToolbarsPartManagerTool1,
            buttonMessagesContext});
            this.ultraToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager_ToolClick);
            // 
            // _FrmClusterManager_Toolbars_Dock_Area_Right
            // 
            this._FrmClusterManager_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmClusterManager_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this._FrmClusterManager_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._FrmClusterManager_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmClusterManager_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._FrmClusterManager_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(863, 154);
            this._FrmClusterManager_Toolbars_Dock_Area_Right.Name = "_FrmClusterManager_Toolbars_Dock_Area_Right";
            this._FrmClusterManager_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 341);
            this._FrmClusterManager_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _FrmClusterManager_Toolbars_Dock_Area_Top
            // 
            this._FrmClusterManager_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmClusterManager_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this._FrmClusterManager_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._FrmClusterManager_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmClusterManager_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._FrmClusterManager_Toolbars_Dock_Area_Top.Name = "_FrmClusterManager_Toolbars_Dock_Area_Top";
            this._FrmClusterManager_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(871, 154);
            this._FrmClusterManager_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _FrmClusterManager_Toolbars_Dock_Area_Bottom
            // 
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 495);
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom.Name = "_FrmClusterManager_Toolbars_Dock_Area_Bottom";
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(871, 8);
            this._FrmClusterManager_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // ultraSplitterMessages
            // 
            this.ultraSplitterMessages.BackColor = System.Drawing.SystemColors.Control;
            this.ultraSplitterMessages.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraSplitterMessages.Location = new System.Drawing.Point(8, 367);
            this.ultraSplitterMessages.Name = "ultraSplitterMessages";
            this.ultraSplitterMessages.RestoreExtent = 97;
            this.ultraSplitterMessages.Size = new System.Drawing.Size(855, 8);
            this.ultraSplitterMessages.TabIndex = 15;
            // 
            // FrmClusterManager
            // 
            this.ClientSize = new System.Drawing.Size(871, 503);
            this.Controls.Add(this.ultraSplitterMessages);
            this.Controls.Add(this.pFill);
            this.Controls.Add(this.ultraListView);
            this.Controls.Add(this._FrmClusterManager_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._FrmClusterManager_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._FrmClusterManager_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._FrmClusterManager_Toolbars_Dock_Area_Top);
            this.DoubleBuffered = true;
            this.Name = "FrmClusterManager";
            this.ShowIcon = false;
            this.Text = "Powerbox Manager";
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView)).EndInit();
            this.pFill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
