using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using NORREFEN.Data.PowerboxManagement.Ftp;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.PowerboxManager.ErrorLog;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.PowerboxManager.Controls;

namespace NORREFEN.SelraTor.PowerboxManager
{
    /// <summary>
    /// Shows the error log of a specified cluster node.
    /// </summary>
    internal partial class FrmErrorLog : FrmWorker
    {
        #region Fields

        private FaultMemoryManager FaultMemoryManager;

        /// <summary>
        /// The cluster node whose error log is displayed.
        /// </summary>
        private IdentifiedClusterNode Node;

        /// <summary>
        /// The table for the error log display.
        /// </summary>
        private DataTable ErrorTable;

        /// <summary>
        /// The name of the current configuration.
        /// </summary>
        private String CurrentConfigName;

        /// <summary>
        /// The path to the configuration file. If the file exists, it will be removed while disposing this instance.
        /// </summary>
        private String ConfigFilePath;

        /// <summary>
        /// Specifies whether all data have been successfully initialized.
        /// </summary>
        private Boolean isInitDone;

        /// <summary>
        /// The current error entries.
        /// </summary>
        private List<ErrorLogEntry> mErrorLogEntries;

        /// <summary>
        /// The current configuration entries.
        /// </summary>
        private List<ConfigEntry> mConfigEntries;

        /// <summary>
        /// The host.
        /// </summary>
        private String mHost;

        /// <summary>
        /// The template for the header caption.
        /// </summary>
        private String TextTemplate = " Error Log of {0}: {1} {2}";
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the current error log entries. Setting the entries updates the display once the configuration is loaded.
        /// </summary>
        public List<ErrorLogEntry> ErrorLogEntries
        {
            get { return mErrorLogEntries; }
            set
            {
                mErrorLogEntries = value;
                // Before the configuration is loaded, FaultMemoryManager cannot yet turn ids into
                // texts, so entries set earlier are only stored and are shown by the ShowErrorLog
                // call that follows LoadConfig.
                if (isInitDone)
                {
                    ShowErrorLog();
                }
            }
        }

        /// <summary>
        /// Sets the current configuration entries.
        /// </summary>
        public List<ConfigEntry> ConfigEntries
        {
            private get { return mConfigEntries; }
            set { mConfigEntries = value; }
        }

        /// <summary>
        /// Gets the host of the cluster node.
        /// </summary>
        public String Host
        {
            get { return mHost; }
            private set { mHost = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the error log should be read.
        /// </summary>
        public event EventHandler ReadRequested;

        /// <summary>
        /// Raises the <see cref="ReadRequested"><c>ReadRequested</c></see> event.
        /// </summary>
        private void OnReadRequested()
        {
            ReadRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the error log should be cleared.
        /// </summary>
        public event EventHandler ClearRequested;

        /// <summary>
        /// Raises the <see cref="ClearRequested"><c>ClearRequested</c></see> event.
        /// </summary>
        private void OnClearRequested()
        {
            ClearRequested?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmErrorLog"><c>FrmErrorLog</c></see> class.
        /// </summary>
        /// <param name="node">The cluster node whose error log is displayed.</param>
        /// <param name="errorLogEntries">The current error log entries.</param>
        /// <param name="currentConfigEntry">The current configuration entry.</param>
        public FrmErrorLog(IdentifiedClusterNode node, List<ErrorLogEntry> errorLogEntries, ConfigEntry currentConfigEntry)
            : base()
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            if (errorLogEntries == null)
            {
                // The null check is on errorLogEntries, but the exception reports the parameter
                // name "configEntries".
                throw new ArgumentNullException("configEntries");
            }

            InitializeComponent();

            Node = node;
            Host = node.ClusterNodeId.Address.ToString();
            CurrentConfigName = currentConfigEntry.ConfigName;

            Node.TimeoutChanged += Node_TimeoutChanged;

            mErrorLogEntries = errorLogEntries;
            
            // The machine name is filled in now and the two remaining slots are re-inserted as
            // literal "{0}" and "{1}", so GetText can later format the entry count and its noun.
            // For example, " Error Log of {0}: {1} {2}" becomes " Error Log of NAME: {0} {1}", and
            // GetText with 3 entries gives " Error Log of NAME: 3 Entries".
            TextTemplate = String.Format(TextTemplate, DisplayHelper.GetDisplayMachineName(Node.ClusterNodeId.Address),"{0}","{1}");
            headerPanel.Caption = GetText();
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Executes commands based on user input generated by menu items.
        /// </summary>
        private void ultraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (e.Tool.Key == "Clear")
            {
                OnClearRequested();
            }
        }

        /// <summary>
        /// Modifies the layout of the grid.
        /// </summary>
         private void ugEvents_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Without this check, InitializeLayout fired before the table is bound would fail on
            // the column lookups below.
            if (e.Layout.Bands.Count == 0)
            {
                return;
            }

            e.Layout.SelectionOverlayColor = SystemColors.Highlight;
            e.Layout.SelectionOverlayBorderColor = SystemColors.Highlight;
            e.Layout.SelectionOverlayBorderThickness = 1;

            e.Layout.Bands[0].Override.SelectedAppearancesEnabled = DefaultableBoolean.False;
            e.Layout.Bands[0].Override.ActiveAppearancesEnabled = DefaultableBoolean.False;

            e.Layout.Bands[0].Columns["LocationId"].Hidden = true;
            e.Layout.Bands[0].Columns["TypeId"].Hidden = true;
            e.Layout.Bands[0].Columns["First Occurrence"].Format = "dd.MM.yyyy HH:mm:ss";
            e.Layout.Bands[0].Columns["Duration"].Format = "0.0";
            // The invariant culture keeps the decimal point as "." whatever the user's locale is.
            e.Layout.Bands[0].Columns["Duration"].FormatInfo = CultureInfo.InvariantCulture;
            e.Layout.Bands[0].Columns["Duration"].Header.Caption = "Duration (s)";
            e.Layout.Bands[0].Columns["Location"].MinWidth = 30;
            e.Layout.Bands[0].Columns["Location"].MaxWidth = 200;
            e.Layout.Bands[0].Columns["Location"].Width = 115;
            e.Layout.Bands[0].Columns["Type"].MinWidth = 30;
            e.Layout.Bands[0].Columns["Type"].MaxWidth = 200;
            e.Layout.Bands[0].Columns["Type"].Width = 115;
            e.Layout.Bands[0].Columns["First Occurrence"].MinWidth = 30;
            e.Layout.Bands[0].Columns["First Occurrence"].MaxWidth = 150;
            e.Layout.Bands[0].Columns["First Occurrence"].Width = 115;
            e.Layout.Bands[0].Columns["Duration"].MinWidth = 30;
            e.Layout.Bands[0].Columns["Duration"].MaxWidth = 150;
            e.Layout.Bands[0].Columns["Duration"].Width = 70;
            e.Layout.Bands[0].Columns["Occurrences"].MinWidth = 30;
            e.Layout.Bands[0].Columns["Occurrences"].MaxWidth = 150;
            e.Layout.Bands[0].Columns["Occurrences"].Width = 80;
            e.Layout.Bands[0].Columns["Active"].MinWidth = 38;
            e.Layout.Bands[0].Columns["Active"].MaxWidth = 150;
            e.Layout.Bands[0].Columns["Active"].Width = 38;
        }

        /// <summary>
        /// Deactivates the editing of cells.
        /// </summary>
        private void ugEvents_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // ActivateOnly lets the user select and copy a cell while keeping it read-only.
            e.Row.Cells["Location"].Activation = Activation.ActivateOnly;
            e.Row.Cells["Type"].Activation = Activation.ActivateOnly;
            e.Row.Cells["First Occurrence"].Activation = Activation.ActivateOnly;
            e.Row.Cells["Duration"].Activation = Activation.ActivateOnly;
            e.Row.Cells["Occurrences"].Activation = Activation.ActivateOnly;
            e.Row.Cells["Active"].Activation = Activation.ActivateOnly;
            e.Row.Cells["Info"].Activation = Activation.ActivateOnly;
        }

        /// <summary>
        /// Reads the log when the form is loaded.
        /// </summary>
        private void FrmErrorLog_Load(object sender, EventArgs e)
        {
            FaultMemoryManager = new FaultMemoryManager();

            // If the current configuration is not among ConfigEntries, the form stays without data
            // and isInitDone stays false, so incoming entries are stored but never displayed.
            // ConfigEntries must be assigned before the form loads, because it is read here.
            var configEntry = ConfigEntries.FirstOrDefault(x => x.ConfigName == CurrentConfigName);
            if(configEntry == null) { return; }

             // The file is downloaded into the temp folder under the configuration name and is
             // deleted again in Dispose.
             ConfigFilePath = Path.Combine(Path.GetTempPath(),CurrentConfigName);

            var configTriple = new ConfigTriple(configEntry);
            var FileName = configTriple.ConfigFile;

            InitializeData(Host, FileName, ConfigFilePath);
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Requests reading the error log.
        /// </summary>
        private void timerReadErrorLog_Tick(object sender, EventArgs e)
        {
            OnReadRequested();
        }

        /// <summary>
        /// Updates the visibility of the overlay.
        /// </summary>
          private void Node_TimeoutChanged(object sender, EventArgs e)
        {
            if (Node == null)
            {
                return;
            }
            // TimeoutChanged can be raised on a non-UI thread, so the handler re-posts itself to
            // the UI thread before touching the overlay or the timer.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => Node_TimeoutChanged(sender, e)));
                return;
            }

            // While the node times out, the overlay covers the table and polling stops. Both are
            // restored only once the node responds and is identified again.
            if (Node.Timeout)
            {
                overlay.Visible = true;
                timerReadErrorLog.Enabled = false;
            }
            else
            {
                if (Node.Identification != null)
                {
                    overlay.Visible = false;
                    timerReadErrorLog.Enabled = true;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the display with data.
        /// </summary>
        private Boolean InitializeData(String host, String RealConfigName, String Destination)
        {
            // The download runs through StartAction; the Invoke calls marshal the message box and
            // the table work back to the UI thread that owns the grid.
            StartAction(() =>
            {
                SetActionStarted();
                String ErrorMessage = null;
                String ErrorMessageDetails = null;
                try
                {
                    Boolean success = FtpFileManagement.DownloadFile(host, "cfg:", RealConfigName, Destination);
                    if (!success)
                    {
                        ErrorMessage = "An error occurred while downloading the selected configuration files.";
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = "An error occurred while downloading the selected configuration files.";
                    ErrorMessageDetails = ex.ToString();
                }
                SetActionFinished();

                // On a failed download the configuration is not loaded and isInitDone stays false.
                if (ErrorMessage != null)
                {
                   Invoke(new Action(() =>
                                                            CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, ErrorMessage, ErrorMessageDetails, false, ErrorMessageDetails != null)));
                    return;

                }
                Invoke(new Action(() =>
                    {
                        LoadConfig();
                        ShowErrorLog();
                    }));
                   
            });
            return true;
        }

        /// <summary>
        /// Loads the configuration of the cluster node and initializes the fault memory texts.
        /// </summary>
        private void LoadConfig()
        {
            SelraTorClient PowerBox;
            // A node id of 4095 is looked up in the configuration as element client 1; every other
            // id is looked up directly. If no client matches, PowerBox is null when it is passed
            // to Initialize.
            if (Node.ClusterNodeId.Id == ClusterNodeId.UnassignedId)
            {
                var PowerBoxs = SelraTorElements.Deserialize(ConfigFilePath);
                PowerBox = PowerBoxs.ElementClients.FirstOrDefault(x => x.Id == 1);
            }
            else {
                var PowerBoxs = SelraTorElements.Deserialize(ConfigFilePath);
                PowerBox = PowerBoxs.ElementClients.FirstOrDefault(x => x.Id == Node.ClusterNodeId.Id);
            
            }
         
            FaultMemoryManager.Initialize(PowerBox);
            // This flag is set only after the manager is initialized, so the ErrorLogEntries
            // setter never resolves texts against an uninitialized manager.
            isInitDone = true;
        }

        /// <summary>
        /// Checks if error log has been cleared successfully.
        /// </summary>
        public void ReportErrorLogCleared(ClearErrorLogResultReceivedEventArgs e)
        {
            // The log is re-read whether or not clearing succeeded, so the table shows what the
            // node actually holds.
            if (!e.Success)
            {
                CustomMessageBox.Show(WindowType.Information, HeaderImage.Error, "An error occurred while clearing error log.", null, false, false);
            }
            OnReadRequested();
        }

        /// <summary>
        /// Shows the error log.
        /// </summary>
        private void ShowErrorLog()
        {
            if (ErrorTable == null)
            {
                CreateErrorTable();
            }

            // BeginUpdate and EndUpdate bracket the whole merge so the grid repaints once rather
            // than for each changed row.
            ugErrors.BeginUpdate();

            // Reusing existing rows instead of rebuilding the table keeps the grid's sorting,
            // filtering and selection stable across the one-second refresh.
            var finalRows = new List<DataRow>();
            foreach (var entry in mErrorLogEntries)
            {
                var row = CreateUpdateErrorTableEntry(entry);
                if(row!=null)
                {
                    finalRows.Add(row);
                }
            }

            // Any row whose key is no longer reported by the node is dropped here, which is how a
            // cleared log empties the table. Rows are collected first because removing from
            // ErrorTable.Rows while enumerating it would throw.
            var rowsToRemove = new List<DataRow>();
            foreach (DataRow row in ErrorTable.Rows)
            {
                if(!finalRows.Contains(row))
                {
                    rowsToRemove.Add(row);
                }
            }
            foreach (var row in rowsToRemove)
            {
                ErrorTable.Rows.Remove(row);
            }

            // The data source is bound only once; later calls change the same table in place, so
            // the grid is not reset on every refresh.
            if (ugErrors.DataSource == null)
            {
                ugErrors.DataSource = ErrorTable;
            }
            ugErrors.EndUpdate();
            
            headerPanel.Caption = GetText();
        }

        /// <summary>
        /// Creates or updates an entry in the <see cref="ErrorTable"><c>ErrorTable</c></see>.
        /// </summary>
        /// <param name="entry">The current entry in the error log on the node.</param>
        /// <returns>The created or updated row.</returns>
        private DataRow CreateUpdateErrorTableEntry(ErrorLogEntry entry)
        {
            if (entry == null)
            {
                return null;
            }
            // Rows are keyed by the pair (LocationId, TypeId), so one fault at one location maps
            // to exactly one row; a repeat of the same pair in the incoming list updates the same
            // row instead of adding a second one.
            var existingRow = ErrorTable.Rows.Find(new Object[] { entry.LocationId, entry.TypeId });
            if (existingRow != null)
            {
                existingRow["First Occurrence"] = entry.FirstOccurrenceTime;
                existingRow["Duration"] = GetDurationSeconds(entry.Duration);
                existingRow["Occurrences"] = entry.Occurrences;
                existingRow["Active"] = entry.Active;
                return existingRow;
            }
            else
            {
                var locationText = FaultMemoryManager.GetLocationText(entry.LocationId);
                var typeText = FaultMemoryManager.GetTypeText(entry.TypeId);
                var infoText = FaultMemoryManager.GetInformationText(entry.TypeId,entry.LocationId);
                // Rows.Add takes the values in column order, so this argument list must stay in
                // the order the columns are added in CreateErrorTable.
                return ErrorTable.Rows.Add(entry.LocationId,
                                    entry.TypeId,
                                    locationText,
                                    typeText,
                                    entry.FirstOccurrenceTime,
                                    GetDurationSeconds(entry.Duration),
                                    entry.Occurrences,
                                    entry.Active,
                                    infoText);
            }
        }

        /// <summary>
        /// Converts <paramref name="durationMilliSeconds"/> to seconds.
        /// </summary>
        private Double GetDurationSeconds(Int32 durationMilliSeconds)
        {
            // Worked example: 1500 ms becomes 1.5 s, which the grid shows as "1.5".
            return durationMilliSeconds / 1000.0;
        }

     
        /// <summary>
        /// Creates the table for the error log.
        /// </summary>
        private void CreateErrorTable()
        {
            ErrorTable = new DataTable("Errors")
            {
                Locale = CultureInfo.InvariantCulture
            };
            ErrorTable.Columns.Add("LocationId", typeof(UInt16));
            ErrorTable.Columns.Add("TypeId", typeof(UInt16));
            ErrorTable.Columns.Add("Location", typeof(String));
            ErrorTable.Columns.Add("Type", typeof(String));
            ErrorTable.Columns.Add("First Occurrence", typeof(DateTime));
            ErrorTable.Columns.Add("Duration", typeof(Double));
            ErrorTable.Columns.Add("Occurrences", typeof(Int32));
            ErrorTable.Columns.Add("Active", typeof(Boolean));
            ErrorTable.Columns.Add("Info", typeof(String));
            ErrorTable.PrimaryKey = new DataColumn[] { ErrorTable.Columns["LocationId"], ErrorTable.Columns["TypeId"] };
        }

        /// <summary>
        /// Gets the text for the <see cref="FrmErrorLog"><c>FrmErrorLog</c></see>.
        /// </summary>
        private String GetText()
        {
            // The noun is singular only for exactly one entry; zero entries read "0 Entries".
            return String.Format(TextTemplate, mErrorLogEntries.Count, (mErrorLogEntries.Count == 1 ? "Entry" : "Entries"));
        }

        #endregion

        #region IDiposable Members

        /// <summary>
        /// Releases all resources used by this <see cref="FrmErrorLog"><c>FrmErrorLog</c></see>.
        /// </summary>
        /// <param name="disposing">Specifies whether to release both managed and unmanaged resources.</param>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (ugErrors != null)
                {
                    ugErrors.Dispose();
                    ugErrors = null;
                }
                if (ErrorTable != null)
                {
                    ErrorTable.Dispose();
                    ErrorTable = null;
                }
                // Controls are detached and disposed in reverse order, so removing one does not
                // shift the indexes of those not yet visited.
                for (Int32 i = Controls.Count - 1; i >= 0; i--)
                {
                    var control = Controls[i];
                    control.Parent = null;
                    control.Dispose();
                }
                Controls.Clear();
                if (Node != null)
                {
                    // The handler is unsubscribed so the node, which outlives this form, no longer
                    // keeps the disposed form alive or calls into it.
                    Node.TimeoutChanged -= Node_TimeoutChanged;
                    Node = null;
                }
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
                if (File.Exists(ConfigFilePath))
                {
                    // Failure to delete the temporary file is ignored so that disposing the form
                    // never throws.
                    try
                    {
                        File.Delete(ConfigFilePath);
                    }
                    catch { }
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
