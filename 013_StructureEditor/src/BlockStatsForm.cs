/*
 * Shows a dialog that counts the function blocks found among diagram nodes, one grid row per
 * namespace-qualified catalogue. The constructor builds a DataTable with zero-defaulted count
 * columns and binds it to the grid. OnLoad pulls the blocks from the nodes, hands them to
 * AddBlocks and then sorts the grid by catalogue. AddBlocks adds up entries, event-enabled inputs
 * and outputs, logged connectors and variable links per block into that catalogue's row. The
 * grid's InitializeLayout handler adds sum footers and, while the static switch is set, hides the
 * logging and link columns and leaves them without footers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;
using MindFusion.Diagramming;

#nullable disable
internal class BlockStatsForm : Form
{
  private const string NamespaceColumn = "Namespace";
  private const string CatalogueColumn = "Catalogue";
  private const string EntriesColumn = "Number of Entries";
  private const string EventEnabledConnectorsColumn = "EventEnabled Connectors";
  private const string EventEnabledInputsColumn = "EventEnabled Inputs";
  private const string EventEnabledOutputsColumn = "EventEnabled Outputs";
  private const string LoggedConnectorsColumn = "Logged Connectors";
  private const string LoggedByChangeColumn = "Logged by Changed";
  private const string LoggedByCycleColumn = "Logged by Cycle";
  private const string LinksColumn = "Number of Links";
  /// <summary>
  /// Static switch read by OnGridInitializeLayout: while true, the three logging columns and the
  /// link column are hidden and get no sum footer.
  /// </summary>
  private static readonly bool HideLoggingColumns = true;
  private Panel bottomPanel;
  private UltraButton okButton;
  private HeaderPanel headerPanel;
  /// <summary>
  /// Owns the form manager created in InitializeComponent and is disposed in Dispose.
  /// </summary>
  private System.ComponentModel.IContainer components = null;
  private readonly DataTable statsTable;
  private UltraFormManager formManager;
  private UltraFormDockArea leftDockArea;
  private UltraFormDockArea rightDockArea;
  private UltraFormDockArea topDockArea;
  private UltraFormDockArea bottomDockArea;
  private Panel separatorPanel;
  private UltraGrid statsGrid;
  /// <summary>
  /// Read once, in OnLoad.
  /// </summary>
  private readonly DiagramNodeCollection diagramNodes;

  public BlockStatsForm(DiagramNodeCollection nodes)
  {
    // A null collection is rejected with ArgumentException before any control is built.
    this.diagramNodes = nodes ?? throw new ArgumentException("NORREFEN.SelraTor.StructureEditor.ProductCatalogue.DetailView: Diagram nodes cannot be null");
    // Must run before the binding below, because statsGrid is only created here.
    this.InitializeComponent();

    this.statsTable = new DataTable("ComponentInfos") { Locale = CultureInfo.InvariantCulture };
    this.statsTable.Columns.Add("Namespace", typeof (string));
    this.statsTable.Columns.Add("Catalogue", typeof (string));
    this.statsTable.Columns.Add("Number of Entries", typeof (int));
    this.statsTable.Columns.Add("EventEnabled Connectors", typeof (int));
    this.statsTable.Columns.Add("EventEnabled Inputs", typeof (int));
    this.statsTable.Columns.Add("EventEnabled Outputs", typeof (int));
    // Zero defaults matter because AddBlocks reads these cells with an (int) cast and adds to
    // them, and unboxing DBNull to int would throw.
    this.statsTable.Columns["Number of Entries"].DefaultValue = (object) 0;
    this.statsTable.Columns["EventEnabled Connectors"].DefaultValue = (object) 0;
    this.statsTable.Columns["EventEnabled Inputs"].DefaultValue = (object) 0;
    this.statsTable.Columns["EventEnabled Outputs"].DefaultValue = (object) 0;
    this.statsTable.Columns.Add("Logged Connectors", typeof (int));
    this.statsTable.Columns.Add("Logged by Changed", typeof (int));
    this.statsTable.Columns.Add("Logged by Cycle", typeof (int));
    this.statsTable.Columns.Add("Number of Links", typeof (int));
    this.statsTable.Columns["Logged Connectors"].DefaultValue = (object) 0;
    this.statsTable.Columns["Logged by Changed"].DefaultValue = (object) 0;
    this.statsTable.Columns["Logged by Cycle"].DefaultValue = (object) 0;
    this.statsTable.Columns["Number of Links"].DefaultValue = (object) 0;
    this.statsGrid.DataSource = (object) this.statsTable;
  }

  protected override void OnLoad(EventArgs e)
  {
    base.OnLoad(e);
    try
    {
      // The array feeds the params parameter of AddBlocks.
      this.AddBlocks(SelraTorElements.GetFunctionBlocks((IEnumerable<DesignItem>) CreatePrimitives.GetDesignBlocks(this.diagramNodes), false).ToArray<SelraTorFunctionBlock>());
    }
    finally
    {
      // Runs from finally so the catalogue sort is set even when collecting the blocks throws; the
      // exception still propagates.
      this.statsGrid.DisplayLayout.Bands[0].SortedColumns.Add(this.statsGrid.DisplayLayout.Bands[0].Columns["Catalogue"], false);
    }
  }

  private void AddBlocks(params SelraTorFunctionBlock[] blocks)
  {
    // An empty array leaves the table unchanged.
    bool isEmpty = blocks.Length == 0;
    if (isEmpty)
      return;
    // Rows are matched only within this call; rows already in the table from an earlier call are
    // not looked up.
    Dictionary<string, DataRow> rowsByCatalogue = new Dictionary<string, DataRow>();
    foreach (SelraTorFunctionBlock block in blocks)
    {
      // The key includes the namespace, so two catalogues with the same name in different
      // namespaces get separate rows.
      string key = block.Catalogue.ToStringWithNamespace();
      DataRow row;
      if (!rowsByCatalogue.TryGetValue(key, out row))
      {
        row = this.statsTable.NewRow();
        rowsByCatalogue.Add(key, row);
        row["Namespace"] = (object) block.Catalogue.Namespace;
        row["Catalogue"] = (object) block.Catalogue.Name;
        // The row goes into the table at once, so every later increment updates the bound row
        // directly.
        this.statsTable.Rows.Add(row);
      }
      row["Number of Entries"] = (object) ((int) row["Number of Entries"] + 1);
      int loggedByChange = 0;
      int loggedByCycle = 0;
      int eventInputs = 0;
      int eventOutputs = 0;
      int links = 0;
      // Per-block counters start at zero; inputs and outputs are walked together.
      foreach (SelraTorConnector connector in Enumerable.Concat<SelraTorConnector>(((DesignBlock) block).ConnectorInputs, ((DesignBlock) block).ConnectorOutputs))
      {
        // Links are counted on every connector, whether or not it is event-enabled.
        links += Enumerable.Count<SelraTorVariable>(connector.Variables);
        if (connector.EventEnabled)
        {
          // Any event-enabled connector that is not an input is counted as an output.
          bool isInput = connector.IsInput;
          if (isInput)
            ++eventInputs;
          else
            ++eventOutputs;
        }
        // A connector with both DataLogChange and DataLogCycle nonzero is counted in both tallies.
        if (connector.DataLogChange != 0U)
          ++loggedByChange;
        if (connector.DataLogCycle != 0U)
          ++loggedByCycle;
      }
      // For a block with two event-enabled inputs and one event-enabled output, Connectors grows
      // by 3, Inputs by 2 and Outputs by 1.
      row["EventEnabled Connectors"] = (object) ((int) row["EventEnabled Connectors"] + (eventInputs + eventOutputs));
      row["EventEnabled Inputs"] = (object) ((int) row["EventEnabled Inputs"] + eventInputs);
      row["EventEnabled Outputs"] = (object) ((int) row["EventEnabled Outputs"] + eventOutputs);
      row["Logged by Cycle"] = (object) ((int) row["Logged by Cycle"] + loggedByCycle);
      // The sum of the two tallies, so one connector logged both by change and by cycle adds 2
      // here.
      row["Logged Connectors"] = (object) ((int) row["Logged Connectors"] + (loggedByChange + loggedByCycle));
      row["Logged by Changed"] = (object) ((int) row["Logged by Changed"] + loggedByChange);
      row["Number of Links"] = (object) ((int) row["Number of Links"] + links);
    }
    rowsByCatalogue.Clear();
  }

  private void OnGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
  {
    bool hidden = BlockStatsForm.HideLoggingColumns;
    // Each column is checked with Exists before it is hidden, so a missing column is skipped
    // rather than causing an error.
    if (hidden)
    {
      if (e.Layout.Bands[0].Columns.Exists("Logged Connectors"))
        e.Layout.Bands[0].Columns["Logged Connectors"].Hidden = true;
      if (e.Layout.Bands[0].Columns.Exists("Logged by Changed"))
        e.Layout.Bands[0].Columns["Logged by Changed"].Hidden = true;
      bool cycleExists = e.Layout.Bands[0].Columns.Exists("Logged by Cycle");
      if (cycleExists)
        e.Layout.Bands[0].Columns["Logged by Cycle"].Hidden = true;
      bool linksExist = e.Layout.Bands[0].Columns.Exists("Number of Links");
      if (linksExist)
        e.Layout.Bands[0].Columns["Number of Links"].Hidden = true;
    }
    e.Layout.Bands[0].SummaryFooterCaption = string.Empty;
    // Sum footers for the four columns that are always visible, each keyed by its column name.
    e.Layout.Bands[0].Summaries.Add("Number of Entries", SummaryType.Sum, e.Layout.Bands[0].Columns["Number of Entries"]);
    e.Layout.Bands[0].Summaries.Add("EventEnabled Connectors", SummaryType.Sum, e.Layout.Bands[0].Columns["EventEnabled Connectors"]);
    e.Layout.Bands[0].Summaries.Add("EventEnabled Inputs", SummaryType.Sum, e.Layout.Bands[0].Columns["EventEnabled Inputs"]);
    e.Layout.Bands[0].Summaries.Add("EventEnabled Outputs", SummaryType.Sum, e.Layout.Bands[0].Columns["EventEnabled Outputs"]);
    bool showLogging = !BlockStatsForm.HideLoggingColumns;
    // With HideLoggingColumns set, the method stops here and the hidden columns get no footer.
    if (!showLogging)
      return;
    e.Layout.Bands[0].Summaries.Add("Logged Connectors", SummaryType.Sum, e.Layout.Bands[0].Columns["Logged Connectors"]);
    e.Layout.Bands[0].Summaries.Add("Logged by Changed", SummaryType.Sum, e.Layout.Bands[0].Columns["Logged by Changed"]);
    e.Layout.Bands[0].Summaries.Add("Logged by Cycle", SummaryType.Sum, e.Layout.Bands[0].Columns["Logged by Cycle"]);
    e.Layout.Bands[0].Summaries.Add("Number of Links", SummaryType.Sum, e.Layout.Bands[0].Columns["Number of Links"]);
  }

  protected override void Dispose(bool disposing)
  {
    // The components container is disposed once and set to null, so a second call skips it.
    if (disposing && this.components != null)
    {
      this.components.Dispose();
      this.components = null;
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// Lays out the dialog: the OK button returns DialogResult.Cancel and is also the CancelButton,
  /// so both OK and Escape close the dialog. The grid is read-only (no add, delete or update), has
  /// a filter row, sorts on several columns when headers are clicked, and fills the space between
  /// the header and the bottom panel.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new Container();
    this.bottomPanel = new Panel();
    this.okButton = new UltraButton();
    this.headerPanel = new HeaderPanel();
    this.formManager = new UltraFormManager(this.components);
    this.leftDockArea = new UltraFormDockArea();
    this.rightDockArea = new UltraFormDockArea();
    this.topDockArea = new UltraFormDockArea();
    this.bottomDockArea = new UltraFormDockArea();
    this.separatorPanel = new Panel();
    this.statsGrid = new UltraGrid();
    this.bottomPanel.SuspendLayout();
    ((ISupportInitialize) this.formManager).BeginInit();
    ((ISupportInitialize) this.statsGrid).BeginInit();
    this.SuspendLayout();
    this.bottomPanel.Name = "panel2";
    this.bottomPanel.Dock = DockStyle.Bottom;
    this.bottomPanel.Location = new Point(8, 443);
    this.bottomPanel.Size = new Size(868, 55);
    this.bottomPanel.TabIndex = 87;
    this.bottomPanel.BackColor = SystemColors.Control;
    this.bottomPanel.Controls.Add((Control) this.okButton);
    this.bottomPanel.Controls.Add((Control) this.separatorPanel);
    this.okButton.Location = new Point(781, 14);
    this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.okButton.TabIndex = 77;
    this.okButton.Size = new Size(75, 25);
    this.okButton.Name = "Button1";
    this.okButton.Text = "OK";
    this.okButton.DialogResult = DialogResult.Cancel;
    this.headerPanel.Font = new Font("Segoe UI", 20.0f);
    this.headerPanel.Caption = "Catalogue";
    this.headerPanel.Margin = new Padding(6);
    this.headerPanel.Name = "AssemblyInfo_Fill_Panel";
    this.headerPanel.BackgroundImageLayout = ImageLayout.None;
    this.headerPanel.Size = new Size(868, 70);
    this.headerPanel.TabIndex = 90;
    this.headerPanel.Location = new Point(8, 32);
    this.headerPanel.BackColor = SystemColors.Control;
    this.headerPanel.Dock = DockStyle.Top;
    this.formManager.Form = (Form) this;
    this.leftDockArea.Name = "UltraFormDockArea1";
    this.leftDockArea.AccessibleRole = AccessibleRole.Grouping;
    this.leftDockArea.BackColor = Color.FromArgb(191, 219, 255);
    this.leftDockArea.FormManager = this.formManager;
    this.leftDockArea.InitialResizeAreaExtent = 8;
    this.leftDockArea.Location = new Point(0, 32);
    this.leftDockArea.DockedPosition = DockedPosition.Left;
    this.leftDockArea.ForeColor = SystemColors.ControlText;
    this.leftDockArea.Size = new Size(8, 466);
    this.rightDockArea.Name = "UltraFormDockArea2";
    this.rightDockArea.AccessibleRole = AccessibleRole.Grouping;
    this.rightDockArea.BackColor = Color.FromArgb(191, 219, 255);
    this.rightDockArea.FormManager = this.formManager;
    this.rightDockArea.InitialResizeAreaExtent = 8;
    this.rightDockArea.Location = new Point(876, 32);
    this.rightDockArea.DockedPosition = DockedPosition.Right;
    this.rightDockArea.ForeColor = SystemColors.ControlText;
    this.rightDockArea.Size = new Size(8, 466);
    this.topDockArea.Name = "UltraFormDockArea3";
    this.topDockArea.AccessibleRole = AccessibleRole.Grouping;
    this.topDockArea.BackColor = Color.FromArgb(191, 219, 255);
    this.topDockArea.FormManager = this.formManager;
    this.topDockArea.Location = new Point(0, 0);
    this.topDockArea.DockedPosition = DockedPosition.Top;
    this.topDockArea.ForeColor = SystemColors.ControlText;
    this.topDockArea.Size = new Size(884, 32);
    this.bottomDockArea.Name = "UltraFormDockArea4";
    this.bottomDockArea.AccessibleRole = AccessibleRole.Grouping;
    this.bottomDockArea.BackColor = Color.FromArgb(191, 219, 255);
    this.bottomDockArea.FormManager = this.formManager;
    this.bottomDockArea.InitialResizeAreaExtent = 8;
    this.bottomDockArea.Location = new Point(0, 498);
    this.bottomDockArea.DockedPosition = DockedPosition.Bottom;
    this.bottomDockArea.ForeColor = SystemColors.ControlText;
    this.bottomDockArea.Size = new Size(884, 8);
    this.separatorPanel.Name = "Panel1";
    this.separatorPanel.BackColor = SystemColors.ControlDarkDark;
    this.separatorPanel.Dock = DockStyle.Top;
    this.separatorPanel.Location = new Point(0, 0);
    this.separatorPanel.Size = new Size(868, 1);
    this.separatorPanel.TabIndex = 73;
    this.statsGrid.InitializeLayout += new InitializeLayoutEventHandler(this.OnGridInitializeLayout);
    this.statsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
    this.statsGrid.DisplayLayout.MaxColScrollRegions = 1;
    this.statsGrid.DisplayLayout.MaxRowScrollRegions = 1;
    this.statsGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
    this.statsGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
    this.statsGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
    this.statsGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
    this.statsGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
    this.statsGrid.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.False;
    this.statsGrid.DisplayLayout.Override.CellPadding = 0;
    this.statsGrid.DisplayLayout.Override.FilterClearButtonLocation = (FilterClearButtonLocation) 2;
    this.statsGrid.DisplayLayout.Override.FilterOperandStyle = (FilterOperandStyle) 4;
    this.statsGrid.DisplayLayout.Override.FilterOperatorDefaultValue = (FilterOperatorDefaultValue) 15;
    this.statsGrid.DisplayLayout.Override.FilterOperatorLocation = (FilterOperatorLocation) 3;
    this.statsGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
    this.statsGrid.DisplayLayout.Override.FixedRowSortOrder = (FixedRowSortOrder) 2;
    this.statsGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
    this.statsGrid.DisplayLayout.Override.RowFilterAction = (RowFilterAction) 3;
    this.statsGrid.DisplayLayout.Override.RowFilterMode = RowFilterMode.AllRowsInBand;
    this.statsGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
    this.statsGrid.DisplayLayout.Override.RowSelectorStyle = (HeaderStyle) 1;
    this.statsGrid.DisplayLayout.Override.RowSelectorWidth = 1;
    this.statsGrid.DisplayLayout.Override.RowSizing = (RowSizing) 4;
    this.statsGrid.DisplayLayout.Override.SelectTypeCell = SelectType.Single;
    this.statsGrid.DisplayLayout.Override.SelectTypeRow = SelectType.ExtendedAutoDrag;
    this.statsGrid.DisplayLayout.Override.SpecialRowSeparator = (SpecialRowSeparator) 4;
    this.statsGrid.DisplayLayout.ScrollBounds = (ScrollBounds) 0;
    this.statsGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
    this.statsGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
    this.statsGrid.Location = new Point(8, 102);
    this.statsGrid.Size = new Size(868, 341);
    this.statsGrid.TabIndex = 89;
    this.statsGrid.Dock = DockStyle.Fill;
    this.statsGrid.Name = "AssemblyInfo_Content";
    this.MinimizeBox = false;
    this.CancelButton = (IButtonControl) this.okButton;
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterParent;
    this.BackgroundImageLayout = ImageLayout.None;
    this.ClientSize = new Size(884, 506);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.Name = "AssemblyInfo";
    this.Controls.Add((Control) this.topDockArea);
    this.Controls.Add((Control) this.bottomDockArea);
    this.Controls.Add((Control) this.rightDockArea);
    this.Controls.Add((Control) this.leftDockArea);
    this.Controls.Add((Control) this.statsGrid);
    this.Controls.Add((Control) this.headerPanel);
    this.Controls.Add((Control) this.bottomPanel);
    this.Text = "Information";
    this.bottomPanel.ResumeLayout(false);
    ((ISupportInitialize) this.statsGrid).EndInit();
    ((ISupportInitialize) this.formManager).EndInit();
    this.ResumeLayout(false);
  }
}
