/*
 * Shows the devices found by repeated background discovery in a grid keyed by serial number, lets
 * the user pick a mounting position for each from PBXInformation.Infos, and writes changed
 * positions to the devices when OK is pressed. Load starts the first discovery, and each
 * DiscoveryFinished refreshes the table and starts the next pass, so discovery keeps running until
 * OK aborts it. OK sends one SetLocation per row that needs it and blocks on an AutoResetEvent
 * until SetLocationFinished reports that device's result. If any write fails, a warning is shown
 * and the PreventClose flag cancels the close that the OK button's DialogResult would otherwise
 * cause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;

namespace NORREFEN.SelraTor.PowerboxManager
{
    partial class FrmDiscover: Form
    {
        #region Fields

        /// <summary>
        /// Backing table for the grid, keyed by serial number; it is created by the first
        /// ShowDevices call, so it is still null before Load and btnOK_Click then does nothing.
        /// </summary>
        private DataTable DeviceTable = null;
        /// <summary>
        /// Reset before each StartSetLocation and set by the SetLocationFinished handler, so the OK
        /// loop writes to one device at a time.
        /// </summary>
        private AutoResetEvent SetLocationWaitEvent = new AutoResetEvent(false);
        private const string GenDeviceType = "PBX";
        private Discover Discoverer = null;
        /// <summary>
        /// Fallback for devices whose PID and IP match no Infos entry; chosen once in the
        /// constructor.
        /// </summary>
        private PBXInformation DefaultMountingPosition;
        /// <summary>
        /// Built on the first layout initialization and reused on later ones.
        /// </summary>
        private ValueList MountingPositionValueList = null;
        /// <summary>
        /// Outcome per device of the most recent OK pass; the next pass retries devices that failed
        /// even if their location is unchanged.
        /// </summary>
        private Dictionary<DiscoveredDevice, bool> SetLocationResults = null;
        /// <summary>
        /// One-shot flag that cancels the next close after a failed write.
        /// </summary>
        private bool PreventClose = false;
        /// <summary>
        /// Becomes true once any location write succeeds and never goes back to false; exposed
        /// through DevicesChanged.
        /// </summary>
        private bool mDevicesChanged = false;
        #endregion

        #region Properties

        public bool DevicesChanged
        {
            get { return this.mDevicesChanged; }
        }

        #endregion

        #region Standard Methods / Eventhandlers

        public FrmDiscover()
        {
            InitializeComponent();

            DefaultMountingPosition = GetDefaultMountingPosition();

            Discoverer = new Discover();
            Discoverer.DiscoveryFinished += Discoverer_DiscoveryFinished;
            Discoverer.SetLocationFinished += Discoverer_SetLocationFinished;
        }

        private void ultraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "StartDiscovery":
                    StartDiscovery();
                    break;
            }
        }

        /// <summary>
        /// Returns early if there are no bands. Hides the object and flag columns, and turns
        /// Location into a drop-down whose items carry the PBXInformation object as data and show
        /// its Name, so the cell value is the object that btnOK_Click reads back.
        /// </summary>
        private void ugEvents_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            if (e.Layout.Bands.Count == 0)
                return;

            e.Layout.SelectionOverlayColor = SystemColors.Highlight;
            e.Layout.SelectionOverlayBorderColor = SystemColors.Highlight;
            e.Layout.SelectionOverlayBorderThickness = 1;

            // The built-in selected and active appearances are switched off, so only the overlay
            // colour set above marks the selection.
            e.Layout.Bands[0].Override.SelectedAppearancesEnabled = DefaultableBoolean.False;
            e.Layout.Bands[0].Override.ActiveAppearancesEnabled = DefaultableBoolean.False;

            e.Layout.Bands[0].Columns["Device"].Hidden = true;
            e.Layout.Bands[0].Columns["LocationChanged"].Hidden = true;

            //Create value list for Mounting position
            if (MountingPositionValueList == null)
            {
                MountingPositionValueList = new ValueList();
                foreach (PBXInformation pInfo in PBXInformation.Infos)
                {
                    MountingPositionValueList.ValueListItems.Add(pInfo, pInfo.Name);
                }
            }
            
            e.Layout.Bands[0].Columns["Location"].ValueList = MountingPositionValueList;
            e.Layout.Bands[0].Columns["Location"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            e.Layout.Bands[0].Columns["Location"].CellActivation = Activation.AllowEdit;
            e.Layout.Bands[0].Columns["Location"].Header.Caption = "Allocation";
        }

        private void ugEvents_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // The cast needs a non-null flag; every row created by CreateDeviceTableEntry starts
            // with false.
            if ((bool)e.Row.Cells["LocationChanged"].Value == true)
            {
                e.Row.Cells["Location"].Appearance.BackColor = SystemColors.Info;
            }            
        }


        private void ugDevices_ClickCell(object sender, ClickCellEventArgs e)
        {
            if (e.Cell is UltraGridFilterCell)
                return;

            // On the first click on an inactive Location cell, the cell is activated and its
            // drop-down opened at once, instead of needing a second click.
            if (string.Compare(e.Cell.Column.Key, "Location", StringComparison.OrdinalIgnoreCase) == 0)
            {
                //Shortcut: first click on cell activates cell, second opens dropdown
                if (e.Cell.IsActiveCell == false)
                {
                    e.Cell.Activate();
                    ugDevices.PerformAction(UltraGridAction.ToggleDropdown);
                }
            }
        }

        /// <summary>
        /// Fires for an edit in any editable cell, not only Location, and marks the underlying
        /// DataRow so later discovery passes keep the user's choice instead of overwriting it.
        /// </summary>
        private void ugDevices_CellChange(object sender, CellEventArgs e)
        {
            if (e.Cell.Row == null)
                return;
            if (e.Cell.Row.ListObject == null)
                return;

            DataRowView drv = e.Cell.Row.ListObject as DataRowView;
            drv.Row["LocationChanged"] = true;
        }
        
        /// <summary>
        /// An empty list creates the table and binds the grid before the first results arrive.
        /// </summary>
        private void FrmDiscover_Load(object sender, EventArgs e)
        {
            ShowDevices(new List<DiscoveredDevice>());
            StartDiscovery();
        }


        /// <summary>
        /// Restarting here keeps discovery looping; StartDiscovery ignores the call while a pass is
        /// still running.
        /// </summary>
        private void Discoverer_DiscoveryFinished(object sender, DiscoveryFinishedEventArgs e)
        {
            ShowDevices(e.DiscoveredDevices);
            StartDiscovery();
        }

        /// <summary>
        /// Records the result before setting the event, so the loop in btnOK_Click sees this
        /// device's entry as soon as WaitOne returns.
        /// </summary>
        private void Discoverer_SetLocationFinished(object sender, SetLocationFinishedEventArgs e)
        {
            if (e.Success)
                mDevicesChanged = true;
            SetLocationResults[e.Device] = e.Success;
            SetLocationWaitEvent.Set();
        }
        
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (DeviceTable == null)
                return;

            // Stops discovery so a finishing pass cannot rewrite the table while the rows are
            // being iterated.
            Discoverer.AbortDiscovery();
            ugDevices.Enabled = false;
            // The previous results are kept only to decide retries; the new dictionary collects
            // only this pass's writes.
            Dictionary<DiscoveredDevice, bool> previousResults = SetLocationResults;
            SetLocationResults = new Dictionary<DiscoveredDevice, bool>();

            foreach (DataRow dataRow in DeviceTable.Rows)
            {
                DiscoveredDevice device = dataRow["Device"] as DiscoveredDevice;
                PBXInformation location = dataRow["Location"] as PBXInformation;
                //SetLocation only if location selected of location was changed (PID or IP) or the last write to the device failed
                bool previousSuccess;
                // Example: the row shows PID 2 and the device reports PID 1, so a write is sent.
                // With the same PID and IP, a write is sent only if the last pass recorded false
                // for this device; otherwise the row is skipped.
                if (device.PID != location.PID || device.IP.Equals(location.IP) == false
                    || (previousResults != null && previousResults.TryGetValue(device, out previousSuccess) && previousSuccess == false))
                {
                    //Store Location in device
                    device.PID = location.PID;
                    device.IP = location.IP;

                    // Reset, then start, then wait: the result for this device must arrive before
                    // the next device is written.
                    SetLocationWaitEvent.Reset();
                    Discoverer.StartSetLocation(device);
                    SetLocationWaitEvent.WaitOne();
                }
            }

            // With no failures the dialog closes with DialogResult.OK from the button; with any
            // failure, the flag makes FormClosing cancel that close and the grid is enabled again
            // for another try.
            if (SetLocationResults.Count > 0 && SetLocationResults.ContainsValue(false))
            {
                var failureDevices = from x in SetLocationResults where x.Value == false select x.Key;
                string sText = "Setting location failed on following devices:" + Environment.NewLine;
                foreach (var failureDevice in failureDevices)
                {
                    // Serial numbers are appended one after another on the same line, with " - SN:
                    // " as the only separator.
                    sText += " - SN: " + failureDevice.SerialNumber;
                }
                MessageBox.Show(this, sText, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ugDevices.Enabled = true;

                PreventClose = true;
            }
        }

        /// <summary>
        /// Cancels exactly one close and clears the flag, so Cancel or a second OK can still close
        /// the form.
        /// </summary>
        private void FrmDiscover_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (PreventClose)
            {
                PreventClose = false;
                e.Cancel = true;
            }
        }

        #endregion

        #region Private Methods

        private void ShowDevices(List<DiscoveredDevice> devices)
        {
            if (this.InvokeRequired)
            {
                // Re-runs asynchronously on the UI thread when called from another thread, such as
                // a discovery callback.
                this.BeginInvoke((Action)(() => { ShowDevices(devices); }));
                return;
            }

            if(DeviceTable == null)
                CreateDeviceTable();

                ugDevices.BeginUpdate();

            //Update/insert all rows from the device list
                List<DataRow> addedDevices = new List<DataRow>();
                // Collects each row that was found and updated or newly added for this pass.
                foreach (DiscoveredDevice discoveredDevice in devices)
                {
                    DataRow dataRow = CreateDeviceTableEntry(discoveredDevice);
                    if (dataRow != null)
                        addedDevices.Add(dataRow);
                }

            //Delete all rows from table which are not in device list
                List<DataRow> removeList = new List<DataRow>();
                // Example: the table holds A and B and the pass returns B and C, so B is updated,
                // C is added and A is removed together with any edit made to it.
                foreach (DataRow dataRow in DeviceTable.Rows)
                {
                    if(addedDevices.Contains(dataRow) == false)
                        removeList.Add(dataRow);
                }
                foreach (DataRow dataRow in removeList)
                {
                    DeviceTable.Rows.Remove(dataRow);
                }

                // The grid is bound once; later row changes reach it through the same DataTable.
                if (ugDevices.DataSource == null)
                    ugDevices.DataSource = DeviceTable;

            ugDevices.EndUpdate();
        }
        
        /// <returns>null, if device is null or data row if new or updated entry</returns>
        private DataRow CreateDeviceTableEntry(DiscoveredDevice device)
        {
            if (device == null)
                return null;

            // Lookup by primary key, so a device seen again updates its existing row instead of
            // adding a duplicate.
            DataRow dataRow = DeviceTable.Rows.Find(device.SerialNumber);
            if (dataRow != null)
            {
                dataRow["Type"] = GenDeviceType;
                dataRow["F-Number"] = device.FNumber;
                dataRow["Serial Number"] = device.SerialNumber;
                //If location has not been changed --> update location according to device
                if ((bool)dataRow["LocationChanged"] == false)
                {
                    dataRow["Location"] = GetMountingPostion(device);
                }
                return dataRow;
            }
            else
            {
                // The values follow the column order of CreateDeviceTable, and LocationChanged
                // starts as false.
                return DeviceTable.Rows.Add(GenDeviceType, device.FNumber, device.SerialNumber, GetMountingPostion(device), device, false);
            }
        }

        private void CreateDeviceTable()
        {
            DeviceTable = new DataTable("Devices");
            DeviceTable.Locale = CultureInfo.InvariantCulture;
            DeviceTable.Columns.Add("Type", typeof(string));
            DeviceTable.Columns.Add("F-Number", typeof(string));
            DeviceTable.Columns.Add("Serial Number", typeof(string));
            DeviceTable.Columns.Add("Location", typeof(PBXInformation));
            DeviceTable.Columns.Add("Device", typeof(DiscoveredDevice));
            DeviceTable.Columns.Add("LocationChanged", typeof(bool));

            // The primary key makes Rows.Find work and lets the table reject a second row with the
            // same serial number.
            DeviceTable.PrimaryKey = new DataColumn[] { DeviceTable.Columns["Serial Number"] };
            
        }

        /// <summary>
        /// Does nothing once the discoverer is disposed or while a pass is already running.
        /// </summary>
        private void StartDiscovery()
        {
            if (Discoverer == null || Discoverer.Discovering)
                return;
            Discoverer.StartDiscovery();
        }

        private PBXInformation GetMountingPostion(DiscoveredDevice device)
        {
            // Uses the first Infos entry with the same PID and an equal IP; if none matches, the
            // default position is returned.
            PBXInformation info = (from x in PBXInformation.Infos where x.PID == device.PID && x.IP.Equals(device.IP)  select x).FirstOrDefault();
            if (info != null)
                return info;
            else
                return DefaultMountingPosition;            
        }

        /// <summary>
        /// Uses the first Infos entry flagged IsDefault, otherwise the first entry.
        /// </summary>
        private PBXInformation GetDefaultMountingPosition()
        {
            var defaultInfo =
                from x in PBXInformation.Infos
                where x.IsDefault == true
                select x;

            var pFirstDefaultInfo = defaultInfo.FirstOrDefault();
            if (pFirstDefaultInfo != null)
                return pFirstDefaultInfo;

            return PBXInformation.Infos[0];
        }
        
        /// <summary>
        /// Disposes the grid and table first, then the remaining controls, then the discoverer and
        /// the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ugDevices != null)
                {
                    ugDevices.Dispose();
                    ugDevices = null;
                }

                if (DeviceTable != null)
                {
                    DeviceTable.Dispose();
                    DeviceTable = null;
                }

                // Runs backwards because clearing Parent removes the control from Controls, which
                // would shift the indices of a forward loop.
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    var ctrl = Controls[i];

                    // null refs --> like removing from control 
                    ctrl.Parent = null;
                    ctrl.Dispose();
                }
                Controls.Clear();

                if (Discoverer != null)
                {
                    Discoverer.DiscoveryFinished -= Discoverer_DiscoveryFinished;
                    Discoverer.Dispose();
                    Discoverer = null;
                }
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
