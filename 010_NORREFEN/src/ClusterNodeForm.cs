/*
 * Shows one cluster node's error log in a grid and turns the numeric location and type ids into
 * readable texts, using a configuration file fetched from the node over FTP. When the form loads,
 * it looks up the configuration entry whose name matches the one given at construction, downloads
 * that file to the temp folder in the background, loads it into the fault-memory lookup and then
 * fills the grid. Outside code feeds new entries through ErrorLogEntries and answers the
 * ReadRequested and ClearRequested events, which a one-second timer and the clear button raise.
 * The node's timeout state switches polling and the wait overlay on and off, and Dispose deletes
 * the temp file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Data.PowerboxManagement.Ftp;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Elements;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

internal class ClusterNodeForm : BusyForm
{
	private FaultMemoryLookup faultMemoryLookup;
	private IdentifiedClusterNode node;
	private DataTable errorLogTable;
	private string configName;
	private string localConfigPath;
	private bool configurationLoaded;
	private List<ErrorLogEntry> errorLogEntries;
	private List<ConfigEntry> configEntries;
	private string host;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel gridPanel;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager;
	private Infragistics.Win.Misc.UltraButton closeButton;
	private System.Windows.Forms.Timer refreshTimer;
	private OverlayMessageControl waitIndicator;
	private System.Windows.Forms.Panel bottomPanel;
	private System.Windows.Forms.Panel separatorPanel;
	private Infragistics.Win.UltraWinForm.UltraFormManager formManager;
	private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaLeft;
	private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaRight;
	private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaTop;
	private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaBottom;
	private NORREFEN.Helper.GUI.HeaderPanel headerPanel;
	private Infragistics.Win.UltraWinGrid.UltraGrid errorLogGrid;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea toolbarsDockAreaBottom;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea toolbarsDockAreaTop;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea toolbarsDockAreaRight;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea toolbarsDockAreaLeft;
	/// <summary>
	/// Formatted in two stages: the constructor fills {0}, {1} and {2} and turns the escaped {{0}}
	/// {{1}} into {0} {1}, which BuildCaption fills later; for a node named PB1 with 3 entries the
	/// caption becomes "PB1 - error log: 3 entries recorded".
	/// </summary>
	private string captionFormat = "{0} - {1}: {{0}} {{1}} {2}";

	public List<ErrorLogEntry> ErrorLogEntries
	{
		get
		{
			return this.errorLogEntries;
		}
		set
		{
			// The grid is only refreshed once the configuration is loaded, because new rows need
			// lookup texts; before that, the end of DownloadConfiguration does the first fill from
			// whatever list is stored here.
			this.errorLogEntries = value;
			if (this.configurationLoaded)
			{
				this.errorLogRegionToolStripMenuItem_Click(this, System.EventArgs.Empty);
			}
		}
	}

	public List<ConfigEntry> ConfigEntries
	{
		// Read only in the Load handler, so the list must be assigned before the form is shown.
		private get
		{
			return this.configEntries;
		}
		set
		{
			this.configEntries = value;
		}
	}

	public string Host
	{
		get
		{
			return this.host;
		}
		private set
		{
			this.host = value;
		}
	}

	public event EventHandler ReadRequested;

	private void OnReadRequested()
	{
		if (this.ReadRequested != null)
		{
			this.ReadRequested(this, System.EventArgs.Empty);
		}
	}

	public event EventHandler ClearRequested;

	private void OnClearRequested()
	{
		if (this.ClearRequested != null)
		{
			this.ClearRequested(this, System.EventArgs.Empty);
		}
	}

	/// <summary>
	/// The handler added to TimeoutChanged here is removed again in Dispose; the caption format is
	/// completed once here and never rebuilt.
	/// </summary>
	public ClusterNodeForm(IdentifiedClusterNode node, List<ErrorLogEntry> errorLogEntries, ConfigEntry currentConfigEntry)
	{
		if (node == null)
		{
			throw new System.ArgumentNullException("node");
		}
		if (errorLogEntries == null)
		{
			throw new System.ArgumentNullException("errorLogEntries");
		}
		this.InitializeComponent();
		this.node = node;
		this.Host = node.ClusterNodeId.Address.ToString();
		this.configName = currentConfigEntry.ConfigName;
		this.node.TimeoutChanged += this.Node_TimeoutChanged;
		this.errorLogEntries = errorLogEntries;
		this.captionFormat = string.Format(this.captionFormat, ConfigurationHelper.FindPbxNameByAddress(this.node.ClusterNodeId.Address), "error log", "recorded");
		this.headerPanel.Caption = this.BuildCaption();
	}

	/// <summary>
	/// Only the cmdClear tool raises ClearRequested; the subscriber does the clearing and reports
	/// back through OnClearErrorLogResult.
	/// </summary>
	private void overviewToolStripMenuItem_Click(object a, ToolClickEventArgs b)
	{
		if (b.Tool.Key == "cmdClear")
		{
			this.OnClearRequested();
		}
	}

	/// <summary>
	/// Runs when the table is bound; the column keys must match those created in
	/// CreateErrorLogTable, and the two id columns stay hidden because they serve only as the row
	/// key.
	/// </summary>
	private void errorLogGrid_InitializeLayout(object a, InitializeLayoutEventArgs b)
	{
		if (b.Layout.Bands.Count != 0)
		{
			b.Layout.SelectionOverlayColor = System.Drawing.SystemColors.Highlight;
			b.Layout.SelectionOverlayBorderColor = System.Drawing.SystemColors.Highlight;
			b.Layout.SelectionOverlayBorderThickness = 1;
			b.Layout.Bands[0].Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
			b.Layout.Bands[0].Override.SelectedAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
			b.Layout.Bands[0].Columns["LocationId"].Hidden = true;
			b.Layout.Bands[0].Columns["TypeId"].Hidden = true;
			b.Layout.Bands[0].Columns["Location"].MinWidth = 30;
			b.Layout.Bands[0].Columns["Location"].MaxWidth = 200;
			b.Layout.Bands[0].Columns["CanType"].MaxWidth = 200;
			b.Layout.Bands[0].Columns["ErrorLogCodeAbbreviationKey"].Width = 115;
			b.Layout.Bands[0].Columns["Occurrences"].MinWidth = 30;
			b.Layout.Bands[0].Columns["Occurrences"].MaxWidth = 150;
			b.Layout.Bands[0].Columns["FirstOccurrenceTime"].MinWidth = 30;
			b.Layout.Bands[0].Columns["FirstOccurrenceTime"].MaxWidth = 150;
			b.Layout.Bands[0].Columns["FirstOccurrenceTime"].Format = "yyyy-MM-dd HH:mm:ss";
			b.Layout.Bands[0].Columns["Duration"].Format = "0.000";
			b.Layout.Bands[0].Columns["Duration"].FormatInfo = System.Globalization.CultureInfo.InvariantCulture;
			b.Layout.Bands[0].Columns["Duration"].MinWidth = 30;
			b.Layout.Bands[0].Columns["Duration"].MaxWidth = 150;
			b.Layout.Bands[0].Columns["Duration"].Width = 70;
			b.Layout.Bands[0].Columns["FirstOccurrenceTime"].Width = 115;
			b.Layout.Bands[0].Columns["CanType"].Width = 115;
			b.Layout.Bands[0].Columns["CanType"].MinWidth = 30;
			b.Layout.Bands[0].Columns["Occurrences"].Width = 80;
			b.Layout.Bands[0].Columns["Active"].Width = 38;
			b.Layout.Bands[0].Columns["Active"].MinWidth = 38;
			b.Layout.Bands[0].Columns["Active"].MaxWidth = 150;
			b.Layout.Bands[0].Columns["Duration"].Header.Caption = "Duration [s]";
			return;
		}
	}

	/// <summary>
	/// Disables every visible cell, so rows can be selected and filtered but not edited.
	/// </summary>
	private void errorLogGrid_InitializeRow(object a, InitializeRowEventArgs b)
	{
		b.Row.Cells["CanType"].Activation = Activation.Disabled;
		b.Row.Cells["Location"].Activation = Activation.Disabled;
		b.Row.Cells["ErrorLogCodeAbbreviationKey"].Activation = Activation.Disabled;
		b.Row.Cells["FirstOccurrenceTime"].Activation = Activation.Disabled;
		b.Row.Cells["Duration"].Activation = Activation.Disabled;
		b.Row.Cells["Occurrences"].Activation = Activation.Disabled;
		b.Row.Cells["Active"].Activation = Activation.Disabled;
	}

	private void AlarmLogViewer_Load(object a, System.EventArgs b)
	{
		this.faultMemoryLookup = new FaultMemoryLookup();
		ConfigEntry configEntry = this.ConfigEntries.FirstOrDefault((ConfigEntry entry) => entry.ConfigName == this.configName);
		if (configEntry != null)
		{
			// The same path is read by LoadConfiguration and deleted in Dispose; if no entry
			// matches, nothing is downloaded, configurationLoaded stays false and the grid is
			// never filled.
			this.localConfigPath = Path.Combine(Path.GetTempPath(), this.configName);
			string configFile = new ConfigTriple(configEntry).ConfigFile;
			this.DownloadConfiguration(this.Host, configFile, this.localConfigPath);
		}
	}

	private void closeButton_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// With the 1000 ms interval set in InitializeComponent, a read is requested every second while
	/// the timer is enabled.
	/// </summary>
	private void refreshTimer_Tick(object sender, System.EventArgs e)
	{
		this.OnReadRequested();
	}

	/// <summary>
	/// May be raised off the UI thread, so it re-posts itself before touching controls; a timeout
	/// shows the overlay and stops polling, and polling only resumes once the node has an
	/// identification again, otherwise the state is left as it is.
	/// </summary>
	private void Node_TimeoutChanged(object a, System.EventArgs b)
	{
		if (this.node == null)
		{
			return;
		}
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action(() => this.Node_TimeoutChanged(a, b)));
			return;
		}
		if (this.node.Timeout)
		{
			this.waitIndicator.Visible = true;
			this.refreshTimer.Enabled = false;
			return;
		}
		if (this.node.Identification != null)
		{
			this.waitIndicator.Visible = false;
			this.refreshTimer.Enabled = true;
		}
	}

	/// <summary>
	/// Always returns true at once; the real outcome arrives later, either as an error box or as a
	/// loaded configuration and filled grid, both marshalled to the UI thread with Invoke.
	/// </summary>
	private bool DownloadConfiguration(string host, string orgPath, string dstPath)
	{
		this.RunInBackground(new Action(() =>
		{
			this.BeginAction();
			string text = null;
			string details = null;
			try
			{
				if (!FtpFileManagement.DownloadFile(host, "fleet", orgPath, dstPath))
				{
					text = "Could not download the configuration file.";
				}
			}
			catch (System.Exception ex)
			{
				text = "The operation failed.";
				details = ex.ToString();
			}
			this.EndAction();
			if (text != null)
			{
				// The detail section is requested only when an exception supplied details; a plain
				// false from DownloadFile shows the short text alone.
				this.Invoke(new Action(() => CustomMessageBox.Show(WindowType.Detailed, HeaderImage.Error, text, details, false, (details != null) ? true : false)));
				return;
			}
			this.Invoke(new Action(() =>
			{
				this.LoadConfiguration();
				this.errorLogRegionToolStripMenuItem_Click(this, System.EventArgs.Empty);
			}));
		}));
		return true;
	}

	private void LoadConfiguration()
	{
		// Uses the client element whose Id equals the node's id; a node with the unassigned id
		// falls back to the element with Id 1.
		if (this.node.ClusterNodeId.Id != ClusterNodeId.UnassignedId)
		{
			SelraTorClient configuration = (from x in SelraTorElements.Deserialize(this.localConfigPath).ElementClients
			where x.Id == this.node.ClusterNodeId.Id
			select x).FirstOrDefault<SelraTorClient>();
			this.faultMemoryLookup.Load(configuration);
		}
		else
		{
			SelraTorClient configuration = (from x in SelraTorElements.Deserialize(this.localConfigPath).ElementClients
			where x.Id == 1
			select x).FirstOrDefault<SelraTorClient>();
			this.faultMemoryLookup.Load(configuration);
		}
		// Set last, so the ErrorLogEntries setter starts refreshing only after the lookup holds
		// data.
		this.configurationLoaded = true;
	}

	/// <summary>
	/// A read is requested whether or not clearing succeeded, so the grid shows the node's actual
	/// state.
	/// </summary>
	public void OnClearErrorLogResult(ClearErrorLogResultReceivedEventArgs e)
	{
		if (!e.Success)
		{
			CustomMessageBox.Show(WindowType.Basic, HeaderImage.Error, "Clearing the error log failed.", null, false, false);
		}
		this.OnReadRequested();
	}

	/// <summary>
	/// Brings the table in line with errorLogEntries: rows are found or added by (LocationId,
	/// TypeId), and untouched rows are removed afterwards; with rows (1,2),(3,4) and entries
	/// (3,4),(5,6), row (3,4) is updated, (5,6) added and (1,2) removed.
	/// </summary>
	private void errorLogRegionToolStripMenuItem_Click(object a, System.EventArgs b)
	{
		if (this.errorLogTable == null)
		{
			this.CreateErrorLogTable();
		}
		this.errorLogGrid.BeginUpdate();
		List<DataRow> list = new List<DataRow>();
		foreach (ErrorLogEntry entry in this.errorLogEntries)
		{
			DataRow dataRow = this.GetOrAddRow(entry);
			if (dataRow != null)
			{
				list.Add(dataRow);
			}
		}
		List<DataRow> rowsToRemove = new List<DataRow>();
		foreach (DataRow row in this.errorLogTable.Rows)
		{
			if (!list.Contains(row))
			{
				rowsToRemove.Add(row);
			}
		}
		foreach (DataRow row in rowsToRemove)
		{
			this.errorLogTable.Rows.Remove(row);
		}
		// The data source is bound only once, so later refreshes keep the grid's sort, filter and
		// layout.
		if (this.errorLogGrid.DataSource == null)
		{
			this.errorLogGrid.DataSource = this.errorLogTable;
		}
		this.errorLogGrid.EndUpdate();
		this.headerPanel.Caption = this.BuildCaption();
	}

	/// <summary>
	/// Null entries return null and are dropped from the table; two entries with the same key share
	/// one row, and the later entry's values win.
	/// </summary>
	private DataRow GetOrAddRow(ErrorLogEntry a)
	{
		if (a == null)
		{
			return null;
		}
		DataRow dataRow = this.errorLogTable.Rows.Find(new object[]
		{
			a.LocationId,
			a.TypeId
		});
		// An existing row only gets its changing fields updated; its texts are not looked up
		// again.
		if (dataRow != null)
		{
			dataRow["FirstOccurrenceTime"] = a.FirstOccurrenceTime;
			dataRow["Duration"] = this.ToSeconds(a.Duration);
			dataRow["Occurrences"] = a.Occurrences;
			dataRow["Active"] = a.Active;
			return dataRow;
		}
		string locationText = this.faultMemoryLookup.GetLocationText(a.LocationId);
		string typeText = this.faultMemoryLookup.GetTypeText(a.TypeId);
		string errorText = this.faultMemoryLookup.GetErrorText(a.TypeId, a.LocationId);
		// The value order must match the column order in CreateErrorLogTable.
		return this.errorLogTable.Rows.Add(new object[]
		{
			a.LocationId,
			a.TypeId,
			locationText,
			typeText,
			a.FirstOccurrenceTime,
			this.ToSeconds(a.Duration),
			a.Occurrences,
			a.Active,
			errorText
		});
	}

	/// <summary>
	/// Divides by 1000, so 1500 becomes 1.5 and shows as 1.500 under the grid's "0.000" format.
	/// </summary>
	private double ToSeconds(int a)
	{
		return (double)a / 1000.0;
	}

	private void CreateErrorLogTable()
	{
		this.errorLogTable = new DataTable("ErrorLog");
		this.errorLogTable.Locale = CultureInfo.InvariantCulture;
		this.errorLogTable.Columns.Add("LocationId", typeof(ushort));
		this.errorLogTable.Columns.Add("TypeId", typeof(ushort));
		this.errorLogTable.Columns.Add("Location", typeof(string));
		this.errorLogTable.Columns.Add("CanType", typeof(string));
		this.errorLogTable.Columns.Add("FirstOccurrenceTime", typeof(System.DateTime));
		this.errorLogTable.Columns.Add("Duration", typeof(double));
		this.errorLogTable.Columns.Add("Occurrences", typeof(int));
		this.errorLogTable.Columns.Add("Active", typeof(bool));
		this.errorLogTable.Columns.Add("ErrorLogCodeAbbreviationKey", typeof(string));
		// The two-column key lets GetOrAddRow use Rows.Find; adding a second row with the same key
		// throws a ConstraintException.
		this.errorLogTable.PrimaryKey = new DataColumn[]
		{
			this.errorLogTable.Columns["LocationId"],
			this.errorLogTable.Columns["TypeId"]
		};
	}

	/// <summary>
	/// Counts the list, not the table rows, so null entries are included in the number.
	/// </summary>
	private string BuildCaption()
	{
		return string.Format(this.captionFormat, this.errorLogEntries.Count, (this.errorLogEntries.Count == 1) ? "entry" : "entries");
	}

	/// <summary>
	/// Removing the TimeoutChanged handler stops the node from calling into a disposed form; a
	/// failure to delete the temp file is ignored so that closing still finishes.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.node != null)
			{
				this.node.TimeoutChanged -= this.Node_TimeoutChanged;
				this.node = null;
			}
			if (this.components != null)
			{
				this.components.Dispose();
				this.components = null;
			}
			if (this.errorLogTable != null)
			{
				this.errorLogTable.Dispose();
				this.errorLogTable = null;
			}
			if (this.errorLogGrid != null)
			{
				this.errorLogGrid.Dispose();
				this.errorLogGrid = null;
			}
			for (int i = this.Controls.Count - 1; i >= 0; i--)
			{
				Control control = this.Controls[i];
				control.Parent = null;
				control.Dispose();
			}
			this.Controls.Clear();
			if (File.Exists(this.localConfigPath))
			{
				try
				{
					File.Delete(this.localConfigPath);
				}
				catch
				{
				}
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Two ButtonTool objects share the key cmdClear: the one placed on the toolbar is the
	/// instance, and the one added to the manager's tool list holds the shared caption, image and
	/// Ctrl+D shortcut.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
		UltraGridBand ultraGridBand = new UltraGridBand("", -1);
		UltraToolbar ultraToolbar = new UltraToolbar("ErrorLogToolbar");
		ButtonTool buttonTool = new ButtonTool("cmdClear");
		ButtonTool buttonTool2 = new ButtonTool("cmdClear");
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ClusterNodeForm));
		this.gridPanel = new System.Windows.Forms.Panel();
		this.errorLogGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
		this.waitIndicator = new OverlayMessageControl();
		this.toolbarsDockAreaLeft = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.toolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
		this.toolbarsDockAreaRight = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
		this.bottomPanel = new System.Windows.Forms.Panel();
		this.closeButton = new Infragistics.Win.Misc.UltraButton();
		this.formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
		this.formDockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this.formDockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this.formDockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this.formDockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this.refreshTimer = new System.Windows.Forms.Timer(this.components);
		this.separatorPanel = new System.Windows.Forms.Panel();
		this.toolbarsDockAreaBottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.toolbarsDockAreaTop = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.gridPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.errorLogGrid)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
		this.bottomPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.formManager)).BeginInit();
		this.SuspendLayout();

		this.gridPanel.Controls.Add(this.waitIndicator);
		this.gridPanel.Controls.Add(this.errorLogGrid);
		this.gridPanel.Controls.Add(this.toolbarsDockAreaLeft);
		this.gridPanel.Controls.Add(this.toolbarsDockAreaRight);
		this.gridPanel.Controls.Add(this.toolbarsDockAreaBottom);
		this.gridPanel.Controls.Add(this.toolbarsDockAreaTop);
		this.gridPanel.Cursor = System.Windows.Forms.Cursors.Default;
		this.gridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.gridPanel.Location = new System.Drawing.Point(8, 102);
		this.gridPanel.Name = "panErrorLog";
		this.gridPanel.Size = new System.Drawing.Size(884, 334);
		this.gridPanel.TabIndex = 0;

		this.errorLogGrid.Cursor = System.Windows.Forms.Cursors.Hand;
		appearance.TextTrimming = Infragistics.Win.TextTrimming.Word;
		this.errorLogGrid.DisplayLayout.Appearance = appearance;
		ultraGridBand.Override.CellClickAction = CellClickAction.Edit;
		this.errorLogGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand);
		this.errorLogGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
		this.errorLogGrid.DisplayLayout.MaxColScrollRegions = 1;
		this.errorLogGrid.DisplayLayout.MaxRowScrollRegions = 1;
		this.errorLogGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
		this.errorLogGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		this.errorLogGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
		this.errorLogGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
		this.errorLogGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
		this.errorLogGrid.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.False;
		this.errorLogGrid.DisplayLayout.Override.FilterOperatorLocation = FilterOperatorLocation.Hidden;
		this.errorLogGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
		this.errorLogGrid.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
		this.errorLogGrid.DisplayLayout.Override.FixedRowSortOrder = FixedRowSortOrder.FixOrder;
		this.errorLogGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
		this.errorLogGrid.DisplayLayout.Override.RowFilterAction = RowFilterAction.HideFilteredOutRows;
		this.errorLogGrid.DisplayLayout.Override.RowFilterMode = RowFilterMode.AllRowsInBand;
		this.errorLogGrid.DisplayLayout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.ColumnChooserButton;
		this.errorLogGrid.DisplayLayout.Override.RowSelectorWidth = 1;
		this.errorLogGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
		this.errorLogGrid.DisplayLayout.Override.SelectTypeCell = SelectType.Single;
		this.errorLogGrid.DisplayLayout.Override.SelectTypeRow = SelectType.ExtendedAutoDrag;
		this.errorLogGrid.DisplayLayout.Override.SpecialRowSeparator = SpecialRowSeparator.TemplateAddRow;
		this.errorLogGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
		this.errorLogGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
		this.errorLogGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
		this.errorLogGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
		this.errorLogGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.errorLogGrid.Location = new System.Drawing.Point(0, 25);
		this.errorLogGrid.Name = "ulgErrorLog";
		this.errorLogGrid.Size = new System.Drawing.Size(884, 309);
		this.errorLogGrid.TabIndex = 18;
		this.errorLogGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.errorLogGrid_InitializeRow);
		this.errorLogGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.errorLogGrid_InitializeLayout);

		this.waitIndicator.Alpha = 180;
		this.waitIndicator.Dock = System.Windows.Forms.DockStyle.Fill;
		this.waitIndicator.Font = new System.Drawing.Font("Segoe UI", 21.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		this.waitIndicator.Location = new System.Drawing.Point(0, 25);
		this.waitIndicator.Message = "Loading Local Data";
		this.waitIndicator.Name = "WaitIndicator";
		this.waitIndicator.Size = new System.Drawing.Size(884, 309);
		this.waitIndicator.TabIndex = 12;
		this.waitIndicator.Visible = false;
		this.refreshTimer.Enabled = true;
		this.refreshTimer.Interval = 1000;
		this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);

		this.toolbarsDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.toolbarsDockAreaLeft.BackColor = System.Drawing.SystemColors.Control;
		this.toolbarsDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
		this.toolbarsDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
		this.toolbarsDockAreaLeft.Location = new System.Drawing.Point(0, 25);
		this.toolbarsDockAreaLeft.Name = "RightColumnArea";
		this.toolbarsDockAreaLeft.Size = new System.Drawing.Size(0, 309);
		this.toolbarsDockAreaLeft.ToolbarsManager = this.toolbarsManager;
		this.toolbarsManager.DesignerFlags = 0;
		this.toolbarsManager.DockWithinContainer = this.gridPanel;
		this.toolbarsManager.LockToolbars = true;
		this.toolbarsManager.Office2007UICompatibility = false;
		this.toolbarsManager.Ribbon.AllowAutoHide = Infragistics.Win.DefaultableBoolean.False;
		this.toolbarsManager.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.Default;
		this.toolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
		this.toolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
		this.toolbarsManager.ShowFullMenusDelay = 500;
		ultraToolbar.DockedColumn = 0;
		ultraToolbar.DockedRow = 0;
		ultraToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[]
		{
			buttonTool
		});
		ultraToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
		ultraToolbar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
		ultraToolbar.FloatingLocation = new System.Drawing.Point(194, 334);
		ultraToolbar.FloatingSize = new System.Drawing.Size(131, 24);
		ultraToolbar.Text = "ErrorLogToolbar";
		this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[]
		{
			ultraToolbar
		});
		buttonTool.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
		buttonTool.InstanceProps.IsFirstInGroup = true;
		appearance2.Image = UiResources.Clear_16x16;
		buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
		buttonTool2.SharedPropsInternal.Caption = "Clear error entries";
		buttonTool2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
		this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[]
		{
			buttonTool2
		});
		this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.overviewToolStripMenuItem_Click);

		this.toolbarsDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.toolbarsDockAreaRight.BackColor = System.Drawing.SystemColors.Control;
		this.toolbarsDockAreaRight.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
		this.toolbarsDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
		this.toolbarsDockAreaRight.Location = new System.Drawing.Point(884, 25);
		this.toolbarsDockAreaRight.Name = "ultDockRight";
		this.toolbarsDockAreaRight.Size = new System.Drawing.Size(0, 309);
		this.toolbarsDockAreaRight.ToolbarsManager = this.toolbarsManager;

		this.toolbarsDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.toolbarsDockAreaBottom.BackColor = System.Drawing.SystemColors.Control;
		this.toolbarsDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
		this.toolbarsDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
		this.toolbarsDockAreaBottom.Location = new System.Drawing.Point(0, 334);
		this.toolbarsDockAreaBottom.Name = "ultToolbarsDockBottom";
		this.toolbarsDockAreaBottom.Size = new System.Drawing.Size(884, 0);
		this.toolbarsDockAreaBottom.ToolbarsManager = this.toolbarsManager;

		this.toolbarsDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.toolbarsDockAreaTop.BackColor = System.Drawing.SystemColors.Control;
		this.toolbarsDockAreaTop.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
		this.toolbarsDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
		this.toolbarsDockAreaTop.Location = new System.Drawing.Point(0, 0);
		this.toolbarsDockAreaTop.Name = "ultToolbarsDockTop";
		this.toolbarsDockAreaTop.Size = new System.Drawing.Size(884, 25);
		this.toolbarsDockAreaTop.ToolbarsManager = this.toolbarsManager;

		this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
		this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.headerPanel.Caption = "Error Log";
		this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.headerPanel.Font = new System.Drawing.Font("Segoe UI", 20f);
		this.headerPanel.Location = new System.Drawing.Point(8, 32);
		this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
		this.headerPanel.Name = "hdpErrorLog";
		this.headerPanel.Size = new System.Drawing.Size(884, 70);
		this.headerPanel.TabIndex = 17;

		this.bottomPanel.Controls.Add(this.closeButton);
		this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.bottomPanel.Location = new System.Drawing.Point(8, 437);
		this.bottomPanel.Name = "panBottom";
		this.bottomPanel.Padding = new System.Windows.Forms.Padding(12);
		this.bottomPanel.Size = new System.Drawing.Size(884, 55);
		this.bottomPanel.TabIndex = 13;
		this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.closeButton.Location = new System.Drawing.Point(794, 15);
		this.closeButton.Name = "ultClose";
		this.closeButton.Size = new System.Drawing.Size(75, 25);
		this.closeButton.TabIndex = 7;
		this.closeButton.Text = "&Close";
		this.closeButton.Click += new System.EventHandler(this.closeButton_Click);

		this.separatorPanel.BackColor = System.Drawing.Color.Gray;
		this.separatorPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.separatorPanel.Location = new System.Drawing.Point(8, 436);
		this.separatorPanel.Name = "panSeparator";
		this.separatorPanel.Size = new System.Drawing.Size(884, 1);
		this.separatorPanel.TabIndex = 0;

		this.formManager.Form = this;

		this.formDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.formDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this.formDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
		this.formDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
		this.formDockAreaLeft.FormManager = this.formManager;
		this.formDockAreaLeft.InitialResizeAreaExtent = 8;
		this.formDockAreaLeft.Location = new System.Drawing.Point(0, 32);
		this.formDockAreaLeft.Name = "ultDockLeft";
		this.formDockAreaLeft.Size = new System.Drawing.Size(8, 460);

		this.formDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.formDockAreaRight.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this.formDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
		this.formDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
		this.formDockAreaRight.FormManager = this.formManager;
		this.formDockAreaRight.InitialResizeAreaExtent = 8;
		this.formDockAreaRight.Location = new System.Drawing.Point(892, 32);
		this.formDockAreaRight.Name = "ultDockRight";
		this.formDockAreaRight.Size = new System.Drawing.Size(8, 460);

		this.formDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.formDockAreaTop.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this.formDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
		this.formDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
		this.formDockAreaTop.FormManager = this.formManager;
		this.formDockAreaTop.Location = new System.Drawing.Point(0, 0);
		this.formDockAreaTop.Name = "ultDockTop";
		this.formDockAreaTop.Size = new System.Drawing.Size(900, 32);

		this.formDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this.formDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this.formDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
		this.formDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
		this.formDockAreaBottom.FormManager = this.formManager;
		this.formDockAreaBottom.InitialResizeAreaExtent = 8;
		this.formDockAreaBottom.Location = new System.Drawing.Point(0, 492);
		this.formDockAreaBottom.Name = "ultDockBottom";
		this.formDockAreaBottom.Size = new System.Drawing.Size(900, 8);

		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.closeButton;
		this.ClientSize = new System.Drawing.Size(900, 500);
		this.Controls.Add(this.gridPanel);
		this.Controls.Add(this.separatorPanel);
		this.Controls.Add(this.bottomPanel);
		this.Controls.Add(this.headerPanel);
		this.Controls.Add(this.formDockAreaLeft);
		this.Controls.Add(this.formDockAreaRight);
		this.Controls.Add(this.formDockAreaTop);
		this.Controls.Add(this.formDockAreaBottom);
		this.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
		this.MinimumSize = new System.Drawing.Size(400, 400);
		this.Name = "AlarmLog";
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Power Box Error Log Viewer";
		this.Load += new System.EventHandler(this.AlarmLogViewer_Load);
		this.gridPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.errorLogGrid)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
		this.bottomPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.formManager)).EndInit();
		this.ResumeLayout(false);
	}
}
