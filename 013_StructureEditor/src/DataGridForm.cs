/*
 * Shows a read-only grid of data fetched for a connector's function block, in a dialog skinned by
 * a form manager. When the form loads, OnLoad checks that the block has a client, that the
 * client's database information is valid and that it has a communication group. If a check fails,
 * OnLoad shows a message box and loads nothing. Otherwise it titles the window, shows it and calls
 * LoadContent. LoadContent covers the grid with a snapshot overlay while Functions.GetData fills
 * it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinPrintPreviewDialog;
using Infragistics.Win.UltraWinToolbars;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Database;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data;
using DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition;

internal class DataGridForm : Form
{
    /// <summary>
    /// Must be non-null. OnLoad reads its function block and catalogue for the checks and the
    /// title, and LoadContent passes it to Functions.GetData.
    /// </summary>
    private readonly SelraTorConnector mConnector;

    /// <summary>
    /// Gate for LoadContent: cleared at the start of OnLoad and set only when all three client
    /// checks pass.
    /// </summary>
    private bool mReadyForEvents;

    private Panel panelBottom;
    private Panel panelSeparator;
    private HeaderPanel headerPanel;
    private UltraGrid gridCatalogues;
    private Panel optionPanelImage;
    private Label labelLoading;
    private Panel panelGrid;
    private UltraButton buttonClose;
    private UltraFormManager formManager;
    private UltraFormDockArea formDockAreaLeft;
    private UltraFormDockArea formDockAreaRight;
    private UltraFormDockArea formDockAreaTop;
    private UltraFormDockArea formDockAreaBottom;
    private IContainer components = null;

    #region Constructor, Disposed

    public DataGridForm(SelraTorConnector connector)
    {
        mConnector = connector ?? throw new ArgumentException("The connector cannot be null", nameof(connector));

        InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
        mReadyForEvents = false;

        if (mConnector.FunctionBlock.Client == null)
        {
            CustomMessageBox.Show(WindowType.OK, HeaderImage.Stop, UiResources.MessageBlockWithoutNode, string.Empty, false, false);
        }
        else if (mConnector.FunctionBlock.Client.DatabaseInformation.IsValid == false)
        {
            CustomMessageBox.Show(WindowType.OK, HeaderImage.Stop, UiResources.MessageDatabaseConnectionStringNotFound, string.Empty, false, false);
        }
        else if (string.IsNullOrWhiteSpace(mConnector.FunctionBlock.Client.CommunicationGroup))
        {
            CustomMessageBox.Show(WindowType.OK, HeaderImage.Stop, UiResources.MessageNoCommunicationGroupAvailable, string.Empty, false, false);
        }
        else
        {
            mReadyForEvents = true;
            
            this.Text = this.Text + @"  <" + mConnector.FunctionBlock.Client.DatabaseInformation.DataSource + @"~" + mConnector.FunctionBlock.Client.DatabaseInformation.Database + @">: " + mConnector.FunctionBlock.Name + @"  [" + mConnector.Catalogue.Name;

            // The form is shown before loading so the overlay painted in LoadContent can appear
            // while data is fetched.
            base.Show();

            LoadContent(1000);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
                components = null;
            }
        }

        base.Dispose(disposing);
    }
    #endregion

    #region LoadContent
    private void LoadContent(uint protocolID)
    {
        if (mReadyForEvents == false)
        {
            return;
        }

        Bitmap screenshot = null;
        bool screenshotVisible;

        try
        {
            // The overlay is added to the form before panelGrid, which puts it on top of the grid.
            // DoEvents lets it paint, and the grid snapshot then becomes its background, so the
            // old rows stay visible under the Loading label. Snapshot errors are ignored; they
            // only cost the background image.
            optionPanelImage.Visible = true;

            Application.DoEvents();

            screenshot = new Bitmap(gridCatalogues.Width, gridCatalogues.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            gridCatalogues.DrawToBitmap(screenshot, gridCatalogues.ClientRectangle);
            optionPanelImage.BackgroundImage = screenshot;
        }
        catch { }

        try
        {
            gridCatalogues.BeginUpdate();

            headerPanel.HeaderType = WindowType.OK;
            gridCatalogues.DataSource = Functions.GetData(mConnector, protocolID);
            gridCatalogues.Enabled = true;
        }
        catch (Exception ex)
        {
            // On failure the header switches to the error look, the grid is disabled and the full
            // exception text goes to the message box.
            headerPanel.HeaderType = WindowType.Error;
            gridCatalogues.Enabled = false;
            CustomMessageBox.Show(WindowType.OK, HeaderImage.Stop, UiResources.MessageDatabaseConnectionError, ex.ToString(), false, true);
        }
        finally
        {
            gridCatalogues.EndUpdate();
            optionPanelImage.Visible = false;
            screenshotVisible = (optionPanelImage.BackgroundImage != null);

            if (screenshotVisible == true)
            {
                optionPanelImage.BackgroundImage.Dispose();
            }
        }
    }

    private void gridCatalogues_InitializeLayout(object sender, InitializeLayoutEventArgs e)
    {
        // Exists guards against data without a Default column; when present, its values display as
        // day.month.year hours:minutes.
        if (e.Layout.Bands[0].Columns.Exists("Default") == true)
        {
            e.Layout.Bands[0].Columns["Default"].Format = "dd.MM.yy HH:mm";
        }
    }
    #endregion

    #region InitializeComponent
    /// <summary>
    /// Sets the grid to read-only (no add, delete or update), adds a filter row defaulting to
    /// Contains, and sorts by several columns on header clicks. buttonClose is the CancelButton, so
    /// Escape closes the form.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.panelBottom = new Panel();
        this.buttonClose = new UltraButton();
        this.panelSeparator = new Panel();
        this.headerPanel = new HeaderPanel();
        this.gridCatalogues = new UltraGrid();
        this.optionPanelImage = new Panel();
        this.labelLoading = new Label();
        this.panelGrid = new Panel();
        this.formManager = new UltraFormManager(this.components);
        this.formDockAreaLeft = new UltraFormDockArea();
        this.formDockAreaRight = new UltraFormDockArea();
        this.formDockAreaTop = new UltraFormDockArea();
        this.formDockAreaBottom = new UltraFormDockArea();
        this.panelBottom.SuspendLayout();
        ((ISupportInitialize)this.gridCatalogues).BeginInit();
        this.optionPanelImage.SuspendLayout();
        this.panelGrid.SuspendLayout();
        ((ISupportInitialize)this.formManager).BeginInit();
        this.SuspendLayout();
        // 
        // panelBottom
        // 
        this.panelBottom.BackColor = SystemColors.Control;
        this.panelBottom.Controls.Add(this.buttonClose);
        this.panelBottom.Controls.Add(this.panelSeparator);
        this.panelBottom.Dock = DockStyle.Bottom;
        this.panelBottom.Location = new Point(8, 444);
        this.panelBottom.Name = "panelBottom";
        this.panelBottom.Size = new Size(995, 55);
        this.panelBottom.TabIndex = 1;
        // 
        // buttonClose
        // 
        this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonClose.DialogResult = DialogResult.Cancel;
        this.buttonClose.Location = new Point(910, 14);
        this.buttonClose.Name = "buttonClose";
        this.buttonClose.Size = new Size(75, 25);
        this.buttonClose.TabIndex = 75;
        this.buttonClose.Text = "Close";
        // 
        // panelSeparator
        // 
        this.panelSeparator.BackColor = SystemColors.ControlDarkDark;
        this.panelSeparator.Dock = DockStyle.Top;
        this.panelSeparator.Location = new Point(0, 0);
        this.panelSeparator.Name = "panelSeparator";
        this.panelSeparator.Size = new Size(995, 1);
        this.panelSeparator.TabIndex = 1;
        // 
        // headerPanel
        // 
        this.headerPanel.BackColor = SystemColors.Control;
        this.headerPanel.BackgroundImageLayout = ImageLayout.None;
        this.headerPanel.Caption = "Data";
        this.headerPanel.Dock = DockStyle.Top;
        this.headerPanel.Font = new Font("Microsoft Sans Serif", 20F);
        this.headerPanel.Location = new Point(8, 32);
        this.headerPanel.Margin = new Padding(6);
        this.headerPanel.Name = "headerPanel";
        this.headerPanel.Size = new Size(995, 70);
        this.headerPanel.TabIndex = 2;
        this.headerPanel.TabStop = false;
        // 
        // gridCatalogues
        // 
        this.gridCatalogues.Cursor = Cursors.Hand;
        this.gridCatalogues.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        this.gridCatalogues.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
        this.gridCatalogues.DisplayLayout.MaxColScrollRegions = 1;
        this.gridCatalogues.DisplayLayout.MaxRowScrollRegions = 1;
        this.gridCatalogues.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
        this.gridCatalogues.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
        this.gridCatalogues.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
        this.gridCatalogues.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
        this.gridCatalogues.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
        this.gridCatalogues.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.False;
        this.gridCatalogues.DisplayLayout.Override.CellPadding = 0;
        this.gridCatalogues.DisplayLayout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Cell;
        this.gridCatalogues.DisplayLayout.Override.FilterOperandStyle = FilterOperandStyle.DropDownList;
        this.gridCatalogues.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
        this.gridCatalogues.DisplayLayout.Override.FilterOperatorLocation = FilterOperatorLocation.Hidden;
        this.gridCatalogues.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
        this.gridCatalogues.DisplayLayout.Override.FixedRowSortOrder = FixedRowSortOrder.FixOrder;
        this.gridCatalogues.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
        this.gridCatalogues.DisplayLayout.Override.RowFilterAction = RowFilterAction.HideFilteredOutRows;
        this.gridCatalogues.DisplayLayout.Override.RowFilterMode = RowFilterMode.AllRowsInBand;
        this.gridCatalogues.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
        this.gridCatalogues.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
        this.gridCatalogues.DisplayLayout.Override.RowSelectorWidth = 1;
        this.gridCatalogues.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
        this.gridCatalogues.DisplayLayout.Override.SelectTypeCell = SelectType.Single;
        this.gridCatalogues.DisplayLayout.Override.SelectTypeRow = SelectType.ExtendedAutoDrag;
        this.gridCatalogues.DisplayLayout.Override.SpecialRowSeparator = SpecialRowSeparator.TemplateAddRow;
        this.gridCatalogues.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
        this.gridCatalogues.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
        this.gridCatalogues.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
        this.gridCatalogues.Dock = DockStyle.Fill;
        this.gridCatalogues.Location = new Point(0, 0);
        this.gridCatalogues.Name = "gridCatalogues";
        this.gridCatalogues.Size = new Size(995, 342);
        this.gridCatalogues.TabIndex = 4;
        this.gridCatalogues.InitializeLayout += new InitializeLayoutEventHandler(this.gridCatalogues_InitializeLayout);
        // 
        // optionPanelImage
        // 
        this.optionPanelImage.BackColor = SystemColors.Control;
        this.optionPanelImage.BackgroundImageLayout = ImageLayout.None;
        this.optionPanelImage.Controls.Add(this.labelLoading);
        this.optionPanelImage.Dock = DockStyle.Fill;
        this.optionPanelImage.Location = new Point(8, 102);
        this.optionPanelImage.Name = "optionPanelImage";
        this.optionPanelImage.Size = new Size(995, 342);
        this.optionPanelImage.TabIndex = 6;
        // 
        // labelLoading
        // 
        this.labelLoading.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.labelLoading.BackColor = Color.FromArgb(120, 120, 120, 120);
        this.labelLoading.BorderStyle = BorderStyle.FixedSingle;
        this.labelLoading.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.labelLoading.Location = new Point(-9, 173);
        this.labelLoading.Name = "labelLoading";
        this.labelLoading.Size = new Size(1017, 62);
        this.labelLoading.TabIndex = 7;
        this.labelLoading.Text = "Loading...";
        this.labelLoading.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // panelGrid
        // 
        this.panelGrid.Controls.Add(this.gridCatalogues);
        this.panelGrid.Dock = DockStyle.Fill;
        this.panelGrid.Location = new Point(8, 102);
        this.panelGrid.Name = "panelGrid";
        this.panelGrid.Size = new Size(995, 342);
        this.panelGrid.TabIndex = 8;
        // 
        // formManager
        // 
        this.formManager.Form = this;
        // 
        // formDockAreaLeft
        // 
        this.formDockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
        this.formDockAreaLeft.BackColor = Color.FromArgb(191, 219, 255);
        this.formDockAreaLeft.DockedPosition = DockedPosition.Left;
        this.formDockAreaLeft.ForeColor = SystemColors.ControlText;
        this.formDockAreaLeft.FormManager = this.formManager;
        this.formDockAreaLeft.InitialResizeAreaExtent = 8;
        this.formDockAreaLeft.Location = new Point(0, 32);
        this.formDockAreaLeft.Name = "formDockAreaLeft";
        this.formDockAreaLeft.Size = new Size(8, 467);
        // 
        // formDockAreaRight
        // 
        this.formDockAreaRight.AccessibleRole = AccessibleRole.Grouping;
        this.formDockAreaRight.BackColor = Color.FromArgb(191, 219, 255);
        this.formDockAreaRight.DockedPosition = DockedPosition.Right;
        this.formDockAreaRight.ForeColor = SystemColors.ControlText;
        this.formDockAreaRight.FormManager = this.formManager;
        this.formDockAreaRight.InitialResizeAreaExtent = 8;
        this.formDockAreaRight.Location = new Point(1003, 32);
        this.formDockAreaRight.Name = "formDockAreaRight";
        this.formDockAreaRight.Size = new Size(8, 467);
        // 
        // formDockAreaTop
        // 
        this.formDockAreaTop.AccessibleRole = AccessibleRole.Grouping;
        this.formDockAreaTop.BackColor = Color.FromArgb(191, 219, 255);
        this.formDockAreaTop.DockedPosition = DockedPosition.Top;
        this.formDockAreaTop.ForeColor = SystemColors.ControlText;
        this.formDockAreaTop.FormManager = this.formManager;
        this.formDockAreaTop.Location = new Point(0, 0);
        this.formDockAreaTop.Name = "formDockAreaTop";
        this.formDockAreaTop.Size = new Size(1011, 32);
        // 
        // formDockAreaBottom
        // 
        this.formDockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
        this.formDockAreaBottom.BackColor = Color.FromArgb(191, 219, 255);
        this.formDockAreaBottom.DockedPosition = DockedPosition.Bottom;
        this.formDockAreaBottom.ForeColor = SystemColors.ControlText;
        this.formDockAreaBottom.FormManager = this.formManager;
        this.formDockAreaBottom.InitialResizeAreaExtent = 8;
        this.formDockAreaBottom.Location = new Point(0, 499);
        this.formDockAreaBottom.Name = "formDockAreaBottom";
        this.formDockAreaBottom.Size = new Size(1011, 8);
        // 
        // DataGridForm
        // 
        this.BackColor = SystemColors.Control;
        this.CancelButton = this.buttonClose;
        this.ClientSize = new Size(1011, 507);
        this.Controls.Add(this.optionPanelImage);
        this.Controls.Add(this.panelGrid);
        this.Controls.Add(this.headerPanel);
        this.Controls.Add(this.panelBottom);
        this.Controls.Add(this.formDockAreaLeft);
        this.Controls.Add(this.formDockAreaRight);
        this.Controls.Add(this.formDockAreaTop);
        this.Controls.Add(this.formDockAreaBottom);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.MinimizeBox = false;
        this.Name = "DataGridForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Data";
        this.panelBottom.ResumeLayout(false);
        ((ISupportInitialize)this.gridCatalogues).EndInit();
        this.optionPanelImage.ResumeLayout(false);
        this.panelGrid.ResumeLayout(false);
        ((ISupportInitialize)this.formManager).EndInit();
        this.ResumeLayout(false);
    }
    #endregion
}
