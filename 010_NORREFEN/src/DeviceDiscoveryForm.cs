/*
 * Shows a dialog listing the devices found by a repeating DeviceDiscovery scan, lets the user pick
 * a PBXInformation box for each one, and then sends the changed locations to the devices. On load,
 * discovery starts; each DiscoveryFinished event merges the found devices into the grid-bound
 * DataTable on the UI thread and starts the next scan. The Set Unit button stops scanning and
 * handles one device at a time: it calls SetLocation, then blocks on an AutoResetEvent until
 * SetLocationFinished records the result in locationStatus. A device that reports failure gets its
 * old PID and IP back, and any failure cancels the close so the dialog stays open.
 */
using NORREFEN.Data.PowerboxManagement;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator;
using NORREFEN.SelraTor.Data.PBXCommon;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

internal class DeviceDiscoveryForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Grid data source with one row per discovered device, keyed by serial number; it stays null
    /// until the first SelectHiddenDevices call creates it.
    /// </summary>
    private System.Data.DataTable dtDevices;
    private DeviceDiscovery discovery;
    /// <summary>
    /// Fallback box for devices whose PID and IP match no PBXInformation entry: the IsDefault
    /// entry, or else the first entry.
    /// </summary>
    private PBXInformation boxInformation;
    private ValueList ddList;
    /// <summary>
    /// Set once any SetLocation reports success, so the caller can tell that device locations were
    /// written.
    /// </summary>
    private bool devicesChanged = false;
    public bool DevicesChanged { get { return devicesChanged; } }

    /// <summary>
    /// Outcome of each SetLocation during the current Set Unit run, keyed by device; OnRun replaces
    /// it at the start of every run.
    /// </summary>
    private Dictionary<DiscoveredDevice, bool> locationStatus;
    /// <summary>
    /// One-shot flag set by OnRun after a failure; OnFormClosing clears it and cancels that one
    /// close.
    /// </summary>
    private bool formClosing = false;
    private string prefferedUnitPath = "";
    /// <summary>
    /// Handshake between OnRun, which waits on it, and PowerboxManager_SetLocationFinished, which
    /// sets it when a location write ends.
    /// </summary>
    private System.Threading.AutoResetEvent discoveryFinishedSignal = new System.Threading.AutoResetEvent(false);

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panel1;
    private Infragistics.Win.Misc.UltraButton ultraButtonCancel;
    private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridDevices;
    private Infragistics.Win.Misc.UltraButton ultraButtonRun;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    private UltraFormManager ultraFormManager;
    private UltraFormDockArea DockAreaBottom;
    private UltraFormDockArea DockAreaLeft;
    private UltraFormDockArea DockAreaRight;
    private UltraFormDockArea DockAreaTop;
    private NORREFEN.Helper.GUI.HeaderPanel headerPanel1;

    public DeviceDiscoveryForm()
    {
        InitializeComponent();

        boxInformation = GetDefaultBoxInformation();
        discovery = new DeviceDiscovery();
        discovery.DiscoveryFinished += new EventHandler<DiscoveryFinishedEventArgs>(PowerboxManager_DiscoveryFinished);
        discovery.SetLocationFinished += new EventHandler<DeviceEventArgs>(PowerboxManager_SetLocationFinished);
    }

    // *************************************************
    // Form events
    // *************************************************

    private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
        // The Set Unit button has DialogResult.OK, so clicking it starts a close. After a failed
        // run, this cancels that close once and keeps the dialog open.
        if (formClosing)
        {
            formClosing = false;
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Window is to be shown, reset device list and start discovery
    /// </summary>
    private void OnFormLoad(object sender, EventArgs e)
    {
        // An empty list creates and binds an empty table, so the grid has columns before the first
        // scan ends.
        SelectHiddenDevices(new List<DiscoveredDevice>());
        StartDiscovery();
    }

    /// <summary>
    /// Window layout data initialization is done, setup further layout
    /// </summary>
    private void OnInitializeLayout(object sender, InitializeLayoutEventArgs e)
    {
        if (e.Layout.Bands.Count == 0)
            return;

        e.Layout.SelectionOverlayColor = SystemColors.Highlight;
        e.Layout.SelectionOverlayBorderThickness = 1;
        e.Layout.SelectionOverlayBorderColor = SystemColors.Highlight;
        e.Layout.Bands[0].Override.SelectedAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
        e.Layout.Bands[0].Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;

        // The box list is built once from PBXInformation.Infos and reused each time the layout is
        // initialized. Item values are the PBXInformation objects, so the cell value matches the
        // PBXName column type.
        if (ddList == null)
        {
            // Create value list for Box selection
            ddList = new ValueList();

            foreach (PBXInformation i in PBXInformation.Infos)
            {
                ddList.ValueListItems.Add(i, i.Name);
            }
        }

        // Assign value list to Boxes column
        e.Layout.Bands[0].Columns[DeviceDiscovery.Strings.PBXName].ValueList = ddList;

        // Assign other column settings
        e.Layout.Bands[0].Columns[DeviceDiscovery.Strings.PBXName].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
        e.Layout.Bands[0].Columns[DeviceDiscovery.Strings.PBXName].CellActivation = Activation.AllowEdit;
        e.Layout.Bands[0].Columns[DeviceDiscovery.Strings.PBXName].Header.Caption = DeviceDiscovery.Strings.StartPower;

        // Hide selected column
        e.Layout.Bands[0].Columns[DeviceDiscovery.Strings.VCCDevice].Hidden = true;
        // The device object and the Selected flag stay in the table for code use only.
        e.Layout.Bands[0].Columns[DeviceDiscovery.Strings.Selected].Hidden = true;
    }

    private void OnDeviceListInitializeRow(object sender, InitializeRowEventArgs e)
    {
        // Selected is always stored as a bool, because new rows get false, so the cast holds. Rows
        // the user has edited get a highlighted F-number cell.
        if ((bool)(e.Row.Cells[DeviceDiscovery.Strings.Selected].Value) == true)
            e.Row.Cells[DeviceDiscovery.Strings.VCCFNumber].Appearance.BackColor = SystemColors.Info;
    }

    private void OnDeviceListClickCell(object sender, ClickCellEventArgs e)
    {
        if (e.Cell is UltraGridFilterCell)
            return;

        if (string.Compare(e.Cell.Column.Key, DeviceDiscovery.Strings.PBXName, StringComparison.OrdinalIgnoreCase) == 0)
        {
            // CellClickAction selects the whole row, so activating the cell and opening the
            // dropdown here lets a single click open the box list.
            if (!e.Cell.IsActiveCell)
            {
                e.Cell.Activate();
                ultraGridDevices.PerformAction(UltraGridAction.EnterEditModeAndDropdown);
            }
        }
    }

    /// <summary>
    /// Handle cell changes for gui only items
    /// </summary>
    private void OnDeviceListCellChange(object sender, CellEventArgs e)
    {
        // Filter-row cells have no ListObject, so they are skipped before the cast to DataRowView.
        if (e.Cell.Row == null)
            return;

        //  Check if row is a filter row
        if (e.Cell.Row.ListObject == null)
            return;

        ((DataRowView)e.Cell.Row.ListObject).Row[DeviceDiscovery.Strings.Selected] = true;
    }

    /// <summary>
    /// Device discovery is finished, check new devices
    /// </summary>
    private void PowerboxManager_DiscoveryFinished(object sender, DiscoveryFinishedEventArgs e)
    {
        // Merges the results and restarts the scan, so discovery runs again and again until OnRun
        // stops it or the form is disposed.
        SelectHiddenDevices(e.DiscoveredDevices);
        StartDiscovery();
    }

    /// <summary>
    /// The Location has been set to the device
    /// </summary>
    private void PowerboxManager_SetLocationFinished(object sender, DeviceEventArgs e)
    {
        if (e.Success)
            devicesChanged = true;
        // Recorded before the signal is set, so OnRun sees the result as soon as WaitOne returns.
        locationStatus[e.Device] = e.Success;
        discoveryFinishedSignal.Set();
    }

    private void OnRun(object sender, EventArgs e)
    {
        // Nothing has been listed yet, so there is nothing to apply.
        if (dtDevices == null)
            return;

        //  Stop the discovery while the locations are set
        discovery.StopDiscovery();
        ultraGridDevices.Enabled = false;
        this.locationStatus = new Dictionary<DiscoveredDevice, bool>();

        //
        // Align every device whose box differs from the chosen pbx information.
        foreach (DataRow dataRow in dtDevices.Rows)
        {
            DiscoveredDevice device = (DiscoveredDevice)dataRow[DeviceDiscovery.Strings.VCCDevice];
            PBXInformation boxInfo = (PBXInformation)dataRow[DeviceDiscovery.Strings.PBXName];
            // Only devices whose PID or IP differ from the chosen box are written. A device
            // already at its box's PID and IP is skipped and gets no status entry.
            if (device.PID != boxInfo.PID || !device.IP.Equals(boxInfo.IP))
            {
                var oldPID = device.PID;
                var oldIP = device.IP;
                device.PID = boxInfo.PID;
                device.IP = boxInfo.IP;
                // Reset before SetLocation so a leftover signal cannot release the wait before
                // this device's result arrives.
                discoveryFinishedSignal.Reset();
                discovery.SetLocation(device);
                // Blocks this thread until PowerboxManager_SetLocationFinished sets the signal for
                // this device.
                discoveryFinishedSignal.WaitOne();
                bool locationSet;
                // On failure the device object gets its previous PID and IP back; with no recorded
                // status the new values remain.
                if (locationStatus.TryGetValue(device, out locationSet) && !locationSet)
                {
                    device.PID = oldPID;
                    device.IP = oldIP;
                }
            }
        }

        // Example: devices A and B both need changes, A succeeds and B fails; status is {A: true,
        // B: false}, so B is reverted, the grid is enabled again and the close is cancelled. If
        // every write succeeds, the grid stays disabled and the dialog closes.
        if (locationStatus.Count > 0 && locationStatus.ContainsValue(false))
        {
            var failedVCCDevices = from x in locationStatus where x.Value == false select x.Key;
            string strFailedDevices = "Failed to set location for devices: " + Environment.NewLine;
            foreach (DiscoveredDevice d in failedVCCDevices)
            {
                strFailedDevices += "\tSerialNumber: " + d.SerialNumber;
            }
            ultraGridDevices.Enabled = true;
            formClosing = true;
        }
    }


    /// <summary>
    /// Brings the device list in line with the discovered devices
    /// </summary>
    /// <param name="discoveredDevices">List of discovered devices</param>
    private void SelectHiddenDevices(List<DiscoveredDevice> discoveredDevices)
    {
        // Discovery events can arrive off the UI thread; BeginInvoke queues the same call on the
        // UI thread and returns at once.
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => SelectHiddenDevices(discoveredDevices)));
            return;
        }

        if (dtDevices == null)
            RefreshDeviceList();

        ultraGridDevices.BeginUpdate();

        List<DataRow> foundRows = new List<DataRow>();
        foreach (DiscoveredDevice d in discoveredDevices)
        {
            DataRow row = GetOrCreateDeviceRow(d);
            if (row != null)
                foundRows.Add(row);
        }

        // Rows whose device was not in this scan are collected first and removed afterwards,
        // because the Rows collection cannot change while it is being enumerated. An empty list
        // therefore clears the table.
        List<DataRow> removedRows = new List<DataRow>();
        foreach (DataRow row in dtDevices.Rows)
        {
            if (!foundRows.Contains(row))
                removedRows.Add(row);
        }

        foreach (DataRow row in removedRows)
        {
            dtDevices.Rows.Remove(row);
        }

        // The table is bound once; later passes change it in place.
        if (ultraGridDevices.DataSource == null)
            ultraGridDevices.DataSource = dtDevices;

        ultraGridDevices.EndUpdate();
    }

    private DataRow GetOrCreateDeviceRow(DiscoveredDevice d)
    {
        if (d == null)
            return null;

        // Looked up through the serial-number primary key set in RefreshDeviceList.
        DataRow row = dtDevices.Rows.Find(new object[] { d.SerialNumber });

        if (row == null)
            return dtDevices.Rows.Add(new object[] { prefferedUnitPath, d.FNumber, d.SerialNumber, GetDefaultBoxInformation(d), d, false });

        // An existing row keeps the DiscoveredDevice object it was created with; only the shown
        // columns are refreshed.
        row[DeviceDiscovery.Strings.LocationStatusImage] = prefferedUnitPath;
        row[DeviceDiscovery.Strings.VCCFNumber] = d.FNumber;
        row[DeviceDiscovery.Strings.VCCSerialNumber] = d.SerialNumber;

        // Keep the box chosen by the user
        if ((bool)row[DeviceDiscovery.Strings.Selected])
            return row;

        row[DeviceDiscovery.Strings.PBXName] = GetDefaultBoxInformation(d);
        return row;
    }

    private void RefreshDeviceList()
    {
        // Serial number is the primary key, so Rows.Find works and each device appears only once.
        dtDevices = new DataTable(DeviceDiscovery.Strings.HardwareInformationCollection);
        dtDevices.Columns.Add(DeviceDiscovery.Strings.LocationStatusImage, typeof(string));
        dtDevices.Columns.Add(DeviceDiscovery.Strings.VCCFNumber, typeof(string));
        dtDevices.Columns.Add(DeviceDiscovery.Strings.VCCSerialNumber, typeof(string));
        dtDevices.Columns.Add(DeviceDiscovery.Strings.PBXName, typeof(PBXInformation));
        dtDevices.Columns.Add(DeviceDiscovery.Strings.VCCDevice, typeof(DiscoveredDevice));
        dtDevices.Columns.Add(DeviceDiscovery.Strings.Selected, typeof(bool));
        // SerialNumber is the primary key, use for searching
        dtDevices.PrimaryKey = new DataColumn[] { dtDevices.Columns[DeviceDiscovery.Strings.VCCSerialNumber] };
        dtDevices.Locale = System.Globalization.CultureInfo.InvariantCulture;
    }

    private void StartDiscovery()
    {
        // Skips starting while a scan is already running.
        if (discovery != null && !discovery.Discovering)
        {
            discovery.StartDiscovery();
        }
    }

    private PBXInformation GetDefaultBoxInformation(DiscoveredDevice device)
    {
        // Picks the first entry matching both the device's PID and IP. With no match, the device
        // is shown with the form's default box.
        PBXInformation actPBXInformation = PBXInformation.Infos.Where(x => x.PID == device.PID && x.IP.Equals(device.IP)).FirstOrDefault();
        if (actPBXInformation != null)
            return actPBXInformation;
        return boxInformation;
    }

    private PBXInformation GetDefaultBoxInformation()
    {
        PBXInformation info = PBXInformation.Infos.Where(x => x.IsDefault).FirstOrDefault();
        if (info != null)
        {
            return info;
        }

        // Needs PBXInformation.Infos to hold at least one entry when none is marked IsDefault.
        return PBXInformation.Infos[0];
    }

    #region Clean up

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.dtDevices != null)
            {
                this.dtDevices.Dispose();
                this.dtDevices = null;
            }

            if (this.discovery != null)
            {
                // Only DiscoveryFinished is unhooked before discovery is disposed. SetLocationFinished
                // stays subscribed.
                this.discovery.DiscoveryFinished -= new EventHandler<DiscoveryFinishedEventArgs>(PowerboxManager_DiscoveryFinished);
                this.discovery.Dispose();
                this.discovery = null;
            }

            if (this.ultraGridDevices != null)
            {
                this.ultraGridDevices.Dispose();
                this.ultraGridDevices = null;
            }

            if (this.components != null)
            {
                this.components.Dispose();
                this.components = null;
            }

            // Goes from last to first because setting Parent to null takes the control out of
            // this.Controls and moves the later indices down.
            int i = this.Controls.Count - 1;
            while (i >= 0)
            {
                System.Windows.Forms.Control ctrl = this.Controls[i];
                ctrl.Parent = null;
                ctrl.Dispose();
                i--;
            }

            this.Controls.Clear();
        }
        base.Dispose(disposing);
    }
    #endregion // Clean up

    /// <summary>
    /// Creates the grid, buttons, panels and Infragistics form manager. It makes Set Unit the
    /// accept button with DialogResult.OK and Cancel the cancel button, and it connects the grid
    /// and form events handled above.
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
        Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
        this.ultraButtonCancel = new Infragistics.Win.Misc.UltraButton();
        this.panel1 = new System.Windows.Forms.Panel();
        this.ultraButtonRun = new Infragistics.Win.Misc.UltraButton();
        this.panel2 = new System.Windows.Forms.Panel();
        this.ultraGridDevices = new Infragistics.Win.UltraWinGrid.UltraGrid();
        this.panel3 = new System.Windows.Forms.Panel();
        this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
        this.DockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.DockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.DockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.DockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.headerPanel1 = new NORREFEN.Helper.GUI.HeaderPanel();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ultraGridDevices)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
        this.SuspendLayout();
        // 
        // ultraButtonCancel
        // 
        this.ultraButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.ultraButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.ultraButtonCancel.Location = new System.Drawing.Point(658, 15);
        this.ultraButtonCancel.Name = "ultraButtonCancel";
        this.ultraButtonCancel.Size = new System.Drawing.Size(75, 25);
        this.ultraButtonCancel.TabIndex = 7;
        this.ultraButtonCancel.Text = "Cancel";
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.ultraButtonRun);
        this.panel1.Controls.Add(this.ultraButtonCancel);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(8, 393);
        this.panel1.Name = "panel1";
        this.panel1.Padding = new System.Windows.Forms.Padding(12);
        this.panel1.Size = new System.Drawing.Size(748, 55);
        this.panel1.TabIndex = 9;
        // 
        // ultraButtonRun
        // 
        this.ultraButtonRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.ultraButtonRun.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.ultraButtonRun.Location = new System.Drawing.Point(577, 15);
        this.ultraButtonRun.Name = "ultraButtonRun";
        this.ultraButtonRun.Size = new System.Drawing.Size(75, 25);
        this.ultraButtonRun.TabIndex = 8;
        this.ultraButtonRun.Text = "Set Unit";
        this.ultraButtonRun.Click += new System.EventHandler(this.OnRun);
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.ultraGridDevices);
        this.panel2.Controls.Add(this.headerPanel1);
        this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel2.Location = new System.Drawing.Point(8, 32);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(748, 360);
        this.panel2.TabIndex = 11;
        // 
        // ultraGridDevices
        // 
        this.ultraGridDevices.Dock = System.Windows.Forms.DockStyle.Fill;
        appearance1.BackColor = System.Drawing.Color.White;
        appearance1.BackColor2 = System.Drawing.Color.White;
        this.ultraGridDevices.DisplayLayout.Appearance = appearance1;
        this.ultraGridDevices.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
        this.ultraGridDevices.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
        appearance2.BackColor = System.Drawing.Color.LightSteelBlue;
        appearance2.BackColor2 = System.Drawing.Color.CornflowerBlue;
        appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
        appearance2.BorderColor = System.Drawing.Color.Transparent;
        this.ultraGridDevices.DisplayLayout.GroupByBox.Appearance = appearance2;
        appearance3.ForeColor = System.Drawing.Color.White;
        this.ultraGridDevices.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
        this.ultraGridDevices.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        appearance4.BackColor = System.Drawing.Color.Transparent;
        appearance4.BackColor2 = System.Drawing.Color.Transparent;
        appearance4.ForeColor = System.Drawing.Color.White;
        this.ultraGridDevices.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
        this.ultraGridDevices.DisplayLayout.MaxColScrollRegions = 1;
        this.ultraGridDevices.DisplayLayout.MaxRowScrollRegions = 1;
        appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraGridDevices.DisplayLayout.Override.ActiveCellAppearance = appearance5;
        appearance6.BackColor = System.Drawing.SystemColors.Highlight;
        appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.ultraGridDevices.DisplayLayout.Override.ActiveRowAppearance = appearance6;
        this.ultraGridDevices.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
        this.ultraGridDevices.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
        this.ultraGridDevices.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
        this.ultraGridDevices.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
        this.ultraGridDevices.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
        this.ultraGridDevices.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
        this.ultraGridDevices.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.Solid;
        appearance7.BackColor = System.Drawing.SystemColors.Window;
        this.ultraGridDevices.DisplayLayout.Override.CardAreaAppearance = appearance7;
        appearance8.BorderColor = System.Drawing.Color.Silver;
        appearance8.ImageVAlign = Infragistics.Win.VAlign.Top;
        appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
        this.ultraGridDevices.DisplayLayout.Override.CellAppearance = appearance8;
        this.ultraGridDevices.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
        this.ultraGridDevices.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
        this.ultraGridDevices.DisplayLayout.Override.CellPadding = 0;
        this.ultraGridDevices.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Cell;
        this.ultraGridDevices.DisplayLayout.Override.FilterOperandStyle = Infragistics.Win.UltraWinGrid.FilterOperandStyle.DropDownList;
        this.ultraGridDevices.DisplayLayout.Override.FilterOperatorLocation = Infragistics.Win.UltraWinGrid.FilterOperatorLocation.Hidden;
        this.ultraGridDevices.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
        this.ultraGridDevices.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.Sorted;
        appearance9.BackColor = System.Drawing.Color.White;
        appearance9.BackColor2 = System.Drawing.Color.White;
        appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
        appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
        appearance9.BorderColor = System.Drawing.SystemColors.Window;
        this.ultraGridDevices.DisplayLayout.Override.GroupByRowAppearance = appearance9;
        this.ultraGridDevices.DisplayLayout.Override.HeaderAppearance = appearance10;
        this.ultraGridDevices.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
        this.ultraGridDevices.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
        appearance11.BackColor = System.Drawing.Color.WhiteSmoke;
        this.ultraGridDevices.DisplayLayout.Override.RowAlternateAppearance = appearance11;
        appearance12.BackColor = System.Drawing.Color.White;
        appearance12.BorderColor = System.Drawing.Color.Silver;
        this.ultraGridDevices.DisplayLayout.Override.RowAppearance = appearance12;
        this.ultraGridDevices.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
        this.ultraGridDevices.DisplayLayout.Override.RowFilterMode = Infragistics.Win.UltraWinGrid.RowFilterMode.AllRowsInBand;
        this.ultraGridDevices.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
        this.ultraGridDevices.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
        this.ultraGridDevices.DisplayLayout.Override.RowSelectorWidth = 1;
        this.ultraGridDevices.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
        this.ultraGridDevices.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
        this.ultraGridDevices.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
        this.ultraGridDevices.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.TemplateAddRow;
        appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
        this.ultraGridDevices.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
        this.ultraGridDevices.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
        this.ultraGridDevices.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
        this.ultraGridDevices.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
        this.ultraGridDevices.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this.ultraGridDevices.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
        this.ultraGridDevices.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
        this.ultraGridDevices.Location = new System.Drawing.Point(0, 70);
        this.ultraGridDevices.Name = "ultraGridDevices";
        this.ultraGridDevices.Size = new System.Drawing.Size(748, 290);
        this.ultraGridDevices.TabIndex = 11;
        this.ultraGridDevices.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.OnInitializeLayout);
        this.ultraGridDevices.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.OnDeviceListInitializeRow);
        this.ultraGridDevices.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.OnDeviceListClickCell);
        this.ultraGridDevices.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnDeviceListCellChange);
        // 
        // panel3
        // 
        this.panel3.BackColor = System.Drawing.Color.Gray;
        this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel3.Location = new System.Drawing.Point(8, 392);
        this.panel3.Name = "panel3";
        this.panel3.Size = new System.Drawing.Size(748, 1);
        this.panel3.TabIndex = 9;
        // 
        // ultraFormManager
        // 
        this.ultraFormManager.Form = this;
        // 
        // DockAreaBottom
        // 
        this.DockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.DockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.DockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        this.DockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
        this.DockAreaBottom.FormManager = this.ultraFormManager;
        this.DockAreaBottom.InitialResizeAreaExtent = 8;
        this.DockAreaBottom.Location = new System.Drawing.Point(0, 448);
        this.DockAreaBottom.Name = "DockAreaBottom";
        this.DockAreaBottom.Size = new System.Drawing.Size(764, 8);
        // 
        // DockAreaLeft
        // 
        this.DockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.DockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.DockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        this.DockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
        this.DockAreaLeft.FormManager = this.ultraFormManager;
        this.DockAreaLeft.InitialResizeAreaExtent = 8;
        this.DockAreaLeft.Location = new System.Drawing.Point(0, 32);
        this.DockAreaLeft.Name = "DockAreaLeft";
        this.DockAreaLeft.Size = new System.Drawing.Size(8, 416);
        // 
        // DockAreaRight
        // 
        this.DockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.DockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.DockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        this.DockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
        this.DockAreaRight.FormManager = this.ultraFormManager;
        this.DockAreaRight.InitialResizeAreaExtent = 8;
        this.DockAreaRight.Location = new System.Drawing.Point(756, 32);
        this.DockAreaRight.Name = "DockAreaRight";
        this.DockAreaRight.Size = new System.Drawing.Size(8, 416);
        // 
        // DockAreaTop
        // 
        this.DockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.DockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.DockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        this.DockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
        this.DockAreaTop.FormManager = this.ultraFormManager;
        this.DockAreaTop.Location = new System.Drawing.Point(0, 0);
        this.DockAreaTop.Name = "DockAreaTop";
        this.DockAreaTop.Size = new System.Drawing.Size(764, 32);
        // 
        // headerPanel1
        // 
        this.headerPanel1.BackColor = System.Drawing.SystemColors.Control;
        this.headerPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.headerPanel1.Caption = "Powerbox Manager";
        this.headerPanel1.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanel1.Font = new System.Drawing.Font("Segoe UI", 20F);
        this.headerPanel1.Location = new System.Drawing.Point(0, 0);
        this.headerPanel1.Margin = new System.Windows.Forms.Padding(6);
        this.headerPanel1.Name = "headerPanel1";
        this.headerPanel1.Size = new System.Drawing.Size(748, 70);
        this.headerPanel1.TabIndex = 12;
        // 
        // DeviceDiscoveryForm
        // 
        this.AcceptButton = this.ultraButtonRun;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.ultraButtonCancel;
        this.ClientSize = new System.Drawing.Size(764, 456);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.panel3);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.DockAreaLeft);
        this.Controls.Add(this.DockAreaRight);
        this.Controls.Add(this.DockAreaTop);
        this.Controls.Add(this.DockAreaBottom);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MinimizeBox = false;
        this.Name = "PowerboxManagerDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Powerbox Manager";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.panel1.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ultraGridDevices)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
        this.ResumeLayout(false);

    }
}
