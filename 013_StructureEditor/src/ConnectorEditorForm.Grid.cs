/*
 * Pairs rows of the left grid with rows of the editable settings grid by position, and switches
 * the form between a list view and an edit view. GetSettingRelations walks both grids in step and
 * rejects the whole pairing when a defined type conflicts. The settings grid's rows can be moved,
 * added and deleted. Added rows carry a non-null Tag, which HideRowCells and DeleteRow use to tell
 * them apart from rows loaded from data. Row colors come from CreatePrimitives through
 * ApplyRowStyle, and LayoutPanels divides the list panel into quarters.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;

using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
#endregion Using Directives



internal partial class ConnectorEditorForm
 : Form
{
    #region ItemRelationen-Management
    /// <summary>
    /// Pairs rows by index. A settings row whose type is 0 is skipped rather than paired. Example:
    /// left rows A and B, settings rows X (type equal to A's) and Y (type 0) give index 0 as A–X,
    /// skip Y at index 1, and return one pair.
    /// </summary>
    private IEnumerable<RelationItem<DataRow>> GetSettingRelations()
    {
        List<RelationItem<DataRow>> relations;
        SelraTorDataType sourceType, targetType;
        bool isOutOfRange, isUndefined, isMismatch;

        relations = new List<RelationItem<DataRow>>();

        for (int index = 0; index < this.leftGrid.Rows.Count; index++)
        {
            // The loop is bounded by the left grid, so extra settings rows are never visited. A
            // shorter settings grid ends the walk early and leaves the remaining left rows
            // unpaired.
            isOutOfRange = this.originalSettingsGrid.Rows.Count <= index;
            if (isOutOfRange)
            {
                break;
            }

            sourceType = (SelraTorDataType)this.leftGrid.Rows[index].Cells[bt.bu(4278939173U)].Value;
            targetType = (SelraTorDataType)this.originalSettingsGrid.Rows[index].Cells[br.bs(527140442U)].Value;

            // The enum's zero value counts as undefined, which is the value AddRow gives new rows.
            isUndefined = targetType == 0;
            if (!isUndefined)
            {
                isMismatch = targetType != sourceType;
                if (isMismatch)
                {
                    // One mismatch discards any pairs already collected, so the caller gets null
                    // instead of a partial list.
                    return null;
                }

                // Each row's ListObject must be a DataRowView or the cast throws; the pair holds
                // the underlying DataRows.
                relations.Add(new RelationItem<DataRow>(((DataRowView)this.leftGrid.Rows[index].ListObject).Row, ((DataRowView)this.originalSettingsGrid.Rows[index].ListObject).Row));
            }
        }

        return relations;
    }
    #endregion ItemRelationen-Management

    #region Event-Handling
    /// <summary>
    /// Also refreshes button states through UpdateButtonStates, which ShowEditView does not do.
    /// </summary>
    private void ShowListView()
    {
        this.commitButton.Visible = false;
        this.headerPanel.Caption = bp.bq(2174196246U);

        this.listPanel.BringToFront();
        this.importButton.Text = bq.br(3987461604U);

        this.UpdateButtonStates();
    }

    private void ShowEditView()
    {
        this.editPanel.BringToFront();
        this.headerPanel.Caption = bq.br(797334757U);
        this.importButton.Text = br.bs(965882696U);

        this.commitButton.Visible = true;
    }

    /// <summary>
    /// Grid layout handler: hides the listed columns when present and turns the type column into a
    /// narrow, disabled column that shows names from a value list. The Exists checks keep absent
    /// columns from throwing on keyed access.
    /// </summary>
    private void ConfigureGridLayout(Object sender,
                                     InitializeLayoutEventArgs e)
    {
        Boolean hasHiddenColumn, hasTypeColumn;
        Int32 index;

        ValueList typeList;

        if (e.Layout.Bands[0].Columns.Exists(bs.bt(1758867148U)))
        {
            e.Layout.Bands[0].Columns[bp.bq(992470788U)].Hidden = true;
        }

        hasHiddenColumn = e.Layout.Bands[0].Columns.Exists(bt.bu(1933174064U));
        if (hasHiddenColumn)
        {
            e.Layout.Bands[0].Columns[bs.bt(348750693U)].Hidden = true;
        }

        hasTypeColumn = e.Layout.Bands[0].Columns.Exists(bp.bq(1416593154U));
        if (hasTypeColumn)
        {
            // Setting both the maximum and the minimum width to 20 pins the column width.
            e.Layout.Bands[0].Columns[bp.bq(1416593154U)].MaxWidth = 20;
            e.Layout.Bands[0].Columns[bs.bt(2700275630U)].MinWidth = 20;
            e.Layout.Bands[0].Columns[bs.bt(2700275630U)].CellActivation = Activation.Disabled;

            index = 0;

            typeList = new ValueList();
            e.Layout.Bands[0].Columns[bt.bu(4278939173U)].FilterOperandStyle = FilterOperandStyle.None;
            e.Layout.Bands[0].Columns[br.bs(527140442U)].AllowGroupBy = DefaultableBoolean.False;

            // Item data values are running indexes 0, 1, 2… in the order Enum.GetValues returns
            // them, so a cell value n shows the name of the n-th enum member in that order.
            foreach (SelraTorDataType dataType in Enum.GetValues(typeof(SelraTorDataType)))
            {
                typeList.ValueListItems.Add(index++, dataType.ToString());
            }
            typeList.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;

            e.Layout.Bands[0].Columns[bs.bt(2700275630U)].ValueList = typeList;
        }
    }

    private void OnInitializeRow(Object sender,
                                 InitializeRowEventArgs e)
    {
        this.ApplyRowStyle(e.Row);
    }

    /// <summary>
    /// Rows with a non-null Tag, which AddRow creates, get one extra cell hidden and are not styled
    /// here. All other rows are colored by ApplyRowStyle. Both kinds then have further cells hidden
    /// whenever those cells exist.
    /// </summary>
    private void HideRowCells(Object sender,
                              InitializeRowEventArgs e)
    {
        Boolean isNewRow, hasSourceCell, hasTargetCell, hasKeyCell;

        isNewRow = e.Row.Tag != null;
        if (isNewRow)
        {
            hasSourceCell = e.Row.Cells.Exists(bs.bt(3102696503U));
            if (hasSourceCell)
            {
                e.Row.Cells[bq.br(3857512633U)].Hidden = true;
            }
        }
        else
        {
            this.ApplyRowStyle(e.Row);
        }

        hasTargetCell = e.Row.Cells.Exists(br.bs(499872612U));
        if (hasTargetCell)
        {
            e.Row.Cells[bq.br(3084838514U)].Hidden = true;
        }

        if (e.Row.Cells.Exists(bs.bt(2700275630U)))
        {
            e.Row.Cells[bq.br(823641876U)].Hidden = true;
        }

        if (e.Row.Cells.Exists(bs.bt(2063956717U)))
        {
            e.Row.Cells[bs.bt(2063956717U)].Hidden = true;
        }

        hasKeyCell = e.Row.Cells.Exists(bp.bq(1411729974U));
        if (hasKeyCell)
        {
            e.Row.Cells[bp.bq(1411729974U)].Hidden = true;
        }
    }

    /// <summary>
    /// Does nothing for a null row or a row without the type cell. The background color comes from
    /// GetBackColor. The color from GetForeColor is used for active and selected backgrounds and
    /// for text, so a selected cell keeps a type-specific color.
    /// </summary>
    private void ApplyRowStyle(UltraGridRow row)
    {
        SelraTorDataType dataType;
        Color color;
        Boolean isMissing;

        if (row != null)
        {
            isMissing = !row.Cells.Exists(bp.bq(1416593154U));
            if (!isMissing)
            {
                // The cell value must unbox as an Int32 before it is converted to the enum, or
                // this line throws.
                dataType = (SelraTorDataType)(Int32)row.Cells[bp.bq(1416593154U)].Value;
                color = CreatePrimitives.GetBackColor(dataType);
                row.Cells[bs.bt(2700275630U)].Appearance.BackColor = color;
                row.Cells[bs.bt(2700275630U)].ToolTipText = String.Format(bq.br(3141176107U), dataType);
                row.Cells[bq.br(823641876U)].Appearance.BackColor = color;

                color = CreatePrimitives.GetForeColor(dataType);

                row.Cells[bs.bt(2700275630U)].ActiveAppearance.BackColor = color;
                row.Cells[bs.bt(2700275630U)].SelectedAppearance.BackColor = color;
                row.Cells[br.bs(527140442U)].Appearance.ForeColor = color;
                row.Cells[br.bs(527140442U)].ActiveAppearance.ForeColor = color;
                row.Cells[bq.br(823641876U)].SelectedAppearance.BackColor = color;
                row.Cells[bq.br(823641876U)].SelectedAppearance.ForeColor = color;
            }
        }
    }

    /// <summary>
    /// Does nothing when no row is active or the active row is already first. Moving a row changes
    /// which left row it pairs with in GetSettingRelations.
    /// </summary>
    private void MoveRowUp(Object sender,
                           EventArgs e)
    {
        Boolean cannotMove;

        cannotMove = (this.originalSettingsGrid.ActiveRow == null) ||
                     (this.originalSettingsGrid.ActiveRow.Index == 0);
        if (!cannotMove)
        {
            this.originalSettingsGrid.Rows.Move(this.originalSettingsGrid.ActiveRow, this.originalSettingsGrid.ActiveRow.Index - 1);
        }
    }

    /// <summary>
    /// Mirrors MoveRowUp; the last row, at index Count − 1, cannot move down.
    /// </summary>
    private void MoveRowDown(Object sender,
                             EventArgs e)
    {
        Boolean cannotMove;

        cannotMove = (this.originalSettingsGrid.ActiveRow == null) ||
                     (this.originalSettingsGrid.ActiveRow.Index >= this.originalSettingsGrid.Rows.Count - 1);
        if (!cannotMove)
        {
            this.originalSettingsGrid.Rows.Move(this.originalSettingsGrid.ActiveRow, this.originalSettingsGrid.ActiveRow.Index + 1);
        }
    }

    private void AddRow(Object sender,
                        EventArgs e)
    {
        UltraGridRow row;

        row = this.originalSettingsGrid.DisplayLayout.Bands[0].AddNew();
        // New rows start with the enum default (0), which GetSettingRelations treats as
        // undefined, so a fresh row never blocks the pairing.
        row.Cells[bs.bt(2700275630U)].Value = default(SelraTorDataType);
        row.Cells[bq.br(839572671U)].Value = bq.br(486043321U);
        // An empty string is enough to make the Tag non-null, which marks the row as added here.
        // DeleteRow and HideRowCells test for that.
        row.Tag = String.Empty;
        row.Appearance.BackColor = Color.LightSkyBlue;

        // Activating and focusing the new row lets the user edit it straight away.
        this.originalSettingsGrid.ActiveRow = row;
        this.originalSettingsGrid.Focus();
    }

    private void DeleteRow(Object sender,
                           EventArgs e)
    {
        Int32 index;
        Boolean noSelection, isOriginalRow, hasRows;

        noSelection = this.originalSettingsGrid.ActiveRow == null;
        if (noSelection)
        {
            CustomMessageBox.Show(WindowType.OK, HeaderImage.Info, UiResources.MessageSelectEntry, String.Empty, false, false);
            
            return;
        }

        // Only rows added through AddRow can be deleted; rows loaded from data have a null Tag and
        // only produce a message.
        isOriginalRow = this.originalSettingsGrid.ActiveRow.Tag == null;
        if (isOriginalRow)
        {
            CustomMessageBox.Show(WindowType.OK, HeaderImage.Info, UiResources.MessageOnlyEmptyEntriesDelete, String.Empty, false, false);

            return;
        }

        index = this.originalSettingsGrid.ActiveRow.Index;
        this.originalSettingsGrid.ActiveRow.Delete(false);

        hasRows = this.originalSettingsGrid.Rows.Count > 0;
        if (hasRows)
        {
            // Activates the row above the deleted one, or the new first row when index 0 was
            // removed. Example: deleting index 3 activates index 2.
            this.originalSettingsGrid.ActiveRow = this.originalSettingsGrid.Rows[index == 0 ? 0 : index - 1];
        }

        this.originalSettingsGrid.Focus();
    }

    /// <summary>
    /// Sizes and places the panels in quarters of the list panel's width, using integer division.
    /// Example: a width of 803 gives quarters of 200, so the halves are 400 and 3 pixels stay
    /// unused.
    /// </summary>
    private void LayoutPanels(Object sender,
                              EventArgs e)
    {
        Int32 quarterWidth;

        quarterWidth = this.listPanel.Width / 4;
        
        this.originalGridPanel.Width = quarterWidth;
        this.leftLabel.Width = quarterWidth * 2;
        this.rightLabel.Width = this.leftLabel.Width;

        this.firstSplitPanel.Width = quarterWidth;
        this.fourthSplitPanel.Width = quarterWidth;

        this.leftHalfPanel.Width = quarterWidth * 2;
        this.selectedButtonPanel.Width = quarterWidth;

        this.originalFooterPanel.Width = quarterWidth * 2;

        // Widths are set before locations because each location is taken from a neighbor's Right
        // edge, which depends on that neighbor's width.
        this.firstSplitPanel.Location = new Point(this.originalGridPanel.Right, this.originalGridPanel.Top);
        this.rightLabel.Location = new Point(this.leftLabel.Right, this.leftLabel.Top);
        this.selectedButtonPanel.Location = new Point(this.firstSplitPanel.Right, this.firstSplitPanel.Top);
        this.fourthSplitPanel.Location = new Point(this.selectedButtonPanel.Right, this.selectedButtonPanel.Top);
        this.originalFooterPanel.Location = new Point(this.leftHalfPanel.Right, this.leftHalfPanel.Top);
    }
    #endregion Event-Handling

    #region Standard-Methods
    /// <summary>
    /// Releases the component container only when disposing is true, then clears the field so a
    /// repeated call skips it.
    /// </summary>
    protected override void Dispose(Boolean disposing)
    {
        Boolean hasComponents;

        ///////////////////////////
        // Decollect all objects //
        ///////////////////////////
        if (disposing)
        {
            hasComponents = this.components != null;
            if (hasComponents) { this.components.Dispose(); }

            this.components = null;
        }

        ////////////////////////////
        // Call standard-handling //
        ////////////////////////////
        base.Dispose(disposing);
    }
    #endregion Standard-Methods
}
