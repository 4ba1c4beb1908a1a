namespace NORREFEN.ModeOne.Data
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinExplorerBar;
    using NORREFEN.SelraTor.WebPortal;
    using NORREFEN.SelraTor.WebPortal.Properties;

    /// <summary>
    /// The web portal module: takes the licence from the host's licence parameters and opens the portal window
    /// from its explorer-bar item.
    /// </summary>
    public class Main : IModeOneModule
    {
        /// <summary>
        /// The licence parameter that allows the use of the plug-in (compared ignoring case).
        /// </summary>
        private const string FeatUsage = "License.FeatUsage";

        private readonly string itemKey = ToolbarImages.ExplorerBarItemOpenText + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

        private IModeOneMain modeOneMain;

        private FrmWebPortal portal;

        public string Name
        {
            get { return ToolbarImages.ExplorerBarItemOpenText; }
        }

        /// <summary>
        /// Reads the licence parameters ("key:value|key:value"); without the usage licence the module declines and
        /// adds nothing. Otherwise it takes the portal's addresses from the settings and adds its explorer-bar item.
        /// </summary>
        public bool Initialize(IModeOneMain frmMain)
        {
            if (frmMain == null)
                return false;

            Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            IntPtr text = Marshal.SecureStringToBSTR(frmMain.GetLicenseParameters());
            try
            {
                foreach (string entry in Marshal.PtrToStringBSTR(text).Split('|'))
                {
                    string[] pair = entry.Split(':');
                    if (pair.Length == 2)
                        parameters[pair[0]] = pair[1];
                }
            }
            finally
            {
                Marshal.ZeroFreeBSTR(text);
            }

            string value;
            bool usage;
            FrmWebPortal.LicenseToUsePlugin = parameters.TryGetValue(FeatUsage, out value) && bool.TryParse(value, out usage) && usage;
            if (!FrmWebPortal.LicenseToUsePlugin)
                return false;

            FrmWebPortal.UrlPortal = Settings.Default.UrlPortal;
            FrmWebPortal.UrlHomepage = Settings.Default.UrlHomepage;

            modeOneMain = frmMain;
            modeOneMain.ExplorerBar.ItemClick += OnItemClick;

            UltraExplorerBarGroup group = new UltraExplorerBarGroup { Key = ToolbarImages.ExplorerBarGroup, Text = ToolbarImages.ExplorerBarGroup };
            modeOneMain.ExplorerBar.AddGroup(ref group, 7000);

            UltraExplorerBarItem item = new UltraExplorerBarItem { Key = itemKey, Text = Name };
            item.Settings.AppearancesSmall.Appearance.Image = ToolbarImages.Design;
            item.Settings.AppearancesLarge.Appearance.Image = ToolbarImages.Design;
            modeOneMain.ExplorerBar.AddItem(item, group, 5000);
            return true;
        }

        public void Unregister()
        {
            if (modeOneMain != null && modeOneMain.ExplorerBar != null)
                modeOneMain.ExplorerBar.ItemClick -= OnItemClick;
            modeOneMain = null;
        }

        /// <summary>
        /// Opens the portal window as an MDI child of the host, or brings the open one to the front.
        /// </summary>
        private void OnItemClick(object sender, ItemEventArgs e)
        {
            if (string.Compare(e.Item.Key, itemKey, StringComparison.OrdinalIgnoreCase) != 0)
                return;

            if (portal == null || portal.IsDisposed)
            {
                portal = new FrmWebPortal();
                portal.MdiParent = (Form)modeOneMain;
                portal.WindowState = FormWindowState.Maximized;
                portal.Show();
            }
            else
            {
                portal.BringToFront();
            }
        }
    }
}
