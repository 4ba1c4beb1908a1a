/*
 * A Windows Forms user control that shows one identified cluster node's machine name, operating
 * system, client ID, communication group, configuration and engine state, plus a MIL indicator and
 * a context menu of node actions. Events from the node and from the shared management communicator
 * refresh these labels and overlays, and handlers re-post themselves to the UI thread because they
 * may be raised elsewhere. Most menu actions don't act at once: they store a pending NodeActions
 * value and request the config list, and ProcessReceivedConfigEntries runs that action when the
 * node's entries arrive. Syslog download and config upload run as FrmProgress actions that use
 * telnet and FTP transfers. Dispose detaches every handler so the shared node and communicator
 * stop calling into the control.
 */
using NORREFEN.Helper.GUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.SelraTor.Data;
using System.Linq;
using Path = System.IO.Path;
using System.IO.Compression;
using NORREFEN.SelraTor.PowerboxManager.Properties;
using NORREFEN.Data.PowerboxManagement.Ftp;
using Infragistics.Win.UltraWinToolbars;

namespace NORREFEN.SelraTor.PowerboxManager
{
    /// <summary>
    /// One instance serves exactly one node. Outside code reaches it through Node, ClientName,
    /// Flashing and the ErrorMessage and FlashRequested events.
    /// </summary>
    internal class ClientInformationControl : UserControl
    {
        /// <summary>
        /// Returns null once Dispose has run, because Dispose clears mNode.
        /// </summary>
        public IdentifiedClusterNode Node { get { return mNode; } }
        /// <summary>
        /// Reads the label text, so it stays "---" until FillLabels has run with a known
        /// identification.
        /// </summary>
        public string ClientName { get { return ultraLabelMachineNameValue.Text; } }

        /// <summary>
        /// Set from outside. It is only read when the context menu opens, to disable the Flash
        /// entry while it is true.
        /// </summary>
        public bool Flashing { get { return mFlashing; } set { mFlashing = value; } }
        /// <summary>
        /// Carries both real failures and plain status texts wrapped in an Exception. Where no
        /// handler is attached, most failure paths fall back to a message box instead.
        /// </summary>
        public event EventHandler<ErrorEventArgs> ErrorMessage;
        /// <summary>
        /// Raised by the Flash menu entry. The control does no flashing itself; a listener must act
        /// on it.
        /// </summary>
        public event EventHandler<EventArgs> FlashRequested;
        private void OnFlashRequested() { if (FlashRequested != null) FlashRequested(this, EventArgs.Empty); }

        #region Construction / Destruction

        /// <summary>
        /// InitializeComponent must run before the tooltip, FillLabels and InitContextMenu, because
        /// all three touch controls that it creates. The config request at the end fills the
        /// configuration label once the answer arrives.
        /// </summary>
        public ClientInformationControl(IdentifiedClusterNode node, NORREFEN.Data.VCCCommunication.Communicator managementCommunication, NORREFEN.Data.VCCCommunication.Communicator visualizationCommunication)
        {
            // Double buffering with all painting in WM_PAINT keeps the overlay and the blinking
            // MIL icon from flickering.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();

            panelMILStateToolTip = new System.Windows.Forms.ToolTip();
            panelMILStateToolTip.SetToolTip(this.overlayMILState, Properties.Resources.ToolTipMILState);

            mNode = node;
            mNode.TimeoutChanged += new EventHandler(Node_TimeoutChanged);
            mNode.IdentificationChanged += new EventHandler(Node_IdentificationChanged);
            mNode.MILStateChanged += new EventHandler(Node_MILStateChanged);

            // FirstOrDefault yields null when no PBX information has this node's IP.
            // GetSyslogClick then uses the node address instead, and RequestUpload uses client ID
            // 0.
            PBXInfo = NORREFEN.SelraTor.Data.PBXCommon.PBXInformation.Infos.Where(x => x.IP.Equals(mNode.ClusterNodeId.Address)).FirstOrDefault();

            mManagementCommunication = managementCommunication;
            mManagementCommunication.EngineStateReceived += Communication_EngineStateReceived;
            mManagementCommunication.ConfigEntriesReceived += Communication_ConfigEntriesReceived;
            mManagementCommunication.ErrorLogEntriesReceived += Communication_ErrorLogEntriesReceived;
            mManagementCommunication.ClearErrorLogResultReceived += Communication_ClearErrorLogResultReceived;

            mVisualizationCommunication = visualizationCommunication;

            // ConfigEntriesRequestedForAction is still null here, so this first answer only caches
            // the entries and fills the configuration label.
            RequestConfigs();
            // Returns without change while the node has no identification.
            // Node_IdentificationChanged calls it again later.
            FillLabels();

            InitContextMenu();
        }

        /// <summary>
        /// Reports the identification to the host through ErrorMessage as a status line, not as an
        /// error.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if (ErrorMessage != null)
                ErrorMessage(this, new ErrorEventArgs(new Exception("Client identified...")));
        }

        /// <summary>
        /// Undoes every subscription made in the constructor. The node and the communicator are
        /// shared and outlive this control, so a missed unsubscription would keep calling into a
        /// disposed control.
        /// </summary>
        protected override void Dispose(bool disposing) {

            if (disposing) {

                if (mNode != null) {
                    // Removing a freshly created delegate works because delegate equality compares
                    // the target and the method, not the instance.
                    mNode.TimeoutChanged -= new EventHandler(Node_TimeoutChanged);
                    mNode.IdentificationChanged -= new EventHandler(Node_IdentificationChanged);
                    mNode.MILStateChanged -= new EventHandler(Node_MILStateChanged);
                    // Callbacks that were already queued through BeginInvoke check mNode for null
                    // and return, so clearing it makes them harmless.
                    mNode = null;
                }

                if (mManagementCommunication != null) {
                    mManagementCommunication.EngineStateReceived -= Communication_EngineStateReceived;
                    mManagementCommunication.ConfigEntriesReceived -= Communication_ConfigEntriesReceived;
                    mManagementCommunication.ErrorLogEntriesReceived -= Communication_ErrorLogEntriesReceived;
                    mManagementCommunication.ClearErrorLogResultReceived -= Communication_ClearErrorLogResultReceived;
                    mManagementCommunication = null;
                }

                // Walks backwards because setting Parent to null removes the child from Controls,
                // which would shift the indexes of a forward loop.
                for (int i = Controls.Count - 1; i >= 0; i--) {
                    var c = Controls[i];
                    c.Parent = null;
                    c.Dispose();
                }
                Controls.Clear();

                if (components != null) {
                    components.Dispose();
                    components = null;
                }

                // The live data viewer and the error log window are separate top-level forms, not
                // children in Controls, so they must be disposed on their own.
                if (LiveDataViewer != null)
                    LiveDataViewer.Dispose();

                if (ErrorLog != null)
                    ErrorLog.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Interface

        #region Events

        /// <summary>
        /// Child controls forward their MouseEnter here through Control_MouseEnter, so the header
        /// highlights wherever the pointer is inside the control. A timed-out node shows the
        /// timeout colour instead of the hover colour.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            MouseOver = true;
            if (mNode != null && mNode.Timeout)
                pTop.BackColor = HeaderColorTimeout;
            else
                pTop.BackColor = HeaderColorHover;

            // Moves focus to the parent container.
            if (Parent != null)
                Parent.Select();
        }
        /// <summary>
        /// While the context menu is open, NoHeaderChangeOnMouseLeave keeps the header highlighted
        /// even though the pointer leaves for the popup. ContextMenuClient_AfterToolCloseup
        /// restores the colour afterwards.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            MouseOver = false;
            if (!NoHeaderChangeOnMouseLeave)
                pTop.BackColor = HeaderColorNormal;
        }
        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
        }

        #endregion

        #region Node

        /// <summary>
        /// The three header colours: normal, pointer over, and pointer over a timed-out node.
        /// </summary>
        private static readonly System.Drawing.Color HeaderColorNormal = System.Drawing.Color.WhiteSmoke;
        private static readonly System.Drawing.Color HeaderColorHover = System.Drawing.Color.LightGray;
        private static readonly System.Drawing.Color HeaderColorTimeout = System.Drawing.Color.LightCoral;

        private IdentifiedClusterNode mNode;
        private bool mFlashing = false;

        /// <summary>
        /// On timeout it shows the TIMEOUT overlay, closes and disables the context menu, and hides
        /// the MIL icon. When the timeout clears, it sends an identify request and restores the
        /// view, but only if an identification is already known.
        /// </summary>
        void Node_TimeoutChanged(object sender, EventArgs e) {

            if (mNode == null)
                return;

            // too often called possibly from another thread
            if (InvokeRequired) {
                // Re-posts the same call to the UI thread and returns, so the code below always
                // runs on the thread that owns the controls.
                BeginInvoke((Action)(() => { Node_TimeoutChanged(sender, e); }));
                return;
            }

            if (mNode.Timeout) {
                overlay.Visible = true;
                ContextMenuClient.ClosePopup();
                ContextMenuClient.SharedProps.Enabled = false;
                if (MouseOver)
                    pTop.BackColor = HeaderColorTimeout;

                timerMILBlink.Enabled = false;
                panelMILState.Visible = false;

            } else {

                // Sent on every recovery, whether or not an identification exists yet. Its answer
                // is expected to arrive through the node's IdentificationChanged.
                mManagementCommunication.SendIdentifyRequest(DeviceTypes.AMP);

                if (mNode.Identification != null) {
                    overlay.Visible = false;
                    ContextMenuClient.SharedProps.Enabled = true;
                    if (MouseOver)
                        pTop.BackColor = HeaderColorHover;

                    // Restores the MIL display that the timeout branch hid. The icon shows unless
                    // the state is MILoff, and the timer runs only for MILblinking.
                    panelMILState.Visible = (mNode.MILState != MILStates.MILoff);
                    timerMILBlink.Enabled = (mNode.MILState == MILStates.MILblinking);
                }
            }
        }

        /// <summary>
        /// FillLabels marshals itself to the UI thread, so nothing is needed here.
        /// </summary>
        void Node_IdentificationChanged(object sender, EventArgs e) {
            FillLabels();
        }

        /// <summary>
        /// Maps the MIL state to the icon panel, the tooltip overlay and the blink timer. The last
        /// line leaves the timer running only for MILblinking, which stops any blinking for MILon
        /// or MILoff.
        /// </summary>
        void Node_MILStateChanged(object sender, EventArgs e)
        {
            if (mNode == null)
                return;

            // too often called possibly from another thread
            if (InvokeRequired) {
                BeginInvoke((Action)(() => { Node_MILStateChanged(sender, e); }));
                return;
            }

            if( mNode.MILState == MILStates.MILoff) {
                panelMILState.Visible = false;
                overlayMILState.Visible = false;
            } else if( mNode.MILState == MILStates.MILon) {
                panelMILState.Visible = true;
                overlayMILState.Visible = true;
            } else if( mNode.MILState == MILStates.MILblinking) {
                // If blinking is already under way, the icon's current visibility is left alone so
                // the phase isn't reset. Only a fresh start makes the icon visible.
                if (!timerMILBlink.Enabled)
                    panelMILState.Visible = true;
                if (!overlayMILState.Visible)
                    overlayMILState.Visible = true;
            }

            timerMILBlink.Enabled = (mNode.MILState == MILStates.MILblinking);
        }

        /// <summary>
        /// The communicator is shared by all node controls, so answers for other nodes are dropped
        /// here.
        /// </summary>
        private void Communication_ConfigEntriesReceived(object sender, ConfigEntriesReceivedEventArgs e){
            if (e.SourceNode != mNode)
                return;

            ProcessReceivedConfigEntries(e);
        }

        #endregion

        #region Communication

        /// <summary>
        /// Used for all requests and commands. Dispose sets it to null, which the click handlers
        /// check.
        /// </summary>
        private NORREFEN.Data.VCCCommunication.Communicator mManagementCommunication;
        /// <summary>
        /// Only passed on to the live data viewer. ViewLiveDataClick needs it to be non-null.
        /// </summary>
        private NORREFEN.Data.VCCCommunication.Communicator mVisualizationCommunication;
        /// <summary>
        /// A single pending slot. A second menu click before the config answer arrives overwrites
        /// the first action, so only the last one runs.
        /// </summary>
        private NodeActions? ConfigEntriesRequestedForAction = null;
        /// <summary>
        /// The most recent config list for this node. It is null until the first answer, and
        /// FillConfigurationLabel checks for that.
        /// </summary>
        private List<ConfigEntry> ConfigEntries;
        private string MachineName;
        private NORREFEN.SelraTor.Data.PBXCommon.PBXInformation PBXInfo;
        /// <summary>
        /// The local file name chosen by an upload-and-start. StartPending matches it against each
        /// entry's ConfigName to find what to start.
        /// </summary>
        private string configName;

        /// <summary>
        /// Engine state events are not filtered by node. FillLabels always reads from mNode, so an
        /// event for another node only causes a harmless refresh.
        /// </summary>
        private void Communication_EngineStateReceived(object sender, EngineStateReceivedEventArgs e) {
            FillLabels();
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Node filter, for the same reason as for config entries.
        /// </summary>
        private void Communication_ErrorLogEntriesReceived(object sender, ErrorLogEntriesReceivedEventArgs e)
        {
            if (e.SourceNode != mNode)
                return;

            ProcessReceivedErrorLog(e);
        }

        /// <summary>
        /// True between this control's MouseEnter and MouseLeave. The timeout handler and the menu
        /// close handler use it to choose the header colour.
        /// </summary>
        private bool MouseOver = false;
        private bool NoHeaderChangeOnMouseLeave = false;

        /// <summary>
        /// Answers that arrive with no outstanding request are ignored. Each flag is cleared once
        /// its answer has been handled.
        /// </summary>
        private bool ErrorLogRequested = false;
        private bool ClearErrorLogRequested = false;

        /// <summary>
        /// The progress form of the running syslog download. The FTP progress handler writes to it.
        /// </summary>
        private FrmProgress DownloadSyslog;
        private FrmLiveDataViewer LiveDataViewer;
        private FrmErrorLog ErrorLog;
        private PopupMenuTool ContextMenuClient;
        private System.Windows.Forms.ToolTip panelMILStateToolTip;

        /// <summary>
        /// Node filter, as for the other communicator answers.
        /// </summary>
        private void Communication_ClearErrorLogResultReceived(object sender, ClearErrorLogResultReceivedEventArgs e) {
            if (e.SourceNode != mNode)
                return;

            ProcessReceivedClearErrorLogResponse(e);
        }

        /// <summary>
        /// Forwards a child control's MouseEnter to this control's own hover handling. Moving
        /// between child controls therefore raises leave and then enter.
        /// </summary>
        private void Control_MouseEnter(object sender, EventArgs e) {
            OnMouseEnter(e);
        }

        private void Control_MouseLeave(object sender, EventArgs e) {
            OnMouseLeave(e);
        }

        /// <summary>
        /// Cancels the popup when no identification exists or when a timeout has disabled the menu.
        /// Start is enabled only for Stopped or Failed, and Restart for every other state.
        /// StopEngine and the other entries keep whatever state they already have.
        /// </summary>
        private void ContextMenuClient_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e) {

            if (mNode == null || mNode.Identification == null || !ContextMenuClient.SharedProps.Enabled) {
                e.Cancel = true;
                return;
            }

            NoHeaderChangeOnMouseLeave = true;

            var state = mNode.Identification.EngineState;

            // For example, a Running engine gives enbStart false, which disables Start and enables
            // Restart.
            bool enbStart = (state == EngineStates.Stopped || state == EngineStates.Failed);
            bool enbStop = !enbStart;

            ContextMenuClient.Tools["StartEngine"].SharedProps.Enabled = enbStart;
            ContextMenuClient.Tools["RestartEngine"].SharedProps.Enabled = enbStop;
            ContextMenuClient.Tools["Flash"].SharedProps.Enabled = !mFlashing;
        }
        /// <summary>
        /// Pairs with the flag set in BeforeToolDropdown. If the pointer has already left, the
        /// header drops back to normal here.
        /// </summary>
        private void ContextMenuClient_AfterToolCloseup(object sender, ToolDropdownEventArgs e) {
            NoHeaderChangeOnMouseLeave = false;
            if (!MouseOver)
                pTop.BackColor = HeaderColorNormal;
        }

        #region Menu Entries

        /// <summary>
        /// The keys must match the tool keys created in InitializeComponent. Popup menu keys and
        /// any unknown key match no case and do nothing.
        /// </summary>
        private void ultraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            string toolKey = e.Tool.Key;

            switch(toolKey){
                case "StartEngine":
                    StartEngineClick();
                    break;
                case "RestartEngine":
                    RestartEngineClick();
                    break;
                case "StopEngine":
                    StopEngineClick();
                    break;
                case "DownloadConfig":
                    DownloadConfigClick();
                    break;
                case "DownloadSyslog":
                    GetSyslogClick();
                    break;
                case "UploadConfig":
                    UploadConfigClick();
                    break;
                case "UploadStartConfig":
                    UploadStartConfigClick();
                    break;
                case "DeleteConfig":
                    DeleteConfigClick();
                    break;
                case "ReadErrorLog":
                    ReadErrorLogClick();
                    break;
                case "ClearErrorLog":
                    ClearErrorLogClick();
                    break;
                case "Flash":
                    FlashClick();
                    break;
                case "ViewLiveData":
                    ViewLiveDataClick();
                    break;
            }
        }

        /// <summary>
        /// Goes through a config request so that FrmStartEngine lists fresh entries. The dialog
        /// opens in ProcessReceivedConfigEntries.
        /// </summary>
        void StartEngineClick()
        {
            if (mNode == null || mManagementCommunication == null)
                return;

            ConfigEntriesRequestedForAction = NodeActions.Start;
            RequestConfigs();
        }

        /// <summary>
        /// Sent directly because it needs no config list. An exception is reported through
        /// ErrorMessage, or in a message box when no handler is attached.
        /// </summary>
        void StopEngineClick()
        {
            if (mNode == null || mManagementCommunication == null)
                return;

            try {
                mManagementCommunication.SendStopEngine(mNode.ClusterNodeId);
            }
            catch (Exception ex) {
                if (ErrorMessage != null)
                    ErrorMessage(this, new ErrorEventArgs(ex));
                else
                    CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, ex.Message, ex.ToString(), false, true);
            }
        }

        /// <summary>
        /// Restarts with the node's current configuration name. Any exception from building or
        /// sending the command is reported like Stop's.
        /// </summary>
        void RestartEngineClick()
        {
            if (mNode == null || mManagementCommunication == null)
                return;

            try {
                mManagementCommunication.SendRestartEngine(mNode.Identification.ConfigurationName, mNode.ClusterNodeId);
            }
            catch (Exception ex) {
                if (ErrorMessage != null)
                    ErrorMessage(this, new ErrorEventArgs(ex));
                else
                    CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, ex.Message, ex.ToString(), false, true);
            }
        }

        /// <summary>
        /// Download, upload, upload-and-start and delete all defer to ProcessReceivedConfigEntries
        /// through the pending action and a config request.
        /// </summary>
        void DownloadConfigClick()
        {
            if (mNode == null || mManagementCommunication == null)
                return;

            ConfigEntriesRequestedForAction = NodeActions.Download;
            RequestConfigs();
        }

        void UploadConfigClick()
        {
            if (mNode == null || mManagementCommunication == null)
                return;

            ConfigEntriesRequestedForAction = NodeActions.Upload;
            RequestConfigs();
        }

        void UploadStartConfigClick() {
            if (mNode == null || mManagementCommunication == null)
                return;

            ConfigEntriesRequestedForAction = NodeActions.UploadStart;
            RequestConfigs();
        }

        void DeleteConfigClick()
        {
            if (mNode == null || mManagementCommunication == null)
                return;

            ConfigEntriesRequestedForAction = NodeActions.Delete;
            RequestConfigs();
        }

        /// <summary>
        /// Brings an open error log window forward at once. The answer then refreshes its contents
        /// through ProcessReceivedErrorLog.
        /// </summary>
        void ReadErrorLogClick()
        {
            if (mNode == null || mManagementCommunication == null)
                return;

            ErrorLogRequested = true;

            if (ErrorLog != null) {
                ErrorLog.Select();
                ErrorLog.WindowState = FormWindowState.Normal;
            }

            RequestErrorLog();
        }

        /// <summary>
        /// The result arrives through ClearErrorLogResultReceived and is shown by
        /// ProcessReceivedClearErrorLogResponse.
        /// </summary>
        void ClearErrorLogClick()
        {
            if (mNode == null || mManagementCommunication == null)
                return;

            ClearErrorLogRequested = true;

            RequestClearErrorLog();
        }

        void FlashClick() {
            OnFlashRequested();
        }

        /// <summary>
        /// Asks for a target zip path, then runs the download as a progress action. It saves the
        /// shell's crash dump and the FTP .log files into a random temp folder, zips that folder
        /// into the chosen file and deletes the folder. The default name holds PBXInfo.Name when it
        /// is known, plus a timestamp in the yy-dd-MM_HH-mm-ss pattern.
        /// </summary>
        private void GetSyslogClick() {

            var SaveDialog = new SaveFileDialog();
            SaveDialog.Filter = Properties.Resources.GetSyslogFilter;
            SaveDialog.Title = Properties.Resources.GetSyslogTitle;

            if (PBXInfo != null)
                SaveDialog.FileName = "Syslog_" + PBXInfo.Name + "_" + DateTime.Now.ToString("yy-dd-MM_HH-mm-ss") + ".zip";
            else
                SaveDialog.FileName = "Syslog_" + DateTime.Now.ToString("yy-dd-MM_HH-mm-ss") + ".zip";

            SaveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            SaveDialog.ValidateNames = true;
            SaveDialog.OverwritePrompt = true;

            // Nothing runs on cancel or an empty name, so no progress form is created and no
            // handler is subscribed.
            if (SaveDialog.ShowDialog() == DialogResult.OK && SaveDialog.FileName != string.Empty) {

                // This delegate is handed to StartAction below together with the progress form.
                // Every way out of its try calls FinishDownload exactly once.
                System.Action<FrmProgress> ExecuteDownload = new System.Action<FrmProgress>((FrmProgress newFrmProgress) =>
                {
                    newFrmProgress.SetActionStarted();

                    // then avoid deadlock halt the waiting thread
                    this.BeginInvoke((Action)(() => { newFrmProgress.ShowDialog(this); }));

                    // Unsubscribes the progress handler, marks the action finished, then hides and
                    // disposes the form on the UI thread.
                    Action FinishDownload = () => {
                        FtpFileManagement.DownloadFiles_ProgressChanged -= FtpFilemanagement_DownloadFiles_ProgressChanged;
                        newFrmProgress.SetActionFinished();
                        this.BeginInvoke((Action)(() => {
                            newFrmProgress.Hide();
                            newFrmProgress.Dispose();
                        }));
                    };

                    // Uses the PBX information's IP when known, otherwise the node's own address.
                    var HostAddress = PBXInfo != null ? PBXInfo.IP.ToString() : mNode.ClusterNodeId.Address.ToString();
                    // A random subfolder of the temp path. Everything in it goes into the zip as
                    // entries at the archive root.
                    var TempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    var CrashDumpFileName = "crashdump.txt";
                    var RemoteDirectory = "syslog:";

                    try {
                    Directory.CreateDirectory(TempDirectory);

                    // Reads the initial output, sends crashdump and reads the reply. The reply is
                    // cut by the echoed command's length at the front and the prompt's length at
                    // the end, then CR and LF are trimmed. For example, "crashdump" +
                    // "\r\nABC\r\n" + prompt becomes "ABC". A reply shorter than both parts makes
                    // Substring throw, and the outer catch reports that.
                    using (var Shell = new NORREFEN.EcuFlasher.Telnet(HostAddress)) {
                        Shell.Read();
                        Shell.Send("crashdump");
                        var CrashDump = Shell.Read();
                        CrashDump = CrashDump.Substring("crashdump".Length);
                        CrashDump = CrashDump.Substring(0, CrashDump.Length - "PBX90-Shell:\\>".Length);
                        CrashDump = CrashDump.Trim(Environment.NewLine.ToCharArray());
                        File.WriteAllText(Path.Combine(TempDirectory, CrashDumpFileName), CrashDump);
                        // The erase command is only sent after the dump has been written to disk.
                        // The final Read consumes the replies to both commands.
                        Shell.Send("crashdump_erase");
                        Shell.Send("syslog_flush");
                        Shell.Read();
                    }

                    // A null or empty listing ends the action quietly, with no message and no zip.
                    var Files = FtpFileManagement.ListFiles(HostAddress, RemoteDirectory);

                    if (Files == null || Files.Length == 0) {
                        try { Directory.Delete(TempDirectory, true); }
                        catch { }
                        FinishDownload();
                        return;
                    }

                    // Keeps only names ending in ".log" that stay inside the temp folder when
                    // combined with it, so names that climb out with ".." or that are rooted are
                    // dropped.
                    Files = Files.Where(x => x.EndsWith(".log") && IsInsideDirectory(TempDirectory, x)).ToArray();

                    // TempFiles[i] is the local target for Files[i]. DownloadFiles relies on this
                    // pairing by index.
                    var TempFiles = new String[Files.Length];

                    for (int i = 0; i < Files.Length; i++)
                        TempFiles[i] = Path.Combine(TempDirectory, Files[i]);

                    var TransferResult = FtpFileManagement.DownloadFiles(HostAddress, RemoteDirectory, Files, TempFiles);

                    if (!TransferResult) {
                        try { Directory.Delete(TempDirectory, true); }
                        catch { }
                        CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, Properties.Resources.GetSyslogErrorDownload, null, false, false);
                        FinishDownload();
                        return;
                    }

                    // Zero-length downloads are deleted so that empty logs don't land in the zip.
                    foreach (var TempFile in TempFiles) {
                        if (File.Exists(TempFile) && new FileInfo(TempFile).Length == 0)
                            File.Delete(TempFile);
                    }

                    // Adds the extension when missing. For example, "logs" becomes "logs.zip".
                    if (!SaveDialog.FileName.EndsWith(".zip"))
                        SaveDialog.FileName += ".zip";

                    // ZipFile.CreateFromDirectory throws when the target already exists, so an old
                    // file is deleted first. A locked file aborts with its own message.
                    if (File.Exists(SaveDialog.FileName)) {
                        try {
                            File.Delete(SaveDialog.FileName);
                        } catch {
                            try { Directory.Delete(TempDirectory, true); }
                            catch { }
                            CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, Properties.Resources.MessageFileLocked, null, false, false);
                            FinishDownload();
                            return;
                        }
                    }

                    // The false argument leaves out the temp folder's own name, so the files sit
                    // at the archive root.
                    ZipFile.CreateFromDirectory(TempDirectory, SaveDialog.FileName, CompressionLevel.Optimal, false);

                    try {
                        Directory.Delete(TempDirectory, true);
                    } catch { }

                    // Success is shown only through ErrorMessage. Without a handler there is no
                    // visible confirmation.
                    if (ErrorMessage != null)
                        ErrorMessage(this, new ErrorEventArgs(new Exception(Properties.Resources.GetSyslogSuccess + " " + SaveDialog.FileName)));

                    FinishDownload();
                    } catch (Exception ex) {
                        try { Directory.Delete(TempDirectory, true); }
                        catch { }
                        CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, Properties.Resources.GetSyslogErrorDownload, ex.ToString(), false, true);
                        FinishDownload();
                    }
                });

                // The progress form has no cancel, shows an absolute percentage, and is stored in
                // DownloadSyslog so the progress handler can reach it.
                DownloadSyslog = new FrmProgress();
                DownloadSyslog.CanCancel = false;
                DownloadSyslog.State = "Loading...";
                DownloadSyslog.ProgressStyle = FrmProgress.ProgressStyles.Absolute;

                // Subscribed before StartAction so that no progress report is missed.
                // FinishDownload removes the subscription.
                FtpFileManagement.DownloadFiles_ProgressChanged += FtpFilemanagement_DownloadFiles_ProgressChanged;

                DownloadSyslog.StartAction<FrmProgress>(ExecuteDownload, DownloadSyslog);
            }
        }

        /// <summary>
        /// Resolves both paths and checks whether the file's full path starts with the folder path
        /// plus a separator. For C:\T\x, "a.log" gives C:\T\x\a.log (true) and "..\b.log" gives
        /// C:\T\b.log (false). The added separator keeps C:\T\x2 from passing as inside C:\T\x. A
        /// rooted fileName replaces the folder in Path.Combine and fails too.
        /// </summary>
        private static bool IsInsideDirectory(string directory, string fileName) {
            var basePath = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(directory, fileName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes the reported percent straight to the syslog progress form. It is only subscribed
        /// while that download runs.
        /// </summary>
        private void FtpFilemanagement_DownloadFiles_ProgressChanged(object sender, NORREFEN.Data.PowerboxManagement.Ftp.ProgressChangedEventArgs e) {
            DownloadSyslog.AbsoluteProgress = e.ProgressPercent;
        }

        /// <summary>
        /// Also needs the visualization communicator, because the viewer is built with both
        /// communicators.
        /// </summary>
        void ViewLiveDataClick()
        {
            if (mNode == null || mManagementCommunication == null || mVisualizationCommunication == null)
                return;

            ConfigEntriesRequestedForAction = NodeActions.ViewLiveData;
            RequestConfigs();
        }

        /// <summary>
        /// Raised by the error log window's own buttons. Requests are skipped while the node is
        /// timed out or the control is disposed.
        /// </summary>
        void ErrorLogForm_ReadRequested(object sender, EventArgs e) {
            if (mNode == null || mNode.Timeout)
                return;

            ErrorLogRequested = true;
            RequestErrorLog();
        }
        void ErrorLogForm_ClearRequested(object sender, EventArgs e)
        {
            if (mNode == null || mNode.Timeout)
                return;

            ClearErrorLogRequested = true;
            RequestClearErrorLog();
        }

        #endregion

        #endregion

        #region MIL container
        /// <summary>
        /// Each tick flips the icon, so the 750 ms interval gives 750 ms on and 750 ms off.
        /// </summary>
        private void timerMILBlink_Tick(object sender, EventArgs e) {
            if (mNode == null)
                return;

            panelMILState.Visible = !panelMILState.Visible;
        }
        #endregion

        #region Utility

        /// <summary>
        /// Unlike the other handlers, it marshals with a synchronous Invoke, so the caller waits
        /// until the labels are filled. Any exception is reported and then disposes this control.
        /// The finally block resumes layout only while the control is still alive.
        /// </summary>
        void FillLabels()
        {
            if (mNode == null || mNode.Identification == null || mManagementCommunication == null)
                return;

            // too often called possibly from another thread
            if (InvokeRequired) {
                Invoke((Action)(() => { FillLabels(); }));
                return;
            }

            try {
                SuspendLayout();

                MachineName = DisplayHelper.GetDisplayMachineName(mNode.ClusterNodeId.Address);
                ultraLabelMachineNameValue.Text = MachineName;

                ultraLabelOSValue.Text = mNode.Identification.OperatingSystem;
                // UnassignedId shows the NotDefined text instead of a converted ID.
                if (mNode.ClusterNodeId.Id == ClusterNodeId.UnassignedId)
                    ultraLabelClientIDValue.Text = Properties.Resources.NotDefined;
                else
                    ultraLabelClientIDValue.Text = Globals.ConvertClusterId(mNode.ClusterNodeId.Id);
                ultraLabelCurrentEngineStateValue.Text = mNode.Identification.EngineState.ToString();
                ultraLabelCommunicationGroupValue.Text = mManagementCommunication.ClusterId.ToString();

                // Runs last, so the configuration text uses the cached ConfigEntries as they stand
                // at this moment.
                FillConfigurationLabel();
            }
            catch (Exception ex) {
                if (ErrorMessage != null)
                    ErrorMessage(this, new ErrorEventArgs(ex));
                else
                    CustomMessageBox.Show(WindowType.Error_Close, HeaderImage.Error, ex.Message, ex.ToString(), "MachineName: " + ultraLabelMachineNameValue.Text, false, true);
                Dispose();
            }finally{
                if (!IsDisposed)
                    ResumeLayout();
            }

        }

        /// <summary>
        /// Finds the entry whose ContainerName equals the node's ConfigurationName, ignoring case,
        /// and shows its ConfigName. For example, "cfg1" matches ContainerName "CFG1" with
        /// ConfigName "Line A", which shows "Line A" and sets CurrentConfigEntry. When there is no
        /// match, CurrentConfigEntry keeps its earlier value.
        /// </summary>
        private void FillConfigurationLabel()
        {
            if (ConfigEntries != null &&
                mNode != null && mNode.Identification != null &&
                mNode.Identification.ConfigurationName != null &&
                mNode.Identification.ConfigurationName.Trim().Length > 0)
            {
                var entry = ConfigEntries.Where(x => string.Compare(x.ContainerName, mNode.Identification.ConfigurationName, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
                if (entry == null || string.IsNullOrEmpty(entry.ConfigName))
                    ultraLabelConfigurationValue.Text = Properties.Resources.NotDefined;
                else {
                    ultraLabelConfigurationValue.Text = entry.ConfigName;
                    CurrentConfigEntry = entry;
                }
            }else{
                ultraLabelConfigurationValue.Text = Properties.Resources.NotDefined;
            }
        }

        /// <summary>
        /// The "ContextMenuClient" key must exist in the toolbars manager. Otherwise the cast
        /// yields null and the subscriptions throw.
        /// </summary>
        private void InitContextMenu() {
            ContextMenuClient = ultraToolbarsManager.Tools["ContextMenuClient"] as PopupMenuTool;
            ContextMenuClient.BeforeToolDropdown += ContextMenuClient_BeforeToolDropdown;
            ContextMenuClient.AfterToolCloseup += ContextMenuClient_AfterToolCloseup;
        }

        /// <summary>
        /// The answer arrives later, asynchronously, through ConfigEntriesReceived. Failures are
        /// reported like the other send methods.
        /// </summary>
        private void RequestConfigs(){
            
            try {
                mManagementCommunication.SendGetConfigsRequest(mNode.ClusterNodeId);
            }
            catch (Exception ex) {
                if (ErrorMessage != null)
                    ErrorMessage(this, new ErrorEventArgs(ex));
                else
                    CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, ex.Message, ex.ToString(), false, true);
            }
        }

        /// <summary>
        /// The cache, the open viewer and the label are always refreshed first. Then the pending
        /// action, if any, runs once against these entries.
        /// </summary>
        private void ProcessReceivedConfigEntries(ConfigEntriesReceivedEventArgs e) {
            if (InvokeRequired) {
                BeginInvoke((Action)(() => { ProcessReceivedConfigEntries(e); }));
                return;
            }

            ConfigEntries = e.ConfigEntries;

            if (LiveDataViewer != null)
                LiveDataViewer.ConfigEntries = e.ConfigEntries;

            FillConfigurationLabel();

            if (!ConfigEntriesRequestedForAction.HasValue)
                return;

            // ConfigEntriesRequestedForAction is reset before it is handled, so a later
            // unrelated config answer does not run the same action again.
            var action = ConfigEntriesRequestedForAction.Value;
            ConfigEntriesRequestedForAction = null;
            switch (action) {

                // Starts the container of the entry chosen in the dialog, only when the user
                // confirms with OK.
                case NodeActions.Start: {
                        using (var f = new FrmStartEngine()) {
                            f.ConfigEntries = e.ConfigEntries;
                            if (f.ShowDialog(this) == DialogResult.OK)
                                mManagementCommunication.SendStartEngine(f.SelectedEntry.ContainerName, e.SourceNode.ClusterNodeId);
                        }
                        break;
                    }

                // Only an OK result produces the success text.
                case NodeActions.Download: {
                        using (var f = new FrmDownload(e.SourceNode, e.ConfigEntries)) {
                            if (f.ShowDialog(this) == DialogResult.OK) {
                                if (ErrorMessage != null)
                                    ErrorMessage(this, new ErrorEventArgs(new Exception("Configuration(s) has (have) been successfully loaded from PowerBox.")));
                            }
                        }
                        break;
                    }

                // At most one viewer exists per control. A second request brings the open one
                // forward instead of creating another.
                case NodeActions.ViewLiveData: {
                        if (LiveDataViewer == null) {
                            LiveDataViewer = new FrmLiveDataViewer(mManagementCommunication, mVisualizationCommunication, e.SourceNode, CurrentConfigEntry);
                            LiveDataViewer.FormClosed += new FormClosedEventHandler(LiveDataViewer_FormClosed);
                            LiveDataViewer.ConfigEntries = e.ConfigEntries;
                            LiveDataViewer.Show();
                        }else{
                            LiveDataViewer.Select();
                            LiveDataViewer.WindowState = FormWindowState.Normal;
                        }
                        break;
                    }


                // A plain upload has no use for the stored file name, so it is discarded.
                case NodeActions.Upload: {
                        string s;
                        RequestUpload(e, out s);
                        break;
                    }

                // UploadAction is cleared first, so a non-null value afterwards proves this
                // RequestUpload reached StartAction. Only then does a start wait for the upload
                // through StartPending.
                case NodeActions.UploadStart: {
                        UploadAction = null;
                        RequestUpload(e, out configName);
                        if (UploadAction != null) {
                            ConfigEntriesRequestedForAction = NodeActions.StartPending;
                            RequestConfigs();
                        }
                        break;
                    }

                // Each config answer either starts the uploaded config or asks again, which forms
                // a polling loop over config requests. The loop ends with the start, or when a
                // failed upload clears UploadAction.
                case NodeActions.StartPending: {

                        // UploadAction is only set once RequestUpload has reached StartAction. It
                        // is null when the user cancelled earlier or the upload failed, and the
                        // chain stops here.
                        if (UploadAction != null) {
                            // An exact, case-sensitive match on ConfigName against the uploaded
                            // file's name. For example, uploading "line.cfg" waits until an entry
                            // with ConfigName "line.cfg" appears.
                            var entry = e.ConfigEntries.Where(x => x.ConfigName == configName).FirstOrDefault();

                            if (!UploadAction.ActionInProgress && entry != null)
                                mManagementCommunication.SendStartEngine(entry.ContainerName, e.SourceNode.ClusterNodeId);
                            else {
                                ConfigEntriesRequestedForAction = NodeActions.StartPending;
                                RequestConfigs();
                            }
                        }

                        break;
                    }

                case NodeActions.Delete: {
                        using (var f = new FrmDelete(e.SourceNode, e.ConfigEntries)) {
                            if (f.ShowDialog(this) == DialogResult.OK) {
                                if (ErrorMessage != null)
                                    ErrorMessage(this, new ErrorEventArgs(new Exception("Configuration(s) has (have) been successfully deleted.")));
                            }
                        }
                        break;
                    }

                // These actions never travel through the config request, so an answer has nothing
                // to do for them.
                case NodeActions.Restart:
                case NodeActions.Stop:
                case NodeActions.Flash:
                    break;
            }
        }

        /// <summary>
        /// Clearing the reference lets the next View Live Data open a new viewer.
        /// </summary>
        void LiveDataViewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            LiveDataViewer = null;
        }

        /// <summary>
        /// The entry that matches the node's running configuration, set by FillConfigurationLabel.
        /// It is passed to the viewer and the error log window when they are created.
        /// </summary>
        private NORREFEN.Data.VCCCommunication.ConfigEntry CurrentConfigEntry;

        /// <summary>
        /// Picks a local config file, loads the client for this node from it, warns about legacy
        /// CAN blocks, reserves a free config slot name, and uploads three files through a progress
        /// action. RealConfigFileName stays empty on every early return.
        /// </summary>
        private void RequestUpload(ConfigEntriesReceivedEventArgs e, out string RealConfigFileName)
        {
            RealConfigFileName = string.Empty;

            string @ConfigFilePath = DisplayHelper.RequestConfigFileFromUser(this);
            if (ConfigFilePath == null)
                return;

            // Client ID 0 is used when no PBX information matched this node.
            int clientId = PBXInfo != null ? PBXInfo.ClientId : 0;

            // The binder hook is only attached around GetClient, so other deserializations don't
            // see it.
            NORREFEN.SelraTor.Data.Elements.ElementSerializationBinder.CustomBindToType += ElementSerialzationBinder_CustomBindToType;

            string Error;
            var SelectedClient = NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Generator.GetClient(ConfigFilePath, clientId, out Error);
            NORREFEN.SelraTor.Data.Elements.ElementSerializationBinder.CustomBindToType -= ElementSerialzationBinder_CustomBindToType;

            // A non-empty Error means the file failed to load. An empty one means it loaded but
            // held no matching client.
            if (SelectedClient == null) {
                if (!string.IsNullOrEmpty(Error)) {
                    CustomMessageBox.Show(WindowType.Error_Close, HeaderImage.Error, "An error occurred while loading SelraTor configuration file.", Error, true, true);
                } else {
                    CustomMessageBox.Show(WindowType.Error_Close, HeaderImage.Warning, "There is no appropriate client existing in the selected configuration file.", null, false, false);
                }
                return;
            }

            // Warns only when the client has CAN blocks and a legacy model can be loaded for it.
            // Anything but Yes aborts.
            if (SelraTor.Data.PBXCommon.Helpers.SaveLoadHelper.GetListOfCANBlocks(SelectedClient).Count > 0 &&
                SelraTor.Data.PBXCommon.Helpers.SaveLoadHelper.LoadLegacyModel(SelectedClient) != null){

                var UserResult = CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Warning, 
                    "This configuration file was created with an old Version of PBX Suite. Please open it in Structure Editor and click Save. " +
                    "If you upload this file without saving it before all CAN-In and -Out Blocks are disabled. Do you want to upload it anyway?", null, false, false);

                if (UserResult != DialogResult.Yes)
                    return;
            }

            RealConfigFileName = Path.GetFileName(@ConfigFilePath);

            // Derives the next free slot name from the node's current entries. Null means every
            // slot is taken.
            var newConfigTripleName = ConfigTriple.GetNextFreeConfigTripleName(e.ConfigEntries, RealConfigFileName, (ushort)SelectedClient.Id);

            if (newConfigTripleName == null) {
                CustomMessageBox.Show(WindowType.Ok, HeaderImage.Warning, "There is no free config slot left on the device. Please delete at least one config to upload a new one.", null, false, false);
                return;
            }

            // Bundles the slot name, the original file name and the client ID. Its ContainerFile,
            // MetaFile and ConfigFile names are the upload targets.
            var NewTriple = new ConfigTriple(newConfigTripleName, RealConfigFileName, (ushort)SelectedClient.Id);

            System.Action<FrmProgress> ExecuteUpload = new System.Action<FrmProgress>((FrmProgress newFrmProgress) =>
            {
                newFrmProgress.SetActionStarted();

                // then avoid deadlock halt the waiting thread
                this.BeginInvoke((Action)(() => { newFrmProgress.Show(this); }));

                // GetTempFileName creates both files at once. The finally block deletes them
                // whatever happens.
                string TempContainerPath = Path.GetTempFileName();
                string TempMetaDataPath = Path.GetTempFileName();

                bool UploadSucceed = true;

                string UploadErrorMessage = null;
                string ErrorMessageDetails;

                try {

                    // Converts the client into the container file. On failure, ErrorMessageDetails
                    // holds the details for the message box.
                    UploadSucceed = NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Generator.GenerateContainer(SelectedClient, TempContainerPath, false, out ErrorMessageDetails);

                    if (!UploadSucceed) {
                        UploadErrorMessage = "An error occurred while converting the selected configuration file to PowerBox format.";
                    } else {

                        NewTriple.SaveMetaData(TempMetaDataPath);

                        var HostAddress = e.SourceNode.ClusterNodeId.Address.ToString();

                        // Uploads in a fixed order: the container, then the metadata, then the
                        // original config file. Each step runs only after the previous one
                        // succeeded, so the first failure stops the rest.
                        UploadSucceed &= FtpFileManagement.UploadFile(HostAddress, "cfg:", NewTriple.ContainerFile, TempContainerPath);

                        if (UploadSucceed)
                            UploadSucceed &= FtpFileManagement.UploadFile(HostAddress, "cfg:", NewTriple.MetaFile, TempMetaDataPath);

                        if (UploadSucceed)
                            UploadSucceed &= FtpFileManagement.UploadFile(HostAddress, "cfg:", NewTriple.ConfigFile, @ConfigFilePath);

                        if (!UploadSucceed)
                            UploadErrorMessage = "An error occurred while uploading the selected configuration file.";
                    }
                }
                catch (Exception ex) {
                    UploadSucceed = false;
                    UploadErrorMessage = "An error occurred while uploading the selected configuration file.";
                    ErrorMessageDetails = ex.ToString();
                }
                finally {
                    File.Delete(TempContainerPath);
                    File.Delete(TempMetaDataPath);
                }

                // Waits for any open abort question dialog to close before the form is disposed.
                newFrmProgress.SetActionFinished();
                newFrmProgress.WaitForAbortQuestionDialogBoxClosed();
                // Captured because the queued lambda below sets newFrmProgress to null, which
                // would break the later comparison with UploadAction.
                var FinishedForm = newFrmProgress;

                this.BeginInvoke((Action)(() => {
                    newFrmProgress.Hide();
                    newFrmProgress.Dispose();
                    newFrmProgress = null;
                }));

                // On failure UploadAction is cleared only if it still refers to this upload's
                // form. That ends a waiting StartPending loop but leaves a newer upload alone. The
                // details button shows only when details exist.
                if (!UploadSucceed) {
                    // according to update of configuration count we have to show this in foreground
                    this.BeginInvoke((Action)(() => { if (UploadAction == FinishedForm) UploadAction = null; CustomMessageBox.Show(WindowType.Error_Close, HeaderImage.Error, UploadErrorMessage, ErrorMessageDetails, false, ErrorMessageDetails != null); }));
                } else {
                    if (ErrorMessage != null) { ErrorMessage(this, new ErrorEventArgs(new Exception("Configuration has been successfully sent."))); };
                }
            });

            // UploadAction is assigned after StartAction returns. StartPending checks its
            // ActionInProgress to know when the transfer is done.
            var Frm = new FrmProgress();
            Frm.ShowState = false;

            Frm.StartAction<FrmProgress>(ExecuteUpload, Frm);

            UploadAction = Frm;
        }

        private FrmProgress UploadAction;

        /// <summary>
        /// Forwards type binding during config loading to the device description.
        /// </summary>
        private void ElementSerialzationBinder_CustomBindToType(object sender, SelraTor.Data.Elements.Events.CustomBindToTypeEventArgs e) 
	    {
            NORREFEN.SelraTor.Data.PBXCommon.PST.DeviceDescription.CustomBindToType(e);
	    }

        /// <summary>
        /// Failures are reported through ErrorMessage, or in a message box when no handler is
        /// attached.
        /// </summary>
        private void RequestErrorLog()
        {
            try {
                mManagementCommunication.SendReadErrorLogRequest(mNode.ClusterNodeId);
            }
            catch (Exception ex) {
                if (ErrorMessage != null)
                    ErrorMessage(this, new ErrorEventArgs(ex));
                else
                    CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, ex.Message, ex.ToString(), false, true);
            }
        }

        /// <summary>
        /// The flag is checked before marshalling, so unrequested answers cost no UI work. A null
        /// entry list returns without clearing the flag, so a later answer is still handled. The
        /// first answer opens the window and wires its Read and Clear buttons, and later answers
        /// refresh it.
        /// </summary>
        private void ProcessReceivedErrorLog(ErrorLogEntriesReceivedEventArgs e)
        {
            if (!ErrorLogRequested)
                return;

            // too often called possibly from another thread
            if (InvokeRequired) {
                BeginInvoke((Action)(() => { ProcessReceivedErrorLog(e); }));
                return;
            }

            if (e.ErrorLogEntries == null)
                return;

            ErrorLogRequested = false;

            if (ErrorLog == null) {
                ErrorLog = new FrmErrorLog(e.SourceNode, e.ErrorLogEntries, CurrentConfigEntry);
                ErrorLog.FormClosed += ErrorLog_FormClosed;
                ErrorLog.ReadRequested += ErrorLogForm_ReadRequested;
                ErrorLog.ClearRequested += ErrorLogForm_ClearRequested;
                ErrorLog.ConfigEntries = ConfigEntries;
                ErrorLog.Show();
            }else{
                ErrorLog.ErrorLogEntries = e.ErrorLogEntries;
                ErrorLog.ConfigEntries = ConfigEntries;
            }
        }

        /// <summary>
        /// Clearing the reference makes the next answer open a new window and makes clear results
        /// fall back to message boxes.
        /// </summary>
        void ErrorLog_FormClosed(object sender, FormClosedEventArgs e)
        {
            ErrorLog = null;
        }

        /// <summary>
        /// Failures are reported in the same way as the other send methods.
        /// </summary>
        private void RequestClearErrorLog()
        {
            try {
                mManagementCommunication.SendClearErrorLogRequest(mNode.ClusterNodeId);
            }
            catch (Exception ex) {
                if (ErrorMessage != null)
                    ErrorMessage(this, new ErrorEventArgs(ex));
                else
                    CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, ex.Message, ex.ToString(), false, true);
            }
        }

        /// <summary>
        /// Shows the result in a message box when no error log window is open, otherwise passes it
        /// to that window.
        /// </summary>
        private void ProcessReceivedClearErrorLogResponse(ClearErrorLogResultReceivedEventArgs e)
        {
            if (!ClearErrorLogRequested)
                return;

            // too often called possibly from another thread
            if (InvokeRequired) {
                BeginInvoke((Action)(() => { ProcessReceivedClearErrorLogResponse(e); }));
                return;
            }

            ClearErrorLogRequested = false;

            if (ErrorLog == null) {
                if (e.Success)
                    CustomMessageBox.Show(WindowType.Ok, HeaderImage.Ok, "Error log successfully cleared.", null, false, false);
                else
                    CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, "An error occurred while clearing error log.", null, false, false);
            }else
                ErrorLog.ReportErrorLogCleared(e);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Holds the blink timer and the toolbars manager created with it. Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the header panels, the labels, both overlays, the MIL icon panel, the blink timer
        /// and the toolbars manager with its context menu. InitContextMenu, BeforeToolDropdown and
        /// ultraToolbarsManager_ToolClick all look up tools by the key strings set here, so the
        /// keys must stay in step with them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartEngine");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestartEngine");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DownloadConfig");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearErrorLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Flash");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenuClient");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UploadStartConfig");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DownloadConfig");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartEngine");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestartEngine");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Flash");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuToolUpload");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UploadStartConfig");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuToolDownload");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DownloadConfig");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuToolDelete");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuToolErrorLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearErrorLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UploadStartConfig");
            // The tools whose handlers ultraToolbarsManager_ToolClick has and the menu lacked.
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolStop = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopEngine");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolUpload = new Infragistics.Win.UltraWinToolbars.ButtonTool("UploadConfig");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDelete = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteConfig");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolReadErrorLog = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReadErrorLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSyslog = new Infragistics.Win.UltraWinToolbars.ButtonTool("DownloadSyslog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolLiveData = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewLiveData");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UploadConfig");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StopEngine");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteConfig");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuToolErrorLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReadErrorLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DownloadSyslog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewLiveData");
            this.pTop = new System.Windows.Forms.Panel();
            this.ultraLabelMachineNameValue = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelMachineName = new Infragistics.Win.Misc.UltraLabel();
            this.pTopLine = new System.Windows.Forms.Panel();
            this.pInformations = new System.Windows.Forms.Panel();
            this.overlayMILState = new NORREFEN.SelraTor.PowerboxManager.Controls.Overlay();
            this.overlay = new NORREFEN.SelraTor.PowerboxManager.Controls.Overlay();
            this.ultraLabelOS = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelOSValue = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelClientID = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelClientIDValue = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelCommunicationGroup = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelCommunicationGroupValue = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelConfiguration = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelConfigurationValue = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelCurrentEngineState = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelCurrentEngineStateValue = new Infragistics.Win.Misc.UltraLabel();
            this.panelMILState = new System.Windows.Forms.Panel();
            this.timerMILBlink = new System.Windows.Forms.Timer(this.components);
            this._ClientInformationControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._ClientInformationControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ClientInformationControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ClientInformationControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.pTop.SuspendLayout();
            this.pInformations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // pTop
            // 
            this.pTop.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pTop.Controls.Add(this.ultraLabelMachineNameValue);
            this.pTop.Controls.Add(this.ultraLabelMachineName);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Location = new System.Drawing.Point(0, 25);
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(372, 17);
            this.pTop.TabIndex = 13;
            this.pTop.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.pTop.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelMachineNameValue
            // 
            appearance1.TextVAlignAsString = "Middle";
            this.ultraLabelMachineNameValue.Appearance = appearance1;
            this.ultraLabelMachineNameValue.Location = new System.Drawing.Point(139, 1);
            this.ultraLabelMachineNameValue.Name = "ultraLabelMachineNameValue";
            this.ultraLabelMachineNameValue.Size = new System.Drawing.Size(225, 15);
            this.ultraLabelMachineNameValue.TabIndex = 10;
            this.ultraLabelMachineNameValue.Text = "---";
            this.ultraLabelMachineNameValue.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelMachineNameValue.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelMachineName
            // 
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabelMachineName.Appearance = appearance2;
            this.ultraLabelMachineName.Location = new System.Drawing.Point(8, 1);
            this.ultraLabelMachineName.Name = "ultraLabelMachineName";
            this.ultraLabelMachineName.Size = new System.Drawing.Size(125, 15);
            this.ultraLabelMachineName.TabIndex = 9;
            this.ultraLabelMachineName.Text = "Machine Name: ";
            this.ultraLabelMachineName.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelMachineName.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // pTopLine
            // 
            this.pTopLine.BackColor = System.Drawing.Color.Gray;
            this.pTopLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTopLine.Location = new System.Drawing.Point(0, 42);
            this.pTopLine.Name = "pTopLine";
            this.pTopLine.Size = new System.Drawing.Size(372, 1);
            this.pTopLine.TabIndex = 9;
            this.pTopLine.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.pTopLine.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // pInformations
            // 
            this.pInformations.Controls.Add(this.overlayMILState);
            this.pInformations.Controls.Add(this.overlay);
            this.pInformations.Controls.Add(this.ultraLabelOS);
            this.pInformations.Controls.Add(this.ultraLabelOSValue);
            this.pInformations.Controls.Add(this.ultraLabelClientID);
            this.pInformations.Controls.Add(this.ultraLabelClientIDValue);
            this.pInformations.Controls.Add(this.ultraLabelCommunicationGroup);
            this.pInformations.Controls.Add(this.ultraLabelCommunicationGroupValue);
            this.pInformations.Controls.Add(this.ultraLabelConfiguration);
            this.pInformations.Controls.Add(this.ultraLabelConfigurationValue);
            this.pInformations.Controls.Add(this.ultraLabelCurrentEngineState);
            this.pInformations.Controls.Add(this.ultraLabelCurrentEngineStateValue);
            this.pInformations.Controls.Add(this.panelMILState);
            this.pInformations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pInformations.Location = new System.Drawing.Point(0, 43);
            this.pInformations.Name = "pInformations";
            this.pInformations.Padding = new System.Windows.Forms.Padding(5);
            this.pInformations.Size = new System.Drawing.Size(372, 77);
            this.pInformations.TabIndex = 18;
            this.pInformations.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.pInformations.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // overlayMILState
            // 
            this.overlayMILState.Alpha = 0;
            this.overlayMILState.BackColor = System.Drawing.Color.Transparent;
            this.overlayMILState.Location = new System.Drawing.Point(330, 6);
            this.overlayMILState.Message = "";
            this.overlayMILState.Name = "overlayMILState";
            this.overlayMILState.ShowMessage = false;
            this.overlayMILState.Size = new System.Drawing.Size(34, 34);
            this.overlayMILState.TabIndex = 27;
            this.overlayMILState.Visible = false;
            // 
            // overlay
            // 
            this.overlay.Alpha = 180;
            this.overlay.BackColor = System.Drawing.Color.White;
            this.overlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.overlay.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.overlay.Location = new System.Drawing.Point(5, 5);
            this.overlay.Message = "TIMEOUT";
            this.overlay.Name = "overlay";
            this.overlay.Size = new System.Drawing.Size(362, 67);
            this.overlay.TabIndex = 21;
            this.overlay.Visible = false;
            this.overlay.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.overlay.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelOS
            // 
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabelOS.Appearance = appearance3;
            this.ultraLabelOS.Location = new System.Drawing.Point(8, 8);
            this.ultraLabelOS.Name = "ultraLabelOS";
            this.ultraLabelOS.Size = new System.Drawing.Size(125, 14);
            this.ultraLabelOS.TabIndex = 22;
            this.ultraLabelOS.Text = "Operating System: ";
            this.ultraLabelOS.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelOS.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelOSValue
            // 
            this.ultraLabelOSValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabelOSValue.Appearance = appearance4;
            this.ultraLabelOSValue.Location = new System.Drawing.Point(139, 8);
            this.ultraLabelOSValue.Name = "ultraLabelOSValue";
            this.ultraLabelOSValue.Size = new System.Drawing.Size(185, 14);
            this.ultraLabelOSValue.TabIndex = 22;
            this.ultraLabelOSValue.Text = "---";
            this.ultraLabelOSValue.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelOSValue.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelClientID
            // 
            appearance5.TextVAlignAsString = "Middle";
            this.ultraLabelClientID.Appearance = appearance5;
            this.ultraLabelClientID.Location = new System.Drawing.Point(8, 26);
            this.ultraLabelClientID.Name = "ultraLabelClientID";
            this.ultraLabelClientID.Size = new System.Drawing.Size(125, 14);
            this.ultraLabelClientID.TabIndex = 23;
            this.ultraLabelClientID.Text = "Client ID: ";
            this.ultraLabelClientID.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelClientID.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelClientIDValue
            // 
            this.ultraLabelClientIDValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance6.TextVAlignAsString = "Middle";
            this.ultraLabelClientIDValue.Appearance = appearance6;
            this.ultraLabelClientIDValue.Location = new System.Drawing.Point(139, 26);
            this.ultraLabelClientIDValue.Name = "ultraLabelClientIDValue";
            this.ultraLabelClientIDValue.Size = new System.Drawing.Size(185, 14);
            this.ultraLabelClientIDValue.TabIndex = 23;
            this.ultraLabelClientIDValue.Text = "---";
            this.ultraLabelClientIDValue.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelClientIDValue.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelCommunicationGroup
            // 
            appearance7.TextVAlignAsString = "Middle";
            this.ultraLabelCommunicationGroup.Appearance = appearance7;
            this.ultraLabelCommunicationGroup.Location = new System.Drawing.Point(8, 44);
            this.ultraLabelCommunicationGroup.Name = "ultraLabelCommunicationGroup";
            this.ultraLabelCommunicationGroup.Size = new System.Drawing.Size(125, 14);
            this.ultraLabelCommunicationGroup.TabIndex = 24;
            this.ultraLabelCommunicationGroup.Text = "Communication Group: ";
            this.ultraLabelCommunicationGroup.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelCommunicationGroup.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelCommunicationGroupValue
            // 
            this.ultraLabelCommunicationGroupValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance8.TextVAlignAsString = "Middle";
            this.ultraLabelCommunicationGroupValue.Appearance = appearance8;
            this.ultraLabelCommunicationGroupValue.Location = new System.Drawing.Point(139, 44);
            this.ultraLabelCommunicationGroupValue.Name = "ultraLabelCommunicationGroupValue";
            this.ultraLabelCommunicationGroupValue.Size = new System.Drawing.Size(227, 14);
            this.ultraLabelCommunicationGroupValue.TabIndex = 24;
            this.ultraLabelCommunicationGroupValue.Text = "---";
            this.ultraLabelCommunicationGroupValue.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelCommunicationGroupValue.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelConfiguration
            // 
            appearance9.TextVAlignAsString = "Middle";
            this.ultraLabelConfiguration.Appearance = appearance9;
            this.ultraLabelConfiguration.Location = new System.Drawing.Point(8, 62);
            this.ultraLabelConfiguration.Name = "ultraLabelConfiguration";
            this.ultraLabelConfiguration.Size = new System.Drawing.Size(125, 14);
            this.ultraLabelConfiguration.TabIndex = 25;
            this.ultraLabelConfiguration.Text = "Configuration: ";
            this.ultraLabelConfiguration.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelConfiguration.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelConfigurationValue
            // 
            this.ultraLabelConfigurationValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance10.TextVAlignAsString = "Middle";
            this.ultraLabelConfigurationValue.Appearance = appearance10;
            this.ultraLabelConfigurationValue.Location = new System.Drawing.Point(139, 62);
            this.ultraLabelConfigurationValue.Name = "ultraLabelConfigurationValue";
            this.ultraLabelConfigurationValue.Size = new System.Drawing.Size(227, 14);
            this.ultraLabelConfigurationValue.TabIndex = 25;
            this.ultraLabelConfigurationValue.Text = "---";
            this.ultraLabelConfigurationValue.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelConfigurationValue.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelCurrentEngineState
            // 
            appearance11.TextVAlignAsString = "Middle";
            this.ultraLabelCurrentEngineState.Appearance = appearance11;
            this.ultraLabelCurrentEngineState.Location = new System.Drawing.Point(8, 80);
            this.ultraLabelCurrentEngineState.Name = "ultraLabelCurrentEngineState";
            this.ultraLabelCurrentEngineState.Size = new System.Drawing.Size(125, 14);
            this.ultraLabelCurrentEngineState.TabIndex = 25;
            this.ultraLabelCurrentEngineState.Text = "Current Engine State: ";
            this.ultraLabelCurrentEngineState.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelCurrentEngineState.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // ultraLabelCurrentEngineStateValue
            // 
            this.ultraLabelCurrentEngineStateValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance12.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance12.TextVAlignAsString = "Middle";
            this.ultraLabelCurrentEngineStateValue.Appearance = appearance12;
            this.ultraLabelCurrentEngineStateValue.Location = new System.Drawing.Point(139, 80);
            this.ultraLabelCurrentEngineStateValue.Name = "ultraLabelCurrentEngineStateValue";
            this.ultraLabelCurrentEngineStateValue.Size = new System.Drawing.Size(227, 14);
            this.ultraLabelCurrentEngineStateValue.TabIndex = 25;
            this.ultraLabelCurrentEngineStateValue.Text = "---";
            this.ultraLabelCurrentEngineStateValue.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.ultraLabelCurrentEngineStateValue.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // panelMILState
            // 
            this.panelMILState.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.panelMILState.BackColor = System.Drawing.Color.Transparent;
            this.panelMILState.BackgroundImage = Properties.Resources.MIL_32x32;
            this.panelMILState.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelMILState.Location = new System.Drawing.Point(330, -19);
            this.panelMILState.Name = "panelMILState";
            this.panelMILState.Size = new System.Drawing.Size(34, 34);
            this.panelMILState.TabIndex = 13;
            this.panelMILState.Visible = false;
            this.panelMILState.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.panelMILState.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // timerMILBlink
            // 
            this.timerMILBlink.Interval = 750;
            this.timerMILBlink.Tick += new System.EventHandler(this.timerMILBlink_Tick);
            // 
            // _ClientInformationControl_Toolbars_Dock_Area_Left
            // 
            this._ClientInformationControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientInformationControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._ClientInformationControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ClientInformationControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientInformationControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._ClientInformationControl_Toolbars_Dock_Area_Left.Name = "_ClientInformationControl_Toolbars_Dock_Area_Left";
            this._ClientInformationControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 95);
            this._ClientInformationControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // ultraToolbarsManager
            // 
            this.ultraToolbarsManager.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager.DesignerFlags = 1;
            this.ultraToolbarsManager.DockWithinContainer = this;
            this.ultraToolbarsManager.ShowFullMenusDelay = 500;
            buttonTool1.SharedPropsInternal.Caption = "Start";
            buttonTool2.SharedPropsInternal.Caption = "Restart";
            buttonTool3.SharedPropsInternal.Caption = "Get Config";
            buttonTool4.SharedPropsInternal.Caption = "Clear";
            buttonTool5.SharedPropsInternal.Caption = "Flash";
            popupMenuTool1.SharedPropsInternal.Caption = "ContextMenuClient";
            buttonTool6.InstanceProps.IsFirstInGroup = true;
            buttonTool8.InstanceProps.IsFirstInGroup = true;
            buttonTool10.InstanceProps.IsFirstInGroup = true;
            buttonTool17.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool15,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool16,
            buttonTool17,
            popupMenuTool6,
            buttonTool19,
            buttonTool20,
            buttonTool10});
            popupMenuTool2.SharedPropsInternal.Caption = "Send to PBX";
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool11});
            popupMenuTool3.SharedPropsInternal.Caption = "Get from PBX";
            popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool12});
            popupMenuTool4.SharedPropsInternal.Caption = "Delete";
            popupMenuTool5.SharedPropsInternal.Caption = "Error Log";
            popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool18,
            buttonTool13});
            buttonToolStop.SharedPropsInternal.Caption = "Stop";
            buttonToolUpload.SharedPropsInternal.Caption = "Send Config";
            buttonToolDelete.SharedPropsInternal.Caption = "Delete Config";
            buttonToolReadErrorLog.SharedPropsInternal.Caption = "View";
            buttonToolSyslog.SharedPropsInternal.Caption = "Get Syslog";
            buttonToolLiveData.SharedPropsInternal.Caption = "Live Data";
            buttonTool14.SharedPropsInternal.Caption = "Send Config and Start";
            this.ultraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            popupMenuTool5,
            buttonTool14,
            buttonToolStop,
            buttonToolUpload,
            buttonToolDelete,
            buttonToolReadErrorLog,
            buttonToolSyslog,
            buttonToolLiveData});
            this.ultraToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager_ToolClick);
            // 
            // _ClientInformationControl_Toolbars_Dock_Area_Right
            // 
            this._ClientInformationControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientInformationControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._ClientInformationControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ClientInformationControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientInformationControl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(372, 25);
            this._ClientInformationControl_Toolbars_Dock_Area_Right.Name = "_ClientInformationControl_Toolbars_Dock_Area_Right";
            this._ClientInformationControl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 95);
            this._ClientInformationControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _ClientInformationControl_Toolbars_Dock_Area_Top
            // 
            this._ClientInformationControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientInformationControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._ClientInformationControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ClientInformationControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientInformationControl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._ClientInformationControl_Toolbars_Dock_Area_Top.Name = "_ClientInformationControl_Toolbars_Dock_Area_Top";
            this._ClientInformationControl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(372, 25);
            this._ClientInformationControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _ClientInformationControl_Toolbars_Dock_Area_Bottom
            // 
            this._ClientInformationControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientInformationControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._ClientInformationControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ClientInformationControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientInformationControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 120);
            this._ClientInformationControl_Toolbars_Dock_Area_Bottom.Name = "_ClientInformationControl_Toolbars_Dock_Area_Bottom";
            this._ClientInformationControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(372, 0);
            this._ClientInformationControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // ClientInformationControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ultraToolbarsManager.SetContextMenuUltra(this, "ContextMenuClient");
            this.Controls.Add(this.pInformations);
            this.Controls.Add(this.pTopLine);
            this.Controls.Add(this.pTop);
            this.Controls.Add(this._ClientInformationControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._ClientInformationControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._ClientInformationControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._ClientInformationControl_Toolbars_Dock_Area_Top);
            this.Name = "ClientInformationControl";
            this.Size = new System.Drawing.Size(372, 120);
            this.pTop.ResumeLayout(false);
            this.pInformations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The header strip whose back colour shows normal, hover and timeout.
        /// </summary>
        private System.Windows.Forms.Panel pTop;
        private System.Windows.Forms.Panel pTopLine;
        private System.Windows.Forms.Panel pInformations;
        /// <summary>
        /// Shows TIMEOUT across the information area while the node is timed out.
        /// </summary>
        private NORREFEN.SelraTor.PowerboxManager.Controls.Overlay overlay;
        /// <summary>
        /// Toggles panelMILState every 750 ms while the MIL state is MILblinking.
        /// </summary>
        private System.Windows.Forms.Timer timerMILBlink;
        /// <summary>
        /// The MIL icon, shown for MILon and MILblinking and hidden for MILoff or on timeout.
        /// </summary>
        private System.Windows.Forms.Panel panelMILState;
        private Infragistics.Win.Misc.UltraLabel ultraLabelOS;
        private Infragistics.Win.Misc.UltraLabel ultraLabelOSValue;
        private Infragistics.Win.Misc.UltraLabel ultraLabelClientIDValue;
        private Infragistics.Win.Misc.UltraLabel ultraLabelCommunicationGroupValue;
        private Infragistics.Win.Misc.UltraLabel ultraLabelClientID;
        private Infragistics.Win.Misc.UltraLabel ultraLabelConfigurationValue;
        private Infragistics.Win.Misc.UltraLabel ultraLabelCommunicationGroup;
        private Infragistics.Win.Misc.UltraLabel ultraLabelCurrentEngineStateValue;
        private Infragistics.Win.Misc.UltraLabel ultraLabelConfiguration;
        private Infragistics.Win.Misc.UltraLabel ultraLabelCurrentEngineState;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMachineNameValue;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMachineName;
        /// <summary>
        /// Owns every menu tool and supplies ContextMenuClient as this control's right-click menu.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientInformationControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientInformationControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientInformationControl_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientInformationControl_Toolbars_Dock_Area_Top;
        /// <summary>
        /// A transparent overlay above the MIL icon that carries its tooltip. It is shown whenever
        /// the MIL state is not MILoff.
        /// </summary>
        private NORREFEN.SelraTor.PowerboxManager.Controls.Overlay overlayMILState;

        #endregion

    }
}
