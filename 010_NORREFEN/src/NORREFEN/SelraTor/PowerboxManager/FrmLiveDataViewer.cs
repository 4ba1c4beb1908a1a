/*
 * Shows live connector values of one cluster node in an editable grid and writes edited input
 * values back to the device. When the form loads, and whenever the engine reports a running
 * configuration, the configuration file is downloaded over FTP to the temp folder. It is then
 * deserialized and turned into a DataTable with one row per event-enabled connector, or one row
 * per connector and layer when the layer toggle is checked. While building rows, LoadVariables
 * fills two connector caches and a key-to-rows map. Incoming connector data is decoded through the
 * ID cache and written into the mapped rows, while edits on input rows are parsed in
 * OnUltraWinGridAfterCellUpdate and sent through the "-Out" cache. Event subscriptions made in the
 * constructor are removed in OnFormClosing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.Elements.Events;
using NORREFEN.Data.VCCCommunication.FileManagement;
using NORREFEN.Data.PowerboxManagement.Ftp;

namespace NORREFEN.SelraTor.PowerboxManager;

internal partial class FrmLiveDataViewer : FrmWorker
{
    #region [Column-Keys]

    /// <summary>
    /// These keys are both DataTable column names and grid column keys; DataTypeColumn and
    /// ConnectionStringColumn are hidden in OnUltraWinGridInitializeLayout but still drive editor
    /// choice and sending.
    /// </summary>
    private static readonly string FunctionBlockNameColumn = "FunctionBlockName";
    /// <summary>
    /// LoadVariables fills this column with the function block's catalogue name.
    /// </summary>
    private static readonly string FunctionBlockTypeColumn = "FunctionBlockGroupInstance";
    private static readonly string EventNameColumn = "EventName";
    private static readonly string ConnectorNameColumn = "ConnectorName";
    private static readonly string IsInputColumn = "IsInput";
    private static readonly string DataTypeColumn = "SelraTorDataType";
    private static readonly string ValueColumn = "EventValue";
    private static readonly string CommentColumn = "EventComment";
    private static readonly string ConnectionStringColumn = "ConnectionString";
    /// <summary>
    /// Layer name column, added to the table only when the layer toggle is checked; the grid then
    /// sorts by it.
    /// </summary>
    private static readonly string LayerColumn = "IncomingVCC";

    #endregion

    #region [Private-Fields]

    /// <summary>
    /// Supplies the protocol version used to encode and decode connector data.
    /// </summary>
    private ClusterNodeId id;
    /// <summary>
    /// Built once by SetupRow; each item's Tag holds the editor used for Int, Bool or Float value
    /// cells.
    /// </summary>
    private Infragistics.Win.ValueList valueList;
    /// <summary>
    /// Rebuilt on every LoadVariables call and bound to the grid.
    /// </summary>
    private DataTable dt;
    /// <summary>
    /// True while LoadVariables builds rows; UpdateRowValues drops incoming values while it is set.
    /// </summary>
    private bool loadingVariables;
    /// <summary>
    /// Temp path of the downloaded configuration; LoadVariables reads it and Dispose deletes it.
    /// </summary>
    private string destinationFile;
    /// <summary>
    /// Communication group taken from the element file; UpdateRowValues ignores connection strings
    /// of any other group.
    /// </summary>
    private string communicationGroup;
    /// <summary>
    /// Cell under the last right click, copied by the Copy menu item.
    /// </summary>
    private Infragistics.Win.UltraWinGrid.UltraGridCell rightMouseButtonCell;
    /// <summary>
    /// Running count of exported rows, used to throttle indicator refreshes.
    /// </summary>
    private int exportedRowCount;
    private string configName;
    private SelraTorElements elementFile;
    private Communicator communication;
    private Communicator managementCommunication;
    /// <summary>
    /// Connector ID to cache entry, used to decode incoming data.
    /// </summary>
    private Dictionary<Int32, ConnectorInformation> connectors;
    /// <summary>
    /// Connection string to cache entry; input connectors are stored with the "-Out" suffix, which
    /// is the only form SendConnectorData looks up.
    /// </summary>
    private Dictionary<String, ConnectorInformation> connectorsByFullName;
    private IdentifiedClusterNode node;
    /// <summary>
    /// Guards OnUltraWinGridAfterCellUpdate against re-entry when it rewrites the value cell
    /// itself.
    /// </summary>
    private bool internalChecking;
    /// <summary>
    /// Maps block_connector_IsInput keys to every grid row showing that connector; several rows
    /// share one key in layer mode.
    /// </summary>
    private Dictionary<string, Collection<DataRow>> receivedConnectionStrings;

    #endregion

    #region [Form-Methods]

    #region [Constructor]

    /// <summary>
    /// The visualization communicator, management communicator and node are all dereferenced here
    /// and must not be null; ConfigEntries has to be set separately before the form loads.
    /// </summary>
    public FrmLiveDataViewer(Communicator managementCommunication, Communicator visualizationCommunication, IdentifiedClusterNode node, ConfigEntry currentConfigEntry)
    {
        // Both maps compare their keys ignoring case.
        this.receivedConnectionStrings = new Dictionary<string, Collection<DataRow>>(StringComparer.OrdinalIgnoreCase);
        this.ReceivedConnectionStrings = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        this.InitializeComponent();

        this.communication = visualizationCommunication;
        // Synchronization data and plain connector data feed the same handler.
        this.communication.SynchronizationReceived += this.OnCommmunicationReceived;
        this.communication.ConnectorDataReceived += this.OnCommmunicationReceived;

        this.managementCommunication = managementCommunication;
        this.managementCommunication.EngineStateReceived += this.OnManagementCommunicationReceived;

        this.node = node;
        // Timeout changes toggle the grid and the no-data overlay.
        this.node.TimeoutChanged += this.OnNodeTimeoutChanged;

        // Host is the node's address text and serves as the FTP host for every download.
        this.Host = node.ClusterNodeId.Address.ToString();
        this.id = this.node.ClusterNodeId;

        this.configName = currentConfigEntry.ConfigName;

        // The default column list is filled only when none has been set.
        if (this.VisibleColumns == null)
            this.InitializeVisibleColumns();
    }

    #endregion

    #region [InitializeVisibleColumns()]

    public virtual void InitializeVisibleColumns()
    {
        this.VisibleColumns = new System.Collections.ObjectModel.Collection<String>
        {
            FunctionBlockNameColumn,
            FunctionBlockTypeColumn,
            ConnectorNameColumn,
            IsInputColumn,
            ValueColumn,
            CommentColumn
        };
    }

    #endregion

    #region [OnFormClosing()]

    /// <summary>
    /// Unhooks every handler attached in the constructor so the communicators and node stop calling
    /// into the closed form. Any failure here is ignored, and the base closing logic still runs in
    /// finally.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        try
        {
            if (this.communication != null)
            {
                this.communication.SynchronizationReceived -= this.OnCommmunicationReceived;
                this.communication.ConnectorDataReceived -= this.OnCommmunicationReceived;
            }

            if (this.managementCommunication != null)
                this.managementCommunication.EngineStateReceived -= this.OnManagementCommunicationReceived;

            if (this.node != null)
                this.node.TimeoutChanged -= this.OnNodeTimeoutChanged;
        }
        catch { }
        finally
        {
            base.OnFormClosing(e);
        }
    }

    #endregion

    #region [OnUltraWinGridInitializeLayout()]

    /// <summary>
    /// Runs on each rebind. It hides the data type and connection string columns and keeps every
    /// hidden column out of the column chooser, so users cannot bring them back.
    /// </summary>
    private void OnUltraWinGridInitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
    {
        // Both table layouts built by LoadVariables contain these two columns, so the indexers
        // find them.
        e.Layout.Bands[0].Columns[DataTypeColumn].Hidden = true;
        e.Layout.Bands[0].Columns[ConnectionStringColumn].Hidden = true;

        foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn column in e.Layout.Bands[0].Columns)
        {
            if (column.Hidden)
                column.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
        }
    }

    #endregion

    #region [OnUltraWinGridInitializeRow()]

    /// <summary>
    /// Tints input rows, picks the value editor from the row's data type, and locks every cell
    /// except the value of input rows. Bool, Int and Float get special editors; String, Event and
    /// other types keep the default text editor.
    /// </summary>
    private void OnUltraWinGridInitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
    {
        if (!e.Row.IsDataRow)
            return;

        // Alpha 50 keeps the green tint faint over the normal row background.
        if (e.Row.Cells.Exists(IsInputColumn) && (Boolean)e.Row.Cells[IsInputColumn].Value)
            e.Row.CellAppearance.BackColor = Color.FromArgb(50, Color.LimeGreen);

        if (e.Row.Cells.Exists(DataTypeColumn))
        {
            // Creates the shared editors on first use; every later call returns at once.
            this.SetupRow();

            switch ((SelraTorDataType)e.Row.Cells[DataTypeColumn].Value)
            {
                case SelraTorDataType.Bool:
                    // FindStringExact finds the item by its display text, and that item's Tag is
                    // the editor stored by SetupRow.
                    e.Row.Cells[ValueColumn].Editor = (Infragistics.Win.EmbeddableEditorBase)this.valueList.ValueListItems[this.valueList.FindStringExact("Bool")].Tag;
                    break;

                case SelraTorDataType.Float:
                    e.Row.Cells[ValueColumn].Editor = (Infragistics.Win.EmbeddableEditorBase)this.valueList.ValueListItems[this.valueList.FindStringExact("Float")].Tag;
                    break;

                case SelraTorDataType.Int:
                    e.Row.Cells[ValueColumn].Editor = (Infragistics.Win.EmbeddableEditorBase)this.valueList.ValueListItems[this.valueList.FindStringExact("Int")].Tag;
                    break;

                default:
                    break;
            }
        }

        if (e.Row.Cells.Exists(EventNameColumn))
            e.Row.Cells[EventNameColumn].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

        // LoadVariables never adds this column, so the existence check guards the lookup.
        if (e.Row.Cells.Exists("LocalInstanceName"))
            e.Row.Cells["LocalInstanceName"].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

        e.Row.Cells[FunctionBlockTypeColumn].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
        e.Row.Cells[ConnectorNameColumn].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
        e.Row.Cells[IsInputColumn].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
        e.Row.Cells[FunctionBlockNameColumn].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
        e.Row.Cells[CommentColumn].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

        // Only input connectors can be edited; OnUltraWinGridAfterCellUpdate sends their edits
        // back to the device.
        if ((Boolean)e.Row.Cells[IsInputColumn].Value)
            e.Row.Cells[ValueColumn].Activation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
        else
            e.Row.Cells[ValueColumn].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
    }

    #endregion

    #region [OnUltraWinGridAfterCellUpdate()]

    /// <summary>
    /// Normalizes the edited value text, then sends it to the device as the row's data type.
    /// Example: an Int cell edited to "007" is rewritten to "7". That rewrite fires this handler
    /// again, which returns at once because internalChecking is set, and the outer call then sends
    /// 7.
    /// </summary>
    private void OnUltraWinGridAfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
    {
        if (this.internalChecking)
            return;

        var row = e.Cell.Row;
        if (row.IsFilterRow)
            return;

        // A row needs all four columns to be sent; both table layouts have them.
        if (!row.Cells.Exists(DataTypeColumn) || !row.Cells.Exists(IsInputColumn) || !row.Cells.Exists(ValueColumn) || !row.Cells.Exists(ConnectionStringColumn))
            return;

        this.internalChecking = true;
        SelraTorDataType dataType = (SelraTorDataType)row.Cells[DataTypeColumn].Value;
        try
        {

        // An empty cell, including DBNull whose text is empty, is left as it is. If parsing
        // throws, finally still resets the flag, and the exception leaves the handler before
        // anything is sent.
        if (String.IsNullOrEmpty(row.Cells[ValueColumn].Value.ToString()) == false)
        {
            // Int text is reparsed and written back with format "D", and Float text with "G9",
            // which keeps enough digits to round-trip a Single; for example, "1.50" becomes "1.5".
            if (dataType == SelraTorDataType.Int)
                row.Cells[ValueColumn].Value = Int32.Parse(row.Cells[ValueColumn].Value.ToString(), CultureInfo.CurrentCulture).ToString("D");
            else if (dataType == SelraTorDataType.Float)
                row.Cells[ValueColumn].Value = Single.Parse(row.Cells[ValueColumn].Value.ToString(), CultureInfo.CurrentCulture).ToString("G9");
        }
        }
        finally
        {
            this.internalChecking = false;
        }

        // Read again after normalization; the type itself is unchanged.
        dataType = (SelraTorDataType)row.Cells[DataTypeColumn].Value;
        switch (dataType)
        {
            // Bool, Int and Float rows skip empty text, while String and Event rows send even an
            // empty value.
            case SelraTorDataType.Bool:
                if (String.IsNullOrEmpty(row.Cells[ValueColumn].Value.ToString()))
                    return;

                // Boolean.Parse expects the "True" or "False" text that a Boolean becomes in this
                // string column.
                this.SendConnectorData(new SelraTorEventArgs(row.Cells[ConnectionStringColumn].Value.ToString(), Boolean.Parse(row.Cells[ValueColumn].Value.ToString())));
                break;

            case SelraTorDataType.Int:
                if (String.IsNullOrEmpty(row.Cells[ValueColumn].Value.ToString()))
                    return;

                this.SendConnectorData(new SelraTorEventArgs(row.Cells[ConnectionStringColumn].Value.ToString(), Int32.Parse(row.Cells[ValueColumn].Value.ToString(), CultureInfo.CurrentCulture)));
                break;

            case SelraTorDataType.Float:
                if (String.IsNullOrEmpty(row.Cells[ValueColumn].Value.ToString()))
                    return;

                this.SendConnectorData(new SelraTorEventArgs(row.Cells[ConnectionStringColumn].Value.ToString(), float.Parse(row.Cells[ValueColumn].Value.ToString(), CultureInfo.CurrentCulture)));
                break;

            case SelraTorDataType.String:
            case SelraTorDataType.Event:
                this.SendConnectorData(new SelraTorEventArgs(row.Cells[ConnectionStringColumn].Value.ToString(), row.Cells[ValueColumn].Value.ToString()));
                break;

            default:
                break;
        }
    }

    #endregion

    #region [OnUltraWinGridAfterCellListCloseUp()]

    /// <summary>
    /// Leaving edit mode as soon as a dropdown list closes commits the choice, so AfterCellUpdate
    /// runs and sends it.
    /// </summary>
    private void OnUltraWinGridAfterCellListCloseUp(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
    {
        Infragistics.Win.UltraWinGrid.UltraGrid ultraWinGrid = sender as Infragistics.Win.UltraWinGrid.UltraGrid;
        if (ultraWinGrid == null)
            return;

        ultraWinGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
    }

    #endregion

    #region [OnUltraWinGridCellChange()]

    /// <summary>
    /// Toggling a Bool cell commits at once by leaving edit mode; other editors wait for Return or
    /// a focus change. The editor is compared by reference with the Tag editor from SetupRow.
    /// </summary>
    private void OnUltraWinGridCellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
    {
        Infragistics.Win.UltraWinGrid.UltraGrid ultraWinGrid = sender as Infragistics.Win.UltraWinGrid.UltraGrid;
        if (ultraWinGrid == null)
            return;

        if (e.Cell.Editor != this.valueList.ValueListItems[this.valueList.FindStringExact("Bool")].Tag)
            return;

        ultraWinGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
    }

    #endregion

    #region [OnUltraWinGridKeyDown()]

    /// <summary>
    /// Return commits the current edit, which then reaches AfterCellUpdate.
    /// </summary>
    private void OnUltraWinGridKeyDown(object sender, KeyEventArgs e)
    {
        Infragistics.Win.UltraWinGrid.UltraGrid ultraWinGrid = sender as Infragistics.Win.UltraWinGrid.UltraGrid;
        if (ultraWinGrid == null)
            return;

        if (e.KeyCode == Keys.Return)
            ultraWinGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
    }

    #endregion

    #region [OnUltraWinGridMouseDown()]

    /// <summary>
    /// Clears the grid's context menu on every press, so the menu only appears for a right click
    /// that lands on a cell. That cell is remembered for Copy and its row is made active.
    /// </summary>
    private void OnUltraWinGridMouseDown(object sender, MouseEventArgs e)
    {
        this.ultraWinGrid.ContextMenuStrip = null;

        if (e.Button != MouseButtons.Right)
            return;

        Infragistics.Win.UltraWinGrid.UltraGridBase ultraWinGridBase = sender as Infragistics.Win.UltraWinGrid.UltraGridBase;
        if (ultraWinGridBase == null)
            return;

        Infragistics.Win.UIElement mousedownedElement = ultraWinGridBase.DisplayLayout.UIElement.ElementFromPoint(e.Location);
        if (mousedownedElement == null)
            return;

        this.rightMouseButtonCell = mousedownedElement.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridCell)) as Infragistics.Win.UltraWinGrid.UltraGridCell;
        if (this.rightMouseButtonCell == null)
            return;

        this.ultraWinGrid.ActiveRow = this.rightMouseButtonCell.Row;
        this.ultraWinGrid.ContextMenuStrip = this.cellMenu;
        this.cellMenu.Show();
    }

    #endregion

    #region [OnUltraWinGridDragEnter]

    /// <summary>
    /// Accepts file drags with the Move effect and refuses anything else.
    /// </summary>
    private void OnUltraWinGridDragEnter(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
            e.Effect = DragDropEffects.Move;
        else
            e.Effect = DragDropEffects.None;
    }

    #endregion

    #region [OnUltraWinGridBeforeSortChange]

    /// <summary>
    /// Expand and collapse are enabled only when at least one sorted column is a group-by column,
    /// that is, when rows are grouped.
    /// </summary>
    private void OnUltraWinGridBeforeSortChange(object sender, Infragistics.Win.UltraWinGrid.BeforeSortChangeEventArgs e)
    {
        bool isEnabled = false;
        if (e.SortedColumns.Count > 0)
        {
            foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in e.SortedColumns)
            {
                if (col.IsGroupByColumn)
                {
                    isEnabled = true;
                    break;
                }
            }
        }
        this.expandAllUltraButton.Enabled = this.collapseAllUltraButton.Enabled = isEnabled;
    }

    #endregion

    #region [OnLoad()]

    /// <summary>
    /// If no entry in ConfigEntries matches the config name passed to the constructor, nothing is
    /// downloaded and the grid stays empty.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        ConfigEntry currentConfig = this.ConfigEntries.FirstOrDefault(x => x.ConfigName == this.configName);
        if (currentConfig == null)
            return;

        // The download target is the temp folder combined with the configuration name; Dispose
        // deletes this file.
        this.destinationFile = Path.Combine(Path.GetTempPath(), this.configName);

        ConfigTriple configTriple = new ConfigTriple(currentConfig);
        string fileName = configTriple.ConfigFile;

        // The download and grid load continue through StartAction.
        this.SynchronizeFile(this.Host, fileName, this.destinationFile);
    }

    #endregion

    #region [OnExportToExcelClickHandler()]

    /// <summary>
    /// Exports the grid to an .xlsx file chosen by the user. The activity indicator shows during
    /// the export, and any failure is reported in an error box.
    /// </summary>
    private void OnExportToExcelClickHandler(object sender, EventArgs e)
    {
        if (this.ultraWinGrid.Rows.All.Length == 0)
        {
            CustomMessageBox.Show(WindowType.Ok, HeaderImage.Information, "There is no data to export!", string.Empty, "Information", false, false);
            return;
        }

        using (SaveFileDialog sfd = new SaveFileDialog())
        {
            sfd.AddExtension = true;
            sfd.Filter = "*.xlsx|*.xlsx";
            if (sfd.ShowDialog() != DialogResult.OK)
                return;

            Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter uge = null;
            try
            {
                uge = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter();
                uge.RowExporting += new Infragistics.Win.UltraWinGrid.ExcelExport.RowExportingEventHandler(this.OnRowExporting);
                this.ultraActivityIndicator.Visible = true;
                // DoEvents lets the indicator paint before the export occupies the UI thread.
                Application.DoEvents();
                uge.Export(this.ultraWinGrid, sfd.FileName);
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, "Failed to export data to Excel!", ex.ToString(), "Error", false, true);
            }
            finally
            {
                // The handler is detached before the exporter is disposed, and the indicator is
                // hidden whatever the outcome.
                if (uge != null)
                {
                    uge.RowExporting -= new Infragistics.Win.UltraWinGrid.ExcelExport.RowExportingEventHandler(this.OnRowExporting);
                    uge.Dispose();
                    uge = null;
                }

                this.ultraActivityIndicator.Visible = false;
            }
        }
    }

    #endregion

    #region [OnCollapseAllUltraButtonClickHandler()]

    /// <summary>
    /// The true argument makes the collapse apply to child rows as well.
    /// </summary>
    private void OnCollapseAllUltraButtonClickHandler(object sender, EventArgs e)
    {
        this.ultraWinGrid.Rows.CollapseAll(true);
    }

    #endregion

    #region [OnExpandAllUltraButtonClickHandler()]

    private void OnExpandAllUltraButtonClickHandler(object sender, EventArgs e)
    {
        this.ultraWinGrid.Rows.ExpandAll(true);
    }

    #endregion

    #region [OnCopyCellMenuClickHandler()]

    /// <summary>
    /// Copies the text of the right-clicked cell; empty text leaves the clipboard unchanged.
    /// </summary>
    private void OnCopyCellMenuClickHandler(object sender, EventArgs e)
    {
        if (this.rightMouseButtonCell == null)
            return;

        String text;
        text = this.rightMouseButtonCell.Value.ToString();
        if (String.IsNullOrEmpty(text))
            return;

        Clipboard.SetText(text);
    }

    #endregion

    #region [OnCloseUltraButtonClickHandler()]

    private void OnCloseUltraButtonClickHandler(object sender, EventArgs e)
    {
        this.Close();
    }

    #endregion

    #region [OnViewAllToggleClickHandler()]

    /// <summary>
    /// Toggling layer mode rebuilds the table in the other layout and requests a fresh sync.
    /// </summary>
    private void OnViewAllToggleClickHandler(object sender, EventArgs e)
    {
        this.LoadVariables();
        this.StartStopUpdating();
    }

    #endregion

    #region [OnCommmunicationReceived()]

    /// <summary>
    /// UpdateGridCell moves this work to the UI thread.
    /// </summary>
    private void OnCommmunicationReceived(Object sender, ConnectorDataEventArgs e)
    {
        this.UpdateGridCell(e.ConnectorEntries);
    }

    #endregion

    #region [OnManagementCommunicationReceived()]

    /// <summary>
    /// Runs on the UI thread via BeginInvoke and ignores messages for other nodes. A stopped engine
    /// shows the overlay. A running or paused engine whose configuration name matches an entry's
    /// ContainerName triggers a new download of that configuration and replaces configName and
    /// destinationFile.
    /// </summary>
    private void OnManagementCommunicationReceived(Object sender, EngineStateReceivedEventArgs e)
    {
        if (this.InvokeRequired == true)
        {
            this.BeginInvoke(new Action(() => this.OnManagementCommunicationReceived(sender, e)));
            return;
        }

        if (e.SourceNode.ClusterNodeId.Id != this.node.ClusterNodeId.Id)
            return;

        if (e.EngineState != EngineStates.Running && e.EngineState != EngineStates.Paused)
        {
            this.noDataAvailable.Visible = true;
            return;
        }

        this.noDataAvailable.Visible = false;

        if (e.ConfigurationName == null)
            return;

        ConfigEntry currentConfig = this.ConfigEntries.Where(x => String.Compare(x.ContainerName, e.ConfigurationName, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
        if (currentConfig == null)
            return;

        ConfigTriple configTriple = new ConfigTriple(currentConfig);
        this.configName = configTriple.RealConfigFileName;

        this.destinationFile = Path.Combine(Path.GetTempPath(), configTriple.RealConfigFileName);

        this.SynchronizeFile(this.Host, configTriple.ConfigFile, this.destinationFile);
    }

    #endregion

    #region [OnNodeTimeoutChanged()]

    /// <summary>
    /// A timeout on the node disables the grid and shows the overlay; clearing the timeout restores
    /// both.
    /// </summary>
    private void OnNodeTimeoutChanged(Object sender, EventArgs e)
    {
        if (this.InvokeRequired == true)
        {
            this.BeginInvoke(new Action(() => this.OnNodeTimeoutChanged(sender, e)));
            return;
        }

        if (this.node.Timeout == true)
        {
            this.ultraWinGrid.Enabled = false;
            this.noDataAvailable.Visible = true;
        }
        else
        {
            this.ultraWinGrid.Enabled = true;
            this.noDataAvailable.Visible = false;
        }
    }

    #endregion

    #region [OnRowExporting()]

    /// <summary>
    /// Refreshes the indicator every fifth row; the test uses the value before the increment, so
    /// counts 0, 5 and 10 trigger it.
    /// </summary>
    private void OnRowExporting(object sender, Infragistics.Win.UltraWinGrid.ExcelExport.RowExportingEventArgs e)
    {
        if (this.exportedRowCount++ % 5 == 0)
            this.ultraActivityIndicator.Refresh();
    }

    #endregion

    #region [SetGuiElementsRunningState()]

    /// <summary>
    /// Invoke waits for the UI thread, so the state is applied before the caller continues. While
    /// an action runs, the indicator shows and the grid is disabled.
    /// </summary>
    protected override void SetGuiElementsRunningState(bool started)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new Action(() => this.SetGuiElementsRunningState(started)));
            return;
        }

        this.ultraActivityIndicator.Visible = started;
        this.ultraWinGrid.Enabled = !started;
    }

    #endregion

    #endregion

    #region [Public-Properties]

    /// <summary>
    /// List of column keys, filled with defaults by InitializeVisibleColumns; the attributes let a
    /// designer edit it as a string collection.
    /// </summary>
    [Editor(@"System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Category("Data"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public System.Collections.ObjectModel.Collection<String> VisibleColumns { get; set; }

    #endregion

    #region [Public-Properties]

    /// <summary>
    /// Last decoded value for each connection string, written by UpdateGridCell, with keys compared
    /// ignoring case.
    /// </summary>
    public Dictionary<String, Object> ReceivedConnectionStrings { get; }

    #endregion

    #region [Public-Properties]

    public String Host { get; private set; }

    #endregion

    #region [Public-Properties]

    /// <summary>
    /// Set from outside only; OnLoad and the engine-state handler search it for the active
    /// configuration.
    /// </summary>
    public List<ConfigEntry> ConfigEntries { private get; set; }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// Returns true once the work is handed to StartAction. Download or load errors are reported
    /// inside DownloadAndLoad, not through this result.
    /// </summary>
    private bool SynchronizeFile(String host, String sourceFile, String destinationFile)
    {
        this.StartAction(() => this.DownloadAndLoad(host, sourceFile, destinationFile));
        return true;
    }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// Downloads the configuration, then on the UI thread reads the element file, rebuilds the grid
    /// and requests a sync. A thrown exception or a false result from the FTP call shows an error
    /// box and stops before any reload.
    /// </summary>
    private void DownloadAndLoad(String host, String sourceFile, String destinationFile)
    {
        String error = null;
        String stackTrace = null;

        // SetActionStarted and SetActionFinished bracket only the download. The busy state ends before any
        // error dialog or grid reload.
        this.SetActionStarted();

        try
        {
            if (FtpFileManagement.DownloadFile(host, "cfg:", sourceFile, destinationFile) != true)
            {
                error = "Failed to Synchronize Device Last Log!";
            }
        }
        catch (Exception ex)
        {
            error = "Failed to Synchronize Device Last Log!";
            stackTrace = ex.ToString();
        }

        this.SetActionFinished();

        if (error != null)
        {
            // The stack trace is passed as details only when an exception occurred.
            this.Invoke(new Action(() =>
            {
                CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, error, stackTrace, false, stackTrace != null);
            }));
            return;
        }

        // The custom type binder is hooked only around deserialization; Invoke runs the block
        // synchronously, so the binder is removed after loading completes.
        ElementSerializationBinder.CustomBindToType += this.OnCustomBindToType;

        this.Invoke(new Action(() =>
        {
            this.ReadElementFile();
            this.LoadVariables();
            this.StartStopUpdating();
        }));

        ElementSerializationBinder.CustomBindToType -= this.OnCustomBindToType;
    }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// destinationFile must hold a downloaded file before this runs.
    /// </summary>
    private void ReadElementFile()
    {
        this.elementFile = SelraTorElements.Deserialize(this.destinationFile);

        // Setup header caption
        this.headerPanel.Caption = "Advanced Configuration for " + DisplayHelper.GetDisplayMachineName(this.node.ClusterNodeId.Address) + " " + this.configName;

        // The layer toggle is usable only when the file defines layers.
        this.enableEventsCheckBox.Enabled = (this.elementFile.ElementLayers.Count() != 0 ? true : false);

        this.communicationGroup = this.elementFile.CommunicationGroup;
    }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// Rebuilds the table, both connector caches and the key-to-rows map from the element file,
    /// then rebinds the grid. If the downloaded file is missing, it returns false without touching
    /// the grid. Otherwise it returns true, even when building rows failed; in that case the grid
    /// shows the rows added before the error.
    /// </summary>
    private bool LoadVariables()
    {
        DataRow row = null;
        String comment = null;
        String key = null;

        if (String.IsNullOrEmpty(this.destinationFile) || File.Exists(this.destinationFile) == false)
        {
            CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, "Establishing connection to device has failed! Please check your communication in the port setting dialog!", null, false, false);
            this.loadingVariables = false;
            return false;
        }

        try
        {
            this.loadingVariables = true;

            this.dt = new DataTable("ExtendedInformations");
            this.dt.Locale = CultureInfo.CurrentCulture;

            // The caches are replaced rather than cleared, so no entries from a previous
            // configuration or layout remain.
            this.connectors = new Dictionary<Int32, ConnectorInformation>();
            this.connectorsByFullName = new Dictionary<String, ConnectorInformation>(StringComparer.OrdinalIgnoreCase);
            this.receivedConnectionStrings.Clear();

            // With the toggle unchecked, each listed connector of this node gets one row.
            if (this.enableEventsCheckBox.Checked == false)
            {
                this.dt.Columns.Add(DataTypeColumn, typeof(SelraTorDataType));
                this.dt.Columns.Add(FunctionBlockTypeColumn, typeof(String));
                this.dt.Columns.Add(FunctionBlockNameColumn, typeof(String));
                this.dt.Columns.Add(ConnectorNameColumn, typeof(String));
                this.dt.Columns.Add(IsInputColumn, typeof(Boolean));
                this.dt.Columns.Add(ValueColumn, typeof(String));
                this.dt.Columns.Add(CommentColumn, typeof(String));
                this.dt.Columns.Add(ConnectionStringColumn, typeof(String));
                comment = String.Empty;

                foreach (SelraTorConnector connector in this.elementFile.ElementConnectors)
                {
                    if (connector == null)
                        continue;

                    if (connector.EventEnabled == false)
                        continue;

                    if (connector.FunctionBlock == null)
                        continue;

                    if (connector.FunctionBlock.Client == null)
                        continue;

                    // Only connectors whose function block's client is this node are listed.
                    if (connector.FunctionBlock.Client.Id != this.node.ClusterNodeId.Id)
                        continue;

                    if (connector.Catalogue == null)
                        continue;

                    // The cache entry is added before the event-mode test, so connectors hidden
                    // from the grid can still be decoded and written.
                    this.AddConnectorCacheEntry(connector);

                    if (connector.FunctionBlock.EventMode != SelraTorEventMode.All && connector.FunctionBlock.EventMode != SelraTorEventMode.Selected)
                        continue;

                    row = this.dt.NewRow();

                    row[FunctionBlockTypeColumn] = connector.FunctionBlock.Catalogue.Name;
                    row[FunctionBlockNameColumn] = ((DesignBlock)connector.FunctionBlock).Name;
                    row[ConnectorNameColumn] = connector.Catalogue.Name;
                    row[DataTypeColumn] = connector.Catalogue.DataType;

                    // Example key: block "Pump1" with non-input connector "Speed" gives
                    // "Pump1_Speed_False". A second connector with the same key makes Add throw;
                    // the catch below reports it, and the table keeps the rows added so far.
                    key = ((DesignBlock)connector.FunctionBlock).Name + "_" + connector.Catalogue.Name + "_" + connector.Catalogue.IsInput.ToString();
                    this.receivedConnectionStrings.Add(key, new Collection<DataRow>() { row });

                    row[IsInputColumn] = connector.Catalogue.IsInput;

                    // The connector's own description wins; the catalogue description is the
                    // fallback.
                    comment = connector.Description;
                    if (String.IsNullOrEmpty(comment))
                        comment = connector.Catalogue.Description;

                    row[CommentColumn] = comment;
                    row[ConnectionStringColumn] = ConnectionString.GetConnectionString(connector);

                    this.dt.Rows.Add(row);
                }
            }
            else
            {
                // With the toggle checked, every layered function block gets one row per connector
                // and layer, with the layer name in an extra column.
                this.dt.Columns.Add(DataTypeColumn, typeof(SelraTorDataType));
                this.dt.Columns.Add(LayerColumn, typeof(String));
                this.dt.Columns.Add(FunctionBlockTypeColumn, typeof(String));
                this.dt.Columns.Add(FunctionBlockNameColumn, typeof(String));
                this.dt.Columns.Add(ConnectorNameColumn, typeof(String));
                this.dt.Columns.Add(IsInputColumn, typeof(Boolean));
                this.dt.Columns.Add(ValueColumn, typeof(String));
                this.dt.Columns.Add(CommentColumn, typeof(String));
                this.dt.Columns.Add(ConnectionStringColumn, typeof(String));
                comment = String.Empty;

                foreach (SelraTorFunctionBlock functionBlock in this.elementFile.ElementFunctionBlocks)
                {
                    if (functionBlock == null)
                        continue;

                    if (functionBlock.Client == null)
                        continue;

                    // Blocks without layers produce no rows in this mode.
                    if (((DesignBlock)functionBlock).Layers == null || ((DesignBlock)functionBlock).Layers.Count() == 0)
                        continue;

                    if (((DesignBlock)functionBlock).ConnectorInputs != null && ((DesignBlock)functionBlock).ConnectorInputs.Count > 0)
                    {
                        foreach (SelraTorConnector connector in ((DesignBlock)functionBlock).ConnectorInputs)
                        {
                            if (connector == null)
                                continue;

                            if (connector.EventEnabled == false)
                                continue;

                            if (connector.FunctionBlock == null)
                                continue;

                            if (connector.Catalogue == null)
                                continue;

                            this.AddConnectorCacheEntry(connector);

                            if (connector.FunctionBlock.EventMode != SelraTorEventMode.All && connector.FunctionBlock.EventMode != SelraTorEventMode.Selected)
                                continue;

                            // Each layer yields its own row for the same connector; for example,
                            // two layers give two rows under one key, and a received value updates
                            // both.
                            foreach (SelraTorLayer layer in ((DesignBlock)functionBlock).Layers)
                            {
                                if (layer == null)
                                    continue;

                                row = this.dt.NewRow();

                                row[DataTypeColumn] = connector.Catalogue.DataType;
                                row[LayerColumn] = layer.Name;
                                row[FunctionBlockTypeColumn] = connector.FunctionBlock.Catalogue.Name;
                                row[FunctionBlockNameColumn] = ((DesignBlock)connector.FunctionBlock).Name;
                                row[ConnectorNameColumn] = connector.Catalogue.Name;
                                row[IsInputColumn] = connector.Catalogue.IsInput;

                                key = ((DesignBlock)connector.FunctionBlock).Name + "_" + connector.Catalogue.Name + "_" + connector.Catalogue.IsInput.ToString();
                                // Unlike the flat layout, a repeated key here is appended to
                                // instead of thrown.
                                if (this.receivedConnectionStrings.ContainsKey(key) == true)
                                    this.receivedConnectionStrings[key].Add(row);
                                else
                                    this.receivedConnectionStrings.Add(key, new Collection<DataRow>() { row });

                                comment = connector.Description;
                                if (String.IsNullOrEmpty(comment))
                                    comment = connector.Catalogue.Description;

                                row[CommentColumn] = comment;
                                row[ConnectionStringColumn] = ConnectionString.GetConnectionString(connector);

                                this.dt.Rows.Add(row);
                            }
                        }
                    }

                    // Outputs are handled like inputs, again with one row per layer.
                    if (((DesignBlock)functionBlock).ConnectorOutputs != null && ((DesignBlock)functionBlock).ConnectorOutputs.Count > 0)
                    {
                        foreach (SelraTorConnector connector in ((DesignBlock)functionBlock).ConnectorOutputs)
                        {
                            if (connector == null)
                                continue;

                            if (connector.EventEnabled == false)
                                continue;

                            if (connector.FunctionBlock == null)
                                continue;

                            this.AddConnectorCacheEntry(connector);

                            if (connector.FunctionBlock.EventMode != SelraTorEventMode.All && connector.FunctionBlock.EventMode != SelraTorEventMode.Selected)
                                continue;

                            foreach (SelraTorLayer layer in ((DesignBlock)functionBlock).Layers)
                            {
                                if (layer == null)
                                    continue;

                                row = this.dt.NewRow();

                                row[DataTypeColumn] = connector.Catalogue.DataType;
                                row[LayerColumn] = layer.Name;
                                row[FunctionBlockTypeColumn] = connector.FunctionBlock.Catalogue.Name;
                                row[FunctionBlockNameColumn] = ((DesignBlock)connector.FunctionBlock).Name;
                                row[ConnectorNameColumn] = connector.Catalogue.Name;
                                row[IsInputColumn] = connector.Catalogue.IsInput;

                                key = ((DesignBlock)connector.FunctionBlock).Name + "_" + connector.Catalogue.Name + "_" + connector.Catalogue.IsInput.ToString();
                                if (this.receivedConnectionStrings.ContainsKey(key) == true)
                                    this.receivedConnectionStrings[key].Add(row);
                                else
                                    this.receivedConnectionStrings.Add(key, new Collection<DataRow>() { row });

                                comment = connector.Description;
                                if (String.IsNullOrEmpty(comment))
                                    comment = connector.Catalogue.Description;

                                row[CommentColumn] = comment;
                                row[ConnectionStringColumn] = ConnectionString.GetConnectionString(connector);

                                this.dt.Rows.Add(row);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, ex.Message, ex.ToString(), "Error", false, true);
        }
        finally
        {
            this.loadingVariables = false;
        }

        // Binding runs even after a failure above, so the grid shows whatever the current table
        // holds.
        this.ultraWinGrid.BeginUpdate();

        // Clearing the source first forces a full rebind, so InitializeLayout and InitializeRow
        // run for the new columns and rows.
        this.ultraWinGrid.DataSource = null;
        this.ultraWinGrid.DataSource = this.dt;
        this.ultraWinGrid.LayoutEngine.InitLayout(this, System.Windows.Forms.BoundsSpecified.All);

        // LayerColumn exists only in layer mode, so the sort column follows the toggle.
        if (this.enableEventsCheckBox.Checked)
            this.ultraWinGrid.DisplayLayout.Bands[0].Columns[LayerColumn].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;
        else
            this.ultraWinGrid.DisplayLayout.Bands[0].Columns[FunctionBlockNameColumn].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;

        // Columns are sized to fit the rows currently visible.
        this.ultraWinGrid.DisplayLayout.PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.VisibleRows);

        this.ultraWinGrid.EndUpdate();

        return true;
    }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// Sends a sync request to the VciCore device type after each grid rebuild.
    /// </summary>
    private void StartStopUpdating()
    {
        if (this.communication != null)
            this.communication.SendSyncRequest(DeviceTypes.VciCore);
    }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// Registers a connector in both caches. Connectors that are disabled, lack a block or client,
    /// or whose connection string cannot be built are skipped. Registering the same ID or string
    /// again overwrites the earlier entry.
    /// </summary>
    private void AddConnectorCacheEntry(SelraTorConnector connector)
    {
        if (connector.EventEnabled == false || connector.FunctionBlock == null || connector.FunctionBlock.Client == null)
            return;

        String connectionString;
        try
        {
            connectionString = ConnectionString.GetConnectionString(connector);
        }
        catch
        {
            return;
        }

        ConnectorInformation connectorCacheEntry = new ConnectorInformation()
                                {
                                    ConnectorId = connector.IDSimple,
                                    DataType = connector.Catalogue.DataType,
                                    ConnectionString = connectionString,
                                };

        this.connectors[connector.IDSimple] = connectorCacheEntry;

        // Non-input connectors are stored under the bare connection string, and input connectors
        // get the "-Out" suffix; for example, "X" becomes "X-Out", the key SendConnectorData
        // requires.
        if (connector.IsInput == false)
            this.connectorsByFullName[connectionString] = connectorCacheEntry;
        else
            this.connectorsByFullName[connectionString + "-Out"] = connectorCacheEntry;
    }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// Decodes each entry by its cached data type and pushes it into the grid, running on the UI
    /// thread through a blocking Invoke.
    /// </summary>
    private void UpdateGridCell(List<ConnectorEntry> connectorEntries)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new Action(() => this.UpdateGridCell(connectorEntries)));
            return;
        }

        foreach (ConnectorEntry connectorEntry in connectorEntries)
        {
            // Before the first load the cache is null, and every entry is skipped.
            if (this.connectors == null)
                continue;

            if (this.connectors.ContainsKey(connectorEntry.ConnectorId) == false)
                continue;

            ConnectorInformation settings = this.connectors[connectorEntry.ConnectorId];
            Object value;

            try
            {
                switch (settings.DataType)
                {
                    case SelraTorDataType.Bool:
                        value = connectorEntry.GetData<Boolean>(this.id.ProtocolVersion);
                        break;

                    case SelraTorDataType.Float:
                        // Floats become G9 text, the same format used when a user edits a value.
                        value = connectorEntry.GetData<Single>(this.id.ProtocolVersion).ToString("G9");
                        break;

                    case SelraTorDataType.Int:
                        value = connectorEntry.GetData<Int32>(this.id.ProtocolVersion);
                        break;

                    case SelraTorDataType.String:
                        value = connectorEntry.GetData<String>(this.id.ProtocolVersion);
                        break;

                    // Event and unknown types are not displayed.
                    default:
                        continue;
                }
            }
            catch
            {
                // An entry that fails to decode is skipped without stopping the rest.
                continue;
            }

            SelraTorEventArgs args = new SelraTorEventArgs(settings.ConnectionString, value);
            // The public map stores the decoded value even when no grid row matches.
            this.ReceivedConnectionStrings[settings.ConnectionString] = value;

            try
            {
                this.UpdateRowValues(this, args);
            }
            catch { }
        }
    }

    #endregion

    #region [Public-Methods]

    /// <summary>
    /// Writes a received value into every grid row mapped to its connector. Only keys ending in
    /// "_False" are looked up, so only rows of non-input connectors receive values, and input rows
    /// keep what the user typed. Values from another communication group, or values that arrive
    /// during a reload, are dropped.
    /// </summary>
    public void UpdateRowValues(object sender, SelraTorEventArgs e)
    {
        if (e == null)
            return;

        if (this.loadingVariables)
            return;

        if (e.Value == null)
            return;

        if (String.IsNullOrEmpty(e.ConnectionString))
            return;

        String group = ConnectionString.GetCommunicationGroup(e.ConnectionString);
        String connectorName = ConnectionString.GetConnectorName(e.ConnectionString);
        String functionBlockName = ConnectionString.GetFunctionBlockName(e.ConnectionString);

        if (String.Compare(group, this.communicationGroup, StringComparison.OrdinalIgnoreCase) != 0)
            return;

        String key = functionBlockName + "_" + connectorName + "_False";
        if (this.receivedConnectionStrings.ContainsKey(key) == false)
            return;

        Collection<DataRow> rows = this.receivedConnectionStrings[key];
        if (rows == null || rows.Count == 0)
            return;

        Object value = e.Value;

        // A byte array becomes unpadded lowercase hex values separated by spaces; for example,
        // bytes 0x0A and 0xFF give "a ff" once the trailing space is removed.
        if (e.Value is byte[])
        {
            byte[] bytes = e.Value as byte[];
            if (bytes == null || bytes.Length == 0)
            {
                value = String.Empty;
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                    builder.Append(System.Convert.ToString(bytes[i], 16) + " ");

                builder.Remove(builder.Length - 1, 1);
                value = builder.ToString();
            }
        }

        foreach (DataRow row in rows)
            row[ValueColumn] = value;
    }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// Sends an edited value to the device. Only Value-type events whose connection string is
    /// registered with the "-Out" suffix, that is, input connectors, are sent; encoding and sending
    /// errors are ignored.
    /// </summary>
    private void SendConnectorData(SelraTorEventArgs e)
    {
        if (this.communication == null || e == null || e.Value == null)
            return;

        if (e.Type != SelraTorEventArgsTypes.Value)
            return;

        if (String.IsNullOrEmpty(e.ConnectionString))
            return;

        if (this.connectorsByFullName == null)
            return;

        if (this.connectorsByFullName.ContainsKey(e.ConnectionString + "-Out") == false)
            return;

        ConnectorInformation settings = this.connectorsByFullName[e.ConnectionString + "-Out"];

        try
        {
            // The value is encoded with the connector's numeric ID and the node's protocol
            // version.
            ConnectorEntry entry = ConnectorEntry.FromData(settings.ConnectorId, e.Value, this.id.ProtocolVersion);
            this.communication.SendDataTransfer(entry, DeviceTypes.VciCore);
        }
        catch { }
    }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// Forwards type-binding requests raised while the element file is deserialized to
    /// DeviceDescription.CustomBindToType.
    /// </summary>
    private void OnCustomBindToType(object sender, CustomBindToTypeEventArgs e)
    {
        NORREFEN.SelraTor.Data.PBXCommon.PST.DeviceDescription.CustomBindToType(e);
    }

    #endregion

    #region [Private-Methods]

    /// <summary>
    /// Builds the shared value list once. Each item's display text is its lookup name and its Tag
    /// holds the editor, which InitializeRow and CellChange fetch by that name.
    /// </summary>
    void SetupRow()
    {
        Infragistics.Win.EmbeddableEditorBase editor;

        if (this.valueList != null)
            return;

        editor = null;
        this.valueList = new Infragistics.Win.ValueList();

        // Int editor with an input mask, parsing and formatting in the current culture.
        editor = new Infragistics.Win.EditorWithMask(new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings()
                                                                                                            {
                                                                                                                DataType = typeof(Int32),
                                                                                                                MaskInput = "{nnn} nnn",
                                                                                                                FormatProvider = CultureInfo.CurrentCulture
                                                                                                            }));

        this.valueList.ValueListItems.Add(editor, "Int").Tag = editor;
        editor = new Infragistics.Win.CheckEditor(new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings()
                                                                                                            {
                                                                                                               DataType = typeof(Boolean)
                                                                                                            }));

        this.valueList.ValueListItems.Add(editor, "Bool").Tag = editor;

        // The Float editor displays values with G9, so they match the normalized text written by
        // AfterCellUpdate.
        editor = new Infragistics.Win.EditorWithMask(new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings()
        {
            DataType = typeof(Single),
            MaskInput = "nnnn.nnn",
            Format = "G9",
            FormatProvider = CultureInfo.CurrentCulture
        }));

        this.valueList.ValueListItems.Add(editor, "Float").Tag = editor;
    }

    #endregion
}
