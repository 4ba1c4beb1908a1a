/*
 * Lists the input and output connectors of the design blocks found in a diagram view as rows of a
 * DataTable bound to a grid, lets the user tick rows by hand or with bulk buttons, and on OK
 * gathers the ticked connectors into SelectedConnectors. The constructor builds and fills the
 * table, the grid's layout handler hides and locks columns, and the select buttons all route
 * through SelectConnectors. OK_Click matches each row back to connectors by element name,
 * direction and a reference to the catalogue entry or connector. When exactly one function block
 * is shown, it also copies edited descriptions back and sets DataChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;

internal partial class ConnectorSelectionDialog : Form
{

    #region Readonly & Constant Fields

    /// <summary>
    /// Column names of the table, also used as grid column keys; only Select and Description are
    /// left editable in the grid.
    /// </summary>
    private const string SelectAttribute = "Select";
    private const string SystemAttribute = "IsSystem";
    private const string ElementAttribute = "Element";
    private const string InstantiateAttribute = "Instance";
    private const string ConnectorAttribute = "Connector";
    private const string InputAttribute = "IsInput";
    private const string DataTypeAttribute = "DataType";
    private const string DataSubTypeAttribute = "DataSubType";
    private const string DescriptionAttribute = "Description";
    /// <summary>
    /// True only when the view yields exactly one design block and it is a SelraTorFunctionBlock;
    /// it controls whether descriptions are filled, shown and written back.
    /// </summary>
    private readonly bool _containsFunctionBlock;
    private readonly IEnumerable<DesignBlock> _designBlocks;

    private readonly DataTable _connectorTable;

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Empty until OK_Click runs; the list itself is returned, so Dispose clearing it also empties
    /// what callers hold.
    /// </summary>
    public IEnumerable<SelraTorConnector> SelectedConnectors { get { return _selectedConnectors; } }

    /// <summary>
    /// Set by UpdateDescription once any connector's description was replaced by a different grid
    /// value.
    /// </summary>
    public bool DataChanged { get; private set; }

    #endregion

    #region Fields

    /// <summary>
    /// OK_Click checks Contains before adding, so a connector is not added twice.
    /// </summary>
    private readonly List<SelraTorConnector> _selectedConnectors = new List<SelraTorConnector>();
    private Panel panel6;
    private Panel panel7;
    private HeaderPanel headerPanel2;
    private Infragistics.Win.UltraWinGrid.UltraGrid _connectorGrid;
    private Button _selectAllButton;
    private Button _selectAllInputButton;
    private Button _selectInputButton;
    private Button _selectNoneButton;
    private ToolTip _toolTip;
    private IContainer components = null;
    private UltraButton _cancelButton;
    private UltraButton _okButton;
    private UltraFormManager ultraFormManager1;
    private UltraFormDockArea _leftPanel;
    private UltraFormDockArea _rightPanel;
    private UltraFormDockArea _bottomPanel;
    private UltraFormDockArea _topPanel;
    private Button _selectOutputButton;
    private Button _selectAllOutputButton;
    #endregion
   
    #region Constructors and Destructors

    public ConnectorSelectionDialog(DiagramViewEx view)
    {
        if (view == null)
            throw new ArgumentException("the view parameter can not be null!", "view");

        // Must run before the grid and tooltip are used below.
        InitializeComponent();

        // The invariant locale keeps string comparison in the table, including key lookups, the
        // same on every machine culture.
        _connectorTable = new DataTable("SelectedConnectors") { Locale = CultureInfo.InvariantCulture };
        _connectorTable.Columns.Add(SelectAttribute, typeof(bool));
        _connectorTable.Columns.Add(SystemAttribute, typeof(bool));
        _connectorTable.Columns.Add(ElementAttribute, typeof(string));
        _connectorTable.Columns.Add(InstantiateAttribute, typeof(object));
        _connectorTable.Columns.Add(ConnectorAttribute, typeof(string));
        _connectorTable.Columns.Add(InputAttribute, typeof(bool));
        _connectorTable.Columns.Add(DataTypeAttribute, typeof(string));
        _connectorTable.Columns.Add(DataSubTypeAttribute, typeof(string));
        _connectorTable.Columns.Add(DescriptionAttribute, typeof(string));

        // Rows start unticked, and Convert.ToBoolean in OK_Click reads false instead of failing on
        // DBNull.
        _connectorTable.Columns[SelectAttribute].DefaultValue = false;
        // Connector name and Description are not part of the key, so for a function block two
        // connectors sharing one catalogue entry, direction and types collapse into one row.
        _connectorTable.PrimaryKey = new[]
        {
            _connectorTable.Columns[ElementAttribute],
            _connectorTable.Columns[InstantiateAttribute],
            _connectorTable.Columns[InputAttribute],
            _connectorTable.Columns[DataTypeAttribute],
            _connectorTable.Columns[DataSubTypeAttribute],
        };

        _designBlocks = CreatePrimitives.GetDesignBlocks(view, true);
        // One function block gives true; two blocks, or one container, give false.
        _containsFunctionBlock = _designBlocks.Count() == 1 && _designBlocks.First() is SelraTorFunctionBlock;

        foreach (var designBlock in _designBlocks)
            foreach (var connector in designBlock.ConnectorInputs.Concat(designBlock.ConnectorOutputs))
            {
                var row = _connectorTable.NewRow();
                row[SystemAttribute] = connector.IsSystem;
                // Function block rows hold the connector's catalogue entry as Instance; container
                // rows hold the connector object itself, and OK_Click accepts either form.
                if (designBlock is SelraTorFunctionBlock)
                {
                    row[ElementAttribute] = connector.FunctionBlock.Catalogue.Name;
                    row[InstantiateAttribute] = connector.Catalogue;
                    row[ConnectorAttribute] = connector.Catalogue.Name;
                }
                else
                {
                    row[ElementAttribute] = designBlock.Name;
                    row[InstantiateAttribute] = connector;
                    row[ConnectorAttribute] = CreatePrimitives.GetConnectorName(designBlock as SelraTorContainer, connector);
                }
                row[InputAttribute] = connector.IsInput;
                row[DataTypeAttribute] = connector.Catalogue.DataType.ToString();
                row[DataSubTypeAttribute] = connector.Catalogue.DataSubType.ToString();
                // Otherwise Description stays DBNull and the column is hidden.
                if (_containsFunctionBlock)
                    row[DescriptionAttribute] = CreatePrimitives.GetDescription(designBlock as SelraTorContainer, connector);

                // Rows.Add would throw on a duplicate key, so a row whose key already exists is
                // dropped instead.
                if (_connectorTable.Rows.Find(new[]
                {
                    row[ElementAttribute], 
                    row[InstantiateAttribute],
                    row[InputAttribute],
                    row[DataTypeAttribute],
                    row[DataSubTypeAttribute],
                }) == null)
                    _connectorTable.Rows.Add(row);
            }

        // Binding raises InitializeLayout, which shapes the columns.
        _connectorGrid.DataSource = _connectorTable;

        _toolTip.SetToolTip(_selectAllButton, "Select all function block connecotrs/element connectors");
        _toolTip.SetToolTip(_selectAllInputButton, "Select all function block input connectors/element input connectors");
        _toolTip.SetToolTip(_selectAllOutputButton, "Select all function block output connectors/element output connectors");
        _toolTip.SetToolTip(_selectNoneButton, "Deselect all function block connectors/element connectors");
    }

    #endregion

    #region Methods

    #region Grid

    /// <summary>
    /// Hides the Instance and IsSystem columns, disables every cell and then re-enables Select and
    /// Description; the disable loop must come first or it would undo those two.
    /// </summary>
    private void ConnectorGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
    {
        #region Hide & Readonly If exists

        if (e.Layout.Bands[0].Columns.Exists(InstantiateAttribute))
            e.Layout.Bands[0].Columns[InstantiateAttribute].Hidden = true;

        if (e.Layout.Bands[0].Columns.Exists(SystemAttribute))
            e.Layout.Bands[0].Columns[SystemAttribute].Hidden = true;

        for (var i = 0; i < e.Layout.Bands[0].Columns.Count; i++)
            e.Layout.Bands[0].Columns[i].CellActivation = Activation.Disabled;

        var selectExists = e.Layout.Bands[0].Columns.Exists(SelectAttribute);
        if (selectExists)
            e.Layout.Bands[0].Columns[SelectAttribute].CellActivation = Activation.AllowEdit;

        var descriptionExists = e.Layout.Bands[0].Columns.Exists(DescriptionAttribute);
        if (descriptionExists)
        {
            e.Layout.Bands[0].Columns[DescriptionAttribute].CellActivation = Activation.AllowEdit;
            e.Layout.Bands[0].Columns[DescriptionAttribute].CellAppearance.BackColor = DrawingSettings.CanEditColumnColor;
        }

        #endregion

        if (e.Layout.Bands[0].Columns.Exists(SelectAttribute))
            e.Layout.Bands[0].Columns[SelectAttribute].Width = 50;

        var elementExists = e.Layout.Bands[0].Columns.Exists(ElementAttribute);
        if (elementExists)
            e.Layout.Bands[0].Columns[ElementAttribute].Width = 170;

        var connectorExists = e.Layout.Bands[0].Columns.Exists(ConnectorAttribute);
        if (connectorExists)
            e.Layout.Bands[0].Columns[ConnectorAttribute].Width = 170;

        if (e.Layout.Bands[0].Columns.Exists(InputAttribute))
            e.Layout.Bands[0].Columns[InputAttribute].Width = 50;

        if (e.Layout.Bands[0].Columns.Exists(DataTypeAttribute))
            e.Layout.Bands[0].Columns[DataTypeAttribute].Width = 80;

        var dataSubTypeExists = e.Layout.Bands[0].Columns.Exists(DataSubTypeAttribute);
        // The return skips the Description visibility step below; both columns are always created
        // by the constructor.
        if (!dataSubTypeExists)
            return;

        e.Layout.Bands[0].Columns[DataSubTypeAttribute].Width = 80;

        e.Layout.Bands[0].Columns[DescriptionAttribute].Hidden = !_containsFunctionBlock;
    }

    #endregion

    /// <summary>
    /// Commits pending grid edits, then compares every row against every connector of every design
    /// block; with 10 rows and one block of 10 connectors that is 100 comparisons and 100
    /// UpdateDescription calls.
    /// </summary>
    private void OK_Click(object sender, EventArgs e)
    {
        // The finally sets DialogResult even on an early return or exception, since the OK button
        // has no DialogResult of its own.
        try
        {
            // Nothing Link to a Designblock
            if (_designBlocks == null || !_designBlocks.Any())
                return;

            // All DataRows without BeforeExitEditMode Call
            _connectorGrid.UpdateData();

            var name = string.Empty;

            foreach (DataRow row in _connectorTable.Rows)
                foreach (var designBlock in _designBlocks)
                {
                    if (designBlock == null)
                        continue;

                    // Find the Element
                    var functionBlock = designBlock as SelraTorFunctionBlock;
                    // Uses the same name the constructor stored in the Element column for function
                    // block rows; the comparison below ignores case.
                    if (functionBlock != null)
                        name = functionBlock.Catalogue.Name;
                    else
                    {
                        var container = designBlock as SelraTorContainer;
                        if (container != null)
                            name = container.Name;
                    }

                    // A row selects an input when it is ticked, marked as input, names this
                    // element, and its Instance is the very catalogue entry or connector object,
                    // compared by reference because the cell is typed object.
                    foreach (var connector in designBlock.ConnectorInputs)
                    {
                        if (connector == null)
                            continue;

                        // Runs before the selection test, so descriptions are written back for
                        // unticked connectors too.
                        UpdateDescription(connector);

                        // Check if this connector is a Selected Connector
                        if (!(Convert.ToBoolean(row[SelectAttribute]) && Convert.ToBoolean(row[InputAttribute]) &&
                              (string.Compare(name, row[ElementAttribute].ToString(), StringComparison.OrdinalIgnoreCase) == 0) &&
                              (connector.Catalogue == row[InstantiateAttribute] || connector == row[InstantiateAttribute])))
                            continue;

                        // Stops scanning this block's inputs for the current row once a matching
                        // connector is already in the list.
                        if (_selectedConnectors.Contains(connector)) // Avoid Double Entry
                            break;

                        _selectedConnectors.Add(connector);
                    }

                    // Same matching as for inputs, with IsInput required to be false.
                    foreach (var connector in designBlock.ConnectorOutputs)
                    {
                        if (connector == null)
                            continue;

                        UpdateDescription(connector);

                        // Check if this connector is a Selected Connector
                        if (!(Convert.ToBoolean(row[SelectAttribute]) && !Convert.ToBoolean(row[InputAttribute]) &&
                              (string.Compare(name, row[ElementAttribute].ToString(), StringComparison.OrdinalIgnoreCase) == 0) &&
                              (connector.Catalogue == row[InstantiateAttribute] || connector == row[InstantiateAttribute])))
                            continue;

                        if (_selectedConnectors.Contains(connector)) // Avoid Double Entry
                            break;

                        _selectedConnectors.Add(connector);
                    }
                }
        }
        finally
        {
            // Setting OK closes the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Finds the first row whose Instance is this connector's catalogue entry by reference and
    /// copies its Description text; a DBNull cell becomes an empty string. Example: connector
    /// "Speed", cell "speed" differ ordinally, so the cell value is written and DataChanged becomes
    /// true.
    /// </summary>
    private void UpdateDescription(SelraTorConnector connector)
    {
        if (!_containsFunctionBlock || connector == null)
            return;

        foreach (DataRow item in _connectorTable.Rows)
        {
            if (!(item[InstantiateAttribute] == connector.Catalogue)) continue;
            var description = item[DescriptionAttribute].ToString();

            if (string.Compare(connector.Description, description, StringComparison.Ordinal) != 0)
            {
                connector.Description = description;
                DataChanged = true;
            }

            break;
        }
    }

    #region Button Clicks

    /// <summary>
    /// Flags are inputs, system inputs, outputs, system outputs; the select-input button, for
    /// example, ticks only non-system inputs and unticks system inputs and all outputs.
    /// </summary>
    private void SelectAllButton_Click(object sender, EventArgs e)
    {
        SelectConnectors(true, true, true, true);
    }

    private void SelectAllInputsButton_Click(object sender, EventArgs e)
    {
        SelectConnectors(true, true, false, false);
    }

    private void SelectInputButton_Click(object sender, EventArgs e)
    {
        SelectConnectors(true, false, false, false);
    }

    private void SelectAllOutputs(object sender, EventArgs e)
    {
        SelectConnectors(false, false, true, true);
    }

    private void SelectOutputButton_Click(object sender, EventArgs e)
    {
        SelectConnectors(false, false, true, false);
    }

    private void SelectNoneButton_Click(object sender, EventArgs e)
    {
        SelectConnectors(false, false, false, false);
    }
    #endregion

    /// <summary>
    /// Each visible data row gets its Select value replaced, true or false, so a button sets the
    /// selection rather than adding to it. Rows hidden by the filter row are left as they are;
    /// group-by rows are walked through to their data rows.
    /// </summary>
    private void SelectConnectors(bool selectInputs, bool selectSystemInputs, bool selectOutputs, bool selectSystemOutputs)
    {
        foreach (var grow in _connectorGrid.Rows.GetAllNonGroupByRows())
        {
            if (!grow.IsDataRow || grow.IsFilteredOut)
                continue;

            // The constructor sets both columns on every row, so these casts never meet DBNull.
            var isInput = (bool)grow.GetCellValue(InputAttribute);
            var isSystem = (bool)grow.GetCellValue(SystemAttribute);

            // Example: a system input with flags (true, false, ...) gets false, because only the
            // system-input flag ticks system inputs.
            if (isInput)
                grow.Cells[SelectAttribute].Value = selectInputs && !isSystem || selectSystemInputs && isSystem;
            else
                grow.Cells[SelectAttribute].Value = selectOutputs && !isSystem || selectSystemOutputs && isSystem;
        }
    }

    /// <summary>
    /// Clears the table and the selected list, so callers must read SelectedConnectors before
    /// disposing the dialog.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
                components = null;
            }

            _connectorTable.Clear();
            _selectedConnectors.Clear();
        }

        base.Dispose(disposing);
    }
    #endregion

}
