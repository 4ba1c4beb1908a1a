using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using NORREFEN.Helper.GUI;
using UiResources = NORREFEN.SelraTor.PowerboxManager.Properties.Resources;

namespace NORREFEN.SelraTor.PowerboxManager;

internal partial class FrmLiveDataViewer
{
    #region [Form-Variables]

    private System.ComponentModel.IContainer components;

    #endregion

    #region [Form-Variables]

    private Infragistics.Win.UltraWinGrid.UltraGrid ultraWinGrid;
    private ToolTip toolTip1;
    private ContextMenuStrip cellMenu;
    private ToolStripMenuItem miCopy;
    private Infragistics.Win.Misc.UltraButton exportToExcel;
    private Infragistics.Win.Misc.UltraButton collapseAllUltraButton;
    private Infragistics.Win.Misc.UltraButton expandAllUltraButton;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor enableEventsCheckBox;
    private HeaderPanel headerPanel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockAreaLeft;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockAreaRight;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockAreaBottom;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockAreaTop;
    private Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator ultraActivityIndicator;
    private Panel ultraPanel1;
    private Infragistics.Win.Misc.UltraButton closeUltraButton;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaBottom;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaTop;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaRight;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaLeft;
    private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
    private Controls.Overlay noDataAvailable;

    #endregion

    #region [Dispose()]

    protected override void Dispose(Boolean disposing)
    {
        if (disposing)
        {
            if (this.components != null)
                this.components.Dispose();

            if (File.Exists(this.destinationFile))
            {
                try
                {
                    File.Delete(this.destinationFile);
                }
                catch { }
            }
        }

        base.Dispose(disposing);
    }

    #endregion

    #region [InitializeComponent()]

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLiveDataViewer));
        this.ultraWinGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.cellMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.exportToExcel = new Infragistics.Win.Misc.UltraButton();
        this.collapseAllUltraButton = new Infragistics.Win.Misc.UltraButton();
        this.expandAllUltraButton = new Infragistics.Win.Misc.UltraButton();
        this.enableEventsCheckBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
        this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
        this.ultraToolbarsDockAreaLeft = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.ultraToolbarsDockAreaRight = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.ultraToolbarsDockAreaBottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.ultraToolbarsDockAreaTop = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.ultraActivityIndicator = new Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator();
        this.ultraPanel1 = new System.Windows.Forms.Panel();
        this.closeUltraButton = new Infragistics.Win.Misc.UltraButton();
        this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
        this.ultraFormDockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.ultraFormDockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.ultraFormDockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.ultraFormDockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.noDataAvailable = new Controls.Overlay();
        ((System.ComponentModel.ISupportInitialize)(this.ultraWinGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.enableEventsCheckBox)).BeginInit();
        this.cellMenu.SuspendLayout();
        this.ultraPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
        this.SuspendLayout();
        // 
        // ultraWinGrid
        // 
        appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
        this.ultraWinGrid.DisplayLayout.Appearance = appearance1;
        this.ultraWinGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
        this.ultraWinGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.True;
        this.ultraWinGrid.DisplayLayout.MaxColScrollRegions = 1;
        this.ultraWinGrid.DisplayLayout.MaxRowScrollRegions = 1;
        this.ultraWinGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
        this.ultraWinGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
        this.ultraWinGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
        this.ultraWinGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
        this.ultraWinGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
        this.ultraWinGrid.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.False;
        this.ultraWinGrid.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
        this.ultraWinGrid.DisplayLayout.Override.FilterOperatorLocation = Infragistics.Win.UltraWinGrid.FilterOperatorLocation.Hidden;
        this.ultraWinGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
        this.ultraWinGrid.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.Sorted;
        this.ultraWinGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
        this.ultraWinGrid.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.AppearancesOnly;
        this.ultraWinGrid.DisplayLayout.Override.RowFilterMode = Infragistics.Win.UltraWinGrid.RowFilterMode.AllRowsInBand;
        this.ultraWinGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
        this.ultraWinGrid.DisplayLayout.Override.RowSelectorWidth = 1;
        this.ultraWinGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
        this.ultraWinGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
        this.ultraWinGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
        this.ultraWinGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
        this.ultraWinGrid.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.TemplateAddRow;
        appearance2.TextTrimming = Infragistics.Win.TextTrimming.None;
        this.ultraWinGrid.DisplayLayout.Override.TemplateAddRowCellAppearance = appearance2;
        this.ultraWinGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
        this.ultraWinGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this.ultraWinGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
        this.ultraWinGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
        this.ultraWinGrid.AllowDrop = true;
        this.ultraWinGrid.Cursor = System.Windows.Forms.Cursors.Hand;
        this.ultraWinGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ultraWinGrid.Location = new System.Drawing.Point(8, 102);
        this.ultraWinGrid.Name = "ultraWinGrid";
        this.ultraWinGrid.Size = new System.Drawing.Size(884, 535);
        this.ultraWinGrid.TabIndex = 6;
        this.ultraWinGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnUltraWinGridAfterCellUpdate);
        this.ultraWinGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.OnUltraWinGridInitializeLayout);
        this.ultraWinGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.OnUltraWinGridInitializeRow);
        this.ultraWinGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnUltraWinGridCellChange);
        this.ultraWinGrid.AfterCellListCloseUp += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnUltraWinGridAfterCellListCloseUp);
        this.ultraWinGrid.BeforeSortChange += new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.OnUltraWinGridBeforeSortChange);
        this.ultraWinGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnUltraWinGridDragEnter);
        this.ultraWinGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnUltraWinGridKeyDown);
        this.ultraWinGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnUltraWinGridMouseDown);
        // 
        // cellMenu
        // 
        this.cellMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.miCopy});
        this.cellMenu.Name = "cellMenu";
        this.cellMenu.Size = new System.Drawing.Size(103, 26);
        // 
        // miCopy
        // 
        this.miCopy.Name = "miCopy";
        this.miCopy.Size = new System.Drawing.Size(102, 22);
        this.miCopy.Text = "&Copy";
        this.miCopy.Click += new System.EventHandler(this.OnCopyCellMenuClickHandler);
        // 
        // exportToExcel
        // 
        this.exportToExcel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance3.Image = UiResources.ExportToXLS_16x16;
        appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
        this.exportToExcel.Appearance = appearance3;
        this.exportToExcel.Location = new System.Drawing.Point(790, 106);
        this.exportToExcel.Name = "exportToExcel";
        this.exportToExcel.Size = new System.Drawing.Size(28, 28);
        this.exportToExcel.TabIndex = 1;
        this.toolTip1.SetToolTip(this.exportToExcel, "Export To Excel");
        this.exportToExcel.Click += new System.EventHandler(this.OnExportToExcelClickHandler);
        // 
        // collapseAllUltraButton
        // 
        this.collapseAllUltraButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance4.Image = UiResources.Collapse_16x16;
        appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
        this.collapseAllUltraButton.Appearance = appearance4;
        this.collapseAllUltraButton.Enabled = false;
        this.collapseAllUltraButton.Location = new System.Drawing.Point(824, 106);
        this.collapseAllUltraButton.Name = "collapseAllUltraButton";
        this.collapseAllUltraButton.Size = new System.Drawing.Size(28, 28);
        this.collapseAllUltraButton.TabIndex = 2;
        this.toolTip1.SetToolTip(this.collapseAllUltraButton, "Collapse All Rows");
        this.collapseAllUltraButton.Click += new System.EventHandler(this.OnCollapseAllUltraButtonClickHandler);
        // 
        // expandAllUltraButton
        // 
        this.expandAllUltraButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance5.Image = UiResources.Expand_16x16;
        appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance5.ImageVAlign = Infragistics.Win.VAlign.Middle;
        this.expandAllUltraButton.Appearance = appearance5;
        this.expandAllUltraButton.Enabled = false;
        this.expandAllUltraButton.Location = new System.Drawing.Point(858, 106);
        this.expandAllUltraButton.Name = "expandAllUltraButton";
        this.expandAllUltraButton.Size = new System.Drawing.Size(28, 28);
        this.expandAllUltraButton.TabIndex = 3;
        this.toolTip1.SetToolTip(this.expandAllUltraButton, "Expand All Rows");
        this.expandAllUltraButton.Click += new System.EventHandler(this.OnExpandAllUltraButtonClickHandler);
        // 
        // enableEventsCheckBox
        // 
        this.enableEventsCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        appearance6.Image = UiResources.Layer_16x16;
        appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance6.ImageVAlign = Infragistics.Win.VAlign.Middle;
        this.enableEventsCheckBox.Appearance = appearance6;
        this.enableEventsCheckBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
        appearance7.BackColor = System.Drawing.SystemColors.Highlight;
        this.enableEventsCheckBox.CheckedAppearance = appearance7;
        this.enableEventsCheckBox.Location = new System.Drawing.Point(756, 106);
        this.enableEventsCheckBox.Name = "enableEventsCheckBox";
        this.enableEventsCheckBox.Size = new System.Drawing.Size(28, 28);
        this.enableEventsCheckBox.Style = Infragistics.Win.EditCheckStyle.Check;
        this.enableEventsCheckBox.TabIndex = 0;
        this.toolTip1.SetToolTip(this.enableEventsCheckBox, "Show Layers");
        this.enableEventsCheckBox.CheckedChanged += new System.EventHandler(this.OnViewAllToggleClickHandler);
        // 
        // headerPanel
        // 
        this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
        this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.headerPanel.Caption = "Advanced Configuration";
        this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanel.Font = new System.Drawing.Font("Arial", 20F);
        this.headerPanel.Location = new System.Drawing.Point(8, 32);
        this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
        this.headerPanel.Name = "headerPanel";
        this.headerPanel.Size = new System.Drawing.Size(884, 70);
        this.headerPanel.TabIndex = 23;
        // 
        // ultraToolbarsDockAreaLeft
        // 
        this.ultraToolbarsDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraToolbarsDockAreaLeft.BackColor = System.Drawing.SystemColors.Control;
        this.ultraToolbarsDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
        this.ultraToolbarsDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraToolbarsDockAreaLeft.Location = new System.Drawing.Point(8, 32);
        this.ultraToolbarsDockAreaLeft.Name = "ultraToolbarsDockAreaLeft";
        this.ultraToolbarsDockAreaLeft.Size = new System.Drawing.Size(0, 660);
        // 
        // ultraToolbarsDockAreaRight
        // 
        this.ultraToolbarsDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraToolbarsDockAreaRight.BackColor = System.Drawing.SystemColors.Control;
        this.ultraToolbarsDockAreaRight.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
        this.ultraToolbarsDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraToolbarsDockAreaRight.Location = new System.Drawing.Point(892, 32);
        this.ultraToolbarsDockAreaRight.Name = "ultraToolbarsDockAreaRight";
        this.ultraToolbarsDockAreaRight.Size = new System.Drawing.Size(0, 660);
        // 
        // ultraToolbarsDockAreaBottom
        // 
        this.ultraToolbarsDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraToolbarsDockAreaBottom.BackColor = System.Drawing.SystemColors.Control;
        this.ultraToolbarsDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
        this.ultraToolbarsDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraToolbarsDockAreaBottom.Location = new System.Drawing.Point(8, 692);
        this.ultraToolbarsDockAreaBottom.Name = "ultraToolbarsDockAreaBottom";
        this.ultraToolbarsDockAreaBottom.Size = new System.Drawing.Size(884, 0);
        // 
        // ultraToolbarsDockAreaTop
        // 
        this.ultraToolbarsDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraToolbarsDockAreaTop.BackColor = System.Drawing.SystemColors.Control;
        this.ultraToolbarsDockAreaTop.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
        this.ultraToolbarsDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraToolbarsDockAreaTop.Location = new System.Drawing.Point(0, 0);
        this.ultraToolbarsDockAreaTop.Name = "ultraToolbarsDockAreaTop";
        this.ultraToolbarsDockAreaTop.Size = new System.Drawing.Size(900, 0);
        // 
        // ultraActivityIndicator
        // 
        this.ultraActivityIndicator.AnimationEnabled = true;
        this.ultraActivityIndicator.AnimationSpeed = 10;
        this.ultraActivityIndicator.CausesValidation = true;
        this.ultraActivityIndicator.Location = new System.Drawing.Point(437, 106);
        this.ultraActivityIndicator.Name = "ultraActivityIndicator";
        this.ultraActivityIndicator.Size = new System.Drawing.Size(313, 28);
        this.ultraActivityIndicator.TabIndex = 32;
        this.ultraActivityIndicator.TabStop = true;
        this.ultraActivityIndicator.Visible = false;
        // 
        // ultraPanel1
        // 
        this.ultraPanel1.Controls.Add(this.closeUltraButton);
        this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.ultraPanel1.Location = new System.Drawing.Point(8, 637);
        this.ultraPanel1.Name = "ultraPanel1";
        this.ultraPanel1.Padding = new System.Windows.Forms.Padding(12);
        this.ultraPanel1.Size = new System.Drawing.Size(884, 55);
        this.ultraPanel1.TabIndex = 41;
        // 
        // closeUltraButton
        // 
        this.closeUltraButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.closeUltraButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.closeUltraButton.Location = new System.Drawing.Point(794, 15);
        this.closeUltraButton.Name = "closeUltraButton";
        this.closeUltraButton.Size = new System.Drawing.Size(75, 25);
        this.closeUltraButton.TabIndex = 7;
        this.closeUltraButton.Text = "Close";
        this.closeUltraButton.Click += new System.EventHandler(this.OnCloseUltraButtonClickHandler);
        // 
        // ultraFormManager1
        // 
        this.ultraFormManager1.Form = this;
        // 
        // ultraFormDockAreaLeft
        // 
        this.ultraFormDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraFormDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.ultraFormDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        this.ultraFormDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraFormDockAreaLeft.FormManager = this.ultraFormManager1;
        this.ultraFormDockAreaLeft.InitialResizeAreaExtent = 8;
        this.ultraFormDockAreaLeft.Location = new System.Drawing.Point(0, 32);
        this.ultraFormDockAreaLeft.Name = "ultraFormDockAreaLeft";
        this.ultraFormDockAreaLeft.Size = new System.Drawing.Size(8, 660);
        // 
        // ultraFormDockAreaRight
        // 
        this.ultraFormDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraFormDockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.ultraFormDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        this.ultraFormDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraFormDockAreaRight.FormManager = this.ultraFormManager1;
        this.ultraFormDockAreaRight.InitialResizeAreaExtent = 8;
        this.ultraFormDockAreaRight.Location = new System.Drawing.Point(892, 32);
        this.ultraFormDockAreaRight.Name = "ultraFormDockAreaRight";
        this.ultraFormDockAreaRight.Size = new System.Drawing.Size(8, 660);
        // 
        // ultraFormDockAreaTop
        // 
        this.ultraFormDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraFormDockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.ultraFormDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        this.ultraFormDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraFormDockAreaTop.FormManager = this.ultraFormManager1;
        this.ultraFormDockAreaTop.Location = new System.Drawing.Point(0, 0);
        this.ultraFormDockAreaTop.Name = "ultraFormDockAreaTop";
        this.ultraFormDockAreaTop.Size = new System.Drawing.Size(900, 32);
        // 
        // ultraFormDockAreaBottom
        // 
        this.ultraFormDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraFormDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.ultraFormDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        this.ultraFormDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraFormDockAreaBottom.FormManager = this.ultraFormManager1;
        this.ultraFormDockAreaBottom.InitialResizeAreaExtent = 8;
        this.ultraFormDockAreaBottom.Location = new System.Drawing.Point(0, 692);
        this.ultraFormDockAreaBottom.Name = "ultraFormDockAreaBottom";
        this.ultraFormDockAreaBottom.Size = new System.Drawing.Size(900, 8);
        // 
        // noDataAvailable
        // 
        this.noDataAvailable.Alpha = 180;
        this.noDataAvailable.BackColor = System.Drawing.Color.White;
        this.noDataAvailable.Dock = System.Windows.Forms.DockStyle.Fill;
        this.noDataAvailable.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold);
        this.noDataAvailable.Location = new System.Drawing.Point(8, 102);
        this.noDataAvailable.Message = "Element Data Not Available";
        this.noDataAvailable.Name = "noDataAvailable";
        this.noDataAvailable.Size = new System.Drawing.Size(884, 535);
        this.noDataAvailable.TabIndex = 50;
        this.noDataAvailable.Visible = false;
        // 
        // FrmLiveDataViewer
        // 
        this.CancelButton = this.closeUltraButton;
        this.ClientSize = new System.Drawing.Size(900, 700);
        this.Controls.Add(this.noDataAvailable);
        this.Controls.Add(this.ultraActivityIndicator);
        this.Controls.Add(this.enableEventsCheckBox);
        this.Controls.Add(this.expandAllUltraButton);
        this.Controls.Add(this.collapseAllUltraButton);
        this.Controls.Add(this.exportToExcel);
        this.Controls.Add(this.ultraWinGrid);
        this.Controls.Add(this.headerPanel);
        this.Controls.Add(this.ultraPanel1);
        this.Controls.Add(this.ultraToolbarsDockAreaLeft);
        this.Controls.Add(this.ultraToolbarsDockAreaRight);
        this.Controls.Add(this.ultraToolbarsDockAreaBottom);
        this.Controls.Add(this.ultraToolbarsDockAreaTop);
        this.Controls.Add(this.ultraFormDockAreaLeft);
        this.Controls.Add(this.ultraFormDockAreaRight);
        this.Controls.Add(this.ultraFormDockAreaTop);
        this.Controls.Add(this.ultraFormDockAreaBottom);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(400, 400);
        this.Name = "AdvancedConfiguration";
        this.ShowIcon = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Advanced Configuration";
        ((System.ComponentModel.ISupportInitialize)(this.ultraWinGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.enableEventsCheckBox)).EndInit();
        this.cellMenu.ResumeLayout(false);
        this.ultraPanel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion
}
