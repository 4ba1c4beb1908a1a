/*
 * Hosts a WebBrowser under an Infragistics ribbon and opens it only when the static license flag
 * is set. The static URL properties must be set before the form is built, because the constructor
 * navigates to the homepage right away. A licensed constructor builds the controls, hooks the
 * back/forward state events, looks up the progress group and bar by key, then loads the homepage.
 * Ribbon clicks are routed by tool key to browser calls, and browser progress events drive the
 * progress bar and show or hide its group.
 */
namespace NORREFEN.SelraTor.WebPortal {
    using Infragistics.Win;
    using Infragistics.Win.UltraWinToolbars;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public class FrmWebPortal : Form {
        
        private Infragistics.Win.UltraWinToolbars.ProgressBarTool progressBar;
        
        private Infragistics.Win.UltraWinToolbars.RibbonGroup progressGroup;
        
        /// <summary>
        /// Static, so one setting covers every instance, and it is read only in the constructor;
        /// changing it later does not affect forms that already exist.
        /// </summary>
        private static bool licenseToUsePlugin;
        
        private WebBrowser wbBrowser;
        
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager;
        
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ocbPortal;
        
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ocbLeft;
        
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea utbTopDock;
        
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea utbBottomDock;
        
        public static bool LicenseToUsePlugin {
            get {
                return FrmWebPortal.licenseToUsePlugin;
            }
            internal set {
                FrmWebPortal.licenseToUsePlugin = value;
            }
        }
        
        public static string UrlPortal {
            get {
                return FrmWebPortal.urlPortal;
            }
            internal set {
                // Null or empty input is ignored, so the current URL stays and a property cannot
                // be cleared once it is set.
                if (!string.IsNullOrEmpty(value)) {
                    FrmWebPortal.urlPortal = value;
                }
            }
        }
        
        public static string UrlHomepage {
            get {
                return FrmWebPortal.urlHomepage;
            }
            internal set {
                if (!string.IsNullOrEmpty(value)) {
                    FrmWebPortal.urlHomepage = value;
                }
            }
        }
        
        private System.ComponentModel.IContainer components = null;
        
        public FrmWebPortal() {
            // Without a license, InitializeComponent never runs, so the browser, the toolbar
            // manager and the docks stay null and the form has no controls.
            if (!FrmWebPortal.licenseToUsePlugin) {
                this.Text = "Webportal";
                NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Information, NORREFEN.Helper.GUI.HeaderImage.Warning, "There is no license to use the web portal plugin.", string.Empty, false, false);
            }
            else {
                this.InitializeComponent();
                this.wbBrowser.CanGoBackChanged += new System.EventHandler(this.OnNavigationStateChanged);
                this.wbBrowser.CanGoForwardChanged += new System.EventHandler(this.OnNavigationStateChanged);
                // Every lookup checks Exists first, so a missing tab, group or tool leaves
                // progressGroup or progressBar null; the handlers below test for that. The keys
                // must match the ones given in InitializeComponent.
                if (this.ultraToolbarsManager.Ribbon.Tabs.Exists("Portal Navigation") && this.ultraToolbarsManager.Ribbon.Tabs["Portal Navigation"].Groups.Exists("grpOptions")) {
                    this.progressGroup = this.ultraToolbarsManager.Ribbon.Tabs["Portal Navigation"].Groups["grpOptions"];
                    this.progressGroup.Visible = false;
                }
                if (this.ultraToolbarsManager.Tools.Exists("bplProgress")) {
                    this.progressBar = this.ultraToolbarsManager.Tools["bplProgress"] as Infragistics.Win.UltraWinToolbars.ProgressBarTool;
                }
                this.LoadHomepage();
            }
        }
        
        /// <summary>
        /// Runs when either CanGoBack or CanGoForward changes and copies both into the button
        /// state; both buttons start disabled in InitializeComponent.
        /// </summary>
        private void OnNavigationStateChanged(object sender, System.EventArgs e) {
            if (this.ultraToolbarsManager.Tools.Exists("btnPrevious")) {
                this.ultraToolbarsManager.Tools["btnPrevious"].SharedProps.Enabled = this.wbBrowser.CanGoBack;
            }
            if (this.ultraToolbarsManager.Tools.Exists("btnForward")) {
                this.ultraToolbarsManager.Tools["btnForward"].SharedProps.Enabled = this.wbBrowser.CanGoForward;
            }
        }
        
        private void LoadPortal() {
            this.wbBrowser.Navigate(FrmWebPortal.urlPortal);
        }
        
        private void LoadHomepage() {
            this.wbBrowser.Navigate(FrmWebPortal.urlHomepage);
        }
        
        /// <summary>
        /// Each key may appear on several tool instances (application menu, ribbon group, Tools
        /// collection), so this one handler serves them all. Keys not listed here do nothing.
        /// </summary>
        private void OnToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
            switch (e.Tool.Key) {
                case "btnPrevious":
                    this.wbBrowser.GoBack();
                    break;
                case "btnForward":
                    this.wbBrowser.GoForward();
                    break;
                case "btnRefresh":
                    this.wbBrowser.Refresh();
                    break;
                case "btnStop":
                    this.wbBrowser.Stop();
                    break;
                case "btnPrint":
                    this.wbBrowser.ShowPrintPreviewDialog();
                    break;
                case "btnLoadPortal":
                    this.LoadPortal();
                    break;
                case "btnReturn":
                    this.LoadHomepage();
                    break;
            }
        }
        
        private void OnPortalProgressChanged(object sender, System.Windows.Forms.WebBrowserProgressChangedEventArgs e) {
            if (this.progressBar != null) {
                // Clamps current progress to 0..100 and maximum to at most 100; for example,
                // current 150 and maximum 200 give a bar at 100 of 100.
                int value = (int)e.CurrentProgress > 100 ? 100 : (int)e.CurrentProgress;
                if (value < 0) {
                    value = 0;
                }
                this.progressBar.Maximum = (int)e.MaximumProgress > 100 ? 100 : (int)e.MaximumProgress;
                this.progressBar.Value = value;
                this.SetProgressVisible(true);
            }
            // Compares the raw values, not the clamped ones, so 200 of 200 hides the group, and so
            // does any equal pair even when no bar was found.
            if (e.MaximumProgress == e.CurrentProgress) {
                this.SetProgressVisible(false);
            }
        }
        
        private void OnPortalDocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
            // Hides the group on completion whatever the last progress event reported.
            this.SetProgressVisible(false);
        }
        
        private void SetProgressVisible(bool visible) {
            if (this.progressGroup != null) {
                this.progressGroup.Visible = visible;
            }
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Ribbon and menu instances only set their per-instance size. Images, captions and the
        /// disabled start state of back/forward are set through SharedPropsInternal on the tools
        /// added to the manager's Tools collection.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool menuBack = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrevious");
            Infragistics.Win.UltraWinToolbars.ButtonTool menuForward = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnForward");
            Infragistics.Win.UltraWinToolbars.ButtonTool menuRefresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool menuStop = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnStop");
            Infragistics.Win.UltraWinToolbars.ButtonTool menuHome = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnReturn");
            Infragistics.Win.UltraWinToolbars.RibbonTab rTabMain = new Infragistics.Win.UltraWinToolbars.RibbonTab("Portal Navigation");
            Infragistics.Win.UltraWinToolbars.RibbonGroup grpPortal = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Portal");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool groupLoadPortal = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnLoadPortal");
            Infragistics.Win.UltraWinToolbars.ButtonTool groupHome = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnReturn");
            Infragistics.Win.UltraWinToolbars.RibbonGroup grpNaviagtion = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpNavigation");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool groupRefresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool groupBack = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrevious");
            Infragistics.Win.UltraWinToolbars.ButtonTool groupForward = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnForward");
            Infragistics.Win.UltraWinToolbars.ButtonTool groupStop = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnStop");
            Infragistics.Win.UltraWinToolbars.ButtonTool groupPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrint");
            Infragistics.Win.UltraWinToolbars.RibbonGroup grpOptions = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpOptions");
            Infragistics.Win.UltraWinToolbars.ProgressBarTool groupProgress = new Infragistics.Win.UltraWinToolbars.ProgressBarTool("bplProgress");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRefresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnPrevious = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrevious");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnForward = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnForward");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnStop = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnStop");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrint");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool bHome = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnReturn");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnLoadPortal = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnLoadPortal");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ProgressBarTool bplProgress = new Infragistics.Win.UltraWinToolbars.ProgressBarTool("bplProgress");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWebPortal));
            this.ocbPortal = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.ocbLeft = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbBottomDock = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbTopDock = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.wbBrowser = new System.Windows.Forms.WebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // ocbPortal
            // 
            this.ocbPortal.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ocbPortal.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            this.ocbPortal.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ocbPortal.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this.ocbPortal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ocbPortal.InitialResizeAreaExtent = 8;
            this.ocbPortal.Location = new System.Drawing.Point(0, 162);
            this.ocbPortal.Name = "ocbPortal";
            this.ocbPortal.Size = new System.Drawing.Size(8, 255);
            this.ocbPortal.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // ultraToolbarsManager
            // 
            this.ultraToolbarsManager.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            this.ultraToolbarsManager.DesignerFlags = 1;
            this.ultraToolbarsManager.DockWithinContainer = this;
            this.ultraToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager.Office2007UICompatibility = false;
            this.ultraToolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                        menuBack,
                        menuForward,
                        menuRefresh,
                        menuStop,
                        menuHome});
            // 
            // rTabMain
            // 
            rTabMain.Caption = "Portal Navigation";
            // 
            // grpPortal
            // 
            grpPortal.Caption = "Portal";
            appearance1.Image = resources.GetObject("appearance1.Image");
            grpPortal.Settings.CollapsedAppearance = appearance1;
            groupLoadPortal.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupLoadPortal.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupHome.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupHome.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            grpPortal.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                        groupLoadPortal,
                        groupHome});
            grpPortal.MergeOrder = 10;
            // 
            // grpNaviagtion
            // 
            grpNaviagtion.Caption = "Navigation";
            appearance2.Image = resources.GetObject("appearance2.Image");
            grpNaviagtion.Settings.CollapsedAppearance = appearance2;
            grpNaviagtion.LayoutAlignment = Infragistics.Win.UltraWinToolbars.RibbonGroupLayoutAlignment.Near;
            grpNaviagtion.MergeOrder = 20;
            groupRefresh.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupRefresh.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupBack.InstanceProps.IsFirstInGroup = true;
            groupBack.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupForward.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupStop.InstanceProps.IsFirstInGroup = true;
            groupStop.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupStop.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupPrint.InstanceProps.IsFirstInGroup = true;
            groupPrint.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupPrint.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            grpNaviagtion.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                        groupRefresh,
                        groupBack,
                        groupForward,
                        groupStop,
                        groupPrint});
            // 
            // grpOptions
            // 
            grpOptions.Caption = "Options";
            grpOptions.MergeOrder = 30;
            grpOptions.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                        groupProgress});
            rTabMain.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
                        grpPortal,
                        grpNaviagtion,
                        grpOptions});
            rTabMain.MergeOrder = 10;
            this.ultraToolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
                        rTabMain});
            this.ultraToolbarsManager.Ribbon.Visible = true;
            this.ultraToolbarsManager.ShowFullMenusDelay = 500;
            // 
            // btnRefresh
            // 
            appearance3.Image = ToolbarImages.Refresh_32x32;
            btnRefresh.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = ToolbarImages.Refresh_16x16;
            btnRefresh.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            btnRefresh.SharedPropsInternal.Caption = "btnRefresh";
            btnRefresh.SharedPropsInternal.MergeOrder = 20;
            // 
            // btnPrevious
            // 
            appearance5.Image = ToolbarImages.Backward_32x32;
            btnPrevious.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = ToolbarImages.Backward_16x16;
            btnPrevious.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            btnPrevious.SharedPropsInternal.Caption = "Return";
            btnPrevious.SharedPropsInternal.Enabled = false;
            btnPrevious.SharedPropsInternal.MergeOrder = 30;
            // 
            // btnForward
            // 
            appearance7.Image = ToolbarImages.Forward_32x32;
            btnForward.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = ToolbarImages.Forward_16x16;
            btnForward.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            btnForward.SharedPropsInternal.Caption = "Forward";
            btnForward.SharedPropsInternal.Enabled = false;
            btnForward.SharedPropsInternal.MergeOrder = 30;
            // 
            // btnStop
            // 
            appearance9.Image = ToolbarImages.Cancel_32x32;
            btnStop.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = ToolbarImages.Cancel_16x16;
            btnStop.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            btnStop.SharedPropsInternal.Caption = "btnStop";
            btnStop.SharedPropsInternal.MergeOrder = 40;
            // 
            // btnPrint
            // 
            appearance11.Image = ToolbarImages.Print_32x32;
            btnPrint.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
            appearance12.Image = ToolbarImages.Print_16x16;
            btnPrint.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            btnPrint.SharedPropsInternal.Caption = "Print";
            btnPrint.SharedPropsInternal.MergeOrder = 50;
            // 
            // bHome
            // 
            appearance13.Image = ToolbarImages.Home_32x32;
            bHome.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = ToolbarImages.Home_16x16;
            bHome.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            bHome.SharedPropsInternal.Caption = "Home";
            bHome.SharedPropsInternal.MergeOrder = 10;
            // 
            // btnLoadPortal
            // 
            appearance15.Image = ToolbarImages.Portal_32x32;
            btnLoadPortal.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
            appearance16.Image = ToolbarImages.Portal_32x32;
            btnLoadPortal.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            btnLoadPortal.SharedPropsInternal.Caption = "Webportal";
            btnLoadPortal.SharedPropsInternal.MergeOrder = 10;
            // 
            // bplProgress
            // 
            bplProgress.SharedPropsInternal.Caption = "Progress";
            bplProgress.SharedPropsInternal.MergeOrder = 25;
            this.ultraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                        btnRefresh,
                        btnPrevious,
                        btnForward,
                        btnStop,
                        btnPrint,
                        bHome,
                        btnLoadPortal,
                        bplProgress});
            this.ultraToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnToolClick);
            // 
            // ocbLeft
            // 
            this.ocbLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ocbLeft.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            this.ocbLeft.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ocbLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this.ocbLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ocbLeft.InitialResizeAreaExtent = 8;
            this.ocbLeft.Location = new System.Drawing.Point(703, 162);
            this.ocbLeft.Name = "ocbLeft";
            this.ocbLeft.Size = new System.Drawing.Size(8, 255);
            this.ocbLeft.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // utbBottomDock
            // 
            this.utbBottomDock.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.utbBottomDock.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            this.utbBottomDock.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.utbBottomDock.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this.utbBottomDock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.utbBottomDock.InitialResizeAreaExtent = 8;
            this.utbBottomDock.Location = new System.Drawing.Point(0, 417);
            this.utbBottomDock.Name = "utbBottomDock";
            this.utbBottomDock.Size = new System.Drawing.Size(711, 8);
            this.utbBottomDock.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // utbTopDock
            // 
            this.utbTopDock.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.utbTopDock.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            this.utbTopDock.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.utbTopDock.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this.utbTopDock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.utbTopDock.Location = new System.Drawing.Point(0, 0);
            this.utbTopDock.Name = "utbTopDock";
            this.utbTopDock.Size = new System.Drawing.Size(711, 162);
            this.utbTopDock.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // wbBrowser
            // 
            this.wbBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbBrowser.Location = new System.Drawing.Point(8, 162);
            this.wbBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbBrowser.Name = "wbBrowser";
            this.wbBrowser.ScriptErrorsSuppressed = true;
            this.wbBrowser.Size = new System.Drawing.Size(695, 255);
            this.wbBrowser.TabIndex = 1;
            this.wbBrowser.Url = new System.Uri("", System.UriKind.Relative);
            this.wbBrowser.ProgressChanged += new System.Windows.Forms.WebBrowserProgressChangedEventHandler(this.OnPortalProgressChanged);
            this.wbBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.OnPortalDocumentCompleted);
            // 
            // FrmWebPortal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(711, 425);
            this.Controls.Add(this.wbBrowser);
            this.Controls.Add(this.ocbPortal);
            this.Controls.Add(this.ocbLeft);
            this.Controls.Add(this.utbBottomDock);
            this.Controls.Add(this.utbTopDock);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmWebPortal";
            this.ShowIcon = false;
            this.Text = "Webportal";
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
            this.ResumeLayout(false);
            
        }
        
        private static string urlPortal = "";
        
        private static string urlHomepage = "";
    }
}
