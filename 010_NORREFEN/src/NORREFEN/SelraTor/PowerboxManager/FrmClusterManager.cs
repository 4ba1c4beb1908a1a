/*
 * Finds cluster nodes through two Communicator instances, one for management and one for
 * visualization, shows one ClientInformationControl per identified node in layoutPanel, and logs
 * engine-state changes and error text in ultraListView. OnLoad starts communication,
 * identification events add node controls, and Refresh or device discovery tears everything down
 * and starts it again. Ribbon buttons start mapping generation, the FTP manager, device discovery
 * and firmware flashing. The Flashing flag is shared state: it is updated from the progress form's
 * events, blocks a second flash and disables Emergency Flash. Handlers that may be called off the
 * UI thread hand themselves over to it with Invoke or BeginInvoke before touching controls.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using Infragistics.Win.UltraWinListView;

using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator;
using NORREFEN.EcuFlasher;
using NORREFEN.Helper.GUI;
using NORREFEN.Data.PowerboxManagement.Ftp;

namespace NORREFEN.SelraTor.PowerboxManager
{
    public partial class FrmClusterManager : Form
    {
        /// <summary>
        /// Both communicators are created with this cluster id, so management and visualization
        /// traffic use the same cluster.
        /// </summary>
        private const ushort ClusterId = 0;
        /// <summary>
        /// Local identity of the management channel, created with ClusterNodeId.UnassignedId as its
        /// id.
        /// </summary>
        private static readonly ClusterNodeId LocalClusterNodeId_Management = new ClusterNodeId(DeviceTypes.ManagementClient, DeviceClasses.PC, ClusterNodeId.UnassignedId);
        private static readonly ClusterNodeId LocalClusterNodeId_Visualization = new ClusterNodeId(DeviceTypes.VisualizationClient, DeviceClasses.PC, ClusterNodeId.UnassignedId);

        /// <summary>
        /// Static, so it must be set before the form is constructed. When false, the constructor
        /// skips InitializeComponent and OnLoad skips StartCommunication.
        /// </summary>
        public static bool LicenseToUsePlugin
        {
            get
            {
                return bLicenseToUsePlugin;
            }
            set
            {
                bLicenseToUsePlugin = value;
            }
        }
        /// <summary>
        /// Defaults to true, so the form loads fully unless the host clears the flag first.
        /// </summary>
        private static bool bLicenseToUsePlugin = true;

        /// <summary>
        /// Passed to ControlComparer in SortLayoutPanel to order the node controls.
        /// </summary>
        private Sorting SortOrder;

        /// <summary>
        /// Holds the security level of the license used by the parent application.
        /// This value is not enforced by the plugin itself, but may be used by the parent 
        /// application to explicitly adhere to a defined license behavior.
        /// </summary>
        public static byte LicenseSecurityLevel
        {
            get
            {
                return mLicenseSecurityLevel;
            }
            internal set
            {
                mLicenseSecurityLevel = value;
            }
        }
        /// <summary>
        /// Defaults to 0, which makes DeveloperMode true until the setter stores another level.
        /// </summary>
        private static byte mLicenseSecurityLevel;

        /// <summary>
        /// Level 0 counts as developer mode. The constructor uses this to show or hide the Debug
        /// ribbon group, which holds Create Mapping, FTP Manager and Discover Devices.
        /// </summary>
        public static bool DeveloperMode
        {
            get
            {
                return mLicenseSecurityLevel == 0;
            }
        }

        /// <summary>
        /// Raises the identification, connection and engine-state events this form handles. A new
        /// instance is created on every start, and the field is null after a stop.
        /// </summary>
        private Communicator mManagementCommunication;
        /// <summary>
        /// Has no handlers attached here; it is handed to each ClientInformationControl together
        /// with the management communicator.
        /// </summary>
        private Communicator mVisualizationCommunication;

        /// <summary>
        /// Mirrors FrmProgress.ActionInProgress and is written only on the UI thread. While true,
        /// new flash requests from the ribbon or from node controls are ignored.
        /// </summary>
        private bool Flashing;

        /// <summary>
        /// Shows only an error box and returns when unlicensed. Otherwise it builds the UI, fixes
        /// the date column width and applies the developer-mode visibility.
        /// </summary>
        public FrmClusterManager()
        {
            // If the license is bad we show a message
            if (!bLicenseToUsePlugin)
            {
                // Returning here leaves components and every designer field null; Dispose checks
                // components for null, and OnLoad checks the same flag again.
                this.Text = "Cluster Manager (No valid License)";
                // Show Error Notification
                CustomMessageBox.Show(WindowType.Error, HeaderImage.Stop, "No valid License to use this plugin.", string.Empty, false, false);
                return;
            }

            // If the license is valid then load the all
            InitializeComponent();

            ExtendLastListViewColumn(ultraListView);

            // The Exists checks mean a renamed tab or group only skips the visibility change.
            if (ultraToolbarsManager.Ribbon.Tabs.Exists("Start") && ultraToolbarsManager.Ribbon.Tabs["Start"].Groups.Exists("Debug"))
            {
                ultraToolbarsManager.Ribbon.Tabs["Start"].Groups["Debug"].Visible = DeveloperMode;
            }
        }

        /// <summary>
        /// When unlicensed, this returns before base.OnLoad, so Load subscribers are not raised
        /// either.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!bLicenseToUsePlugin)
                return;

            base.OnLoad(e);
            StartCommunication();
        }

        /// <summary>
        /// Dispose calls StopCommunication again. That second call does nothing, because the
        /// communicators are already null and the empty panel is skipped.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            StopCommunication();
        }

        /// <summary>
        /// Dispatches on the tool keys given in InitializeComponent, so a renamed key silently
        /// stops its action. Refresh, also bound to F5, restarts communication with no delay.
        /// </summary>
        private void ultraToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case ("Refresh"):
                    RestartCommunication();
                    break;
                case ("DiscoverDevices"):
                    ShowDiscoverDevices();
                    break;
                case ("CreateMapping"):
                    CreateMapping();
                    break;
                case ("FtpManager"):
                    ShowFtpManager();
                    break;
                case ("EmergencyFlash"):
                    StartEmergencyFlash();
                    break;
                case ("ClearMessages"):
                    ultraListView.Items.Clear();
                    break;
            }
        }

        /// <summary>
        /// Ignores nodes that already have a control (compared with ==), so repeated identification
        /// replies do not duplicate entries.
        /// </summary>
        private void Communication_ClusterNodeIdentified(object sender, ClusterNodeIdentifiedEventArgs e)
        {
            if (LayoutControlContainsNode(e.ClusterNode))
                return;

            CreateControlToLayout(e.ClusterNode);
        }

        /// <summary>
        /// Whenever the connections change, asks VisualizationSource devices to identify themselves
        /// again.
        /// </summary>
        private void Communication_ConnectionsChanged(object sender, EventArgs e)
        {
            mManagementCommunication.SendIdentifyRequest(DeviceTypes.VisualizationSource);
        }

        /// <summary>
        /// The node's address text becomes the remote host for both FTP and Telnet in StartFlash.
        /// </summary>
        private void ClientInformationControl_FlashFirmwareRequested(object sender, EventArgs e)
        {
            if (Flashing)
                return;

            StartFlash(((ClientInformationControl)sender).Node.ClusterNodeId.Address.ToString());
        }

        /// <summary>
        /// Marshals with BeginInvoke so the progress form's thread is not blocked. It copies the
        /// in-progress state into Flashing, then pushes it to the ribbon button and to every node
        /// control.
        /// </summary>
        private void NewFrmProgress_ActionInProgressChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    NewFrmProgress_ActionInProgressChanged(sender, e);
                }));
                return;
            }

            Flashing = ((FrmProgress)sender).ActionInProgress;

            // Each level is checked with Exists, so a missing tab, group or tool just leaves the
            // button state unchanged.
            if (ultraToolbarsManager.Ribbon.Tabs.Exists("Start") && ultraToolbarsManager.Ribbon.Tabs["Start"].Groups.Exists("Actions") && ultraToolbarsManager.Ribbon.Tabs["Start"].Groups["Actions"].Tools.Exists("EmergencyFlash"))
            {
                ultraToolbarsManager.Ribbon.Tabs["Start"].Groups["Actions"].Tools["EmergencyFlash"].SharedProps.Enabled = !Flashing;
            }

            foreach (Control control in layoutPanel.Controls)
            {
                if (control is ClientInformationControl)
                {
                    ((ClientInformationControl)control).Flashing = Flashing;
                }
            }
        }

        /// <summary>
        /// Runs four steps in order: config file, client choice, output file, debug prompt. A
        /// cancelled dialog at any step ends the method without a message.
        /// </summary>
        private void CreateMapping()
        {
            string selectedConfigFile = RequestConfigFileFromUser();
            if (selectedConfigFile == null)
                return;

            string errorDetails;
            var client = Generator.RequestClientFromUser(selectedConfigFile, this, out errorDetails);
            if (client == null)
            {
                // A null client with empty error details ends silently; only a non-empty error
                // detail is reported.
                if (!string.IsNullOrEmpty(errorDetails))
                {
                    CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, "An error occurred while loading SelraTor configuration file.", errorDetails, true, true);
                }
                return;
            }

            string selectedOutputContainerFile = RequestOutputContainerFileFromUser();
            if (selectedOutputContainerFile == null)
                return;

            // Only an explicit Yes turns debug information on; any other answer generates without
            // it.
            bool debugInformation = CustomMessageBox.Show(WindowType.YesNo, HeaderImage.QuestionMark, "Do you want to generate debug information?") == DialogResult.Yes;

            // On failure, errorDetails is filled by GenerateContainer and shown in the error box.
            if (!Generator.GenerateContainer(client, selectedOutputContainerFile, debugInformation, out errorDetails))
            {
                CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, "An Error occurred while generating mapping.", errorDetails, true, true);
                return;
            }
            CustomMessageBox.Show(WindowType.Ok, HeaderImage.Ok, "Mapping was successfully generated.");
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, which callers treat as abort.
        /// </summary>
        private string RequestConfigFileFromUser()
        {
            string selectedConfigFile = null;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "SelraTor Config File|*.cfg";
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    selectedConfigFile = ofd.FileName;
                }
            }
            return selectedConfigFile;
        }

        private string RequestOutputContainerFileFromUser()
        {
            string selectedOutputContainerFile = null;
            using (SaveFileDialog ofd = new SaveFileDialog())
            {
                ofd.Filter = "NORREFEN File Container (*.AFC)|*.AFC";
                // Suggests this file name when the save dialog opens.
                ofd.FileName = "FBCFG.AFC";
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    selectedOutputContainerFile = ofd.FileName;
                }
            }
            return selectedOutputContainerFile;
        }

        private void ShowFtpManager()
        {
            FtpFileManagement.ShowFtpManager(this);
        }

        /// <summary>
        /// Lets the main column auto-resize, then restores its saved width, so the main column's
        /// own width ends where it started. A null list view throws ArgumentNullException.
        /// </summary>
        private void ExtendLastListViewColumn(UltraListView listView)
        {
            if (listView == null)
                throw new ArgumentNullException("listView");

            int Width = listView.MainColumn.Width;
            listView.MainColumn.PerformAutoResize();
            listView.MainColumn.Width = Width;
        }

        /// <summary>
        /// Uses synchronous Invoke, so a caller off the UI thread waits until sorting is done. The
        /// controls are copied to an array first because the collection is cleared before the
        /// sorted array is added back.
        /// </summary>
        private void SortLayoutPanel()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(SortLayoutPanel));
                return;
            }

            SuspendLayout();

            Control[] tempControls = new Control[layoutPanel.Controls.Count];
            layoutPanel.Controls.CopyTo(tempControls, 0);

            Array.Sort(tempControls, new ControlComparer(SortOrder));
            layoutPanel.Controls.Clear();
            layoutPanel.Controls.AddRange(tempControls);

            ResumeLayout();
        }

        /// <summary>
        /// Linear scan of the panel; controls of other types are skipped.
        /// </summary>
        private bool LayoutControlContainsNode(IdentifiedClusterNode node)
        {
            foreach (Control control in layoutPanel.Controls)
            {
                if (control is ClientInformationControl && ((ClientInformationControl)control).Node == node)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A null node is ignored. Invoke blocks the calling thread until the control is added,
        /// wired to Message and FlashRequested, and the panel re-sorted; Application.DoEvents then
        /// processes pending window messages.
        /// </summary>
        private void CreateControlToLayout(IdentifiedClusterNode node)
        {
            if (node == null) return;

            if (InvokeRequired)
            {
                Invoke(new Action(() =>
                {
                    CreateControlToLayout(node);
                }));
                return;
            }

            ClientInformationControl newClientInformationControl = new ClientInformationControl(node, mManagementCommunication, mVisualizationCommunication);
            newClientInformationControl.Dock = DockStyle.Top;
            newClientInformationControl.ErrorMessage += new EventHandler<ErrorEventArgs>(Message);
            newClientInformationControl.FlashRequested += new EventHandler<EventArgs>(ClientInformationControl_FlashFirmwareRequested);
            layoutPanel.Controls.Add(newClientInformationControl);
            SortLayoutPanel();

            Application.DoEvents();
        }

        /// <summary>
        /// Marshals with BeginInvoke, builds a host-name prefix from the node address and appends
        /// one log line. Stopped is written out explicitly; other states use ToString.
        /// </summary>
        private void Communication_EngineStateReceived(object sender, EngineStateReceivedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    Communication_EngineStateReceived(sender, e);
                }));
                return;
            }

            string pbxHostname = string.Empty;
            pbxHostname = DisplayHelper.GetDisplayMachineName(e.SourceNode.ClusterNodeId.Address);

            // The lock and the IsDisposed check keep an entry from being added after the list view
            // has been disposed during shutdown.
            lock (ultraListView)
            {
                if (ultraListView.IsDisposed)
                    return;

                // For a stopped node the text reads like "host: Engine State changed to Stopped."
                UltraListViewItem newItem = new UltraListViewItem(DateTime.Now, new object[] { pbxHostname + ": Engine State changed to " + (e.EngineState == EngineStates.Stopped ? "Stopped" : e.EngineState.ToString()) + "." });

                ultraListView.BeginUpdate();
                ultraListView.Items.Add(newItem);
                // Selects and activates only the newest entry, leaving no earlier item selected.
                ultraListView.SelectedItems.Clear();
                ultraListView.SelectedItems.Add(newItem);
                newItem.Activate();
                ultraListView.EndUpdate();
            }
        }

        /// <summary>
        /// Logs both errors and status text; StartCommunication wraps "Waiting for clients..." in
        /// an Exception to reuse this path. Null args, a null exception or an empty message add
        /// nothing.
        /// </summary>
        private void Message(object sender, ErrorEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    Message(sender, e);
                }));
                return;
            }

            if (e == null || e.GetException() == null)
                return;
            Exception lastException = e.GetException();
            string Prefix = string.Empty;
            // Only node controls add a "ClientName: " prefix; messages from the form itself have
            // none.
            ClientInformationControl Ctrl = sender as ClientInformationControl;
            if (Ctrl != null)
            {
                Prefix = Ctrl.ClientName + @": ";
            }
            if (string.IsNullOrEmpty(lastException.Message))
                return;

            lock (ultraListView)
            {
                if (ultraListView.IsDisposed)
                    return;

                UltraListViewItem newItem = new UltraListViewItem(DateTime.Now, new object[] { Prefix + lastException.Message });

                ultraListView.BeginUpdate();
                ultraListView.Items.Add(newItem);
                ultraListView.SelectedItems.Clear();
                ultraListView.SelectedItems.Add(newItem);
                newItem.Activate();
                ultraListView.EndUpdate();
            }
        }

        /// <summary>
        /// Detaches the error handler and removes the control from the panel without disposing it.
        /// A control not in the panel, or an empty panel, is left alone.
        /// </summary>
        private void DeleteControlFromLayout(ClientInformationControl control)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() =>
                {
                    DeleteControlFromLayout(control);
                }));
                return;
            }

            if (control == null || layoutPanel == null ||
                layoutPanel.Controls == null || layoutPanel.Controls.Count == 0)
            {
                return;
            }

            control.ErrorMessage -= new EventHandler<ErrorEventArgs>(Message);

            if (layoutPanel.Controls.Contains(control))
            {
                layoutPanel.Controls.Remove(control);
            }
        }

        /// <summary>
        /// Disposing a child control removes it from its parent's collection, so Controls[0] moves
        /// on each pass. The loop relies on this to end.
        /// </summary>
        private void DeleteAllControlsFromLayout()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(DeleteAllControlsFromLayout));
                return;
            }

            if (layoutPanel == null ||
                layoutPanel.Controls == null || layoutPanel.Controls.Count == 0)
            {
                return;
            }

            layoutPanel.SuspendLayout();
            do
            {
                layoutPanel.Controls[0].Dispose();
            } while (layoutPanel.Controls.Count > 0);
            layoutPanel.Controls.Clear();
            layoutPanel.ResumeLayout();
        }

        /// <summary>
        /// Each handler is attached before Start so no early event is missed. Any exception is
        /// shown in a message box. A communicator created before the failure stays in its field
        /// until the next StopCommunication disposes it.
        /// </summary>
        private void StartCommunication()
        {
            try
            {
                // Management and visualization communication should use the same cluster id
                mManagementCommunication = new Communicator(ClusterId, LocalClusterNodeId_Management);
                ApplyCommunicationSettings(mManagementCommunication);
                mManagementCommunication.ClusterNodeIdentified += new EventHandler<ClusterNodeIdentifiedEventArgs>(Communication_ClusterNodeIdentified);
                mManagementCommunication.ConnectionsChanged += new EventHandler(Communication_ConnectionsChanged);
                mManagementCommunication.EngineStateReceived += new EventHandler<EngineStateReceivedEventArgs>(Communication_EngineStateReceived);
                mManagementCommunication.Start();
                // Shown in the log as a status line, not as an error.
                Message(this, new ErrorEventArgs(new Exception("Waiting for clients...")));

                // Sent right after Start so nodes already running are found without waiting for a
                // connection change.
                mManagementCommunication.SendIdentifyRequest(DeviceTypes.VisualizationSource);

                mVisualizationCommunication = new Communicator(ClusterId, LocalClusterNodeId_Visualization);
                ApplyCommunicationSettings(mVisualizationCommunication);
                mVisualizationCommunication.Start();
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, "An error occurred while creating communication.", ex.ToString(), false, true);
            }
        }

        /// <summary>
        /// The cluster's UDP port and broadcast address come from the settings.
        /// </summary>
        private static void ApplyCommunicationSettings(Communicator communicator)
        {
            // IPAddress.Parse throws on text that is not a valid address; StartCommunication's
            // catch reports it.
            communicator.CommunicationPort = Properties.Settings.Default.VccPort;
            communicator.BroadcastAddress = System.Net.IPAddress.Parse(Properties.Settings.Default.BroadcastAddress);
        }

        /// <summary>
        /// Node controls are removed first because each was built with references to both
        /// communicators. Nulling the fields makes a repeated call do nothing.
        /// </summary>
        private void StopCommunication()
        {
            DeleteAllControlsFromLayout();

            if (mManagementCommunication != null)
            {
                mManagementCommunication.Dispose();
                mManagementCommunication = null;
            }

            if (mVisualizationCommunication != null)
            {
                mVisualizationCommunication.Dispose();
                mVisualizationCommunication = null;
            }
        }

        private void RestartCommunication()
        {
            RestartCommunication(0);
        }

        /// <summary>
        /// Thread.Sleep blocks the calling thread, normally the UI thread, for the given
        /// milliseconds: 0 from Refresh, 100 after device discovery.
        /// </summary>
        private void RestartCommunication(int waitTimeBeforeStart)
        {
            StopCommunication();
            Thread.Sleep(waitTimeBeforeStart);
            StartCommunication();
        }

        /// <summary>
        /// A null address from the device prompt means the user cancelled.
        /// </summary>
        private void StartEmergencyFlash()
        {
            if (Flashing)
                return;

            string selectedDevice = DisplayHelper.RequestDeviceAddressFromUser(this);
            if (selectedDevice == null)
                return;

            StartFlash(selectedDevice);
        }

        /// <summary>
        /// Asks for a firmware file, then hands the work to FrmProgress.StartAction. Inside the
        /// action, all UI work goes through BeginInvoke, and the outcome is shown in a message box.
        /// </summary>
        private void StartFlash(string remoteHost)
        {
            string FirmwareFilePath = DisplayHelper.RequestFirmwareFileFromUser(this);
            if (FirmwareFilePath == null)
                return;

            Action<FrmProgress> AsyncTask = new Action<FrmProgress>((FrmProgress newFrmProgress) =>
            {
                // The progress dialog is queued with BeginInvoke, so the action goes on while the
                // modal dialog waits on the UI thread; the same queued lambda disposes it once
                // ShowDialog returns.
                newFrmProgress.SetActionStarted();
                BeginInvoke(new Action(() =>
                {
                    newFrmProgress.ShowDialog(this);
                    newFrmProgress.Dispose();
                }));

                bool OperationSucceeded = true;
                string ErrorMessage = null;
                string ErrorMessageDetails = null;

                try
                {
                    // The parsed file list is shared by the upload, flash and clean-up processes.
                    // Ftp and Telnet both target remoteHost, and all resources are disposed in
                    // reverse order, even on error.
                    using (PstParser provider = new PstParser(FirmwareFilePath))
                    {
                        List<FileInformation> files = provider.GetFiles();

                        using (Ftp ftp = new Ftp(remoteHost, "anonymous", "anonymous@anonymous.example"))
                        {
                            using (Telnet telnet = new Telnet(remoteHost))
                            {
                                FileUploadProcess fileUploadProcess = new FileUploadProcess(ftp, files);
                                FlashProcess flashProcess = new FlashProcess(telnet, files);
                                CleanUpProcess cleanUpProcess = new CleanUpProcess(ftp, files);

                                using (Flasher flasher = new Flasher(fileUploadProcess, flashProcess, cleanUpProcess))
                                {
                                    // Copies each progress report into the dialog: the percent as
                                    // absolute progress and the state name followed by "...".
                                    flasher.ProgressChanged += new EventHandler<NORREFEN.EcuFlasher.ProgressEventArgs>((object s, NORREFEN.EcuFlasher.ProgressEventArgs args) =>
                                    {
                                        newFrmProgress.AbsoluteProgress = args.Percent;
                                        newFrmProgress.State = args.State.ToString() + @"...";
                                    });
                                    flasher.Run();
                                }
                            }
                        }
                    }
                }
                catch (InvalidOperationException ex)
                {
                    // InvalidOperationException is reported as an invalid firmware file; any other
                    // exception gets the generic flashing error.
                    OperationSucceeded = false;
                    ErrorMessage = "The selected firmware file is invalid. Please ensure that a BASE-pst file provided for PBX Suite is selected.";
                    ErrorMessageDetails = ex.ToString();
                }
                catch (Exception ex)
                {
                    OperationSucceeded = false;
                    ErrorMessage = "An error occurred while flashing the selected firmware file.";
                    ErrorMessageDetails = ex.ToString();
                }

                // SetActionFinished comes before the result message is queued, so Flashing is
                // cleared through ActionInProgressChanged independently of the dialogs.
                newFrmProgress.SetActionFinished();
                BeginInvoke(new Action(() =>
                {
                    newFrmProgress.Hide();
                }));

                if (!OperationSucceeded)
                {
                    BeginInvoke(new Action(() =>
                    {
                        // The details area is enabled only when ErrorMessageDetails is not null,
                        // which holds in both catch branches.
                        CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, ErrorMessage, ErrorMessageDetails, false, ErrorMessageDetails != null);
                    }));
                }
                else
                {
                    BeginInvoke(new Action(() =>
                    {
                        CustomMessageBox.Show(WindowType.Ok, HeaderImage.Ok, "Firmware update was completed successfully." + Environment.NewLine + "Please disconnect the device from power supply and reconnect it.");
                    }));
                }

            });
            // The handler is attached before StartAction so Flashing follows the action from its
            // start. Cancel is off and progress is shown as an absolute percentage.
            FrmProgress frmProgress = new FrmProgress();
            frmProgress.ActionInProgressChanged += NewFrmProgress_ActionInProgressChanged;
            frmProgress.CanCancel = false;
            frmProgress.ProgressStyle = FrmProgress.ProgressStyles.Absolute;
            frmProgress.StartAction(AsyncTask, frmProgress);
        }

        /// <summary>
        /// Restarts communication, with a 100 ms pause, only when the discovery dialog reports
        /// changed devices.
        /// </summary>
        private void ShowDiscoverDevices()
        {
            using (FrmDiscover frmDiscover = new FrmDiscover())
            {
                frmDiscover.ShowDialog();
                if (frmDiscover.DevicesChanged)
                {
                    RestartCommunication(100);
                }
            }
        }

        #region Designer

        /// <summary>
        /// Stays null when the constructor returns early for a missing license; Dispose checks for
        /// this.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager;
        private Panel pFill;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmClusterManager_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmClusterManager_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmClusterManager_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmClusterManager_Toolbars_Dock_Area_Bottom;
        private FlowLayoutPanel layoutPanel;
        private UltraListView ultraListView;
        private Infragistics.Win.Misc.UltraSplitter ultraSplitterMessages;

        #endregion
    }
}
