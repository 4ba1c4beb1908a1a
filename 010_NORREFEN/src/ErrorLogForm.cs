/*
 * Shows a cluster node's error log in a filterable grid and keeps it current. On load it takes the
 * entry from ConfigEntries whose name matches the constructor's config entry and downloads that
 * configuration file over FTP into the temp folder. It then deserializes the file and gives the
 * matching client to an ErrorTextProvider, which turns location and type ids into text. Until that
 * client is loaded, the ErrorLogEntries setter drops assignments; after that, each assignment is
 * merged into a DataTable keyed by location and type id. A one-second timer and a successful clear
 * both raise ReadRequested, the clear tool raises ClearRequested, and the node's TimeoutChanged
 * event pauses or resumes the timer behind a waiting overlay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Data.PowerboxManagement.Ftp;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.Helper.GUI;
using SelraTor = NORREFEN.SelraTor.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

internal class ErrorLogForm : BaseForm
{
	private ErrorTextProvider errorTextProvider = null;
	private string host = "";
	private IdentifiedClusterNode node = null;
	private DataTable errorsTable = null;
	/// <summary>
	/// Formatted twice. The constructor fills {0} to {2} with the address, "Node" and "has", and
	/// the doubled braces become {0} {1}. getHeaderText later fills those with the count and the
	/// noun, for example "Node &lt;address&gt; has 3 errors".
	/// </summary>
	private string headerText = "{1} {0} {2} {{0}} {{1}}";
	private string configFilename = null;
	/// <summary>
	/// Null until Load finds the matching config entry. Dispose deletes this file if it exists.
	/// </summary>
	private string tempFilename = null;
	/// <summary>
	/// Set only by loadClient; it gates the ErrorLogEntries setter.
	/// </summary>
	private bool clientLoaded = false;
	private List<ErrorLogEntry> errorLogEntries = null;
	private List<ConfigEntry> configEntries = null;

	public List<ErrorLogEntry> ErrorLogEntries
	{
		get
		{
			return this.errorLogEntries;
		}
		set
		{
			// Assignments that arrive before the client is loaded are discarded, not stored, so
			// the first table is built from the constructor's list once loading finishes.
			if (!clientLoaded)
			{
				return;
			}
			this.errorLogEntries = value;

			this.updateErrorsTable();
		}
	}

	public List<ConfigEntry> ConfigEntries
	{
		private get { return this.configEntries; }
		set { this.configEntries = value; }
	}

	public ErrorLogForm(IdentifiedClusterNode node, List<ErrorLogEntry> errorLogEntries, ConfigEntry currentConfigEntry)
	{
		if (node == null)
		{
			throw new ArgumentNullException("node");
		}
		if (errorLogEntries == null)
		{
			throw new ArgumentNullException("errorLogEntries");
		}
		this.InitializeComponent();

		this.node = node;
		// Host keeps the raw address string for the FTP download, while the header uses
		// AddressFormatter's display form.
		this.Host = node.ClusterNodeId.Address.ToString();
		this.configFilename = currentConfigEntry.ConfigName;

		// Unsubscribed again in Dispose.
		this.node.TimeoutChanged += this.timeout_TimeoutChanged;

		this.errorLogEntries = errorLogEntries;
		this.headerText = string.Format(this.headerText, AddressFormatter.ToDisplayString(this.node.ClusterNodeId.Address), "Node", "has");
		this.headerPanel.Caption = this.getHeaderText();
	}

	private System.ComponentModel.IContainer components = null;

	public string Host
	{
		get { return this.host; }
		private set { this.host = value; }
	}

	void toolbarsManager_ToolClick(Object sender, ToolClickEventArgs e)
	{
		String toolKey = e.Tool.Key;

		if (toolKey != null)
		{
			// Matches the key of the ButtonTool created in InitializeComponent. The clear itself
			// is left to ClearRequested subscribers, and its outcome comes back through
			// OnClearErrorLogResult.
			if (toolKey == "Clear error")
			{
				this.onClearRequested();
			}
		}
	}

	void errorsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
	{
		// The column lookups below need band 0 to carry the table's columns, so layout events
		// without bands are ignored.
		bool noBands = e.Layout.Bands.Count == 0;
		if (noBands)
		{
			return;
		}
		e.Layout.SelectionOverlayColor = SystemColors.Highlight;
		e.Layout.SelectionOverlayBorderColor = SystemColors.Highlight;
		e.Layout.SelectionOverlayBorderThickness = 1;
		e.Layout.Bands[0].Override.SelectedAppearancesEnabled = DefaultableBoolean.False;
		e.Layout.Bands[0].Override.ActiveAppearancesEnabled = DefaultableBoolean.False;

		e.Layout.Bands[0].Columns["Location"].Width = 115;
		e.Layout.Bands[0].Columns["Location"].MinWidth = 30;
		e.Layout.Bands[0].Columns["Location"].MaxWidth = 200;
		e.Layout.Bands[0].Columns["Description"].Width = 115;
		e.Layout.Bands[0].Columns["Description"].MinWidth = 30;
		e.Layout.Bands[0].Columns["Description"].MaxWidth = 200;
		e.Layout.Bands[0].Columns["Duration"].Width = 70;
		e.Layout.Bands[0].Columns["Duration"].MinWidth = 30;
		e.Layout.Bands[0].Columns["Duration"].MaxWidth = 150;
		e.Layout.Bands[0].Columns["Occurrences"].Width = 80;
		e.Layout.Bands[0].Columns["Occurrences"].MinWidth = 30;
		e.Layout.Bands[0].Columns["Occurrences"].MaxWidth = 150;
		e.Layout.Bands[0].Columns["LastOccurrenceTime"].Width = 115;
		e.Layout.Bands[0].Columns["LastOccurrenceTime"].MinWidth = 30;
		e.Layout.Bands[0].Columns["LastOccurrenceTime"].MaxWidth = 150;
		e.Layout.Bands[0].Columns["Active"].Width = 38;
		e.Layout.Bands[0].Columns["Active"].MinWidth = 38;
		e.Layout.Bands[0].Columns["Active"].MaxWidth = 150;

		// Duration holds seconds as a double, so 1500 ms shows as "1.500 s" with a period whatever
		// the user's culture.
		e.Layout.Bands[0].Columns["Duration"].Format = "0.000 's'";
		e.Layout.Bands[0].Columns["Duration"].FormatInfo = CultureInfo.InvariantCulture;
		e.Layout.Bands[0].Columns["LastOccurrenceTime"].Format = "G";
		e.Layout.Bands[0].Columns["TypeId"].Header.Caption = "Type Id";

		// The ids remain the table's primary key for lookups but are not shown. The Supports text
		// is kept in the table but hidden.
		e.Layout.Bands[0].Columns["LocationId"].Hidden = true;
		e.Layout.Bands[0].Columns["Supports"].Hidden = true;
	}

	void errorsGrid_InitializeRow(object sender, InitializeRowEventArgs e)
	{
		// Marks the listed cells read-only on every row the grid initializes.
		e.Row.Cells["LocationId"].Activation = Activation.NoEdit;
		e.Row.Cells["LastOccurrenceTime"].Activation = Activation.NoEdit;
		e.Row.Cells["Duration"].Activation = Activation.NoEdit;
		e.Row.Cells["Occurrences"].Activation = Activation.NoEdit;
		e.Row.Cells["Active"].Activation = Activation.NoEdit;
		e.Row.Cells["Location"].Activation = Activation.NoEdit;
		e.Row.Cells["TypeId"].Activation = Activation.NoEdit;
	}

	void ErrorLogForm_Load(object sender, EventArgs e)
	{
		this.errorTextProvider = new ErrorTextProvider();

		// ConfigEntries must be assigned before the form loads. If no entry matches, nothing is
		// downloaded, the client is never loaded and the grid stays unbound.
		ConfigEntry configEntry = this.ConfigEntries.FirstOrDefault(configEntryCand => configEntryCand.ConfigName == this.configFilename);

		if (configEntry == null)
		{
			return;
		}

		this.tempFilename = Path.Combine(Path.GetTempPath(), this.configFilename);

		// The remote file name comes from ConfigTriple, while the local temp copy is named after
		// the config entry.
		string configFilename = new ConfigTriple(configEntry).ConfigFile;

		// downloadConfigFile always returns true; download failures are reported inside its
		// delegate instead.
		if (!this.downloadConfigFile(this.Host, configFilename, this.tempFilename))
		{
			return;
		}
	}

	void closeButton_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	void timer_Tick(object sender, EventArgs e)
	{
		this.onReadRequested();
	}

	void timeout_TimeoutChanged(object sender, EventArgs e)
	{
		if (this.node == null)
		{
			return;
		}
		// When called from another thread, the handler re-posts itself with BeginInvoke and
		// returns, so controls are only touched on the UI thread.
		if (this.InvokeRequired)
		{
			this.BeginInvoke((MethodInvoker)delegate
			{
				this.timeout_TimeoutChanged(sender, e);
			});
			return;
		}
		// While the node is timed out, the overlay covers the grid and polling stops.
		bool existsTimeoutValue = this.node.Timeout;
		if (existsTimeoutValue)
		{
			this.waitingPanel.Visible = true;
			this.timer.Enabled = false;
			return;
		}
		// A node that is no longer timed out but has no identification yet keeps the overlay and
		// the stopped timer until a later change.
		bool existsIdentification = this.node.Identification != null;
		if (!existsIdentification)
		{
			return;
		}
		this.waitingPanel.Visible = false;
		this.timer.Enabled = true;
	}

	private bool downloadConfigFile(string host, string configFilename, string tempFilename)
	{
		// Errors are collected as a heading and details and shown through Invoke. Only a clean
		// download goes on to loadClient and then the first updateErrorsTable, in that order,
		// because the row texts need the loaded client.
		this.RunInBackground(delegate
		{
			string errorHeading = null;
			string errorDetails = null;

			this.ShowProgressBar();

			try
			{
				// A false return and an exception get different headings. Only the exception
				// supplies details, which turns on the details part of the message box.
				if (!FtpFileManagement.DownloadFile(host, "config", configFilename, tempFilename))
				{
					errorHeading = "The configuration file could not be downloaded.";
				}
			}
			catch (Exception exc)
			{
				errorHeading = "Error while downloading the configuration file.";
				errorDetails = exc.ToString();
			}

			// Placed after the try/catch so the progress bar is removed on both outcomes.
			this.DestroyProgressBar();

			if (errorHeading != null)
			{
				this.Invoke((MethodInvoker)delegate
				{
					CustomMessageBox.Show(WindowType.Mainframe, HeaderImage.Exclamations, errorHeading, errorDetails, false, errorDetails != null);
				});
				return;
			}

			this.Invoke((MethodInvoker)delegate
			{
				this.loadClient();
				this.updateErrorsTable();
			});
		});

		return true;
	}

	private void loadClient()
	{
		SelraTor.Elements.SelraTorClient client;

		// An unassigned node id falls back to the client with Id 1; otherwise the client whose Id
		// equals the node's id is used. If none matches, null is passed to LoadClient.
		bool useFirstClient = this.node.ClusterNodeId.Id == ClusterNodeId.UnassignedId;
		if (useFirstClient)
		{
			client = SelraTor.Elements.SelraTorElements.Deserialize(this.tempFilename).ElementClients.FirstOrDefault(clientCandidate => clientCandidate.Id == 1);
		}
		else
		{
			client = SelraTor.Elements.SelraTorElements.Deserialize(this.tempFilename).ElementClients.FirstOrDefault(clientCandidate => clientCandidate.Id == this.node.ClusterNodeId.Id);
		}

		this.errorTextProvider.LoadClient(client);
		this.clientLoaded = true;
	}

	public void OnClearErrorLogResult(ClearErrorLogResultReceivedEventArgs e)
	{
		// On success the log is read again so the grid shows the cleared state.
		if (!e.Success)
		{
			CustomMessageBox.Show(WindowType.MainframeSizeable, HeaderImage.Exclamations, "Error log could not be cleared!", null, false, false);
			return;
		}
		this.onReadRequested();
	}

	private void onReadRequested()
	{
		// Copying the delegate to a local means a subscriber removed between the check and the
		// call cannot cause a null invocation.
		EventHandler handler = ReadRequested;
		if (handler == null)
		{
			return;
		}
		handler(this, EventArgs.Empty);
	}

	public event EventHandler ReadRequested;

	private void onClearRequested()
	{
		EventHandler handler = ClearRequested;
		if (handler == null)
		{
			return;
		}
		handler(this, EventArgs.Empty);
	}

	public event EventHandler ClearRequested;

	private void updateErrorsTable()
	{
		// Created lazily on the first update, which comes only after the client is loaded.
		if (this.errorsTable == null)
		{
			this.createErrorsTable();
		}

		this.errorsGrid.BeginUpdate();

		#region Determine changed errors
		// Each entry is updated or added. Any row not returned here belongs to an error no longer
		// reported and is removed below. Example: with rows (1,2) and (1,3) and entries (1,3) and
		// (4,5), row (1,3) is updated, (4,5) is added and (1,2) is removed.
		List<DataRow> changedErrorRows = new List<DataRow>();
		foreach (ErrorLogEntry entry in this.errorLogEntries)
		{
			DataRow errorRow = this.updateErrorRow(entry);
			if (errorRow != null)
			{
				changedErrorRows.Add(errorRow);
			}
		}

		// Rows are collected first and removed afterwards, because removing from Rows while
		// enumerating it would throw.
		List<DataRow> invalidErrorRows = new List<DataRow>();
		foreach (DataRow errorRow in this.errorsTable.Rows)
		{
			if (changedErrorRows.Contains(errorRow))
			{
				continue;
			}
			invalidErrorRows.Add(errorRow);
		}

		foreach (DataRow errorRow in invalidErrorRows)
		{
			this.errorsTable.Rows.Remove(errorRow);
		}
		#endregion Determine changed errors

		// Bound only once; later updates change the same table in place.
		if (this.errorsGrid.DataSource == null)
		{
			this.errorsGrid.DataSource = this.errorsTable;
		}

		this.errorsGrid.EndUpdate();

		this.headerPanel.Caption = this.getHeaderText();
	}

	/// <summary>
	/// Updates the given error in the table
	/// </summary>
	/// <param name="entry">Error event entry to update or add</param>
	/// <returns>The updated or added row, or null if there is no entry</returns>
	private DataRow updateErrorRow(ErrorLogEntry entry)
	{
		if (entry == null)
		{
			return null;
		}

		// Find uses the composite primary key set in createErrorsTable, with values in the same
		// LocationId, TypeId order.
		DataRow row = this.errorsTable.Rows.Find(new object[] { entry.LocationId, entry.TypeId });

		bool rowExists = (row != null);
		if (rowExists)
		{
			// Only the changing values are refreshed; the location, description and supports texts
			// are computed once, when the row is added. LastOccurrenceTime takes the entry's
			// FirstOccurrenceTime, as it does on add.
			row["LastOccurrenceTime"] = entry.FirstOccurrenceTime;
			row["Duration"] = convertTime(entry.Duration);
			row["Occurrences"] = entry.Occurrences;
			row["Active"] = entry.Active;

			return row;
		}

		// The values must follow the column order defined in createErrorsTable.
		return this.errorsTable.Rows.Add(new object[] { 
			entry.LocationId, 
			entry.TypeId,
			this.errorTextProvider.GetLocationText(entry.LocationId), 
			this.errorTextProvider.GetTypeText(entry.TypeId), 
			entry.FirstOccurrenceTime, 
			convertTime(entry.Duration), 
			entry.Occurrences, 
			entry.Active, 
			this.errorTextProvider.GetSupportsText(entry.TypeId, entry.LocationId) 
		});
	}

	private double convertTime(int timeInMilliseconds)
	{
		// Dividing by 1000.0 keeps the fraction: 1500 ms gives 1.5, whereas integer division would
		// give 1.
		double timeInSecs = timeInMilliseconds / 1000.0;
		return timeInSecs;
	}

	private void createErrorsTable()
	{
		this.errorsTable = new DataTable("ErrorsTable");
		this.errorsTable.Locale = CultureInfo.InvariantCulture;
		this.errorsTable.Columns.Add("LocationId", typeof(ushort));
		this.errorsTable.Columns.Add("TypeId", typeof(ushort));
		this.errorsTable.Columns.Add("Location", typeof(string));
		this.errorsTable.Columns.Add("Description", typeof(string));
		this.errorsTable.Columns.Add("LastOccurrenceTime", typeof(DateTime));
		this.errorsTable.Columns.Add("Duration", typeof(double)); //double so we can separate ms by a decimal
		this.errorsTable.Columns.Add("Occurrences", typeof(int));
		this.errorsTable.Columns.Add("Active", typeof(bool));
		this.errorsTable.Columns.Add("Supports", typeof(string));

		// updateErrorRow looks rows up by this key, so each location and type pair maps to a
		// single row.
		this.errorsTable.PrimaryKey = new DataColumn[] { this.errorsTable.Columns["LocationId"], this.errorsTable.Columns["TypeId"] };
	}

	private string getHeaderText()
	{
		// Exactly one entry gives the singular; zero or several give "errors".
		string errorSuffix = this.errorLogEntries.Count == 1 ? "error" : "errors";
		string retValue = string.Format(
			this.headerText,
			this.errorLogEntries.Count,
			errorSuffix);
		return retValue;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.errorsGrid != null)
			{
				this.errorsGrid.Dispose();
				this.errorsGrid = null;
			}

			if (this.errorsTable != null)
			{
				this.errorsTable.Dispose();
				this.errorsTable = null;
			}

			// Loops backwards because clearing Parent removes the control from Controls and shifts
			// the later indices.
			int count = this.Controls.Count - 1;
			for (; count >= 0; count--)
			{
				Control control = this.Controls[count];
				control.Parent = null;
				control.Dispose();
			}
			this.Controls.Clear();

			if (this.node != null)
			{
				// Detaching here stops the node's TimeoutChanged from reaching a disposed form.
				this.node.TimeoutChanged -= this.timeout_TimeoutChanged;
				this.node = null;
			}

			if (this.components != null)
			{
				this.components.Dispose();
				this.components = null;
			}

			// File.Exists returns false for a null path, so this step is skipped when no config
			// was downloaded. Delete failures are swallowed.
			if (File.Exists(this.tempFilename))
			{
				try
				{
					File.Delete(this.tempFilename);
				}
				catch
				{ }
			}
		}

		base.Dispose(disposing);
	}

	private System.Windows.Forms.Panel WindowsFormsHostWatchDogPanel;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager;
	private Infragistics.Win.Misc.UltraButton closeButton;
	/// <summary>
	/// Starts enabled with a 1000 ms interval, and each tick requests a fresh read.
	/// </summary>
	private System.Windows.Forms.Timer timer;
	private LoadingOverlay waitingPanel;
	private System.Windows.Forms.Panel bottomPanel;
	private System.Windows.Forms.Panel headerSplitter;
	private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
	private Infragistics.Win.UltraWinForm.UltraFormDockArea leftHorizontalDockArea;
	private Infragistics.Win.UltraWinForm.UltraFormDockArea rightHorizontalDockArea;
	private Infragistics.Win.UltraWinForm.UltraFormDockArea topDockArea;
	private Infragistics.Win.UltraWinForm.UltraFormDockArea bottomHorizontalDockArea;
	private NORREFEN.Helper.GUI.HeaderPanel headerPanel;
	private Infragistics.Win.UltraWinGrid.UltraGrid errorsGrid;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea bottomToolbarDockArea;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea topToolbarDockArea;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea rightDockArea;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea leftDockArea;

	#region Component Designer generated code

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
		Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Clear");
		Infragistics.Win.UltraWinToolbars.ButtonTool clearButtonToolInstance = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear error");
		Infragistics.Win.UltraWinToolbars.ButtonTool clearButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear error");
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ErrorLogForm));
		this.WindowsFormsHostWatchDogPanel = new System.Windows.Forms.Panel();
		this.errorsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
		this.waitingPanel = new LoadingOverlay();
		this.leftDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.toolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
		this.rightDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.bottomToolbarDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.topToolbarDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.bottomPanel = new System.Windows.Forms.Panel();
		this.closeButton = new Infragistics.Win.Misc.UltraButton();
		this.headerSplitter = new System.Windows.Forms.Panel();
		this.timer = new System.Windows.Forms.Timer(this.components);
		this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
		this.leftHorizontalDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this.rightHorizontalDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this.topDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this.bottomHorizontalDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
		this.WindowsFormsHostWatchDogPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.errorsGrid)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
		this.bottomPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
		this.SuspendLayout();
		// 
		// WindowsFormsHostWatchDogPanel
		// 
		this.WindowsFormsHostWatchDogPanel.Controls.Add(this.errorsGrid);
		this.WindowsFormsHostWatchDogPanel.Controls.Add(this.waitingPanel);
		this.WindowsFormsHostWatchDogPanel.Controls.Add(this.leftDockArea);
		this.WindowsFormsHostWatchDogPanel.Controls.Add(this.rightDockArea);
		this.WindowsFormsHostWatchDogPanel.Controls.Add(this.bottomToolbarDockArea);
		this.WindowsFormsHostWatchDogPanel.Controls.Add(this.topToolbarDockArea);
		this.WindowsFormsHostWatchDogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.WindowsFormsHostWatchDogPanel.Location = new System.Drawing.Point(8, 102);
		this.WindowsFormsHostWatchDogPanel.Name = "panel1";
		this.WindowsFormsHostWatchDogPanel.Size = new System.Drawing.Size(884, 334);
		this.WindowsFormsHostWatchDogPanel.TabIndex = 0;
		// 
		// errorsGrid
		// 
		this.errorsGrid.Cursor = System.Windows.Forms.Cursors.Hand;
		appearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
		this.errorsGrid.DisplayLayout.Appearance = appearance;
		this.errorsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
		ultraGridBand.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
		this.errorsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand);
		this.errorsGrid.DisplayLayout.MaxColScrollRegions = 1;
		this.errorsGrid.DisplayLayout.MaxRowScrollRegions = 1;
		this.errorsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
		this.errorsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
		this.errorsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		this.errorsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
		this.errorsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
		this.errorsGrid.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.False;
		this.errorsGrid.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
		this.errorsGrid.DisplayLayout.Override.FilterOperatorLocation = Infragistics.Win.UltraWinGrid.FilterOperatorLocation.Hidden;
		this.errorsGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
		this.errorsGrid.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.FixOrder;
		this.errorsGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
		this.errorsGrid.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.AppearancesOnly;
		this.errorsGrid.DisplayLayout.Override.RowFilterMode = Infragistics.Win.UltraWinGrid.RowFilterMode.AllRowsInBand;
		this.errorsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
		this.errorsGrid.DisplayLayout.Override.RowSelectorWidth = 1;
		this.errorsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
		this.errorsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
		this.errorsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
		this.errorsGrid.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.TemplateAddRow;
		this.errorsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
		this.errorsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
		this.errorsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
		this.errorsGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
		this.errorsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.errorsGrid.Location = new System.Drawing.Point(0, 25);
		this.errorsGrid.Name = "errorsGrid";
		this.errorsGrid.Size = new System.Drawing.Size(884, 309);
		this.errorsGrid.TabIndex = 18;
		this.errorsGrid.InitializeLayout += this.errorsGrid_InitializeLayout;
		this.errorsGrid.InitializeRow += this.errorsGrid_InitializeRow;
		// 
		// waitingPanel
		// 
		this.waitingPanel.Alpha = 180;
		this.waitingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.waitingPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.waitingPanel.Location = new System.Drawing.Point(0, 25);
		this.waitingPanel.Message = "Clearing Error Logs...";
		this.waitingPanel.Name = "waitingPanel";
		this.waitingPanel.Size = new System.Drawing.Size(884, 309);
		this.waitingPanel.TabIndex = 12;
		this.waitingPanel.Visible = false;
		// 
		// leftDockArea
		// 
		this.leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.leftDockArea.BackColor = System.Drawing.SystemColors.Control;
		this.leftDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
		this.leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.leftDockArea.Location = new System.Drawing.Point(0, 25);
		this.leftDockArea.Name = "leftDockArea";
		this.leftDockArea.Size = new System.Drawing.Size(0, 309);
		this.leftDockArea.ToolbarsManager = this.toolbarsManager;
		// 
		// toolbarsManager
		// 
		this.toolbarsManager.DesignerFlags = 0;
		this.toolbarsManager.DockWithinContainer = this.WindowsFormsHostWatchDogPanel;
		this.toolbarsManager.LockToolbars = true;
		this.toolbarsManager.Office2007UICompatibility = false;
		this.toolbarsManager.Ribbon.AllowAutoHide = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.Default;
		this.toolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
		this.toolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
		this.toolbarsManager.ShowFullMenusDelay = 500;
		ultraToolbar2.DockedColumn = 0;
		ultraToolbar2.DockedRow = 0;
		ultraToolbar2.FloatingLocation = new System.Drawing.Point(194, 334);
		ultraToolbar2.FloatingSize = new System.Drawing.Size(131, 24);
		clearButtonToolInstance.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
		clearButtonToolInstance.InstanceProps.IsFirstInGroup = true;
		ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
        clearButtonToolInstance});
		ultraToolbar2.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar2.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar2.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar2.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar2.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar2.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
		ultraToolbar2.Text = "TeachModeToolbar";
		this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
        ultraToolbar2});
		appearance2.Image = UiResources.Clear_16x16;
		clearButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
		clearButtonTool.SharedPropsInternal.Caption = "Clear error log";
		clearButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
		this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
        clearButtonTool});
		this.toolbarsManager.ToolClick += this.toolbarsManager_ToolClick;
		// 
		// rightDockArea
		// 
		this.rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.rightDockArea.BackColor = System.Drawing.SystemColors.Control;
		this.rightDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
		this.rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.rightDockArea.Location = new System.Drawing.Point(884, 25);
		this.rightDockArea.Name = "rightDockArea";
		this.rightDockArea.Size = new System.Drawing.Size(0, 309);
		this.rightDockArea.ToolbarsManager = this.toolbarsManager;
		// 
		// bottomToolbarDockArea
		// 
		this.bottomToolbarDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.bottomToolbarDockArea.BackColor = System.Drawing.SystemColors.Control;
		this.bottomToolbarDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
		this.bottomToolbarDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.bottomToolbarDockArea.Location = new System.Drawing.Point(0, 334);
		this.bottomToolbarDockArea.Name = "bottomToolbarDockArea";
		this.bottomToolbarDockArea.Size = new System.Drawing.Size(884, 0);
		this.bottomToolbarDockArea.ToolbarsManager = this.toolbarsManager;
		// 
		// topToolbarDockArea
		// 
		this.topToolbarDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.topToolbarDockArea.BackColor = System.Drawing.SystemColors.Control;
		this.topToolbarDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
		this.topToolbarDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.topToolbarDockArea.Location = new System.Drawing.Point(0, 0);
		this.topToolbarDockArea.Name = "topToolbarDockArea";
		this.topToolbarDockArea.Size = new System.Drawing.Size(884, 25);
		this.topToolbarDockArea.ToolbarsManager = this.toolbarsManager;
		// 
		// bottomPanel
		// 
		this.bottomPanel.Controls.Add(this.closeButton);
		this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.bottomPanel.Location = new System.Drawing.Point(8, 437);
		this.bottomPanel.Name = "bottomPanel";
		this.bottomPanel.Padding = new System.Windows.Forms.Padding(12);
		this.bottomPanel.Size = new System.Drawing.Size(884, 55);
		this.bottomPanel.TabIndex = 13;
		// 
		// closeButton
		// 
		this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.closeButton.Location = new System.Drawing.Point(794, 15);
		this.closeButton.Name = "closeButton";
		this.closeButton.Size = new System.Drawing.Size(75, 25);
		this.closeButton.TabIndex = 7;
		this.closeButton.Text = "Close";
		this.closeButton.Click += this.closeButton_Click;
		// 
		// headerSplitter
		// 
		this.headerSplitter.BackColor = System.Drawing.Color.Gray;
		this.headerSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.headerSplitter.Location = new System.Drawing.Point(8, 436);
		this.headerSplitter.Name = "headerSplitter";
		this.headerSplitter.Size = new System.Drawing.Size(884, 1);
		this.headerSplitter.TabIndex = 0;
		// 
		// timer
		// 
		this.timer.Enabled = true;
		this.timer.Interval = 1000;
		this.timer.Tick += this.timer_Tick;
		// 
		// ultraFormManager1
		// 
		this.ultraFormManager1.Form = this;
		// 
		// leftHorizontalDockArea
		// 
		this.leftHorizontalDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.leftHorizontalDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this.leftHorizontalDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
		this.leftHorizontalDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.leftHorizontalDockArea.FormManager = this.ultraFormManager1;
		this.leftHorizontalDockArea.InitialResizeAreaExtent = 8;
		this.leftHorizontalDockArea.Location = new System.Drawing.Point(0, 32);
		this.leftHorizontalDockArea.Name = "leftHorizontalDockArea";
		this.leftHorizontalDockArea.Size = new System.Drawing.Size(8, 460);
		// 
		// rightHorizontalDockArea
		// 
		this.rightHorizontalDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.rightHorizontalDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this.rightHorizontalDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
		this.rightHorizontalDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.rightHorizontalDockArea.FormManager = this.ultraFormManager1;
		this.rightHorizontalDockArea.InitialResizeAreaExtent = 8;
		this.rightHorizontalDockArea.Location = new System.Drawing.Point(892, 32);
		this.rightHorizontalDockArea.Name = "rightHorizontalDockArea";
		this.rightHorizontalDockArea.Size = new System.Drawing.Size(8, 460);
		// 
		// topDockArea
		// 
		this.topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.topDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this.topDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
		this.topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.topDockArea.FormManager = this.ultraFormManager1;
		this.topDockArea.Location = new System.Drawing.Point(0, 0);
		this.topDockArea.Name = "topDockArea";
		this.topDockArea.Size = new System.Drawing.Size(900, 32);
		// 
		// bottomHorizontalDockArea
		// 
		this.bottomHorizontalDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.bottomHorizontalDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this.bottomHorizontalDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
		this.bottomHorizontalDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.bottomHorizontalDockArea.FormManager = this.ultraFormManager1;
		this.bottomHorizontalDockArea.InitialResizeAreaExtent = 8;
		this.bottomHorizontalDockArea.Location = new System.Drawing.Point(0, 492);
		this.bottomHorizontalDockArea.Name = "bottomHorizontalDockArea";
		this.bottomHorizontalDockArea.Size = new System.Drawing.Size(900, 8);
		// 
		// headerPanel
		// 
		this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
		this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.headerPanel.Caption = "Error Log";
		this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.headerPanel.Font = new System.Drawing.Font("Tw Cen MT", 20F);
		this.headerPanel.Location = new System.Drawing.Point(8, 32);
		this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
		this.headerPanel.Name = "headerPanel";
		this.headerPanel.Size = new System.Drawing.Size(884, 70);
		this.headerPanel.TabIndex = 17;
		// 
		// ErrorLogForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.closeButton;
		this.ClientSize = new System.Drawing.Size(900, 500);
		this.Controls.Add(this.WindowsFormsHostWatchDogPanel);
		this.Controls.Add(this.headerSplitter);
		this.Controls.Add(this.bottomPanel);
		this.Controls.Add(this.headerPanel);
		this.Controls.Add(this.leftHorizontalDockArea);
		this.Controls.Add(this.rightHorizontalDockArea);
		this.Controls.Add(this.topDockArea);
		this.Controls.Add(this.bottomHorizontalDockArea);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MinimumSize = new System.Drawing.Size(400, 400);
		this.Name = "errorsDialog";
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Error Log";
		this.Load += this.ErrorLogForm_Load;
		this.WindowsFormsHostWatchDogPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.errorsGrid)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
		this.bottomPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
		this.ResumeLayout(false);
	}

	#endregion Component Designer generated code
}
