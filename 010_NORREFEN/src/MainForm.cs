/*
 * A Windows Forms window that finds powerbox devices through VCC communicators, shows one control
 * per identified device in a flow panel, and flashes firmware onto a chosen device. On load it
 * starts two communicators on the same channel: a server-role one that raises identification,
 * connection and engine-state events, and a loopback one that is handed to each device control.
 * Stopping disposes the device controls before both communicators. Ribbon tool clicks pass through
 * one switch to refresh, clear the message list, emergency flash, mapping creation, device
 * discovery or the FTP manager. Flashing runs in the background under a progress dialog, whose
 * in-progress flag the form copies to block a second flash. Handlers raised on other threads are
 * moved onto the UI thread before they touch controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.EcuFlasher;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.PowerboxManagement.Ftp;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.Helper.GUI;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;

internal class MainForm : Form
{
    #region Fields

    /// <summary>
    /// Channel number given to both communicators, so the server and loopback endpoints share
    /// channel 0.
    /// </summary>
    private const UInt16 m_vccChannel = 0;
    /// <summary>
    /// Built by the static constructor with the same address as the loopback id; the two differ
    /// only in device type (Server versus Client).
    /// </summary>
    private static readonly ClusterNodeId m_serverNodeId;
    private static readonly ClusterNodeId m_loopbackNodeId;
    /// <summary>
    /// Sort setting handed to ControlNameComparer each time SortClientControls reorders the device
    /// controls.
    /// </summary>
    private ToggleState m_sortState;
    /// <summary>
    /// Created in StartVicCommunication and set back to null by StopVicCommunication; handlers that
    /// call it assume communication is running.
    /// </summary>
    private NORREFEN.Data.VCCCommunication.Communicator m_communicator;
    private NORREFEN.Data.VCCCommunication.Communicator m_loopbackCommunicator;
    /// <summary>
    /// Copied from ProgressDialog.ActionInProgress on the UI thread. While true, both flash entry
    /// points return without doing anything.
    /// </summary>
    private bool m_actionInProgress;
    /// <summary>
    /// Starts false in the static constructor, so it must be set to true before the form is
    /// constructed, or the form is built without any controls.
    /// </summary>
    private static bool m_licenseToUsePlugin;
    /// <summary>
    /// Not assigned by the static constructor, so it reads 0 (and DeveloperMode is true) until a
    /// caller sets it.
    /// </summary>
    private static byte m_licenseSecurityLevel;
    private System.ComponentModel.IContainer components;
    private UltraToolbarsManager ultraToolbarsManager;
    private Panel uiClientPanel;
    private UltraToolbarsDockArea uiToolbarsDockAreaLeft;
    private UltraToolbarsDockArea uiToolbarsDockAreaRight;
    private UltraToolbarsDockArea uiToolbarsDockAreaTop;
    private UltraToolbarsDockArea uiToolbarsDockAreaBottom;
    private FlowLayoutPanel uiFlowPanel;
    private UltraListView uiListMessages;
    private UltraSplitter uiSplitter;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Gets the ecuflasher license to use plugin.
    /// </summary>
    /// <value>
    /// The ecuflasher license to use plugin.
    /// </value>
    public static bool LicenseToUsePlugin
    {
        get { return m_licenseToUsePlugin; }
        internal set { m_licenseToUsePlugin = value; }
    }

    /// <summary>
    /// Gets the ecuflasher license security level; level 0 enables the developer mode.
    /// </summary>
    /// <value>
    /// The ecuflasher license security level.
    /// </value>
    public static byte LicenseSecurityLevel
    {
        get { return m_licenseSecurityLevel; }
        internal set { m_licenseSecurityLevel = value; }
    }

    /// <summary>
    /// Gets a value indicating whether developer mode is enabled.
    /// </summary>
    public static bool DeveloperMode { get { return m_licenseSecurityLevel == 0; } }

    #endregion Properties

    #region Constructors

    static MainForm()
    {
        m_serverNodeId = new ClusterNodeId(DeviceTypes.Server, DeviceClasses.PowerBoxApplication, 0xfff);
        m_loopbackNodeId = new ClusterNodeId(DeviceTypes.Client, DeviceClasses.PowerBoxApplication, 0xfff);

        m_licenseToUsePlugin = false;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MainForm"/> class.
    /// </summary>
    public MainForm()
    {
        // Returning here skips InitializeComponent, so every control field stays null; OnLoad
        // checks the same flag and Dispose copes because DisposeClientControls returns on a null
        // flow panel.
        if (!LicenseToUsePlugin)
        {
            Text = "VICI.ECU | Flasher ⚠ Unavailable ⚠";
            CustomMessageBox.Show(WindowType.ErrorOK, HeaderImage.Warning, "Unfortunatly you have no rights to use this plugin, please check your licensing.", string.Empty, false, false);
            return;
        }

        this.InitializeComponent();

        // Runs before the ribbon check so the Time column keeps its designer width of 150.
        this.ResizeMainColumn(uiListMessages);

        // The existence checks keep a missing tab or group from throwing. The data-management
        // group is only shown in developer mode.
        if (ultraToolbarsManager.Ribbon.Tabs.Exists("DeveloperTabKey") && ultraToolbarsManager.Ribbon.Tabs["DeveloperTabKey"].Groups.Exists("DataManagementGroup"))
        {
            ultraToolbarsManager.Ribbon.Tabs["DeveloperTabKey"].Groups["DataManagementGroup"].Visible = DeveloperMode;
        }
    }

    #endregion Constructors

    #region Methods

    // Protected methods

    /// <summary>
    /// Raises the <see cref="E:Load"/> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
        // When unlicensed, base.OnLoad is skipped as well, so Load subscribers never run and no
        // communicator is created.
        if (!LicenseToUsePlugin)
            return;

        base.OnLoad(e);

        this.StartVicCommunication();
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Form.Closing"/> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"/> that contains the event data.</param>
    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);

        // Runs after the Closing handlers, which are raised by base.OnClosing.
        this.StopVicCommunication();
    }

    /// <summary>
    /// Releases the resources used by the form.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release managed resources.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Stopping first disposes the device controls, which hold both communicators, before
            // the remaining controls and components are torn down.
            this.StopVicCommunication();

            // Walks backwards because setting Parent to null removes the control from
            // this.Controls. Walking forwards would skip every second control as the indices
            // shift.
            for (int index = this.Controls.Count - 1; index >= 0; index--)
            {
                Control control = this.Controls[index];
                control.Parent = null;
                control.Dispose();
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

    // Private methods

    private void OnToolClick(object sender, ToolClickEventArgs e)
    {
        // Several ButtonTool instances share one key (for example, the application-menu and ribbon
        // copies of ChooseAnotherClientKey), so every copy of a tool ends up in the same case.
        // Unknown keys are ignored.
        switch (e.Tool.Key)
        {
            case "ChooseAnotherClientKey":
                this.RestartVicCommunication();
                break;
            case "ClearListKey":
                this.uiListMessages.Items.Clear();
                break;
            case "EmergencyFlashKey":
                this.StartEmergencyFlash();
                break;
            case "CreateVICIMappingKey":
                this.CreateMapping();
                break;
            case "LogViewerKey":
                this.ShowDeviceDiscovery();
                break;
            case "FTPManagerKey":
                this.ShowFtpManager();
                break;
            default:
                return;
        }
    }

    #region NodeScanHandling

    private void OnClusterNodeIdentified(object sender, ClusterNodeIdentifiedEventArgs e)
    {
        // A node that is reported again is not added twice. ExistClient compares nodes with the ==
        // operator.
        if (this.ExistClient(e.ClusterNode))
            return;

        this.AddClientControl(e.ClusterNode);
    }

    private void OnConnectionsChanged(object sender, EventArgs e)
    {
        // Each connection change sends the identify broadcast again, so newly connected engine
        // powerboxes come back through OnClusterNodeIdentified.
        this.m_communicator.SendIdentifyRequest(DeviceTypes.EnginePowerbox);
    }

    #endregion

    private void OnFlashRequested(object sender, EventArgs e)
    {
        if (m_actionInProgress)
            return;

        // The node's address string becomes the target for both the FTP upload and the Telnet
        // session in RunFlashWorkflow.
        this.StartFlash(((ClusterNodeControl)sender).Node.ClusterNodeId.Address.ToString());
    }

    private void OnActionInProgressChanged(object sender, System.EventArgs e)
    {
        // The progress dialog can raise this from its background worker. BeginInvoke re-enters
        // this method on the UI thread without blocking the worker.
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnActionInProgressChanged(sender, e)));

            return;
        }

        this.m_actionInProgress = ((ProgressDialog)sender).ActionInProgress;

        if (ultraToolbarsManager.Ribbon.Tabs.Exists("DeveloperTabKey") &&
            ultraToolbarsManager.Ribbon.Tabs["DeveloperTabKey"].Groups.Exists("ProgramTasksGroup") &&
            ultraToolbarsManager.Ribbon.Tabs["DeveloperTabKey"].Groups["ProgramTasksGroup"].Tools.Exists("EmergencyFlashKey"))
        {
            // Emergency flash is disabled while a flash runs and enabled again once the dialog
            // reports that it has finished.
            ultraToolbarsManager.Ribbon.Tabs["DeveloperTabKey"].Groups["ProgramTasksGroup"].Tools["EmergencyFlashKey"].SharedProps.Enabled = !this.m_actionInProgress;
        }

        foreach (Control control in uiFlowPanel.Controls)
        {
            var clientControl = control as ClusterNodeControl;
            if (clientControl != null)
                clientControl.Flashing = this.m_actionInProgress;
        }
    }

    /// <summary>
    /// The mapping is built in four steps, and any of them can stop it: choose a .pst source, let
    /// Generator pick a client from it, choose the .vcm target, then ask whether the mapping is for
    /// emergency flashing.
    /// </summary>
    private void CreateMapping()
    {
        string file = this.PickPstFile();

        if (file == null)
            return;

        string errorMessage = null;
        SelraTorClient client = Generator.RequestClientFromUser(file, this, ref errorMessage);

        if (client == null)
        {
            // A null client with no error text ends silently; a message box is shown only when
            // Generator filled in an error.
            if (string.IsNullOrEmpty(errorMessage))
                return;

            CustomMessageBox.Show(WindowType.ErrorOK, HeaderImage.Error, "Reading client impossible", errorMessage, true, true);
            return;
        }

        string dataMappingFile = this.PickMappingFile();

        if (dataMappingFile == null)
            return;

        // Only an explicit Yes selects emergency flashing; any other result gives false.
        bool emergencyFlashing = CustomMessageBox.Show(WindowType.QuestionYesNo, HeaderImage.Question, "Create mapping for emergency flashing?", null, false, false) == DialogResult.Yes;

        if (Generator.GenerateContainer(client, dataMappingFile, emergencyFlashing, ref errorMessage))
        {
            CustomMessageBox.Show(WindowType.InformationOK, HeaderImage.Information, "Mapping exported", null, false, false);
        }
        else
        {
            CustomMessageBox.Show(WindowType.ErrorOK, HeaderImage.Error, "Exporting mapping file impossible", errorMessage, true, true);
        }
    }

    /// <summary>
    /// Returns null when the dialog is closed with any result other than OK.
    /// </summary>
    private string PickPstFile()
    {
        string filename = null;

        using (var ofd = new OpenFileDialog())
        {
            ofd.Filter = "Powerbox FTP File|*.pst";
            if (ofd.ShowDialog(this) == DialogResult.OK)
                filename = ofd.FileName;
        }

        return filename;
    }

    private string PickMappingFile()
    {
        string filename = null;

        using (var ofd = new SaveFileDialog())
        {
            ofd.Filter = "VICI file|*.vcm";
            ofd.FileName = "Client_Powerbox";
            if (ofd.ShowDialog(this) != DialogResult.OK)
                return null;
            filename = ofd.FileName;
        }

        return filename;
    }

    private void ShowFtpManager()
    {
        FtpFileManagement.ShowFtpManager(this);
    }

    /// <summary>
    /// Runs the column's auto-resize and then restores the width it had before, so the column ends
    /// at its previous width.
    /// </summary>
    private void ResizeMainColumn(UltraListView listView)
    {
        if (listView == null)
            throw new ArgumentNullException("listView");

        int resizeOldWidth = listView.MainColumn.Width;
        listView.MainColumn.PerformAutoResize();
        listView.MainColumn.Width = resizeOldWidth;
    }

    private void SortClientControls()
    {
        // Uses the synchronous Invoke, so a caller on another thread waits until the panel has
        // been re-sorted.
        if (this.InvokeRequired)
        {
            this.Invoke(new Action(SortClientControls));

            return;
        }

        this.SuspendLayout();

        // FlowLayoutPanel lays out its children in collection order. The controls are therefore
        // copied out, sorted by ControlNameComparer, and added back in the new order.
        var list = new Control[uiFlowPanel.Controls.Count];
        uiFlowPanel.Controls.CopyTo(list, 0);
        Array.Sort(list, new ControlNameComparer(this.m_sortState));
        uiFlowPanel.Controls.Clear();
        uiFlowPanel.Controls.AddRange(list);

        this.ResumeLayout();
    }

    private bool ExistClient(IdentifiedClusterNode node)
    {
        foreach (Control control in uiFlowPanel.Controls)
        {
            ClusterNodeControl clientControl = control as ClusterNodeControl;
            if (clientControl != null)
                if (clientControl.Node == node)
                    return true;
        }

        return false;
    }

    private void AddClientControl(IdentifiedClusterNode node)
    {
        if (node == null)
            return;

        // Off the UI thread, the call is repeated through the synchronous Invoke with the same
        // node, so controls are only created on the thread that owns the panel.
        if (!InvokeRequired)
        {
            var clientControl = new ClusterNodeControl(node, this.m_communicator, this.m_loopbackCommunicator);
            clientControl.Dock = DockStyle.Top;

            clientControl.FlashRequested += this.OnFlashRequested;

            uiFlowPanel.Controls.Add(clientControl);

            SortClientControls();
            // Pending window messages are pumped after sorting, before the error handler is
            // attached.
            Application.DoEvents();

            clientControl.ErrorMessage += this.OnErrorMessage;
        }
        else
        {
            Invoke(new Action(() => this.AddClientControl(node)));
        }
    }

    private void OnEngineStateReceived(object sender, EngineStateReceivedEventArgs e)
    {
        if (InvokeRequired)
        {
            // Engine-state events arrive from the communicator, so they are queued onto the UI
            // thread.
            BeginInvoke(new Action(() => this.OnEngineStateReceived(sender, e)));
            return;
        }

        string sourceAddress = string.Empty;

        sourceAddress = ConfigurationHelper.FindPbxNameByAddress(e.SourceNode.ClusterNodeId.Address);

        var messageList = this.uiListMessages;

        // Both message handlers lock the same list object, and the IsDisposed check drops messages
        // that arrive after the form has been torn down.
        lock (messageList)
        {
            if (messageList.IsDisposed)
                return;

            // SystemNotOperational is shown as Imbalance. A box named Box1 in that state produces
            // "Box1: Powerbox in engine state Imbalance."
            var messageItem = new UltraListViewItem(DateTime.Now, new object[]
                {
                    sourceAddress + ": Powerbox in engine state " + ((
                                  e.EngineState != EngineStates.SystemNotOperational) ? e.EngineState.ToString() : "Imbalance") + ".",
                });

            // The new row is added inside BeginUpdate/EndUpdate, then becomes the only selected
            // item and the active item.
            messageList.BeginUpdate();

            messageList.Items.Add(messageItem);
            messageList.SelectedItems.Clear();
            messageList.SelectedItems.Add(messageItem);
            messageItem.Activate();
            messageList.EndUpdate();
        }
    }

    /// <summary>
    /// Also used for plain status text: StartVicCommunication wraps "VCC Communication started." in
    /// an Exception to log it.
    /// </summary>
    private void OnErrorMessage(object sender, ErrorEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnErrorMessage(sender, e)));

            return;
        }
        if (e == null)
            return;
        if (e.GetException() == null)
            return;

        var exception = e.GetException();
        var clientPrefix = string.Empty;
        // Messages from a device control get its name and a colon with no space, as
        // "Box1:Timeout". Messages from any other sender have no prefix.
        var clientControl = sender as ClusterNodeControl;
        if (clientControl != null)
        {
            clientPrefix = clientControl.ClientName + ":";
        }

        // Exceptions with an empty message are dropped without adding a row.
        if (string.IsNullOrEmpty(exception.Message))
            return;

        var messageList = this.uiListMessages;

        lock (messageList)
        {
            if (messageList.IsDisposed)
                return;

            var messageItem = new UltraListViewItem(DateTime.Now, new object[] { clientPrefix + exception.Message });

            messageList.BeginUpdate();

            messageList.Items.Add(messageItem);
            messageList.SelectedItems.Clear();
            messageList.SelectedItems.Add(messageItem);
            messageItem.Activate();
            messageList.EndUpdate();
        }
    }

    private void DisposeClientControls()
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new Action(this.DisposeClientControls));

            return;
        }

        // uiFlowPanel is null when the constructor returned early for an unlicensed form.
        if (this.uiFlowPanel == null)
            return;

        if (this.uiFlowPanel.Controls == null || this.uiFlowPanel.Controls.Count == 0)
            return;

        this.uiFlowPanel.SuspendLayout();
        // Disposing a control removes it from its parent's collection, so repeatedly disposing
        // index 0 empties the panel and the loop ends.
        while (this.uiFlowPanel.Controls.Count > 0)
            this.uiFlowPanel.Controls[0].Dispose();

        this.uiFlowPanel.Controls.Clear();
        this.uiFlowPanel.ResumeLayout();
    }

    /// <summary>
    /// The order is: create both communicators, attach the discovery handlers, start the server
    /// communicator, log the start, attach the engine-state handler, broadcast an identify request,
    /// then start the loopback communicator. Any exception is shown in a box. Fields assigned
    /// before the failure stay set, and StopVicCommunication disposes whichever are non-null.
    /// </summary>
    private void StartVicCommunication()
    {
        try
        {
            // Initialize VCC communication
            this.m_communicator = new NORREFEN.Data.VCCCommunication.Communicator((UInt16)m_vccChannel, m_serverNodeId);
            this.m_loopbackCommunicator = new NORREFEN.Data.VCCCommunication.Communicator((UInt16)m_vccChannel, m_loopbackNodeId);

            this.m_communicator.ClusterNodeIdentified += this.OnClusterNodeIdentified;

            this.m_communicator.ConnectionsChanged += this.OnConnectionsChanged;

            this.m_communicator.Start();
            this.OnErrorMessage(this, new ErrorEventArgs(new Exception("VCC Communication started.")));

            this.m_communicator.EngineStateReceived += this.OnEngineStateReceived;

            this.m_communicator.SendIdentifyRequest(DeviceTypes.EnginePowerbox);

            this.m_loopbackCommunicator.Start();
        }
        catch (Exception ex)
        {
            CustomMessageBox.Show(WindowType.InformationOK, HeaderImage.Error, "Communication Error", ex.ToString(), false, true);
        }
    }

    /// <summary>
    /// Device controls are disposed first because each one holds both communicators. Nulling the
    /// fields afterwards lets a second call, for example from Dispose after OnClosing, do nothing.
    /// </summary>
    private void StopVicCommunication()
    {
        this.DisposeClientControls();

        if (this.m_communicator != null)
            this.m_communicator.Dispose();
        if (this.m_loopbackCommunicator != null)
            this.m_loopbackCommunicator.Dispose();

        this.m_communicator = null;
        this.m_loopbackCommunicator = null;
    }

    private void RestartVicCommunication()
    {
        RestartVicCommunication(0);
    }

    /// <summary>
    /// The delay is in milliseconds and blocks the UI thread. Refresh passes 0, while device
    /// discovery passes 100 between stop and start.
    /// </summary>
    private void RestartVicCommunication(int delay)
    {
        this.StopVicCommunication();

        Thread.Sleep(delay);

        this.StartVicCommunication();
    }

    /// <summary>
    /// Unlike a flash started from a device control, the target address is prompted from the user.
    /// Cancelling the prompt (null) aborts.
    /// </summary>
    private void StartEmergencyFlash()
    {
        if (this.m_actionInProgress)
            return;

        string powerboxAddress = null;

        powerboxAddress = ConfigurationHelper.PromptDeviceAddress(this);

        if (powerboxAddress == null)
            return;

        this.StartFlash(powerboxAddress);
    }

    /// <summary>
    /// The progress dialog cannot be cancelled and shows absolute percentages. RunFlashWorkflow
    /// runs in the background with the dialog as its argument.
    /// </summary>
    private void StartFlash(String powerboxAddress)
    {
        string flashFile = ConfigurationHelper.PickFileAlternate(this);
        if (flashFile == null)
            return;

        var progressDialog = new ProgressDialog();
        progressDialog.ActionInProgressChanged += this.OnActionInProgressChanged;
        progressDialog.CanCancel = false;
        progressDialog.ProgressStyle = ProgressDialog.ProgressStyles.Absolute;
        progressDialog.RunInBackground<ProgressDialog>(dialog => this.RunFlashWorkflow(dialog, flashFile, powerboxAddress), progressDialog);
    }

    /// <summary>
    /// Runs on a background thread, and every UI step is queued with BeginInvoke. The modal
    /// ShowDialog is queued so the worker keeps going. The .pst file is parsed into a file list,
    /// and an FTP connection (with fixed credentials) and a Telnet session are opened to the same
    /// address. These feed the upload, flash and clean-up processes that Flasher runs. Each
    /// progress event sets the percentage and the state text with "..." appended. An
    /// InvalidOperationException from Run is reported as "Flashing error". Any other exception,
    /// including one from opening the parser, FTP or Telnet, is reported as "Flashing failed".
    /// </summary>
    private void RunFlashWorkflow(ProgressDialog newFrmProgress, string flashFile, string powerboxIP)
    {
        bool ok = true;

        newFrmProgress.BeginAction();

        this.BeginInvoke(new Action(() =>
            {
                newFrmProgress.ShowDialog(this);
            }));

        // Reset result message, errors have to be dropped
        string resultMessage = null, resultException = null;

        try
        {
            using (var parser = new PstParser(flashFile))
            {
                var fileInformationList = parser.GetFiles();

                using (var ftp = new Ftp(powerboxIP, "ReLoad", "ReLoad"))
                {
                    using (var tn = new Telnet(powerboxIP))
                    {
                        var ftpUploadProcess = new FileUploadProcess(ftp, fileInformationList);
                        var flashProcess = new FlashProcess(tn, fileInformationList);
                        var cleanUpProcess = new CleanUpProcess(ftp, fileInformationList);

                        using (Flasher flasher = new Flasher(ftpUploadProcess, flashProcess, cleanUpProcess))
                        {
                            flasher.ProgressChanged += (s, args) =>
                                {
                                    newFrmProgress.AbsoluteProgress = args.Percent;
                                    newFrmProgress.State = args.State + "...";
                                };

                            try
                            {
                                flasher.Run();
                            }
                            catch (InvalidOperationException exOp)
                            {
                                ok = false;

                                resultMessage = "Flashing error";
                                resultException = exOp.ToString();
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ok = false;

            resultMessage = "Flashing failed";
            resultException = ex.ToString();
        }

        // EndAction runs before the dialog is closed. Because BeginInvoke calls run in the order
        // they were queued, the dialog is shown, then hidden and disposed, and only then is the
        // result box shown.
        newFrmProgress.EndAction();

        BeginInvoke(new Action(() =>
            {
                newFrmProgress.Hide();
                newFrmProgress.Dispose();
                newFrmProgress = null;
            }));

        if (ok)
        {
            BeginInvoke(new Action(() =>
                {
                    CustomMessageBox.Show(WindowType.InformationOK, HeaderImage.Information, "Flashing completed successfully", null, false, false);
                }));
        }
        else
        {
            BeginInvoke(new Action(() =>
                {
                    // The details pane is only offered when exception text was captured.
                    CustomMessageBox.Show(WindowType.ErrorOK, HeaderImage.Error, resultMessage,
                                          resultException,
                                          false, resultException != null);
                }));
        }
    }

    private void ShowDeviceDiscovery()
    {
        // The discovery form is modal. When it reports changed devices, communication is restarted
        // with a 100 ms pause between stop and start.
        using (DeviceDiscoveryForm deviceDiscoveryForm = new DeviceDiscoveryForm())
        {
            deviceDiscoveryForm.ShowDialog();

            if (deviceDiscoveryForm.DevicesChanged)
            {
                RestartVicCommunication(100);
            }
        }
    }

    /// <summary>
    /// Each tool key is defined once in ultraToolbarsManager.Tools with its shared caption, images
    /// and shortcut (Refresh is F5). Instances carrying the same key are placed in the application
    /// menu, the Developer tab groups and the Messages context menu, and all clicks go to
    /// OnToolClick. The message list shows a DateTime Time column formatted with the invariant
    /// culture, sorted descending so the newest row is on top. Its context menu offers Clear list.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        UltraListViewSubItemColumn messageColumn = new UltraListViewSubItemColumn("Message");
        ButtonTool applicationMenuRefreshTool = new ButtonTool("ChooseAnotherClientKey");
        RibbonTab developerTab = new RibbonTab("DeveloperTabKey");
        RibbonGroup programTasksGroup = new RibbonGroup("ProgramTasksGroup");
        Infragistics.Win.Appearance collapsedAppearance = new Infragistics.Win.Appearance();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        ButtonTool refreshInstanceTool = new ButtonTool("ChooseAnotherClientKey");
        ButtonTool emergencyFlashInstanceTool = new ButtonTool("EmergencyFlashKey");
        ButtonTool deviceDiscoveryInstanceTool = new ButtonTool("LogViewerKey");
        RibbonGroup dataManagementGroup = new RibbonGroup("DataManagementGroup");
        Infragistics.Win.Appearance dataManagementAppearance = new Infragistics.Win.Appearance();
        ButtonTool createMappingInstanceTool = new ButtonTool("CreateVICIMappingKey");
        ButtonTool ftpManagerInstanceTool = new ButtonTool("FTPManagerKey");
        ButtonTool refreshTool = new ButtonTool("ChooseAnotherClientKey");
        Infragistics.Win.Appearance refreshLargeAppearance = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance refreshSmallAppearance = new Infragistics.Win.Appearance();
        ButtonTool createMappingTool = new ButtonTool("CreateVICIMappingKey");
        Infragistics.Win.Appearance createMappingLargeAppearance = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance createMappingSmallAppearance = new Infragistics.Win.Appearance();
        ButtonTool ftpManagerTool = new ButtonTool("FTPManagerKey");
        Infragistics.Win.Appearance ftpManagerLargeAppearance = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance ftpManagerSmallAppearance = new Infragistics.Win.Appearance();
        ButtonTool emergencyFlashTool = new ButtonTool("EmergencyFlashKey");
        Infragistics.Win.Appearance emergencyFlashLargeAppearance = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance emergencyFlashSmallAppearance = new Infragistics.Win.Appearance();
        ButtonTool deviceDiscoveryTool = new ButtonTool("LogViewerKey");
        Infragistics.Win.Appearance deviceDiscoveryLargeAppearance = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance deviceDiscoverySmallAppearance = new Infragistics.Win.Appearance();
        ButtonTool clearListTool = new ButtonTool("ClearListKey");
        PopupMenuTool messagesContextMenu = new PopupMenuTool("MessagesContextMenu");
        ButtonTool clearListInstanceTool = new ButtonTool("ClearListKey");
        this.uiClientPanel = new Panel();
        this.uiFlowPanel = new FlowLayoutPanel();
        this.uiToolbarsDockAreaLeft = new UltraToolbarsDockArea();
        this.ultraToolbarsManager = new UltraToolbarsManager(this.components);
        this.uiToolbarsDockAreaRight = new UltraToolbarsDockArea();
        this.uiToolbarsDockAreaTop = new UltraToolbarsDockArea();
        this.uiToolbarsDockAreaBottom = new UltraToolbarsDockArea();
        this.uiListMessages = new UltraListView();
        this.uiSplitter = new UltraSplitter();
        this.uiClientPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.uiListMessages)).BeginInit();
        this.SuspendLayout();
        //
        // uiClientPanel
        //
        this.uiClientPanel.Controls.Add(this.uiFlowPanel);
        this.uiClientPanel.Cursor = Cursors.Default;
        this.uiClientPanel.Dock = DockStyle.Fill;
        this.uiClientPanel.Location = new Point(8, 154);
        this.uiClientPanel.Name = "uiClientPanel";
        this.uiClientPanel.Size = new Size(855, 221);
        this.uiClientPanel.TabIndex = 0;
        //
        // uiFlowPanel
        //
        this.uiFlowPanel.AutoScroll = true;
        this.uiFlowPanel.Dock = DockStyle.Fill;
        this.uiFlowPanel.Location = new Point(0, 0);
        this.uiFlowPanel.Margin = new System.Windows.Forms.Padding(1);
        this.uiFlowPanel.Name = "uiFlowPanel";
        this.uiFlowPanel.Size = new Size(855, 221);
        this.uiFlowPanel.TabIndex = 0;
        //
        // uiToolbarsDockAreaLeft
        //
        this.uiToolbarsDockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
        this.uiToolbarsDockAreaLeft.BackColor = Color.FromArgb(223, 233, 245);
        this.uiToolbarsDockAreaLeft.DockedPosition = DockedPosition.Left;
        this.uiToolbarsDockAreaLeft.ForeColor = SystemColors.ControlText;
        this.uiToolbarsDockAreaLeft.InitialResizeAreaExtent = 8;
        this.uiToolbarsDockAreaLeft.Location = new Point(0, 154);
        this.uiToolbarsDockAreaLeft.Name = "uiToolbarsDockAreaLeft";
        this.uiToolbarsDockAreaLeft.Size = new Size(8, 341);
        this.uiToolbarsDockAreaLeft.ToolbarsManager = this.ultraToolbarsManager;
        //
        // ultraToolbarsManager
        //
        this.ultraToolbarsManager.DesignerFlags = 1;
        this.ultraToolbarsManager.DockWithinContainer = this;
        this.ultraToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
        this.ultraToolbarsManager.Office2007UICompatibility = false;
        applicationMenuRefreshTool.InstanceProps.IsFirstInGroup = true;
        this.ultraToolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new ToolBase[] {
            applicationMenuRefreshTool});
        this.ultraToolbarsManager.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu;
        developerTab.Caption = "Developer";
        programTasksGroup.Caption = "Program tasks";
        collapsedAppearance.Image = resources.GetObject("collapsedAppearance.Image");
        programTasksGroup.Settings.CollapsedAppearance = collapsedAppearance;
        programTasksGroup.MergeOrder = 20;
        refreshInstanceTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
        emergencyFlashInstanceTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
        deviceDiscoveryInstanceTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
        programTasksGroup.Tools.AddRange(new ToolBase[] {
            refreshInstanceTool,
            emergencyFlashInstanceTool,
            deviceDiscoveryInstanceTool});
        dataManagementGroup.Caption = "Data management";
        dataManagementGroup.MergeOrder = 25;
        dataManagementAppearance.BackColor = Color.FromArgb(100, 255, 192, 192);
        dataManagementAppearance.BackColor2 = Color.FromArgb(100, 255, 128, 128);
        dataManagementAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
        dataManagementGroup.Settings.Appearance = dataManagementAppearance;
        createMappingInstanceTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
        ftpManagerInstanceTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
        dataManagementGroup.Tools.AddRange(new ToolBase[] {
            createMappingInstanceTool,
            ftpManagerInstanceTool});
        developerTab.Groups.AddRange(new RibbonGroup[] {
            programTasksGroup,
            dataManagementGroup});
        this.ultraToolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new RibbonTab[] {
            developerTab});
        this.ultraToolbarsManager.Ribbon.AllowAutoHide = Infragistics.Win.DefaultableBoolean.False;
        this.ultraToolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
        this.ultraToolbarsManager.Ribbon.Visible = true;
        this.ultraToolbarsManager.ShowFullMenusDelay = 500;
        this.ultraToolbarsManager.Style = ToolbarStyle.Office2010;
        refreshLargeAppearance.Image = UiResources.Refresh2_32x32;
        refreshTool.SharedPropsInternal.AppearancesLarge.Appearance = refreshLargeAppearance;
        refreshSmallAppearance.Image = UiResources.Refresh2_16x16;
        refreshTool.SharedPropsInternal.AppearancesSmall.Appearance = refreshSmallAppearance;
        refreshTool.SharedPropsInternal.Caption = "Refresh";
        refreshTool.SharedPropsInternal.MergeOrder = 30;
        refreshTool.SharedPropsInternal.Shortcut = Shortcut.F5;
        createMappingLargeAppearance.Image = UiResources.CreateMapping_32x32;
        createMappingTool.SharedPropsInternal.AppearancesLarge.Appearance = createMappingLargeAppearance;
        createMappingSmallAppearance.Image = UiResources.CreateMapping_16x16;
        createMappingTool.SharedPropsInternal.AppearancesSmall.Appearance = createMappingSmallAppearance;
        createMappingTool.SharedPropsInternal.Caption = "Create mapping";
        ftpManagerLargeAppearance.Image = UiResources.FTPManager_32x32;
        ftpManagerTool.SharedPropsInternal.AppearancesLarge.Appearance = ftpManagerLargeAppearance;
        ftpManagerSmallAppearance.Image = UiResources.FTPManager_16x16;
        ftpManagerTool.SharedPropsInternal.AppearancesSmall.Appearance = ftpManagerSmallAppearance;
        ftpManagerTool.SharedPropsInternal.Caption = "FTP manager";
        emergencyFlashLargeAppearance.Image = UiResources.EmergencyFlash_32x32;
        emergencyFlashTool.SharedPropsInternal.AppearancesLarge.Appearance = emergencyFlashLargeAppearance;
        emergencyFlashSmallAppearance.Image = UiResources.EmergencyFlash_16x16;
        emergencyFlashTool.SharedPropsInternal.AppearancesSmall.Appearance = emergencyFlashSmallAppearance;
        emergencyFlashTool.SharedPropsInternal.Caption = "Emergency flash";
        emergencyFlashTool.SharedPropsInternal.MergeOrder = 40;
        emergencyFlashTool.SharedPropsInternal.ToolTipTextFormatted = resources.GetString("emergencyFlashTool.SharedPropsInternal.ToolTipTextFormatted");
        deviceDiscoveryLargeAppearance.Image = UiResources.Find_32x32;
        deviceDiscoveryTool.SharedPropsInternal.AppearancesLarge.Appearance = deviceDiscoveryLargeAppearance;
        deviceDiscoverySmallAppearance.Image = UiResources.Find_16x16;
        deviceDiscoveryTool.SharedPropsInternal.AppearancesSmall.Appearance = deviceDiscoverySmallAppearance;
        deviceDiscoveryTool.SharedPropsInternal.Caption = "Device discovery";
        deviceDiscoveryTool.SharedPropsInternal.MergeOrder = 40;
        deviceDiscoveryTool.SharedPropsInternal.ToolTipTextFormatted = resources.GetString("deviceDiscoveryTool.SharedPropsInternal.ToolTipTextFormatted");
        clearListTool.SharedPropsInternal.Caption = "Clear list";
        messagesContextMenu.SharedPropsInternal.Caption = "Messages";
        messagesContextMenu.Tools.AddRange(new ToolBase[] {
            clearListInstanceTool});
        this.ultraToolbarsManager.Tools.AddRange(new ToolBase[] {
            refreshTool,
            createMappingTool,
            ftpManagerTool,
            emergencyFlashTool,
            deviceDiscoveryTool,
            clearListTool,
            messagesContextMenu});
        this.ultraToolbarsManager.ToolClick += new ToolClickEventHandler(this.OnToolClick);
        //
        // uiToolbarsDockAreaRight
        //
        this.uiToolbarsDockAreaRight.AccessibleRole = AccessibleRole.Grouping;
        this.uiToolbarsDockAreaRight.BackColor = Color.FromArgb(223, 233, 245);
        this.uiToolbarsDockAreaRight.DockedPosition = DockedPosition.Right;
        this.uiToolbarsDockAreaRight.ForeColor = SystemColors.ControlText;
        this.uiToolbarsDockAreaRight.InitialResizeAreaExtent = 8;
        this.uiToolbarsDockAreaRight.Location = new Point(863, 154);
        this.uiToolbarsDockAreaRight.Name = "uiToolbarsDockAreaRight";
        this.uiToolbarsDockAreaRight.Size = new Size(8, 341);
        this.uiToolbarsDockAreaRight.ToolbarsManager = this.ultraToolbarsManager;
        //
        // uiToolbarsDockAreaTop
        //
        this.uiToolbarsDockAreaTop.AccessibleRole = AccessibleRole.Grouping;
        this.uiToolbarsDockAreaTop.BackColor = Color.FromArgb(223, 233, 245);
        this.uiToolbarsDockAreaTop.DockedPosition = DockedPosition.Top;
        this.uiToolbarsDockAreaTop.ForeColor = SystemColors.ControlText;
        this.uiToolbarsDockAreaTop.Location = new Point(0, 0);
        this.uiToolbarsDockAreaTop.Name = "uiToolbarsDockAreaTop";
        this.uiToolbarsDockAreaTop.Size = new Size(871, 154);
        this.uiToolbarsDockAreaTop.ToolbarsManager = this.ultraToolbarsManager;
        //
        // uiToolbarsDockAreaBottom
        //
        this.uiToolbarsDockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
        this.uiToolbarsDockAreaBottom.BackColor = Color.FromArgb(223, 233, 245);
        this.uiToolbarsDockAreaBottom.DockedPosition = DockedPosition.Bottom;
        this.uiToolbarsDockAreaBottom.ForeColor = SystemColors.ControlText;
        this.uiToolbarsDockAreaBottom.InitialResizeAreaExtent = 8;
        this.uiToolbarsDockAreaBottom.Location = new Point(0, 495);
        this.uiToolbarsDockAreaBottom.Name = "uiToolbarsDockAreaBottom";
        this.uiToolbarsDockAreaBottom.Size = new Size(871, 8);
        this.uiToolbarsDockAreaBottom.ToolbarsManager = this.ultraToolbarsManager;
        //
        // uiListMessages
        //
        this.uiListMessages.Dock = DockStyle.Bottom;
        this.uiListMessages.ItemSettings.SelectionType = SelectionType.Single;
        this.uiListMessages.Location = new Point(8, 375);
        this.uiListMessages.MainColumn.DataType = typeof(DateTime);
        this.uiListMessages.MainColumn.Format = "dd.MM.yyyy HH:mm:ss";
        this.uiListMessages.MainColumn.FormatProvider = new CultureInfo("");
        this.uiListMessages.MainColumn.Sorting = Sorting.Descending;
        this.uiListMessages.MainColumn.Text = "Time";
        this.uiListMessages.MainColumn.Width = 150;
        this.uiListMessages.Name = "uiListMessages";
        this.uiListMessages.Size = new Size(855, 120);
        messageColumn.Key = "Message";
        messageColumn.Text = "Message";
        this.uiListMessages.SubItemColumns.AddRange(new UltraListViewSubItemColumn[] {
            messageColumn});
        this.uiListMessages.TabIndex = 15;
        this.uiListMessages.View = UltraListViewStyle.Details;
        this.uiListMessages.ViewSettingsDetails.AllowColumnMoving = false;
        this.uiListMessages.ViewSettingsDetails.AutoFitColumns = AutoFitColumns.ResizeAllColumns;
        this.uiListMessages.ViewSettingsDetails.FullRowSelect = true;
        this.uiListMessages.ViewSettingsDetails.ImageSize = new Size(0, 0);
        this.ultraToolbarsManager.SetContextMenuUltra(this.uiListMessages, "MessagesContextMenu");
        //
        // uiSplitter
        //
        this.uiSplitter.BackColor = SystemColors.Control;
        this.uiSplitter.Dock = DockStyle.Bottom;
        this.uiSplitter.Location = new Point(8, 367);
        this.uiSplitter.Name = "uiSplitter";
        this.uiSplitter.RestoreExtent = 97;
        this.uiSplitter.Size = new Size(855, 8);
        this.uiSplitter.TabIndex = 15;
        //
        // MainForm
        //
        this.ClientSize = new Size(871, 503);
        this.Controls.Add(this.uiSplitter);
        this.Controls.Add(this.uiClientPanel);
        this.Controls.Add(this.uiListMessages);
        this.Controls.Add(this.uiToolbarsDockAreaLeft);
        this.Controls.Add(this.uiToolbarsDockAreaRight);
        this.Controls.Add(this.uiToolbarsDockAreaBottom);
        this.Controls.Add(this.uiToolbarsDockAreaTop);
        this.DoubleBuffered = true;
        this.Name = "MainForm";
        this.ShowIcon = false;
        this.Text = "VICI.ECU | Flasher";
        ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.uiListMessages)).EndInit();
        this.uiClientPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion Methods
}
