using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinStatusBar;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Data.Interfaces;

namespace NORREFEN.Examples.ModeOneHost
{
    /// <summary>
    /// The host's main window: an MDI parent with the explorer bar that the plug-ins fill, the list of the
    /// plug-ins with what each added (or that it declined) and a status bar. It hands the plug-ins no licence.
    /// </summary>
    public class FrmModeOneHost : Form, IModeOneMain
    {
        private const string HostPanelKey = "ModeOneHost";

        private readonly string pluginFolder;
        private readonly ModeOneExplorerBar explorerBar;
        private readonly UltraStatusBar statusBar;
        private readonly ListView pluginList;
        private readonly List<string> associations = new List<string>();

        public FrmModeOneHost(string pluginFolder)
        {
            this.pluginFolder = pluginFolder;

            Text = "ModeOne Host";
            IsMdiContainer = true;
            Size = new Size(1024, 720);
            StartPosition = FormStartPosition.CenterScreen;

            explorerBar = new ModeOneExplorerBar { Dock = DockStyle.Left, Width = 230 };
            pluginList = new ListView { Name = "pluginList", Dock = DockStyle.Bottom, Height = 150, View = View.Details, FullRowSelect = true, GridLines = true };
            pluginList.Columns.Add("Plug-in", 200);
            pluginList.Columns.Add("Assembly", 260);
            pluginList.Columns.Add("State", 80);
            pluginList.Columns.Add("Added, or why not", 460);
            statusBar = new UltraStatusBar();
            statusBar.Panels.Add(new UltraStatusPanel { Key = HostPanelKey, SizingMode = PanelSizingMode.Spring });

            Controls.Add(explorerBar);
            Controls.Add(pluginList);
            Controls.Add(statusBar);
        }

        /// <summary>
        /// The plug-ins found by the last <see cref="LoadPlugins"/>.
        /// </summary>
        public List<PluginInfo> Plugins { get; private set; } = new List<PluginInfo>();

        /// <summary>
        /// Loads the plug-ins of the plug-in folder and shows each with its state and what it added.
        /// </summary>
        public List<PluginInfo> LoadPlugins()
        {
            Plugins = PluginLoader.Load(pluginFolder, this);
            pluginList.Items.Clear();
            foreach (PluginInfo plugin in Plugins)
            {
                pluginList.Items.Add(new ListViewItem(new[] { plugin.Name, plugin.AssemblyFile, plugin.State.ToString(), plugin.Details }));
            }
            statusBar.Panels[HostPanelKey].Text = string.Format("{0} plug-ins: {1} ready, {2} declined, {3} failed", Plugins.Count,
                Plugins.Count(p => p.State == PluginState.Ready), Plugins.Count(p => p.State == PluginState.Declined), Plugins.Count(p => p.State == PluginState.Failed));
            return Plugins;
        }

        /// <summary>
        /// Everything the plug-ins can add to the host, to tell afterwards what one of them added.
        /// </summary>
        internal HashSet<object> TakeSnapshot()
        {
            return new HashSet<object>(GetAdditions().Select(a => a.Key));
        }

        /// <summary>
        /// Describes what was added since the snapshot was taken.
        /// </summary>
        internal string DescribeAdditions(HashSet<object> snapshot)
        {
            string[] added = GetAdditions().Where(a => !snapshot.Contains(a.Key)).Select(a => a.Value).ToArray();
            return added.Length == 0 ? "nothing" : string.Join("; ", added);
        }

        private IEnumerable<KeyValuePair<object, string>> GetAdditions()
        {
            foreach (UltraExplorerBarGroup group in explorerBar.Groups)
            {
                yield return new KeyValuePair<object, string>(group, "explorer group '" + group.Text + "'");
                foreach (UltraExplorerBarItem item in group.Items)
                    yield return new KeyValuePair<object, string>(item, "explorer item '" + item.Text + "'");
            }
            foreach (UltraStatusPanel panel in statusBar.Panels)
                yield return new KeyValuePair<object, string>(panel, "status panel '" + panel.Key + "'");
            foreach (OpenFileObject file in OpenFileObjects)
                yield return new KeyValuePair<object, string>(file, "file type '" + file.Extension + "' (" + file.Text + ")");
            foreach (string association in associations)
                yield return new KeyValuePair<object, string>(association, association);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            LoadPlugins();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (PluginInfo plugin in Plugins.Where(p => p.State == PluginState.Ready))
                plugin.Module.Unregister();
            base.OnFormClosed(e);
        }

        #region IModeOneMain

        /// <summary>
        /// The example hands the plug-ins no licence.
        /// </summary>
        public SecureString GetLicenseParameters()
        {
            return new SecureString();
        }

        public ModeOneExplorerBar ExplorerBar
        {
            get { return explorerBar; }
        }

        public UltraStatusBar StatusBar
        {
            get { return statusBar; }
        }

        public Collection<OpenFileObject> OpenFileObjects { get; } = new Collection<OpenFileObject>();

        /// <summary>
        /// Records the association and shows it with the plug-in; the example does not register it with the system.
        /// </summary>
        public void AssociateFileExtension(string extension, string description, string applicationPath, int iconIndex, string[] arguments)
        {
            associations.Add("file association '" + extension + "' (" + description + ")");
        }

        public event EventHandler<ModeOneDataEventArgs> DataExchange;

        #endregion IModeOneMain
    }
}
