using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

internal class InstancePickerForm<T> : Form where T : class
{

    #region Constants and Fields

    /// <summary>
    ///   The Column name of the column that displays the string
    ///   representation of the instances in the list selection grid.
    /// </summary>
    private const string nameColumn = nameof(Name);

    /// <summary>
    ///   The Column name of the supplemental bound column that is added to
    ///   contain the actual row objects in the list selection grid.
    /// </summary>
    private const string instanceColumn = "Instance";

    /// <summary>
    ///   The Column name of the supplemental bound column that is used to
    ///   display the checkboxes if <see cref="showCheckBoxes" /> is set to
    ///   true.
    /// </summary>
    private const string checkBoxColumn = nameof(Select);

    /// <summary>
    /// The instances list
    /// </summary>
    private readonly T[] instances;

    /// <summary>
    ///   The delegate that is invoked to get the string representation of
    ///   the instances in the list selection grid.
    /// </summary>
    private readonly Func<T, string> formatter;
    
    /// <summary>
    ///   Specifies whether to show checkbox column in list selection grid.
    /// </summary>
    private readonly bool showCheckBoxes;

    /// <summary>
    /// The underlying container object.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    ///   Initializes a new instance of the <see cref = "InstancePickerForm{T}" /> class.
    /// </summary>
    /// <param name = "instances">List of instances to be used as a data source in the list selection grid.</param>
    public InstancePickerForm(params T[] instances)
    {
        // A null array is rejected here, but an empty array is allowed: the grid then shows no
        // rows, SelectedInstance returns null and SelectedInstances returns an empty sequence.
        this.instances = instances ?? throw new ArgumentException(message: $"{nameof(instances)} can not be null", paramName: nameof(instances));
        // The other constructors chain to this one, so the controls exist before they set the
        // caption or read any fields.
        InitializeComponent();
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref = "InstancePickerForm{T}" /> class.
    /// </summary>
    /// <param name="formatter">
    /// A delegate that can is used to obtain the string representation of the instances in
    ///   grid.
    /// </param>
    /// <param name="instances">
    /// List of instances to be used as a data source for the list selection
    ///   grid.
    /// </param>
    public InstancePickerForm(Func<T, string> formatter, params T[] instances) : this(instances)
    {
        // A null formatter is allowed; OnLoad then falls back to ToString for each instance.
        this.formatter = formatter;
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref = "InstancePickerForm{T}" /> class.
    /// </summary>
    /// <param name="caption">Overall caption of the dialog</param>
    /// <param name="formatter">
    /// Delegate that is used to obtain string representation of object T.
    /// </param>
    /// <param name="instances">
    /// List of instances to be used as a data source for the list selection
    ///   grid.
    /// </param>
    public InstancePickerForm(string caption, Func<T, string> formatter, params T[] instances) : this(formatter, instances)
    {
        // This needs headerPanel, which exists only because the chained constructor has already
        // run InitializeComponent.
        headerPanel.Caption = caption;
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref = "InstancePickerForm{T}" /> class.
    /// </summary>
    /// <param name="caption">
    /// Overall caption of the dialog.
    /// </param>
    /// <param name="showCheckBoxes">
    /// Specifies whether to show checkbox column in list selection grid.
    /// </param>
    /// <param name="formatter">
    /// A delegate that can is used to obtain the string representation of
    ///   the instances in grid.
    /// </param>
    /// <param name="instances">
    /// List of instances to be used as a data source in the list selection grid.
    ///   grid.
    /// </param>
    public InstancePickerForm(
        string caption,
        bool showCheckBoxes,
        Func<T, string> formatter,
        params T[] instances) : this(caption, formatter, instances)
    {
        // This flag is read only in OnLoad and the grid handlers, so setting it after
        // InitializeComponent still takes effect before the columns are built.
        this.showCheckBoxes = showCheckBoxes;
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///   Gets the selected instance from list. The value can be a null value if the datasource list contains no items. This specifies that no list 
    ///   item is currently selected. 
    /// </summary>
    public T SelectedInstance
    {
        get
        {
            // 'to return the correct type (i.e. [instance])
            // 'the data should be obtained from the key [instanceColumn].
            var result = default(T);
            if (grid.ActiveRow == null || !grid.ActiveRow.IsDataRow)
            {
                return result;
            }

            // The hidden column stores the object itself, so the cast gives back the same
            // reference that was passed in.
            return grid.ActiveRow.Cells[instanceColumn].Value as T;
        }
    }

    /// <summary>
    ///   Gets the selected instances from the grid.
    /// </summary>
    public IEnumerable<T> SelectedInstances
    {
        get
        {
            // Without checkboxes there is no Select column, so callers must read SelectedInstance
            // instead.
            if (!showCheckBoxes)
            {
                return Enumerable.Empty<T>();
            }

            var result = new List<T>();
            // Every row is visited. Filtering only changes how rows look, so ticked rows that fail
            // the current filter are still returned.
            foreach (var ultraGridRow in grid.Rows)
            {
                var obj = ultraGridRow.Cells[checkBoxColumn].Value;
                // A cell that holds no bool, such as DBNull, counts as unticked.
                bool @select;
                if (obj is bool)
                {
                    @select = (bool)obj;
                }
                else
                {
                    @select = false;
                }

                if (@select)
                {
                    result.Add(ultraGridRow.Cells[instanceColumn].Value as T);
                }
            }

            return result;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    ///   Raises load event. Use this event to run any initialization
    ///   tasks.
    /// </summary>
    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);

        // 'create a databound column that would contain the actual
        // 'instance objects
        var dataTable = new DataTable(tableName: "selections") { Locale = CultureInfo.InvariantCulture };
        // This column is typed T so each row keeps the object reference and not only its text.
        dataTable.Columns.Add(columnName: instanceColumn, type: typeof(T));
        if (this.showCheckBoxes)
        {
            // The checkbox column is added before the name column so it appears to the left of the
            // name.
            dataTable.Columns.Add(columnName: checkBoxColumn, type: typeof(bool));
        }

        // This column gets the name "Name" from nameof, and the sort and the edit rules look it up
        // by that key.
        dataTable.Columns.Add(columnName: nameColumn, type: typeof(string));

        // Painting is held off while the data source is bound and the sort is applied. EndUpdate
        // in the finally block runs even if the formatter or ToString throws.
        grid.BeginUpdate();
        try
        {
            foreach (var instance in this.instances)
            {
                // 'create a new datagrid row.
                var dataRow = dataTable.NewRow();

                // 'add the instance to row because we may need to get the [instance]
                // 'when we wish to determine what instances were selected by the user.
                dataRow[instanceColumn] = instance;

                // 'specify Name column value as the string representation of the object
                // 'if the formatter is not null otherwise just call ToString.
                dataRow[nameColumn] = this.formatter != null ? this.formatter(instance) : instance.ToString();

                // 'check whether to show checkboxes, if yes, set selection checkbox to unchecked
                if (this.showCheckBoxes)
                {
                    dataRow[checkBoxColumn] = false; // display checkbox as unchecked
                }

                // 'populate the grid
                dataTable.Rows.Add(dataRow);
            }

            // 'sort the list based on NAME column so that the list appears in the
            // alphabetical
            // 'order.
            grid.DataSource = dataTable;
            // Passing false sorts ascending. The sort is added after binding because band 0 only
            // exists once DataSource is set.
            grid.DisplayLayout.Bands[0].SortedColumns.Add(nameColumn, false);
            // With an empty list no row is made active, so SelectedInstance returns null.
            if (grid.Rows.Count > 0)
            {
                // 'selecte the first row by default.
                grid.ActiveRow = grid.Rows[0];
            }
        }
        finally
        {
            grid.EndUpdate();
        }
    }

    /// <summary>
    ///   Handles the Click event of the btOk control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">
    ///   The <see cref="System.EventArgs" /> instance
    ///   containing the event data.
    /// </param>
    private void OnOkButtonClick(object sender, EventArgs e)
    {
        // btOk already carries DialogResult.OK. Setting it here also covers the double-click path,
        // which closes the modal dialog without a button press.
        this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    ///   Handles the InitializeLayout event of the grid control. This is just
    ///   to we can hide unnecessary columns.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">
    ///   The instance containing the event data.
    /// </param>
    private void grid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
    {
        var columns = e.Layout.Bands[0].Columns;

        // The Exists check guards against a layout that was raised before the instance column was
        // bound.
        if (columns.Exists(instanceColumn))
        {
            // 'hide the instance column holding the actual objects, this column holds the actual object.
            columns[instanceColumn].Hidden = true;
        }
    }

    /// <summary>
    ///   Handles the InitializeRow event of the grid control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">
    ///   The instance containing the event data.
    /// </param>
    private void grid_InitializeRow(object sender, InitializeRowEventArgs e)
    {
        // Grid-wide AllowUpdate is on so the checkboxes can be edited, which means the name cell
        // has to be locked row by row.
        if (e.Row.Cells.Exists(nameColumn))
        {
            // the name column can not be edited
            e.Row.Cells[nameColumn].Activation = Activation.NoEdit;
        }

        if (e.Row.Cells.Exists(checkBoxColumn))
        {
            // The checkbox cell stays editable, and CellClickAction.Edit lets a single click
            // toggle it.
            e.Row.Cells[checkBoxColumn].Activation = Activation.AllowEdit;
        }
    }

    /// <summary>
    ///   Handles the <see cref="UltraGrid.DoubleClickRow" /> event of the grid control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">
    ///   The <see cref="Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs" /> instance containing
    ///   the event data.
    /// </param>
    /// <remarks>
    ///   The <see cref="UltraGrid.DoubleClickRow" /> event gets raised if a double click is
    ///   performed over a data row of the grid.
    /// </remarks>
    private void grid_DoubleClickRow(
        object sender,
        DoubleClickRowEventArgs e)
    {
        // In checkbox mode a double-click does not close the dialog, so the ticks stay until OK is
        // pressed. IsDataRow keeps double-clicks on the filter row from closing it.
        if (!this.showCheckBoxes && e.Row.IsDataRow)
        {
            this.OnOkButtonClick(sender: this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    ///   It disposes the object.
    /// </summary>
    /// <param name="disposing">Indicates whether the object is being disposed.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
                // Setting the field to null means a second Dispose call skips the container.
                this.components = null;
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    ///   This method is called by the visual inherited base class instead of the normal Initialize component.
    ///   Required method for Designer support.
    /// </summary>
    /// <remarks>
    ///   Do not modify the contents of this method with the code editor.
    /// </remarks>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        pnlMain = new Panel();
        btOk = new UltraButton();
        btCancel = new UltraButton();
        pnlSeparator = new Panel();
        grid = new UltraGrid();
        mFormManager = new UltraFormManager(this.components);
        headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
        formDockArea2 = new UltraFormDockArea();
        formDockArea3 = new UltraFormDockArea();
        formDockArea1 = new UltraFormDockArea();
        formDockArea4 = new UltraFormDockArea();
        pnlMain.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.mFormManager)).BeginInit();
        this.SuspendLayout();
        // 
        // pnlMain
        // 
        this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
        this.pnlMain.Controls.Add(this.btCancel);
        this.pnlMain.Controls.Add(this.pnlSeparator);
        this.pnlMain.Controls.Add(this.btOk);
        this.pnlMain.Dock = DockStyle.Bottom;
        this.pnlMain.Location = new Point(8, 387);
        this.pnlMain.Name = "pnlMain";
        this.pnlMain.Size = new Size(364, 55);
        this.pnlMain.TabIndex = 1;
        // 
        // btOk
        // 
        this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btOk.Location = new Point(196, 14);
        this.btOk.Name = "btOk";
        this.btOk.Size = new Size(75, 25);
        this.btOk.TabIndex = 1;
        this.btOk.Text = "OK";
        this.btOk.Click += new System.EventHandler(this.OnOkButtonClick);
        // 
        // btCancel
        // 
        this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btCancel.Location = new Point(277, 14);
        this.btCancel.Name = "btCancel";
        this.btCancel.Size = new Size(75, 25);
        this.btCancel.TabIndex = 2;
        this.btCancel.Text = "Cancel";
        // 
        // pnlSeparator
        // 
        this.pnlSeparator.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.pnlSeparator.Dock = DockStyle.Top;
        this.pnlSeparator.Location = new Point(0, 0);
        this.pnlSeparator.Name = "pnlSeparator";
        this.pnlSeparator.Size = new Size(364, 1);
        this.pnlSeparator.TabIndex = 73;
        // 
        // grid
        // 
        this.grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
        this.grid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
        this.grid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
        this.grid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
        this.grid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
        this.grid.DisplayLayout.Override.CellClickAction = CellClickAction.Edit;
        this.grid.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.False;
        this.grid.DisplayLayout.Override.CellPadding = 0;
        this.grid.DisplayLayout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
        this.grid.DisplayLayout.Override.FilterOperandStyle = FilterOperandStyle.Combo;
        this.grid.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
        this.grid.DisplayLayout.Override.FilterOperatorLocation = FilterOperatorLocation.Hidden;
        this.grid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
        this.grid.DisplayLayout.Override.FixedRowSortOrder = FixedRowSortOrder.FixOrder;
        this.grid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
        this.grid.DisplayLayout.Override.RowSelectorWidth = 1;
        this.grid.DisplayLayout.Override.RowFilterAction = RowFilterAction.AppearancesOnly;
        this.grid.DisplayLayout.Override.RowFilterMode = RowFilterMode.AllRowsInBand;
        this.grid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
        this.grid.DisplayLayout.Override.SelectTypeCell = SelectType.Single;
        this.grid.DisplayLayout.Override.SelectTypeRow = SelectType.ExtendedAutoDrag;
        this.grid.DisplayLayout.Override.SpecialRowSeparator = SpecialRowSeparator.TemplateAddRow;
        this.grid.DisplayLayout.MaxColScrollRegions = 1;
        this.grid.DisplayLayout.MaxRowScrollRegions = 1;
        this.grid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
        this.grid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
        this.grid.Dock = DockStyle.Fill;
        this.grid.Location = new Point(8, 102);
        this.grid.Name = "grid";
        this.grid.Size = new Size(364, 285);
        this.grid.TabIndex = 0;
        this.grid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grid_DoubleClickRow);
        this.grid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grid_InitializeLayout);
        this.grid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.grid_InitializeRow);
        // 
        // ultraFormManager1
        // 
        this.mFormManager.Form = this;
        // 
        // headerPanel
        // 
        this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
        this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanel.Font = new System.Drawing.Font("Segoe UI", 20F);
        this.headerPanel.Location = new System.Drawing.Point(8, 32);
        this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
        this.headerPanel.Name = "headerPanel";
        this.headerPanel.Size = new System.Drawing.Size(364, 70);
        this.headerPanel.TabIndex = 90;
        // 
        // formDockArea2
        // 
        this.formDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.formDockArea2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.formDockArea2.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        this.formDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
        this.formDockArea2.FormManager = this.mFormManager;
        this.formDockArea2.InitialResizeAreaExtent = 8;
        this.formDockArea2.Location = new System.Drawing.Point(0, 442);
        this.formDockArea2.Name = "formDockArea2";
        this.formDockArea2.Size = new System.Drawing.Size(380, 8);
        // 
        // formDockArea3
        // 
        this.formDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.formDockArea3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.formDockArea3.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        this.formDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
        this.formDockArea3.FormManager = this.mFormManager;
        this.formDockArea3.InitialResizeAreaExtent = 8;
        this.formDockArea3.Location = new System.Drawing.Point(0, 32);
        this.formDockArea3.Name = "formDockArea3";
        this.formDockArea3.Size = new System.Drawing.Size(8, 410);
        // 
        // formDockArea1
        // 
        this.formDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.formDockArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.formDockArea1.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        this.formDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
        this.formDockArea1.FormManager = this.mFormManager;
        this.formDockArea1.InitialResizeAreaExtent = 8;
        this.formDockArea1.Location = new System.Drawing.Point(372, 32);
        this.formDockArea1.Name = "formDockArea1";
        this.formDockArea1.Size = new System.Drawing.Size(8, 410);
        // 
        // formDockArea4
        // 
        this.formDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.formDockArea4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.formDockArea4.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        this.formDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
        this.formDockArea4.FormManager = this.mFormManager;
        this.formDockArea4.Location = new System.Drawing.Point(0, 0);
        this.formDockArea4.Name = "formDockArea4";
        this.formDockArea4.Size = new System.Drawing.Size(380, 32);
        // 
        // ListSelection
        // 
        this.AcceptButton = this.btOk;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.CancelButton = this.btCancel;
        this.ClientSize = new System.Drawing.Size(380, 450);
        this.Controls.Add(this.grid);
        this.Controls.Add(this.pnlMain);
        this.Controls.Add(this.headerPanel);
        this.Controls.Add(this.formDockArea1);
        this.Controls.Add(this.formDockArea2);
        this.Controls.Add(this.formDockArea3);
        this.Controls.Add(this.formDockArea4);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ListSelection";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Search";
        this.pnlMain.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.mFormManager)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private Panel pnlMain;
    private Panel pnlSeparator;
    private UltraGrid grid;
    private NORREFEN.Helper.GUI.HeaderPanel headerPanel;
    private UltraButton btCancel;
    private UltraFormManager mFormManager;
    private UltraFormDockArea formDockArea2;
    private UltraFormDockArea formDockArea3;
    private UltraFormDockArea formDockArea1;
    private UltraFormDockArea formDockArea4;
    private UltraButton btOk;
}
