/*
 * Shows the settings of one or more function blocks in an editable grid and writes edited values
 * back to every block on OK. Blocks given to the constructor or to FunctionBlocks go into
 * parameterBlocks_, and InitializeDataTable loads them into configDataTable_, which is bound to
 * the grid. It runs when the form is shown, when FunctionBlocks is set, and after OK or Cancel
 * when the form is embedded. Grid events check each edit, colour edited cells and set
 * dataChanged_; OK then asks about emptied values and calls ApplySettings. Copy and Paste use a
 * static buffer, so values copied in one instance can be pasted into another whose rows match.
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
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Comparer;
using NORREFEN.SelraTor.Data.Elements;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;
using CheckEditor = Infragistics.Win.CheckEditor;
using UltraTextEditor = Infragistics.Win.UltraWinEditors.UltraTextEditor;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using NORREFEN.SelraTor.StructureEditor.Properties;

namespace NORREFEN.SelraTor.StructureEditor
{
    public class FrmFunctionBlockSettings : Form
    {
        /// <summary>
        /// Background for value cells changed in this session by typing, Reset or Paste, set in
        /// OnAfterCellUpdate.
        /// </summary>
        private static readonly Color color_ = Color.FromArgb(120, 255, 100);
        /// <summary>
        /// Background for a value cell whose shown value differs from the stored value of at least
        /// one selected block; used only when two or more blocks are loaded.
        /// </summary>
        private static readonly Color colorNew_ = Color.FromArgb(250, 250, 100);
        /// <summary>
        /// Copy buffer with one entry per grid row: name, value, data type, minimum and maximum. It
        /// is static, so it is shared by every instance of the form. Paste matches entries on
        /// everything except the value.
        /// </summary>
        private static readonly List<Tuple<string, object, SelraTorDataType, double, double>> valueBuffer_ =
            new List<Tuple<string, object, SelraTorDataType, double, double>>();
        /// <summary>
        /// Table bound to the grid. AcceptChanges after loading makes every row Unchanged, so
        /// RowState later marks exactly the rows edited since the last load.
        /// </summary>
        private readonly DataTable configDataTable_ = SelraTorFunctionBlockConfiguration.CreateSettingDataTable();
        /// <summary>
        /// One masking editor shared by all string rows that UsesPasswordEditor selects, so their
        /// text shows as '*'.
        /// </summary>
        private readonly UltraTextEditor passwordEditor_ = new UltraTextEditor
        {
            PasswordChar = '*'
        };
        /// <summary>
        /// Set by OnAfterCellUpdate and cleared at the end of InitializeDataTable; OK applies
        /// settings only while it is true.
        /// </summary>
        private bool dataChanged_;
        private readonly List<SelraTorFunctionBlock> parameterBlocks_ = new List<SelraTorFunctionBlock>();
        private UltraGrid ultraGridConfig;
        private Panel panel_IdLine;
        private HeaderPanel headerPanel_ScreenName;
        private Panel panel_ButtonLine;
        private UltraButton ultraButtonOk;
        private UltraButton ultraButtonCancel;
        private UltraButton ultraButtonReset;
        private System.ComponentModel.IContainer components = null;
        private UltraFormManager ultraFormManager;
        private UltraFormDockArea ultraFormDockAreaLeft;
        private UltraFormDockArea ultraFormDockAreaRight;
        private UltraFormDockArea ultraFormDockAreaTop;
        private UltraFormDockArea ultraFormDockAreaBottom;
        private UltraButton ultraButtonCopy;
        private UltraButton ultraButtonPaste;
        /// <summary>
        /// Designer positions of Copy and Paste, taken in the constructor so each load can restore
        /// them before they are moved into the place of a hidden Reset button.
        /// </summary>
        private int copyButtonLeft_;
        private int pasteButtonLeft_;

        /// <summary>
        /// Getter reports edits not yet applied. Setting false reloads the table from the blocks,
        /// which drops edits and clears the flag; setting true has no effect.
        /// </summary>
        public bool DataChanged
        {
            get
            {
                return dataChanged_;
            }
            set
            {
                if (value)
                    return;
                InitializeDataTable();
            }
        }

        public bool ShowHeader
        {
            set
            {
                headerPanel_ScreenName.Visible = value;
            }
        }

        /// <summary>
        /// Replaces the edited blocks and reloads at once. A null value leaves the list empty, and
        /// InitializeDataTable then returns before touching the grid.
        /// </summary>
        public IEnumerable<SelraTorFunctionBlock> FunctionBlocks
        {
            set
            {
                parameterBlocks_.Clear();
                if (value != null)
                    parameterBlocks_.AddRange(value);
                InitializeDataTable();
            }
        }

        public FrmFunctionBlockSettings()
        {
            InitializeComponent();
            copyButtonLeft_ = ultraButtonCopy.Left;
            pasteButtonLeft_ = ultraButtonPaste.Left;
        }

        /// <summary>
        /// Blocks are only stored here; the grid is filled when the form is shown.
        /// </summary>
        public FrmFunctionBlockSettings(params SelraTorFunctionBlock[] functionBlocks) : this()
        {
            if (functionBlocks == null)
                throw new ArgumentException($@"{nameof(functionBlocks)} can not be null or empty", nameof(functionBlocks));
            parameterBlocks_.AddRange(functionBlocks);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            InitializeDataTable();
        }

        public void InitializeDataTable()
        {
            // With no blocks the method returns before the try block, so the finally block with
            // the cell activation and button layout does not run.
            if (!parameterBlocks_.Any())
                return;
            var catalogues = SelraTorElements.GetCatalogues(parameterBlocks_, false);
            try
            {
                // The first catalogue and the first block belonging to it supply the title and the
                // values shown. Blocks of other catalogues still take part in the row selection
                // and in the difference check.
                var catalogue = catalogues.First();
                var block = parameterBlocks_.First(parameterBlock => SelraTorFunctionBlock.IsSameCatalogue(parameterBlock, catalogue));
                // One block: the title gets the catalogue with namespace and the block name.
                // Several blocks of one catalogue: the catalogue's formatted name. Mixed
                // catalogues: the title is left as it is.
                if (parameterBlocks_.Count() == 1)
                    Text = Text + " - " + catalogue.ToStringWithNamespace() + "/" + block.Name;
                else if (catalogues.Count() == 1)
                    Text = Text + " - " + NORREFEN.SelraTor.StructureEditor.Data.CreatePrimitives.FormattedName(catalogue);
                // The application's security level, cast to int, is passed along with all blocks
                // to pick the setting rows; InitializeRow later hides some rows by level.
                var rows = SelraTorFunctionBlockConfiguration.GetSettingParameters((int)ApplicationLicense.SecurityLevel, parameterBlocks_.ToArray());
                ultraGridConfig.BeginUpdate();
                // With no rows, a top-level window keeps the table it already has; the finally
                // block still calls EndUpdate and lays out the buttons.
                if (!rows.Any() && TopLevel)
                    return;
                configDataTable_.Rows.Clear();
                foreach (var row in rows)
                    configDataTable_.ImportRow(row);
                // Values come from the first block. Names are matched ordinally and
                // case-sensitively, and the first match wins. A row with no match keeps the value
                // it was imported with.
                var configurationDataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(block);
                try
                {
                    foreach (DataRow row in configDataTable_.Rows)
                    {
                        foreach (DataRow configurationDataRow in configurationDataTable.Rows)
                        {
                            if (string.Compare(configurationDataRow["Name"].ToString(), row["Name"].ToString(), StringComparison.Ordinal) != 0)
                                continue;
                            row["Value"] = configurationDataRow["Value"];
                            break;
                        }
                    }
                }
                finally
                {
                    configurationDataTable?.Dispose();
                }
                // Marks every row Unchanged, so the empty-value check in OK and ApplySettings see
                // only rows edited after this load.
                configDataTable_.AcceptChanges();
                ultraGridConfig.DataSource = configDataTable_;
                if (parameterBlocks_.Count() < 2)
                    return;
                // Table rows and grid rows are paired by position, so this depends on the grid
                // keeping the table's row order.
                var index = 0;
                foreach (DataRow row in configDataTable_.Rows)
                {
                    try
                    {
                        var differs = false;
                        foreach (var parameterBlock in parameterBlocks_)
                        {
                            var parameterSettingDataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(parameterBlock);
                            try
                            {
                                foreach (DataRow configDataTableRow in parameterSettingDataTable.Rows)
                                {
                                    // A row differs when some block has a setting of the same name
                                    // whose value text is ordinally different; blocks without that
                                    // name do not count. Example: shown "5", second block "7"
                                    // gives the cell colorNew_ and skips the remaining blocks.
                                    if (string.Compare(row["Name"].ToString(), configDataTableRow["Name"].ToString(), StringComparison.Ordinal) != 0 ||
                                        string.Compare(row["Value"].ToString(), configDataTableRow["Value"].ToString(), StringComparison.Ordinal) == 0)
                                        continue;
                                    differs = true;
                                    ultraGridConfig.Rows[index].Cells["Value"].Appearance.BackColor = colorNew_;
                                    break;
                                }
                            }
                            finally
                            {
                                parameterSettingDataTable?.Dispose();
                            }
                            if (differs)
                                break;
                        }
                    }
                    finally
                    {
                        index++;
                    }
                }
            }
            finally
            {
                // Matches the BeginUpdate above, including after the early return for an empty
                // table.
                ultraGridConfig.EndUpdate();
                // Activates the first row's Value cell so typing goes straight into a value.
                if (ultraGridConfig.Rows.Count > 0)
                {
                    ultraGridConfig.ActiveRow = ultraGridConfig.Rows[0];
                    ultraGridConfig.ActiveCell = ultraGridConfig.ActiveRow.Cells["Value"];
                    ultraGridConfig.PerformAction(UltraGridAction.ActivateCell);
                }
                // Reset appears only for a single catalogue, because its defaults come from the
                // first block's catalogue. When Reset is hidden, Copy takes its place and Paste
                // keeps its gap. With the designer positions Reset 10, Copy 91 and Paste 127, the
                // gap is 36, so Copy moves to 10 and Paste to 46.
                var showReset = catalogues.Count() == 1;
                ultraButtonReset.Visible = showReset;
                ultraButtonCopy.Left = copyButtonLeft_;
                ultraButtonPaste.Left = pasteButtonLeft_;
                if (!showReset)
                {
                    var offset = ultraButtonPaste.Left - ultraButtonCopy.Left;
                    ultraButtonCopy.Left = ultraButtonReset.Left;
                    ultraButtonPaste.Left = ultraButtonCopy.Left + offset;
                }
                ultraButtonPaste.Enabled = IsPasteAvailable();
                // Cleared last, so a fresh load leaves the form with no pending edits.
                dataChanged_ = false;
            }
        }

        private void OnOkButtonClicked(object sender, EventArgs e)
        {
            var messageBox = DialogResult.OK;
            // Only a Modified row whose value is empty or whitespace raises the question, and it
            // is asked once. Yes becomes OK and applies; No sets DialogResult.No and applies
            // nothing; Cancel returns and leaves the dialog open with the edits.
            if (dataChanged_ && configDataTable_.Rows.Count > 0)
            {
                for (var index = 0; index < configDataTable_.Rows.Count; ++index)
                {
                    if (configDataTable_.Rows[index].RowState != DataRowState.Modified ||
                        configDataTable_.Rows[index]["Value"].ToString().Trim().Length != 0)
                        continue;
                    messageBox = CustomMessageBox.Show(WindowType.YesNoCancel, HeaderImage.Information, Resources.MessageEmptyConfigValues, string.Empty, false, false);
                    if (messageBox == DialogResult.Cancel)
                        return;
                    if (messageBox == DialogResult.Yes)
                        messageBox = DialogResult.OK;
                    break;
                }
            }
            if (dataChanged_ && messageBox == DialogResult.OK)
                ApplySettings();
            // A modal top-level form closes with this result. An embedded form stays open and
            // reloads, so it shows the stored values and the colours are cleared.
            DialogResult = messageBox;
            if (!TopLevel)
                InitializeDataTable();
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            // A top-level form is closed by the button's DialogResult.Cancel; an embedded form
            // reloads instead, which discards the edits.
            if (TopLevel)
                return;
            InitializeDataTable();
        }

        private void OnResetButtonClicked(object sender, EventArgs e)
        {
            if (configDataTable_.Rows.Count == 0 || !parameterBlocks_.Any())
                return;
            var index = 0;
            // Defaults come from the first block's catalogue. Only values that differ are
            // replaced, in the table only; they are stored when OK is pressed.
            var settingDataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(parameterBlocks_.First().Catalogue);
            try
            {
                foreach (DataRow configRow in configDataTable_.Rows)
                {
                    foreach (DataRow settingRow in settingDataTable.Rows)
                    {
                        if (string.Compare(configRow["Name"].ToString(), settingRow["Name"].ToString(), StringComparison.Ordinal) != 0)
                            continue;
                        if (string.Compare(configRow["Value"].ToString(), settingRow["Value"].ToString(), StringComparison.Ordinal) == 0)
                            break;
                        configRow["Value"] = settingRow["Value"];
                        // The grid event is raised by hand, so the reset cell is coloured and
                        // dataChanged_ is set as if the user had typed the value. index pairs
                        // table rows with grid rows by position.
                        OnAfterCellUpdate(this, new CellEventArgs(ultraGridConfig.Rows[index].Cells["Value"]));
                        break;
                    }
                    index++;
                }
            }
            finally
            {
                settingDataTable?.Dispose();
            }
        }

        private void OnCopyButtonClicked(object sender, EventArgs e)
        {
            valueBuffer_.Clear();
            // Each value is kept as the boxed object from the cell. Minimum and Maximum are cast
            // directly, so those cells must hold doubles.
            foreach (var row in ultraGridConfig.Rows)
            {
                valueBuffer_.Add(new Tuple<string, object, SelraTorDataType, double, double>(
                    row.Cells["Name"].Value.ToString(),
                    row.Cells["Value"].Value,
                    (SelraTorDataType)row.Cells["DataType"].Value,
                    (double)row.Cells["Minimum"].Value,
                    (double)row.Cells["Maximum"].Value));
            }
            ultraButtonPaste.Enabled = IsPasteAvailable();
        }

        private void OnPasteButtonClicked(object sender, EventArgs e)
        {
            if (valueBuffer_.Count == 0)
                return;
            var index = 0;
            foreach (DataRow row in configDataTable_.Rows)
            {
                foreach (var item in valueBuffer_)
                {
                    // An entry matches on name (ignoring case) and on exactly the same data type,
                    // minimum and maximum. Values that are already equal as ordinal text are
                    // skipped.
                    if (string.Compare(row["Name"].ToString(), item.Item1, StringComparison.OrdinalIgnoreCase) != 0 ||
                        (SelraTorDataType)row["DataType"] != item.Item3 ||
                        (double)row["Minimum"] != item.Item4 ||
                        (double)row["Maximum"] != item.Item5)
                        continue;
                    if (string.Compare(row["Value"].ToString(), item.Item2.ToString(), StringComparison.Ordinal) == 0)
                        continue;
                    // The buffered value keeps its double, long or bool type; any other type is
                    // stored as text.
                    if (item.Item2 is double)
                        row["Value"] = (double)item.Item2;
                    else if (item.Item2 is long)
                        row["Value"] = (long)item.Item2;
                    else if (item.Item2 is bool)
                        row["Value"] = (bool)item.Item2;
                    else
                        row["Value"] = item.Item2.ToString();
                    // Marks the pasted cell and sets dataChanged_ in the same way a user edit
                    // does.
                    OnAfterCellUpdate(this, new CellEventArgs(ultraGridConfig.Rows[index].Cells["Value"]));
                }
                index++;
            }
        }

        private bool IsPasteAvailable()
        {
            // True once any grid row matches any buffered entry by the same rule Paste uses. It
            // decides whether Paste is enabled after a load or a copy.
            if (valueBuffer_.Count == 0 || configDataTable_.Rows.Count == 0)
                return false;
            foreach (var row in ultraGridConfig.Rows)
            {
                foreach (var item in valueBuffer_)
                {
                    if (string.Compare(row.Cells["Name"].Value.ToString(), item.Item1, StringComparison.OrdinalIgnoreCase) == 0 &&
                        (SelraTorDataType)row.Cells["DataType"].Value == item.Item3 &&
                        (double)row.Cells["Minimum"].Value == item.Item4 &&
                        (double)row.Cells["Maximum"].Value == item.Item5)
                        return true;
                }
            }
            return false;
        }

        private void ApplySettings()
        {
            if (!parameterBlocks_.Any() || configDataTable_.Rows.Count == 0)
                return;
            // Each block gets its own setting table. Every row that is not Unchanged is copied
            // into it by exact name, and the table is written back with SetSettingPipeString.
            // Names a block lacks are ignored. Once edited, a value tinted as differing becomes
            // the same for all blocks.
            foreach (var functionBlock in parameterBlocks_)
            {
                var settingDataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(functionBlock);
                if (settingDataTable == null)
                    continue;
                foreach (DataRow configRow in configDataTable_.Rows)
                {
                    if (configRow.RowState == DataRowState.Unchanged)
                        continue;
                    foreach (DataRow settingRow in settingDataTable.Rows)
                    {
                        if (string.Compare(settingRow["Name"].ToString(), configRow["Name"].ToString(), StringComparison.Ordinal) != 0)
                            continue;
                        settingRow["Value"] = configRow["Value"];
                        break;
                    }
                }
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(functionBlock, settingDataTable, true);
                settingDataTable.Dispose();
            }
        }

        private void grid_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The column is found by header caption, ignoring case. A key pressed outside the
            // Value column moves the focus to the active row's Value cell.
            var isValueCell = ultraGridConfig.ActiveCell != null && !ultraGridConfig.ActiveCell.IsFilterRowCell && string.Compare(ultraGridConfig.ActiveCell.Column.Header.Caption, "Value", StringComparison.OrdinalIgnoreCase) == 0;
            if (!isValueCell)
            {
                if (ultraGridConfig.ActiveRow == null)
                    return;
                ultraGridConfig.ActiveCell = ultraGridConfig.ActiveRow.Cells["Value"];
                ultraGridConfig.PerformAction(UltraGridAction.ActivateCell);
                return;
            }
            if (e.KeyChar != '\r')
                return;
            // In the Value column, Enter starts editing and Shift+Enter ends it; other keys pass
            // through unchanged.
            ultraGridConfig.PerformAction(Control.ModifierKeys == Keys.Shift ? UltraGridAction.ExitEditMode : UltraGridAction.EnterEditMode);
        }

        private void OnAfterCellUpdate(object sender, CellEventArgs e)
        {
            // Typing in the filter row is not a setting change.
            if (e.Cell.IsFilterRowCell)
                return;
            dataChanged_ = true;
            e.Cell.Appearance.BackColor = color_;
        }

        private void OnInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Only Value stays editable; every other shown column is NoEdit, and SecurityLevel is
            // hidden.
            if (e.Layout.Bands[0].Columns.Exists("Name"))
            {
                e.Layout.Bands[0].Columns["Name"].Width = 140;
                e.Layout.Bands[0].Columns["Name"].MinWidth = 140;
                e.Layout.Bands[0].Columns["Name"].CellActivation = Activation.NoEdit;
            }
            if (e.Layout.Bands[0].Columns.Exists("DefaultValue"))
            {
                e.Layout.Bands[0].Columns["DefaultValue"].Width = 200;
                e.Layout.Bands[0].Columns["DefaultValue"].MinWidth = 200;
                e.Layout.Bands[0].Columns["DefaultValue"].CellActivation = Activation.NoEdit;
            }
            if (e.Layout.Bands[0].Columns.Exists("SecurityLevel"))
                e.Layout.Bands[0].Columns["SecurityLevel"].Hidden = true;
            if (e.Layout.Bands[0].Columns.Exists("DataType"))
            {
                e.Layout.Bands[0].Columns["DataType"].CellActivation = Activation.NoEdit;
                // Item data are the positions 0, 1, 2 and so on, in the order Enum.GetValues
                // returns the values. A stored DataType shows the right name only when its number
                // equals that position.
                var index = 0;
                var valueList1 = new ValueList();
                foreach (SelraTorDataType dataType in Enum.GetValues(typeof(SelraTorDataType)))
                    valueList1.ValueListItems.Add(index++, dataType.ToString());
                valueList1.DisplayStyle = ValueListDisplayStyle.DisplayText;
                e.Layout.Bands[0].Columns["DataType"].Width = 80;
                e.Layout.Bands[0].Columns["DataType"].MinWidth = 80;
                e.Layout.Bands[0].Columns["DataType"].MaxWidth = 80;
                e.Layout.Bands[0].Columns["DataType"].ValueList = valueList1;
            }
            if (e.Layout.Bands[0].Columns.Exists("Minimum"))
            {
                e.Layout.Bands[0].Columns["Minimum"].Width = 80;
                e.Layout.Bands[0].Columns["Minimum"].MinWidth = 80;
                e.Layout.Bands[0].Columns["Minimum"].MaxWidth = 80;
                e.Layout.Bands[0].Columns["Minimum"].CellActivation = Activation.NoEdit;
            }
            if (e.Layout.Bands[0].Columns.Exists("Maximum"))
            {
                e.Layout.Bands[0].Columns["Maximum"].Width = 80;
                e.Layout.Bands[0].Columns["Maximum"].MinWidth = 80;
                e.Layout.Bands[0].Columns["Maximum"].MaxWidth = 80;
                e.Layout.Bands[0].Columns["Maximum"].CellActivation = Activation.NoEdit;
            }
            if (!e.Layout.Bands[0].Columns.Exists("Value"))
                return;
            // Filtering the Value column uses AlphaNumericComparer.
            e.Layout.Bands[0].Columns["Value"].RowFilterComparer = AlphaNumericComparer.Default;
            e.Layout.Bands[0].Columns["Value"].Width = 200;
            e.Layout.Bands[0].Columns["Value"].MinWidth = 100;
        }

        private void InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // The row's level is parsed from its text. The row is hidden when the license level is
            // greater; for example, with license 3 a row of level 2 is hidden and a row of level 3
            // is shown.
            var flag = e.Row.Cells.Exists("SecurityLevel") &&
                       (long)(ulong)ApplicationLicense.SecurityLevel > long.Parse(e.Row.Cells["SecurityLevel"].Value.ToString());
            if (flag)
            {
                e.Row.Hidden = true;
                return;
            }
            if (!e.Row.Cells.Exists("Value"))
                return;
            // Boolean rows get a check box, Double rows a masked double editor, and Integer rows
            // the grid default. String rows get the '*' editor only when UsesPasswordEditor
            // agrees; otherwise they are left as they are.
            switch ((SelraTorDataType)(int)e.Row.Cells["DataType"].Value)
            {
                case SelraTorDataType.Boolean:
                    var editorOwnerSettings1 = new DefaultEditorOwnerSettings
                    {
                        DataType = typeof(bool)
                    };
                    e.Row.Cells["Value"].Editor = new CheckEditor(new DefaultEditorOwner(editorOwnerSettings1));
                    break;
                case SelraTorDataType.Double:
                    var editorOwnerSettings2 = new DefaultEditorOwnerSettings();
                    editorOwnerSettings2.DataType = typeof(double);
                    // No format or mask of its own: the editor shows and takes the double with
                    // its defaults for the type.
                    editorOwnerSettings2.Format = null;
                    editorOwnerSettings2.MaskInput = null;
                    e.Row.Cells["Value"].Editor = new EditorWithMask(new DefaultEditorOwner(editorOwnerSettings2));
                    break;
                case SelraTorDataType.Integer:
                    e.Row.Cells["Value"].Editor = null;
                    break;
                case SelraTorDataType.String:
                    if (!UsesPasswordEditor(e.Row))
                        return;
                    e.Row.Cells["Value"].EditorComponent = passwordEditor_;
                    e.Row.Cells["Value"].Style = ColumnStyle.Default;
                    break;
            }
        }

        private static bool UsesPasswordEditor(UltraGridRow row)
        {
            if (row == null || !row.Cells.Exists("Name"))
                return false;
            var name = row.Cells["Name"].Text;
            if (string.IsNullOrWhiteSpace(name))
                return false;
            // Case-sensitive substring test: any name containing "Message" or "DataSource"
            // anywhere qualifies.
            return name.IndexOf("Message") > -1 || name.IndexOf("DataSource") > -1;
        }

        private void grid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.IsFilterRowCell || !e.Cell.Row.Cells.Exists("DataType") || !e.Cell.Row.Cells.Exists("Minimum") || !e.Cell.Row.Cells.Exists("Maximum"))
                return;
            var valueText = e.NewValue.ToString();
            // '|' is refused in any value, with a message naming it as reserved, and the edit is
            // cancelled.
            if (valueText.Contains('|'))
            {
                CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.Exclamation, string.Format(Resources.MessageReservedSystemIdentifier, '|'), string.Empty, false, false);
                e.Cancel = true;
                return;
            }
            var newValue = e.NewValue;
            // Doubles are formatted with the invariant culture, so ValidateLimits always sees '.'
            // as the decimal separator. For example, 1.5 typed in a German UI is checked as "1.5".
            if (newValue is double)
                valueText = ((double)newValue).ToString(CultureInfo.InvariantCulture);
            if (StringTool.ValidateLimits((SelraTorDataType)e.Cell.Row.Cells["DataType"].Value, valueText, (double)e.Cell.Row.Cells["Minimum"].Value, (double)e.Cell.Row.Cells["Maximum"].Value))
                return;
            var problemText = "Invalid Character: " + e.NewValue;
            // For strings the message reports the length, since the limits apply to it; other
            // types report the rejected value. Cancel keeps the old value in the cell.
            if ((SelraTorDataType)e.Cell.Row.Cells["DataType"].Value == SelraTorDataType.String)
                problemText = string.Format("Length of {0}", e.NewValue.ToString().Length);
            CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.Exclamation, "Value " + e.Cell.Row.Cells["Name"].Value + " is invalid." + Environment.NewLine + Environment.NewLine + problemText + Environment.NewLine + "The minimum value is " + e.Cell.Row.Cells["Minimum"].Value + Environment.NewLine + "The maximum value is " + e.Cell.Row.Cells["Maximum"].Value, string.Empty, false, false);
            e.Cancel = true;
        }

        private void grid_CellEventArgs(object sender, CancelableCellEventArgs e)
        {
            if (e.Cell.IsFilterRowCell)
                return;
            // The edit appearance takes the cell's current background, so a tinted cell keeps its
            // colour while it is being edited.
            ultraGridConfig.DisplayLayout.Override.EditCellAppearance.BackColor = e.Cell.Appearance.BackColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The bound table is owned by this form and disposed with it.
                configDataTable_?.Dispose();
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has a filter row whose default operator is Contains, and adding or deleting
        /// rows is not allowed. The Cancel button is the form's CancelButton, so Escape triggers it
        /// too.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraGridConfig = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.panel_IdLine = new System.Windows.Forms.Panel();
            this.headerPanel_ScreenName = new NORREFEN.Helper.GUI.HeaderPanel();
            this.panel_ButtonLine = new System.Windows.Forms.Panel();
            this.ultraButtonPaste = new Infragistics.Win.Misc.UltraButton();
            this.ultraButtonCopy = new Infragistics.Win.Misc.UltraButton();
            this.ultraButtonReset = new Infragistics.Win.Misc.UltraButton();
            this.components = new System.ComponentModel.Container();
            this.ultraButtonCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraButtonOk = new Infragistics.Win.Misc.UltraButton();
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.ultraFormDockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridConfig)).BeginInit();
            this.panel_ButtonLine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGridConfig
            // 
            this.ultraGridConfig.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGridConfig.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGridConfig.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridConfig.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
            this.ultraGridConfig.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.ultraGridConfig.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridConfig.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGridConfig.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGridConfig.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridConfig.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGridConfig.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGridConfig.Location = new System.Drawing.Point(8, 102);
            this.ultraGridConfig.Name = "ultraGridConfig";
            this.ultraGridConfig.Size = new System.Drawing.Size(911, 364);
            this.ultraGridConfig.TabIndex = 0;
            this.ultraGridConfig.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.OnInitializeLayout);
            this.ultraGridConfig.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.InitializeRow);
            this.ultraGridConfig.BeforeCellActivate += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(this.grid_CellEventArgs);
            this.ultraGridConfig.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnAfterCellUpdate);
            this.ultraGridConfig.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grid_BeforeCellUpdate);
            this.ultraGridConfig.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grid_KeyPress);
            // 
            // panel_IdLine
            // 
            this.panel_IdLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel_IdLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_IdLine.ImeMode = System.Windows.Forms.ImeMode.On;
            this.panel_IdLine.Location = new System.Drawing.Point(0, 0);
            this.panel_IdLine.Name = "panel_IdLine";
            this.panel_IdLine.Size = new System.Drawing.Size(911, 1);
            this.panel_IdLine.TabIndex = 73;
            // 
            // headerPanel_ScreenName
            // 
            this.headerPanel_ScreenName.BackColor = System.Drawing.SystemColors.Control;
            this.headerPanel_ScreenName.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.headerPanel_ScreenName.Caption = "ID = 52000011     |    Type = Operand     |    Name = VENT";
            this.headerPanel_ScreenName.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel_ScreenName.Font = new System.Drawing.Font("Tahoma", 20F);
            this.headerPanel_ScreenName.Location = new System.Drawing.Point(8, 32);
            this.headerPanel_ScreenName.Margin = new System.Windows.Forms.Padding(6);
            this.headerPanel_ScreenName.Name = "headerPanel_ID";
            this.headerPanel_ScreenName.Size = new System.Drawing.Size(911, 70);
            this.headerPanel_ScreenName.TabIndex = 76;
            this.headerPanel_ScreenName.TabStop = false;
            // 
            // panel_ButtonLine
            // 
            this.panel_ButtonLine.BackColor = System.Drawing.SystemColors.Control;
            this.panel_ButtonLine.Controls.Add(this.ultraButtonPaste);
            this.panel_ButtonLine.Controls.Add(this.ultraButtonCopy);
            this.panel_ButtonLine.Controls.Add(this.ultraButtonOk);
            this.panel_ButtonLine.Controls.Add(this.ultraButtonCancel);
            this.panel_ButtonLine.Controls.Add(this.ultraButtonReset);
            this.panel_ButtonLine.Controls.Add(this.panel_IdLine);
            this.panel_ButtonLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_ButtonLine.Location = new System.Drawing.Point(8, 466);
            this.panel_ButtonLine.Name = "panel_ButtonLine";
            this.panel_ButtonLine.Size = new System.Drawing.Size(911, 55);
            this.panel_ButtonLine.TabIndex = 77;
            // 
            // ultraButtonPaste
            // 
            appearance1.Image = Resources.Paste_16x16;
            this.ultraButtonPaste.Appearance = appearance1;
            this.ultraButtonPaste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ultraButtonPaste.Location = new System.Drawing.Point(127, 14);
            this.ultraButtonPaste.Name = "ultraButtonPaste";
            this.ultraButtonPaste.Size = new System.Drawing.Size(30, 30);
            this.ultraButtonPaste.TabIndex = 80;
            this.ultraButtonPaste.Click += new System.EventHandler(this.OnPasteButtonClicked);
            // 
            // ultraButtonCopy
            // 
            appearance2.Image = Resources.Copy_16x16;
            this.ultraButtonCopy.Appearance = appearance2;
            this.ultraButtonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ultraButtonCopy.Location = new System.Drawing.Point(91, 14);
            this.ultraButtonCopy.Name = "ultraButtonCopy";
            this.ultraButtonCopy.Size = new System.Drawing.Size(30, 30);
            this.ultraButtonCopy.TabIndex = 79;
            this.ultraButtonCopy.Click += new System.EventHandler(this.OnCopyButtonClicked);
            // 
            // ultraButtonOk
            // 
            this.ultraButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButtonOk.Location = new System.Drawing.Point(743, 14);
            this.ultraButtonOk.Name = "ultraButtonOk";
            this.ultraButtonOk.Size = new System.Drawing.Size(75, 30);
            this.ultraButtonOk.TabIndex = 76;
            this.ultraButtonOk.Text = "&OK";
            this.ultraButtonOk.Click += new System.EventHandler(this.OnOkButtonClicked);
            // 
            // ultraButtonCancel
            // 
            this.ultraButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButtonCancel.Location = new System.Drawing.Point(824, 14);
            this.ultraButtonCancel.Name = "ultraButtonCancel";
            this.ultraButtonCancel.Size = new System.Drawing.Size(75, 30);
            this.ultraButtonCancel.TabIndex = 77;
            this.ultraButtonCancel.Text = "&Cancel";
            this.ultraButtonCancel.Click += new System.EventHandler(this.OnCancelButtonClicked);
            // 
            // ultraButtonReset
            // 
            this.ultraButtonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ultraButtonReset.Location = new System.Drawing.Point(10, 14);
            this.ultraButtonReset.Name = "ultraButtonReset";
            this.ultraButtonReset.Size = new System.Drawing.Size(75, 30);
            this.ultraButtonReset.TabIndex = 78;
            this.ultraButtonReset.Text = "&Reset";
            this.ultraButtonReset.Click += new System.EventHandler(this.OnResetButtonClicked);
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // ultraFormDockAreaBottom
            // 
            this.ultraFormDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.ultraFormDockAreaBottom.FormManager = this.ultraFormManager;
            this.ultraFormDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockAreaBottom.InitialResizeAreaExtent = 8;
            this.ultraFormDockAreaBottom.Location = new System.Drawing.Point(0, 521);
            this.ultraFormDockAreaBottom.Name = "ultraFormDockAreaBottom";
            this.ultraFormDockAreaBottom.Size = new System.Drawing.Size(927, 8);
            // 
            // ultraFormDockAreaTop
            // 
            this.ultraFormDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.ultraFormDockAreaTop.FormManager = this.ultraFormManager;
            this.ultraFormDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockAreaTop.Location = new System.Drawing.Point(0, 0);
            this.ultraFormDockAreaTop.Name = "ultraFormDockAreaTop";
            this.ultraFormDockAreaTop.Size = new System.Drawing.Size(927, 32);
            // 
            // ultraFormDockAreaLeft
            // 
            this.ultraFormDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.ultraFormDockAreaLeft.FormManager = this.ultraFormManager;
            this.ultraFormDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockAreaLeft.InitialResizeAreaExtent = 8;
            this.ultraFormDockAreaLeft.Location = new System.Drawing.Point(0, 32);
            this.ultraFormDockAreaLeft.Name = "ultraFormDockAreaLeft";
            this.ultraFormDockAreaLeft.Size = new System.Drawing.Size(8, 489);
            // 
            // ultraFormDockAreaRight
            // 
            this.ultraFormDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.ultraFormDockAreaRight.FormManager = this.ultraFormManager;
            this.ultraFormDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockAreaRight.InitialResizeAreaExtent = 8;
            this.ultraFormDockAreaRight.Location = new System.Drawing.Point(919, 32);
            this.ultraFormDockAreaRight.Name = "ultraFormDockAreaRight";
            this.ultraFormDockAreaRight.Size = new System.Drawing.Size(8, 489);
            // 
            // FrmFunctionBlockSettings
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.ultraButtonCancel;
            this.ClientSize = new System.Drawing.Size(927, 529);
            this.Controls.Add(this.ultraGridConfig);
            this.Controls.Add(this.headerPanel_ScreenName);
            this.Controls.Add(this.panel_ButtonLine);
            this.Controls.Add(this.ultraFormDockAreaLeft);
            this.Controls.Add(this.ultraFormDockAreaRight);
            this.Controls.Add(this.ultraFormDockAreaTop);
            this.Controls.Add(this.ultraFormDockAreaBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimizeBox = false;
            this.Name = "ParameterSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Function block settings";
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridConfig)).EndInit();
            this.panel_ButtonLine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
