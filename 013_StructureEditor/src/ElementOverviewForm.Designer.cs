using System.Linq;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Elements;

partial class ElementOverviewForm
{


    private System.ComponentModel.IContainer components = null;





    public ElementOverviewForm(NORREFEN.SelraTor.Data.Elements.SelraTorElements elements)
    {
        if (elements == null) throw new System.ArgumentException($"{nameof(elements)}cannot be null.", nameof(elements));
        this.elements = elements;

        InitializeComponent();

        if (hideHistory)
        {
            this.panHistory.Visible = false;
            this.Height -= this.panHistory.Height;
        }

        foreach (System.Windows.Forms.Control ctlTemp in this.panBottom.Controls)
        {
            ctlTemp.DoubleClick += ctlTemp_DoubleClick;
        }
        this.panBottom.DoubleClick += ctlTemp_DoubleClick;
    }



    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);

        this.lblBuildModel.Text = "Licensed to: " + NORREFEN.SelraTor.StructureEditor.ApplicationLicense.User +
                                  ", " + NORREFEN.SelraTor.StructureEditor.ApplicationLicense.Company + "." +
                                  System.Environment.NewLine +
                                  $@"File Version: {this.elements.FileVersion}";

        this.lblStatisticsTextLabels.Text = $@"{this.elements.ElementTextLabels.Count()}";
        this.lblStatisticsContainers.Text = $@"{this.elements.ElementContainers.Count()}";
        this.lblStatisticsLayers.Text = $@"{this.elements.ElementLayers.Count()}";
        this.lblStatisticsClients.Text = $@"{this.elements.ElementClients.Count()}";
        this.lblStatisticsConnectors.Text = $@"{this.elements.ElementConnectors.Count()}";
        this.lblStatisticsPublishedConnectors.Text = $@"{this.elements.ElementPublishedConnectors.Count()}";

        if (this.elements.ElementDrivers.Any())
        {
            System.Collections.Generic.IEnumerable<SelraTorDriver> drivers = this.elements.ElementDrivers;
            drivers = System.Linq.Enumerable.OrderBy(drivers, x => x.Name);

            string driverList = System.String.Join(System.Environment.NewLine, drivers.Select(x => "- " + x.Name));
            var driverTooltip = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(driverList,
                                                                                      Infragistics.Win.ToolTipImage.Info,
                                                                                      string.Empty,
                                                                                      Infragistics.Win.DefaultableBoolean.True);
            this.ultraToolTipManager.SetUltraToolTip(this.lblStatisticsDriversTitle, driverTooltip);
            this.ultraToolTipManager.SetUltraToolTip(this.lblStatisticsDrivers, driverTooltip);
        }
        this.lblStatisticsDrivers.Text = $@"{this.elements.ElementDrivers.Count()}";

        this.lblStatisticsFunctionBlocks.Text = $@"{this.elements.ElementFunctionBlocks.Count()}";
        this.lblStatisticsFunctionBlockCatalogues.Text = $@"{this.elements.ElementFunctionBlockCatalogues.Count()}";

        int stateNumber = 0, stateText = 0, stateDisabledCount = 0;
        foreach (var state in this.elements.ElementVariables)
        {
            bool stateDisabled = (state.Enabled == false);

            if (stateDisabled)              { stateDisabledCount++; continue; }
            if (state.Hidden == true)       { stateText++;   continue; }

            stateNumber++;
        }
        this.lblStatisticsVariables.Text = $@"{stateNumber + stateText}";

        if (stateDisabledCount > 0)
        {
            this.lblStatisticsVariables.Text += $@" ({stateDisabledCount} disabled)";
        }
        this.lblStatisticsVariablesVisible.Text = $@"{stateNumber}";
        this.lblStatisticsVariablesHidden.Text = $@"{stateText}";
        if (stateNumber + stateText > 0)
        {
            this.pbVariablesVisible.Value = 100 * stateNumber / (stateNumber + stateText);
            this.pbVariablesHidden.Value = 100 - this.pbVariablesVisible.Value;
        }

        this.elements.GetEventEnabledConnectors(out int eventsEnabled, out int eventsDisabled);
        this.lblStatisticsEvents.Text = $@"{eventsEnabled + eventsDisabled}";
        this.lblStatisticsEventsEnabled.Text = $@"{eventsEnabled}";
        this.lblStatisticsEventsDisabled.Text = $@"{eventsDisabled}";
        if (eventsEnabled + eventsDisabled > 0)
        {
            this.pbEventsEnabled.Value = 100 * eventsEnabled / (eventsEnabled + eventsDisabled);
            this.pbEventsDisabled.Value = 100 - this.pbEventsEnabled.Value;
        }

        this.elements.GetLoggedConnectors(out int initFileLogging, out int initFileNoLogging);
        this.lblStatisticsInitFiles.Text = $@"{initFileLogging + initFileNoLogging}";
        this.lblStatisticsInitFilesLogging.Text = $@"{initFileLogging}";
        this.lblStatisticsInitFilesNoLogging.Text = $@"{initFileNoLogging}";
        bool enabledConnectors = initFileLogging + initFileNoLogging > 0;

        if (!enabledConnectors) return;

        this.pbInitFilesLogging.Value = 100 * initFileLogging / (initFileLogging + initFileNoLogging);
        this.pbInitFilesNoLogging.Value = 100 - this.pbInitFilesLogging.Value;
    }




    private void headerPanel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
        if (!showOverride) return;

        var txtSize = e.Graphics.MeasureString("SelraTor", this.Font);
        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 97, 141, 200)))
        {
            e.Graphics.DrawString("Statistics", this.Font, brush,
                                  new System.Drawing.PointF(this.Width - txtSize.Width - 5, 2));
        }
    }


    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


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
        Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
        this.headerPanelTop = new HeaderPanel();
        this.panBuildLine = new System.Windows.Forms.Panel();
        this.panBuild = new System.Windows.Forms.Panel();
        this.btnClose = new Infragistics.Win.Misc.UltraButton();
        this.lblBuildModel = new Infragistics.Win.Misc.UltraLabel();
        this.panBottom = new System.Windows.Forms.Panel();
        this.lblStatisticsContainers = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsContainersTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsClients = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsFunctionBlockCatalogues = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsFunctionBlocks = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsClientsTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsFunctionBlockCataloguesTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsFunctionBlocksTitle = new Infragistics.Win.Misc.UltraLabel();
        this.panEvents = new System.Windows.Forms.Panel();
        this.pbEventsDisabled = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
        this.panEventsBottomLine = new System.Windows.Forms.Panel();
        this.pbEventsEnabled = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
        this.panEventsLine = new System.Windows.Forms.Panel();
        this.lblStatisticsEventsDisabled = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsEventsEnabled = new Infragistics.Win.Misc.UltraLabel();
        this.lblEventsTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblEventsDisabledTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsEvents = new Infragistics.Win.Misc.UltraLabel();
        this.lblEventsEnabledTitle = new Infragistics.Win.Misc.UltraLabel();
        this.panHistory = new System.Windows.Forms.Panel();
        this.panInitFiles = new System.Windows.Forms.Panel();
        this.lblStatisticsInitFiles = new Infragistics.Win.Misc.UltraLabel();
        this.lblInitFiles = new Infragistics.Win.Misc.UltraLabel();
        this.pbInitFilesNoLogging = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
        this.pbInitFilesLogging = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
        this.panInitFilesLine = new System.Windows.Forms.Panel();
        this.lblStatisticsInitFilesNoLogging = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsInitFilesLogging = new Infragistics.Win.Misc.UltraLabel();
        this.lblInitFilesNoLoggingTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblInitFilesLoggingTitle = new Infragistics.Win.Misc.UltraLabel();
        this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
        this.ultraFormDockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.ultraFormDockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.ultraFormDockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.ultraFormDockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.lblStatisticsTextLabels = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsTextLabelsTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsLayers = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsLayersTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsPublishedConnectors = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsPublishedConnectorsTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsConnectors = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsConnectorsTitle = new Infragistics.Win.Misc.UltraLabel();
        this.panVariables = new System.Windows.Forms.Panel();
        this.pbVariablesHidden = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
        this.panVariablesBottomLine = new System.Windows.Forms.Panel();
        this.pbVariablesVisible = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
        this.panVariablesLine = new System.Windows.Forms.Panel();
        this.lblStatisticsVariablesHidden = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsVariablesVisible = new Infragistics.Win.Misc.UltraLabel();
        this.lblVariablesTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblVariablesHiddenTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsVariables = new Infragistics.Win.Misc.UltraLabel();
        this.lblVariablesVisibleTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsDriversTitle = new Infragistics.Win.Misc.UltraLabel();
        this.lblStatisticsDrivers = new Infragistics.Win.Misc.UltraLabel();
        this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
        this.panBuild.SuspendLayout();
        this.panBottom.SuspendLayout();
        this.panVariables.SuspendLayout();
        this.panEvents.SuspendLayout();
        this.panHistory.SuspendLayout();
        this.panInitFiles.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
        this.SuspendLayout();
        // 
        // headerPanelTop
        // 
        this.headerPanelTop.BackColor = System.Drawing.SystemColors.Control;
        this.headerPanelTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.headerPanelTop.Caption = "Element Overview";
        this.headerPanelTop.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanelTop.Font = new System.Drawing.Font("Segoe UI", 20F);
        this.headerPanelTop.Location = new System.Drawing.Point(8, 32);
        this.headerPanelTop.Margin = new System.Windows.Forms.Padding(6);
        this.headerPanelTop.Name = "headerPanelTop";
        this.headerPanelTop.Size = new System.Drawing.Size(374, 70);
        this.headerPanelTop.TabIndex = 1;
        this.headerPanelTop.TabStop = false;
        this.headerPanelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPanel1_Paint);
        // 
        // panBuildLine
        // 
        this.panBuildLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.panBuildLine.Dock = System.Windows.Forms.DockStyle.Top;
        this.panBuildLine.Location = new System.Drawing.Point(0, 0);
        this.panBuildLine.Name = "panBuildLine";
        this.panBuildLine.Size = new System.Drawing.Size(374, 1);
        this.panBuildLine.TabIndex = 7;
        // 
        // panBuild
        // 
        this.panBuild.BackColor = System.Drawing.SystemColors.Control;
        this.panBuild.Controls.Add(this.btnClose);
        this.panBuild.Controls.Add(this.lblBuildModel);
        this.panBuild.Controls.Add(this.panBuildLine);
        this.panBuild.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panBuild.Location = new System.Drawing.Point(8, 560);
        this.panBuild.Name = "panBuild";
        this.panBuild.Size = new System.Drawing.Size(374, 55);
        this.panBuild.TabIndex = 17;
        // 
        // btnClose
        // 
        this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnClose.Location = new System.Drawing.Point(285, 14);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(75, 25);
        this.btnClose.TabIndex = 75;
        this.btnClose.Text = "Close";
        // 
        // lblBuildModel
        // 
        this.lblBuildModel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        appearance1.TextHAlignAsString = "Left";
        appearance1.TextVAlignAsString = "Top";
        this.lblBuildModel.Appearance = appearance1;
        this.lblBuildModel.ForeColor = System.Drawing.Color.Gray;
        this.lblBuildModel.Location = new System.Drawing.Point(6, 6);
        this.lblBuildModel.Name = "lblBuildModel";
        this.lblBuildModel.Size = new System.Drawing.Size(273, 44);
        this.lblBuildModel.TabIndex = 8;
        this.lblBuildModel.Text = "-";
        // 
        // panBottom
        // 
        this.panBottom.Controls.Add(this.lblStatisticsDriversTitle);
        this.panBottom.Controls.Add(this.lblStatisticsPublishedConnectorsTitle);
        this.panBottom.Controls.Add(this.lblStatisticsClients);
        this.panBottom.Controls.Add(this.lblStatisticsLayers);
        this.panBottom.Controls.Add(this.lblStatisticsConnectors);
        this.panBottom.Controls.Add(this.lblStatisticsConnectorsTitle);
        this.panBottom.Controls.Add(this.lblStatisticsContainersTitle);
        this.panBottom.Controls.Add(this.lblStatisticsTextLabels);
        this.panBottom.Controls.Add(this.lblStatisticsTextLabelsTitle);
        this.panBottom.Controls.Add(this.lblStatisticsFunctionBlocksTitle);
        this.panBottom.Controls.Add(this.lblStatisticsFunctionBlockCataloguesTitle);
        this.panBottom.Controls.Add(this.lblStatisticsFunctionBlockCatalogues);
        this.panBottom.Controls.Add(this.lblStatisticsContainers);
        this.panBottom.Controls.Add(this.lblStatisticsClientsTitle);
        this.panBottom.Controls.Add(this.lblStatisticsFunctionBlocks);
        this.panBottom.Controls.Add(this.panEvents);
        this.panBottom.Controls.Add(this.panHistory);
        this.panBottom.Controls.Add(this.lblStatisticsLayersTitle);
        this.panBottom.Controls.Add(this.lblStatisticsPublishedConnectors);
        this.panBottom.Controls.Add(this.lblStatisticsDrivers);
        this.panBottom.Controls.Add(this.panVariables);
        this.panBottom.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panBottom.Location = new System.Drawing.Point(8, 102);
        this.panBottom.Name = "panBottom";
        this.panBottom.Size = new System.Drawing.Size(374, 458);
        this.panBottom.TabIndex = 52;
        // 
        // lblStatisticsClientsTitle
        // 
        appearance10.TextHAlignAsString = "Left";
        this.lblStatisticsClientsTitle.Appearance = appearance10;
        this.lblStatisticsClientsTitle.Location = new System.Drawing.Point(6, 16);
        this.lblStatisticsClientsTitle.Name = "lblStatisticsClientsTitle";
        this.lblStatisticsClientsTitle.Size = new System.Drawing.Size(164, 14);
        this.lblStatisticsClientsTitle.TabIndex = 51;
        this.lblStatisticsClientsTitle.Text = "Clients";
        // 
        // lblStatisticsClients
        // 
        this.lblStatisticsClients.Location = new System.Drawing.Point(174, 16);
        this.lblStatisticsClients.Name = "lblStatisticsClients";
        this.lblStatisticsClients.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsClients.TabIndex = 55;
        this.lblStatisticsClients.Text = "-";
        // 
        // lblStatisticsContainersTitle
        // 
        appearance9.TextHAlignAsString = "Left";
        this.lblStatisticsContainersTitle.Appearance = appearance9;
        this.lblStatisticsContainersTitle.Location = new System.Drawing.Point(6, 39);
        this.lblStatisticsContainersTitle.Name = "lblStatisticsContainersTitle";
        this.lblStatisticsContainersTitle.Size = new System.Drawing.Size(164, 14);
        this.lblStatisticsContainersTitle.TabIndex = 60;
        this.lblStatisticsContainersTitle.Text = "Containers";
        // 
        // lblStatisticsContainers
        // 
        this.lblStatisticsContainers.Location = new System.Drawing.Point(174, 39);
        this.lblStatisticsContainers.Name = "lblStatisticsContainers";
        this.lblStatisticsContainers.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsContainers.TabIndex = 61;
        this.lblStatisticsContainers.Text = "-";
        // 
        // lblStatisticsFunctionBlockCataloguesTitle
        // 
        appearance17.TextHAlignAsString = "Left";
        this.lblStatisticsFunctionBlockCataloguesTitle.Appearance = appearance17;
        this.lblStatisticsFunctionBlockCataloguesTitle.Location = new System.Drawing.Point(6, 62);
        this.lblStatisticsFunctionBlockCataloguesTitle.Name = "lblStatisticsFunctionBlockCataloguesTitle";
        this.lblStatisticsFunctionBlockCataloguesTitle.Size = new System.Drawing.Size(164, 14);
        this.lblStatisticsFunctionBlockCataloguesTitle.TabIndex = 50;
        this.lblStatisticsFunctionBlockCataloguesTitle.Text = "Function Block Catalogues";
        // 
        // lblStatisticsFunctionBlockCatalogues
        // 
        this.lblStatisticsFunctionBlockCatalogues.Location = new System.Drawing.Point(174, 62);
        this.lblStatisticsFunctionBlockCatalogues.Name = "lblStatisticsFunctionBlockCatalogues";
        this.lblStatisticsFunctionBlockCatalogues.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsFunctionBlockCatalogues.TabIndex = 54;
        this.lblStatisticsFunctionBlockCatalogues.Text = "-";
        // 
        // lblStatisticsDriversTitle
        // 
        appearance2.TextHAlignAsString = "Left";
        this.lblStatisticsDriversTitle.Appearance = appearance2;
        this.lblStatisticsDriversTitle.Location = new System.Drawing.Point(6, 85);
        this.lblStatisticsDriversTitle.Name = "lblStatisticsDriversTitle";
        this.lblStatisticsDriversTitle.Size = new System.Drawing.Size(164, 14);
        this.lblStatisticsDriversTitle.TabIndex = 72;
        this.lblStatisticsDriversTitle.Text = "Drivers";
        // 
        // lblStatisticsDrivers
        // 
        this.lblStatisticsDrivers.Location = new System.Drawing.Point(174, 85);
        this.lblStatisticsDrivers.Name = "lblStatisticsDrivers";
        this.lblStatisticsDrivers.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsDrivers.TabIndex = 73;
        this.lblStatisticsDrivers.Text = "-";
        // 
        // lblStatisticsFunctionBlocksTitle
        // 
        appearance18.TextHAlignAsString = "Left";
        this.lblStatisticsFunctionBlocksTitle.Appearance = appearance18;
        this.lblStatisticsFunctionBlocksTitle.Location = new System.Drawing.Point(6, 108);
        this.lblStatisticsFunctionBlocksTitle.Name = "lblStatisticsFunctionBlocksTitle";
        this.lblStatisticsFunctionBlocksTitle.Size = new System.Drawing.Size(164, 14);
        this.lblStatisticsFunctionBlocksTitle.TabIndex = 48;
        this.lblStatisticsFunctionBlocksTitle.Text = "Function Blocks";
        // 
        // lblStatisticsFunctionBlocks
        // 
        this.lblStatisticsFunctionBlocks.Location = new System.Drawing.Point(174, 108);
        this.lblStatisticsFunctionBlocks.Name = "lblStatisticsFunctionBlocks";
        this.lblStatisticsFunctionBlocks.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsFunctionBlocks.TabIndex = 52;
        this.lblStatisticsFunctionBlocks.Text = "-";
        // 
        // lblStatisticsConnectorsTitle
        // 
        appearance7.TextHAlignAsString = "Left";
        this.lblStatisticsConnectorsTitle.Appearance = appearance7;
        this.lblStatisticsConnectorsTitle.Location = new System.Drawing.Point(6, 131);
        this.lblStatisticsConnectorsTitle.Name = "lblStatisticsConnectorsTitle";
        this.lblStatisticsConnectorsTitle.Size = new System.Drawing.Size(164, 14);
        this.lblStatisticsConnectorsTitle.TabIndex = 67;
        this.lblStatisticsConnectorsTitle.Text = "Connectors";
        // 
        // lblStatisticsConnectors
        // 
        this.lblStatisticsConnectors.Location = new System.Drawing.Point(174, 131);
        this.lblStatisticsConnectors.Name = "lblStatisticsConnectors";
        this.lblStatisticsConnectors.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsConnectors.TabIndex = 68;
        this.lblStatisticsConnectors.Text = "-";
        // 
        // lblStatisticsPublishedConnectorsTitle
        // 
        appearance6.TextHAlignAsString = "Left";
        this.lblStatisticsPublishedConnectorsTitle.Appearance = appearance6;
        this.lblStatisticsPublishedConnectorsTitle.Location = new System.Drawing.Point(6, 154);
        this.lblStatisticsPublishedConnectorsTitle.Name = "lblStatisticsPublishedConnectorsTitle";
        this.lblStatisticsPublishedConnectorsTitle.Size = new System.Drawing.Size(164, 14);
        this.lblStatisticsPublishedConnectorsTitle.TabIndex = 69;
        this.lblStatisticsPublishedConnectorsTitle.Text = "Published Connectors";
        // 
        // lblStatisticsPublishedConnectors
        // 
        this.lblStatisticsPublishedConnectors.Location = new System.Drawing.Point(174, 154);
        this.lblStatisticsPublishedConnectors.Name = "lblStatisticsPublishedConnectors";
        this.lblStatisticsPublishedConnectors.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsPublishedConnectors.TabIndex = 70;
        this.lblStatisticsPublishedConnectors.Text = "-";
        // 
        // lblStatisticsTextLabelsTitle
        // 
        appearance8.TextHAlignAsString = "Left";
        this.lblStatisticsTextLabelsTitle.Appearance = appearance8;
        this.lblStatisticsTextLabelsTitle.Location = new System.Drawing.Point(6, 177);
        this.lblStatisticsTextLabelsTitle.Name = "lblStatisticsTextLabelsTitle";
        this.lblStatisticsTextLabelsTitle.Size = new System.Drawing.Size(164, 14);
        this.lblStatisticsTextLabelsTitle.TabIndex = 63;
        this.lblStatisticsTextLabelsTitle.Text = "Text Labels";
        // 
        // lblStatisticsTextLabels
        // 
        this.lblStatisticsTextLabels.Location = new System.Drawing.Point(174, 177);
        this.lblStatisticsTextLabels.Name = "lblStatisticsTextLabels";
        this.lblStatisticsTextLabels.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsTextLabels.TabIndex = 64;
        this.lblStatisticsTextLabels.Text = "-";
        // 
        // lblStatisticsLayersTitle
        // 
        appearance19.TextHAlignAsString = "Left";
        this.lblStatisticsLayersTitle.Appearance = appearance19;
        this.lblStatisticsLayersTitle.Location = new System.Drawing.Point(6, 200);
        this.lblStatisticsLayersTitle.Name = "lblStatisticsLayersTitle";
        this.lblStatisticsLayersTitle.Size = new System.Drawing.Size(164, 14);
        this.lblStatisticsLayersTitle.TabIndex = 65;
        this.lblStatisticsLayersTitle.Text = "Layers";
        // 
        // lblStatisticsLayers
        // 
        this.lblStatisticsLayers.Location = new System.Drawing.Point(174, 200);
        this.lblStatisticsLayers.Name = "lblStatisticsLayers";
        this.lblStatisticsLayers.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsLayers.TabIndex = 66;
        this.lblStatisticsLayers.Text = "-";
        // 
        // panVariables
        // 
        this.panVariables.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.panVariables.BackColor = System.Drawing.SystemColors.ControlLight;
        this.panVariables.Controls.Add(this.pbVariablesHidden);
        this.panVariables.Controls.Add(this.panVariablesBottomLine);
        this.panVariables.Controls.Add(this.pbVariablesVisible);
        this.panVariables.Controls.Add(this.panVariablesLine);
        this.panVariables.Controls.Add(this.lblStatisticsVariablesHidden);
        this.panVariables.Controls.Add(this.lblStatisticsVariablesVisible);
        this.panVariables.Controls.Add(this.lblVariablesTitle);
        this.panVariables.Controls.Add(this.lblVariablesHiddenTitle);
        this.panVariables.Controls.Add(this.lblStatisticsVariables);
        this.panVariables.Controls.Add(this.lblVariablesVisibleTitle);
        this.panVariables.Location = new System.Drawing.Point(0, 221);
        this.panVariables.Name = "panVariables";
        this.panVariables.Size = new System.Drawing.Size(374, 80);
        this.panVariables.TabIndex = 71;
        // 
        // pbVariablesHidden
        // 
        this.pbVariablesHidden.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.pbVariablesHidden.Location = new System.Drawing.Point(233, 54);
        this.pbVariablesHidden.Name = "pbVariablesHidden";
        this.pbVariablesHidden.Size = new System.Drawing.Size(127, 17);
        this.pbVariablesHidden.TabIndex = 43;
        this.pbVariablesHidden.Text = "[Formatted]";
        // 
        // panVariablesBottomLine
        // 
        this.panVariablesBottomLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.panVariablesBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panVariablesBottomLine.Location = new System.Drawing.Point(0, 79);
        this.panVariablesBottomLine.Name = "panVariablesBottomLine";
        this.panVariablesBottomLine.Size = new System.Drawing.Size(374, 1);
        this.panVariablesBottomLine.TabIndex = 1;
        // 
        // pbVariablesVisible
        // 
        this.pbVariablesVisible.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.pbVariablesVisible.Location = new System.Drawing.Point(233, 31);
        this.pbVariablesVisible.Name = "pbVariablesVisible";
        this.pbVariablesVisible.Size = new System.Drawing.Size(127, 17);
        this.pbVariablesVisible.TabIndex = 42;
        this.pbVariablesVisible.Text = "[Formatted]";
        // 
        // panVariablesLine
        // 
        this.panVariablesLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.panVariablesLine.Dock = System.Windows.Forms.DockStyle.Top;
        this.panVariablesLine.Location = new System.Drawing.Point(0, 0);
        this.panVariablesLine.Name = "panVariablesLine";
        this.panVariablesLine.Size = new System.Drawing.Size(374, 1);
        this.panVariablesLine.TabIndex = 0;
        // 
        // lblStatisticsVariablesHidden
        // 
        this.lblStatisticsVariablesHidden.Location = new System.Drawing.Point(174, 54);
        this.lblStatisticsVariablesHidden.Name = "lblStatisticsVariablesHidden";
        this.lblStatisticsVariablesHidden.Size = new System.Drawing.Size(53, 14);
        this.lblStatisticsVariablesHidden.TabIndex = 41;
        this.lblStatisticsVariablesHidden.Text = "-";
        // 
        // lblStatisticsVariablesVisible
        // 
        this.lblStatisticsVariablesVisible.Location = new System.Drawing.Point(174, 31);
        this.lblStatisticsVariablesVisible.Name = "lblStatisticsVariablesVisible";
        this.lblStatisticsVariablesVisible.Size = new System.Drawing.Size(53, 14);
        this.lblStatisticsVariablesVisible.TabIndex = 40;
        this.lblStatisticsVariablesVisible.Text = "-";
        // 
        // lblVariablesTitle
        // 
        appearance3.TextHAlignAsString = "Left";
        this.lblVariablesTitle.Appearance = appearance3;
        this.lblVariablesTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblVariablesTitle.Location = new System.Drawing.Point(6, 8);
        this.lblVariablesTitle.Name = "lblVariablesTitle";
        this.lblVariablesTitle.Size = new System.Drawing.Size(164, 14);
        this.lblVariablesTitle.TabIndex = 20;
        this.lblVariablesTitle.Text = "Variables";
        // 
        // lblVariablesHiddenTitle
        // 
        appearance4.TextHAlignAsString = "Left";
        this.lblVariablesHiddenTitle.Appearance = appearance4;
        this.lblVariablesHiddenTitle.Location = new System.Drawing.Point(6, 54);
        this.lblVariablesHiddenTitle.Name = "lblVariablesHiddenTitle";
        this.lblVariablesHiddenTitle.Size = new System.Drawing.Size(164, 14);
        this.lblVariablesHiddenTitle.TabIndex = 39;
        this.lblVariablesHiddenTitle.Text = "Hidden";
        // 
        // lblStatisticsVariables
        // 
        this.lblStatisticsVariables.Location = new System.Drawing.Point(174, 8);
        this.lblStatisticsVariables.Name = "lblStatisticsVariables";
        this.lblStatisticsVariables.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsVariables.TabIndex = 21;
        this.lblStatisticsVariables.Text = "-";
        // 
        // lblVariablesVisibleTitle
        // 
        appearance5.TextHAlignAsString = "Left";
        this.lblVariablesVisibleTitle.Appearance = appearance5;
        this.lblVariablesVisibleTitle.Location = new System.Drawing.Point(6, 31);
        this.lblVariablesVisibleTitle.Name = "lblVariablesVisibleTitle";
        this.lblVariablesVisibleTitle.Size = new System.Drawing.Size(164, 14);
        this.lblVariablesVisibleTitle.TabIndex = 38;
        this.lblVariablesVisibleTitle.Text = "Visible";
        // 
        // panEvents
        // 
        this.panEvents.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.panEvents.BackColor = System.Drawing.SystemColors.ControlLight;
        this.panEvents.Controls.Add(this.lblEventsDisabledTitle);
        this.panEvents.Controls.Add(this.lblStatisticsEvents);
        this.panEvents.Controls.Add(this.lblStatisticsEventsEnabled);
        this.panEvents.Controls.Add(this.lblEventsEnabledTitle);
        this.panEvents.Controls.Add(this.lblStatisticsEventsDisabled);
        this.panEvents.Controls.Add(this.pbEventsDisabled);
        this.panEvents.Controls.Add(this.panEventsBottomLine);
        this.panEvents.Controls.Add(this.pbEventsEnabled);
        this.panEvents.Controls.Add(this.panEventsLine);
        this.panEvents.Controls.Add(this.lblEventsTitle);
        this.panEvents.Location = new System.Drawing.Point(0, 300);
        this.panEvents.Name = "panEvents";
        this.panEvents.Size = new System.Drawing.Size(374, 80);
        this.panEvents.TabIndex = 58;
        // 
        // pbEventsDisabled
        // 
        this.pbEventsDisabled.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.pbEventsDisabled.Location = new System.Drawing.Point(233, 54);
        this.pbEventsDisabled.Name = "pbEventsDisabled";
        this.pbEventsDisabled.Size = new System.Drawing.Size(127, 17);
        this.pbEventsDisabled.TabIndex = 43;
        this.pbEventsDisabled.Text = "[Formatted]";
        // 
        // panEventsBottomLine
        // 
        this.panEventsBottomLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.panEventsBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panEventsBottomLine.Location = new System.Drawing.Point(0, 79);
        this.panEventsBottomLine.Name = "panEventsBottomLine";
        this.panEventsBottomLine.Size = new System.Drawing.Size(374, 1);
        this.panEventsBottomLine.TabIndex = 1;
        // 
        // pbEventsEnabled
        // 
        this.pbEventsEnabled.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.pbEventsEnabled.Location = new System.Drawing.Point(233, 31);
        this.pbEventsEnabled.Name = "pbEventsEnabled";
        this.pbEventsEnabled.Size = new System.Drawing.Size(127, 17);
        this.pbEventsEnabled.TabIndex = 42;
        this.pbEventsEnabled.Text = "[Formatted]";
        // 
        // panEventsLine
        // 
        this.panEventsLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.panEventsLine.Dock = System.Windows.Forms.DockStyle.Top;
        this.panEventsLine.Location = new System.Drawing.Point(0, 0);
        this.panEventsLine.Name = "panEventsLine";
        this.panEventsLine.Size = new System.Drawing.Size(374, 1);
        this.panEventsLine.TabIndex = 0;
        // 
        // lblStatisticsEventsDisabled
        // 
        this.lblStatisticsEventsDisabled.Location = new System.Drawing.Point(174, 54);
        this.lblStatisticsEventsDisabled.Name = "lblStatisticsEventsDisabled";
        this.lblStatisticsEventsDisabled.Size = new System.Drawing.Size(53, 14);
        this.lblStatisticsEventsDisabled.TabIndex = 41;
        this.lblStatisticsEventsDisabled.Text = "-";
        // 
        // lblStatisticsEventsEnabled
        // 
        this.lblStatisticsEventsEnabled.Location = new System.Drawing.Point(174, 31);
        this.lblStatisticsEventsEnabled.Name = "lblStatisticsEventsEnabled";
        this.lblStatisticsEventsEnabled.Size = new System.Drawing.Size(53, 14);
        this.lblStatisticsEventsEnabled.TabIndex = 40;
        this.lblStatisticsEventsEnabled.Text = "-";
        // 
        // lblEventsTitle
        // 
        appearance11.TextHAlignAsString = "Left";
        this.lblEventsTitle.Appearance = appearance11;
        this.lblEventsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblEventsTitle.Location = new System.Drawing.Point(6, 7);
        this.lblEventsTitle.Name = "lblEventsTitle";
        this.lblEventsTitle.Size = new System.Drawing.Size(164, 14);
        this.lblEventsTitle.TabIndex = 20;
        this.lblEventsTitle.Text = "Events";
        // 
        // lblEventsDisabledTitle
        // 
        appearance12.TextHAlignAsString = "Left";
        this.lblEventsDisabledTitle.Appearance = appearance12;
        this.lblEventsDisabledTitle.Location = new System.Drawing.Point(6, 53);
        this.lblEventsDisabledTitle.Name = "lblEventsDisabledTitle";
        this.lblEventsDisabledTitle.Size = new System.Drawing.Size(164, 14);
        this.lblEventsDisabledTitle.TabIndex = 39;
        this.lblEventsDisabledTitle.Text = "Disabled";
        // 
        // lblStatisticsEvents
        // 
        this.lblStatisticsEvents.Location = new System.Drawing.Point(174, 8);
        this.lblStatisticsEvents.Name = "lblStatisticsEvents";
        this.lblStatisticsEvents.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsEvents.TabIndex = 21;
        this.lblStatisticsEvents.Text = "-";
        // 
        // lblEventsEnabledTitle
        // 
        appearance13.TextHAlignAsString = "Left";
        this.lblEventsEnabledTitle.Appearance = appearance13;
        this.lblEventsEnabledTitle.Location = new System.Drawing.Point(6, 31);
        this.lblEventsEnabledTitle.Name = "lblEventsEnabledTitle";
        this.lblEventsEnabledTitle.Size = new System.Drawing.Size(164, 14);
        this.lblEventsEnabledTitle.TabIndex = 38;
        this.lblEventsEnabledTitle.Text = "Enabled";
        // 
        // panHistory
        // 
        this.panHistory.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.panHistory.Controls.Add(this.panInitFiles);
        this.panHistory.Location = new System.Drawing.Point(0, 379);
        this.panHistory.Name = "panHistory";
        this.panHistory.Size = new System.Drawing.Size(374, 84);
        this.panHistory.TabIndex = 62;
        // 
        // panInitFiles
        // 
        this.panInitFiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.panInitFiles.BackColor = System.Drawing.SystemColors.ControlLight;
        this.panInitFiles.Controls.Add(this.lblStatisticsInitFiles);
        this.panInitFiles.Controls.Add(this.lblInitFiles);
        this.panInitFiles.Controls.Add(this.pbInitFilesNoLogging);
        this.panInitFiles.Controls.Add(this.pbInitFilesLogging);
        this.panInitFiles.Controls.Add(this.panInitFilesLine);
        this.panInitFiles.Controls.Add(this.lblStatisticsInitFilesNoLogging);
        this.panInitFiles.Controls.Add(this.lblStatisticsInitFilesLogging);
        this.panInitFiles.Controls.Add(this.lblInitFilesNoLoggingTitle);
        this.panInitFiles.Controls.Add(this.lblInitFilesLoggingTitle);
        this.panInitFiles.Location = new System.Drawing.Point(0, 0);
        this.panInitFiles.Name = "panInitFiles";
        this.panInitFiles.Size = new System.Drawing.Size(374, 89);
        this.panInitFiles.TabIndex = 59;
        // 
        // lblStatisticsInitFiles
        // 
        this.lblStatisticsInitFiles.Location = new System.Drawing.Point(174, 8);
        this.lblStatisticsInitFiles.Name = "lblStatisticsInitFiles";
        this.lblStatisticsInitFiles.Size = new System.Drawing.Size(186, 14);
        this.lblStatisticsInitFiles.TabIndex = 45;
        this.lblStatisticsInitFiles.Text = "-";
        // 
        // lblInitFiles
        // 
        appearance14.TextHAlignAsString = "Left";
        this.lblInitFiles.Appearance = appearance14;
        this.lblInitFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblInitFiles.Location = new System.Drawing.Point(6, 7);
        this.lblInitFiles.Name = "lblInitFiles";
        this.lblInitFiles.Size = new System.Drawing.Size(164, 14);
        this.lblInitFiles.TabIndex = 44;
        this.lblInitFiles.Text = "Init Files";
        // 
        // pbInitFilesNoLogging
        // 
        this.pbInitFilesNoLogging.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.pbInitFilesNoLogging.Location = new System.Drawing.Point(233, 54);
        this.pbInitFilesNoLogging.Name = "pbInitFilesNoLogging";
        this.pbInitFilesNoLogging.Size = new System.Drawing.Size(127, 17);
        this.pbInitFilesNoLogging.TabIndex = 43;
        this.pbInitFilesNoLogging.Text = "[Formatted]";
        // 
        // pbInitFilesLogging
        // 
        this.pbInitFilesLogging.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.pbInitFilesLogging.Location = new System.Drawing.Point(233, 31);
        this.pbInitFilesLogging.Name = "pbInitFilesLogging";
        this.pbInitFilesLogging.Size = new System.Drawing.Size(127, 17);
        this.pbInitFilesLogging.TabIndex = 42;
        this.pbInitFilesLogging.Text = "[Formatted]";
        // 
        // panInitFilesLine
        // 
        this.panInitFilesLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.panInitFilesLine.Dock = System.Windows.Forms.DockStyle.Top;
        this.panInitFilesLine.Location = new System.Drawing.Point(0, 0);
        this.panInitFilesLine.Name = "panInitFilesLine";
        this.panInitFilesLine.Size = new System.Drawing.Size(374, 1);
        this.panInitFilesLine.TabIndex = 0;
        // 
        // lblStatisticsInitFilesNoLogging
        // 
        this.lblStatisticsInitFilesNoLogging.Location = new System.Drawing.Point(174, 54);
        this.lblStatisticsInitFilesNoLogging.Name = "lblStatisticsInitFilesNoLogging";
        this.lblStatisticsInitFilesNoLogging.Size = new System.Drawing.Size(53, 14);
        this.lblStatisticsInitFilesNoLogging.TabIndex = 41;
        this.lblStatisticsInitFilesNoLogging.Text = "-";
        // 
        // lblStatisticsInitFilesLogging
        // 
        this.lblStatisticsInitFilesLogging.Location = new System.Drawing.Point(174, 31);
        this.lblStatisticsInitFilesLogging.Name = "lblStatisticsInitFilesLogging";
        this.lblStatisticsInitFilesLogging.Size = new System.Drawing.Size(53, 14);
        this.lblStatisticsInitFilesLogging.TabIndex = 40;
        this.lblStatisticsInitFilesLogging.Text = "-";
        // 
        // lblInitFilesNoLoggingTitle
        // 
        appearance15.TextHAlignAsString = "Left";
        this.lblInitFilesNoLoggingTitle.Appearance = appearance15;
        this.lblInitFilesNoLoggingTitle.Location = new System.Drawing.Point(6, 53);
        this.lblInitFilesNoLoggingTitle.Name = "lblInitFilesNoLoggingTitle";
        this.lblInitFilesNoLoggingTitle.Size = new System.Drawing.Size(164, 14);
        this.lblInitFilesNoLoggingTitle.TabIndex = 39;
        this.lblInitFilesNoLoggingTitle.Text = "Not Logging";
        // 
        // lblInitFilesLoggingTitle
        // 
        appearance16.TextHAlignAsString = "Left";
        this.lblInitFilesLoggingTitle.Appearance = appearance16;
        this.lblInitFilesLoggingTitle.Location = new System.Drawing.Point(6, 31);
        this.lblInitFilesLoggingTitle.Name = "lblInitFilesLoggingTitle";
        this.lblInitFilesLoggingTitle.Size = new System.Drawing.Size(164, 14);
        this.lblInitFilesLoggingTitle.TabIndex = 38;
        this.lblInitFilesLoggingTitle.Text = "Logging";
        // 
        // ultraFormManager
        // 
        this.ultraFormManager.Form = this;
        // 
        // ultraFormDockAreaLeft
        // 
        this.ultraFormDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraFormDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.ultraFormDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        this.ultraFormDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraFormDockAreaLeft.FormManager = this.ultraFormManager;
        this.ultraFormDockAreaLeft.InitialResizeAreaExtent = 8;
        this.ultraFormDockAreaLeft.Location = new System.Drawing.Point(0, 32);
        this.ultraFormDockAreaLeft.Name = "ultraFormDockAreaLeft";
        this.ultraFormDockAreaLeft.Size = new System.Drawing.Size(8, 583);
        // 
        // ultraFormDockAreaRight
        // 
        this.ultraFormDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraFormDockAreaRight.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.ultraFormDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        this.ultraFormDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraFormDockAreaRight.FormManager = this.ultraFormManager;
        this.ultraFormDockAreaRight.InitialResizeAreaExtent = 8;
        this.ultraFormDockAreaRight.Location = new System.Drawing.Point(382, 32);
        this.ultraFormDockAreaRight.Name = "ultraFormDockAreaRight";
        this.ultraFormDockAreaRight.Size = new System.Drawing.Size(8, 583);
        // 
        // ultraFormDockAreaTop
        // 
        this.ultraFormDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraFormDockAreaTop.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.ultraFormDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        this.ultraFormDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraFormDockAreaTop.FormManager = this.ultraFormManager;
        this.ultraFormDockAreaTop.Location = new System.Drawing.Point(0, 0);
        this.ultraFormDockAreaTop.Name = "ultraFormDockAreaTop";
        this.ultraFormDockAreaTop.Size = new System.Drawing.Size(390, 32);
        // 
        // ultraFormDockAreaBottom
        // 
        this.ultraFormDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.ultraFormDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.ultraFormDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        this.ultraFormDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ultraFormDockAreaBottom.FormManager = this.ultraFormManager;
        this.ultraFormDockAreaBottom.InitialResizeAreaExtent = 8;
        this.ultraFormDockAreaBottom.Location = new System.Drawing.Point(0, 615);
        this.ultraFormDockAreaBottom.Name = "ultraFormDockAreaBottom";
        this.ultraFormDockAreaBottom.Size = new System.Drawing.Size(390, 8);
        // 
        // ultraToolTipManager
        // 
        this.ultraToolTipManager.AutoPopDelay = 10000;
        this.ultraToolTipManager.ContainingControl = this;
        // 
        // ElementOverviewForm
        // 
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.btnClose;
        this.ClientSize = new System.Drawing.Size(390, 623);
        this.Controls.Add(this.panBottom);
        this.Controls.Add(this.headerPanelTop);
        this.Controls.Add(this.panBuild);
        this.Controls.Add(this.ultraFormDockAreaLeft);
        this.Controls.Add(this.ultraFormDockAreaRight);
        this.Controls.Add(this.ultraFormDockAreaTop);
        this.Controls.Add(this.ultraFormDockAreaBottom);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ElementOverviewForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "About SelraTor Studio";
        this.panBuild.ResumeLayout(false);
        this.panBottom.ResumeLayout(false);
        this.panVariables.ResumeLayout(false);
        this.panEvents.ResumeLayout(false);
        this.panHistory.ResumeLayout(false);
        this.panInitFiles.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
        this.ResumeLayout(false);

    }




    private static readonly bool hideHistory = true;
    private readonly NORREFEN.SelraTor.Data.Elements.SelraTorElements elements;
    private bool showOverride;
    private HeaderPanel headerPanelTop;
    private System.Windows.Forms.Panel panBuildLine;
    private System.Windows.Forms.Panel panBuild;
    private Infragistics.Win.Misc.UltraLabel lblBuildModel;
    private System.Windows.Forms.Panel panBottom;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsContainers;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsContainersTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsClients;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsFunctionBlockCatalogues;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsFunctionBlocks;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsClientsTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsFunctionBlockCataloguesTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsFunctionBlocksTitle;
    private System.Windows.Forms.Panel panEvents;
    private Infragistics.Win.UltraWinProgressBar.UltraProgressBar pbEventsDisabled;
    private System.Windows.Forms.Panel panEventsBottomLine;
    private Infragistics.Win.UltraWinProgressBar.UltraProgressBar pbEventsEnabled;
    private System.Windows.Forms.Panel panEventsLine;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsEventsDisabled;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsEventsEnabled;
    private Infragistics.Win.Misc.UltraLabel lblEventsTitle;
    private Infragistics.Win.Misc.UltraLabel lblEventsDisabledTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsEvents;
    private Infragistics.Win.Misc.UltraLabel lblEventsEnabledTitle;
    private System.Windows.Forms.Panel panInitFiles;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsInitFiles;
    private Infragistics.Win.Misc.UltraLabel lblInitFiles;
    private Infragistics.Win.UltraWinProgressBar.UltraProgressBar pbInitFilesNoLogging;
    private Infragistics.Win.UltraWinProgressBar.UltraProgressBar pbInitFilesLogging;
    private System.Windows.Forms.Panel panInitFilesLine;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsInitFilesNoLogging;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsInitFilesLogging;
    private Infragistics.Win.Misc.UltraLabel lblInitFilesNoLoggingTitle;
    private Infragistics.Win.Misc.UltraLabel lblInitFilesLoggingTitle;
    private Infragistics.Win.Misc.UltraButton btnClose;
    private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaLeft;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaRight;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaTop;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaBottom;
    private System.Windows.Forms.Panel panHistory;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsTextLabels;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsTextLabelsTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsLayers;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsLayersTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsPublishedConnectors;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsPublishedConnectorsTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsConnectors;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsConnectorsTitle;
    private System.Windows.Forms.Panel panVariables;
    private Infragistics.Win.UltraWinProgressBar.UltraProgressBar pbVariablesHidden;
    private System.Windows.Forms.Panel panVariablesBottomLine;
    private Infragistics.Win.UltraWinProgressBar.UltraProgressBar pbVariablesVisible;
    private System.Windows.Forms.Panel panVariablesLine;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsVariablesHidden;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsVariablesVisible;
    private Infragistics.Win.Misc.UltraLabel lblVariablesTitle;
    private Infragistics.Win.Misc.UltraLabel lblVariablesHiddenTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsVariables;
    private Infragistics.Win.Misc.UltraLabel lblVariablesVisibleTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsDriversTitle;
    private Infragistics.Win.Misc.UltraLabel lblStatisticsDrivers;
    private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
}
