/*
 * Defines the SensorBarEx control. It receives a "value|history|rank" string through SetValue and
 * SetEvent, stores the reading, the history samples and the ranking in fields, and raises
 * per-layer change flags. OnPaint rebuilds only the cached bitmaps whose flag is set or that are
 * missing, draws them back to front and then clears every flag. Appearance setters and skin
 * changes set flags to force rebuilds. Connection properties are created lazily, with a data
 * output first and an event output second, and SetValue routes payloads by that position.
 * Read-only Web properties expose the layout constants, colors, fonts and images used in drawing.
 */
using Convert = System.Convert;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using NORREFEN.SelraTor.Data;
using System.Drawing;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using System.Globalization;
using System.Drawing.Design;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using DrawingSettings = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// The SensorBarEx represents the particular source of monitored data 
    /// in the form of a bar graph with numerical display.
    /// </summary>
    [Serializable()]
    [ToolboxBitmap(typeof(SensorBarEx), "SensorBarEx.ico")]
    [Designer(typeof(ControlDesigner))]
    [Category("Charts")]
    [DisplayName("Chart - Sensor")]
    public partial class SensorBarEx : BaseSkinControl, IControlInterface, IDisposable
    {
        #region Declarations

        /// <summary>
        /// Fixed layout: the control draws into a 360×180 segment. RectChartElement is the chart
        /// area used by the grid, the chart height and WebRectangleChart, and RectRankingText
        /// bounds the description text. RankingElements (4) is both the number of ranking icons and
        /// the cap applied to parsed ranks.
        /// </summary>
        private const Int32 MarkerSize = 6;
        private const Int32 SegmentWidth = 360;
        private const Int32 SegmentHeight = 180;
        static readonly Rectangle RectChartElement = new Rectangle(new Point(14, 110), new Size(214, 54));
        static readonly Rectangle RectRankingText = new Rectangle(new Point(162, 30), new Size(134, 70));
        private const Int32 RankingElements = 4;

        /// <summary>
        /// Stays null whenever ShowGrid is off. CreateChartGrid releases and rebuilds it.
        /// </summary>
        [NonSerialized()]
        private Image bmchart_grid;

        // cache images for faster drawing
        [NonSerialized()]
        private Image bmScale;
        /// <summary>
        /// Cached layers, each rebuilt by its Create method and released in Dispose: bmValue holds
        /// the reading, bmChart and bmScale the history, bmInfo the ranking and description, and
        /// bmCache the frame. They are not serialized; OnPaint rebuilds any that are null.
        /// </summary>
        [NonSerialized()]
        private Image bmValue;
        [NonSerialized()]
        private Image bmChart;
        [NonSerialized()]
        private Image bmInfo;
        [NonSerialized()]
        private Image bmCache;
        [NonSerialized()]
        private Image bmRankingImageInactive;
        [NonSerialized()]
        private Image bmRankingImageActive;

        // data
        [NonSerialized()]
        private float fValue;

        /// <summary>
        /// Holds the rank text from SetEvent, which becomes the suffix of the resource key in
        /// FindResource.
        /// </summary>
        [NonSerialized()]
        private String strDescription;
        /// <summary>
        /// strHistory keeps the raw '~'-separated history text so SetEvent can skip re-parsing when
        /// the same text arrives again. cHistories holds the parsed samples that CreateChart plots.
        /// </summary>
        [NonSerialized()]
        private String strHistory;

        [NonSerialized()]
        private float[] cHistories;

        /// <summary>
        /// The scale reused across chart rebuilds. SensorType sets it to null so that CreateChart
        /// builds a new one for the new range.
        /// </summary>
        [NonSerialized()]
        private AutoScaleItem autoScaleItem;

        private Boolean bAutoScale;

        [NonSerialized()]
        private Boolean bTestMode;

        /// <summary>
        /// Serialized with the control. SetValue matches incoming connection strings against its
        /// entries by position.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;

        [NonSerialized()]
        private Boolean bChanged = true;       // basic changes (background image etc.)
        [NonSerialized()]
        private Boolean bValueChanged = true;  // data changed
        /// <summary>
        /// bRankingChanged drives bmInfo and bChartChanged drives bmChart/bmScale, alongside
        /// bChanged for bmCache and the grid and bValueChanged for bmValue. All start true so the
        /// first paint builds every layer.
        /// </summary>
        [NonSerialized()]
        private Boolean bRankingChanged = true;
        [NonSerialized()]
        private Boolean bChartChanged = true;
        /// <summary>
        /// −1 means no rank yet. Any parsed rank of zero or more differs from it, so the first such
        /// rank always updates strDescription and marks the ranking layer.
        /// </summary>
        [NonSerialized()]
        private float fRanking = -1f;
        private Color cLineColor = DrawingSettings.SensorBarEx.Line;
        private Color cGridColor = DrawingSettings.SensorBarEx.GridColor;
        private SensorBarTypes mSensorType = SensorBarTypes.AirQuality;

        /// <summary>
        /// Chart options default to on. ShowArea and ShowMarker only affect CreateChart, and
        /// ShowGrid only the grid layer.
        /// </summary>
        private Boolean bShowArea = true;
        private Boolean bShowMarker = true;
        private Boolean bShowGrid = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public SensorBarEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The control starts at 360×180. OnResize afterwards keeps the width within 310–360 and
        /// the height at 180.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = DrawingSettings.SensorBarEx.Font;
            this.ForeColor = DrawingSettings.SensorBarEx.ForeColor;
            this.ForeColorOutline = DrawingSettings.SensorBarEx.ForeColorOutline;
            this.Name = "SensorBarEx";
            this.Size = new Size(SegmentWidth, SegmentHeight);
            this.ResumeLayout(false);
        }

        #endregion Declarations

        #region Events

        /// <summary>
        /// Event for control value change
        /// </summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        #endregion Events

        #region Public
        /// <summary>
        /// Sets the design mode and the test mode
        /// </summary>
        /// <param name="isTestMode"></param>
        public void SetDesignAndTestMode(Boolean isTestMode)
        {
            // Only the flag changes. SetValue reads it to choose between test-mode scaling and
            // connection matching.
            if (bTestMode != isTestMode)
            {
                bTestMode = isTestMode;
            }
        }

        /// <summary>
        /// Set the value to the binding
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SetValue(Object sender, SelraTorEventArgs e)
        {
            Boolean isInputConnectionProperty = false;
            Boolean isEventConnectionProperty = false;

            // In test mode e.Value is treated as a percentage of the type's scale, whatever
            // connection it arrived on.
            if (this.bTestMode)
            {
                Double val = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);

                Double min = GetMinimum(mSensorType);
                Double max = GetMaximum(mSensorType);
                // Example: Temperature (10–30) with val 50 gives n = 20 / 100 × 50 + 10 = 20 and
                // rank = 2, so SetEvent receives "20||2" and shows 20 with two ranking elements. A
                // val of 30 gives rank 1.2, which formats as "1".
                Double n = ((max - min) / 100 * val) + min;
                Double rank = val / 100 * 4;

                // Builds the same "value | history | rank" string that live data carries, so test
                // mode runs through the normal SetEvent parsing. The rank is rounded to a whole
                // number of elements.
                this.SetEvent(String.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2:0}", n, string.Empty, rank));
                return;
            }

            // Outside test mode nothing happens without connections. This method does not create
            // the defaults; GetConnectionProperties does.
            if ((mConnectionProperties == null) || (mConnectionProperties.Count == 0))
            {
                return;
            }

            // Numeric (short, int, long, double, byte), Boolean and string payloads pass this
            // gate; other types such as float or decimal are ignored. The two flags only decide
            // whether processing continues.
            if ((e.Value is short) || (e.Value is int) ||
                (e.Value is long) || (e.Value is double) ||
                (e.Value is byte))
            {
                isInputConnectionProperty = true;
            }
            else if (e.Value is Boolean)
            {
                isEventConnectionProperty = true;
            }
            else if (e.Value is string)
            {
                isEventConnectionProperty = true;
            }

            if (!isInputConnectionProperty && !isEventConnectionProperty)
            {
                return;
            }

            // number counts every property in collection order, matched or not, so it is a
            // position. The first entry (Data) feeds SetEvent with the payload text, and the
            // second (Event) sets Enabled when the payload is Boolean. Only entries with IsInput
            // false and a connection string equal to e.ConnectionString, ignoring case, are used.
            Int32 number = 0;
            foreach (ConnectionProperty cn in mConnectionProperties)
            {
                if (!cn.IsInput && (string.Compare(cn.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    if (number == 0)
                    {
                        // Non-string payloads reach SetEvent through ToString(). A plain number
                        // without two '|' separators is then rejected there.
                        this.SetEvent(e.Value.ToString());
                    }
                    else if ((number == 1) && (e.Value is Boolean))
                    {
                        this.Enabled = (Boolean)e.Value;
                    }
                }

                number += 1;
            }
        }
        #endregion Public

        #region Private Methods

        /// <summary>
        /// Parses "value|history|rank", updates the fields whose parts changed, sets the matching
        /// change flags and invalidates. Input that does not split into exactly three '|'-separated
        /// parts is ignored: "21.5|20~21~21.5|3" is accepted, while "21.5|3" is not.
        /// </summary>
        private void SetEvent(String strEvent)
        {
            if (String.IsNullOrEmpty(strEvent))
            {
                return;
            }

            String[] source = strEvent.Split('|');

            if (source.Length != 3)
            {
                return;
            }

            Single iVal;
            // The value is parsed with invariant culture, so '.' is the decimal separator. It is
            // clamped per type and flags a change only if it differs from the stored value. An
            // unparseable value leaves fValue untouched while the history and rank parts are still
            // processed.
            if (Single.TryParse(source[0], NumberStyles.Any, CultureInfo.InvariantCulture, out iVal))
            {
                iVal = GetValueWithMinMax(iVal, mSensorType);

                if (fValue != iVal)
                {
                    fValue = iVal;
                    bValueChanged = true;
                }
            }

            // History is re-parsed only when its text changes. An empty history part splits into
            // one empty entry, which becomes the type minimum, so the chart gets a single sample
            // and stays blank.
            if (strHistory != source[1])
            {
                strHistory = source[1];

                string[] historyParts = source[1].Split('~');
                cHistories = new Single[historyParts.Length];

                int nIndex = 0;
                foreach (string val in historyParts)
                {
                    Single dVal;
                    if (Single.TryParse(val, NumberStyles.Any, CultureInfo.InvariantCulture, out dVal))
                    {
                        cHistories[nIndex] = dVal;
                    }
                    else
                    {
                        // An entry that fails to parse becomes the type minimum, so the array
                        // length always equals the number of parts. For Temperature, "20~x~22"
                        // becomes 20, 10, 22.
                        cHistories[nIndex] = GetMinimum(mSensorType);
                    }

                    nIndex += 1;
                }

                bChartChanged = true;
            }

            // Get Ranking
            Int32 nRank;
            // Commas and dots are stripped before parsing, so "3" stays 3 but "2.0" becomes 20 and
            // is then capped at 4. Each element counts 25, so rank 3 gives fRanking 75. Only the
            // upper limit is capped here.
            if (Int32.TryParse(source[2].Replace(",", string.Empty).Replace(".", string.Empty), out nRank))
            {
                if (nRank > RankingElements)
                {
                    nRank = RankingElements;
                }

                Int32 ranking = (Int32)(nRank * 25f);

                // strDescription and the ranking flag change only together with a changed ranking
                // value. A different rank text that yields the same element count keeps the
                // previous description.
                if (fRanking != ranking)
                {
                    fRanking = ranking;
                    strDescription = source[2].Replace(",", "").Replace(".", "");
                    bRankingChanged = true;
                }
            }

            // Invalidate runs if any flag is set, including flags left over from an update not yet
            // painted. OnPaint clears them.
            if (bValueChanged || bRankingChanged || bChartChanged)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Function for reset
        /// </summary>
        public void Reset()
        {
            // After Reset, strHistory is the empty string, so a later update with an empty history
            // part counts as unchanged and cHistories stays null; CreateChart then leaves the
            // chart blank. fRanking −1 shows no active ranking elements.
            this.fValue = GetMinimum(mSensorType);
            this.strHistory = string.Empty;
            this.fRanking = -1f;
            this.cHistories = null;
            this.bValueChanged = true;
            this.bRankingChanged = true;
            this.bChartChanged = true;

            this.Invalidate();
        }

        #endregion Private Methods

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Designer preview: the description key "Description" and ranking 75 (three of four
            // elements) give the ranking area visible content at design time.
            if (this.DesignMode)
            {
                this.strDescription = "Description";
                this.fRanking = 75f;
                this.bRankingChanged = true;
            }
        }

        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // The frame and grid are built from DrawingSettings values, so both are released here
            // and every flag is set before the base handler runs. The next paint then rebuilds all
            // layers.
            if (this.bmCache != null)
            {
                this.bmCache.Dispose();
                this.bmCache = null;
            }

            if (this.bmchart_grid != null)
            {
                this.bmchart_grid.Dispose();
                this.bmchart_grid = null;
            }

            this.bChanged = true;
            this.bChartChanged = true;
            this.bRankingChanged = true;
            this.bValueChanged = true;

            base.OnSkinChangeFinished(sender, e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // The width is clamped to 310–360 and the height forced to 180. Example: 400 becomes
            // 360, and 250 becomes 310.
            Int32 width = this.Width;

            if (width > SegmentWidth)
            {
                width = SegmentWidth;
            }
            else if (width < 310)
            {
                width = 310;
            }

            this.Size = new Size(width, SegmentHeight);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // In the designer every layer is rebuilt immediately, in the order info, value, frame,
            // grid, chart. The info, value, frame and chart builders apply
            // Drawing.GetImageDisabled according to the current Enabled value.
            if (this.DesignMode)
            {
                this.CreateInfoImage();
                this.CreateValueImage();
                this.CreateImages();
                this.CreateChartGrid();
                this.CreateChart();
                this.Invalidate();
            }

            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is painted until base.InitializeFinished is true, while a skin change is in
            // progress, or at zero size. Skipped paints leave the change flags set.
            if (!base.InitializeFinished || base.SkinChanging || (this.Width <= 0) || (this.Height <= 0))
            {
                return;
            }

            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = this.DrawingMode;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            // Layers are drawn back to front: grid, y-axis labels, chart, frame (bmCache), ranking
            // and description (bmInfo), then the reading (bmValue). Each is rebuilt only when
            // missing or when its flag is set.
            if (this.bShowGrid)
            {
                if ((this.bmchart_grid == null) || this.bChanged)
                {
                    this.CreateChartGrid();
                }

                if (this.bmchart_grid != null)
                {
                    // The grid bitmap is built without a disabled conversion, so when disabled it
                    // is converted here at draw time.
                    graphics.DrawImage(this.Enabled ? this.bmchart_grid : Drawing.GetImageDisabled(this.bmchart_grid), 0, 0, this.bmchart_grid.Width, this.bmchart_grid.Height);
                }
            }

            if ((this.bmChart == null) || this.bChartChanged)
            {
                this.CreateChart();
            }

            if (this.bmScale != null)
            {
                // Scale and chart positions are fixed in control pixels: labels at (220,104),
                // chart at (14,108).
                graphics.DrawImage(this.bmScale, 220, 104, this.bmScale.Width, this.bmScale.Height);
            }

            if (this.bmChart != null)
            {
                graphics.DrawImage(this.bmChart, 14, 108, this.bmChart.Width, this.bmChart.Height);
            }

            if ((this.bmCache == null) || this.bChanged)
            {
                this.CreateImages();
            }

            if (this.bmCache != null)
            {
                graphics.DrawImage(this.bmCache, 0, 0, this.bmCache.Width, this.bmCache.Height);
            }

            if ((this.bmInfo == null) || this.bRankingChanged)
            {
                this.CreateInfoImage();
            }

            if (this.bmInfo != null)
            {
                graphics.DrawImage(this.bmInfo, 0, 0, this.bmInfo.Width, this.bmInfo.Height);
            }

            if ((this.bmValue == null) || this.bValueChanged)
            {
                this.CreateValueImage();
            }

            if (this.bmValue != null)
            {
                graphics.DrawImage(this.bmValue, 0, 0, this.bmValue.Width, this.bmValue.Height);
            }

            // Flags are cleared only after every layer has been rebuilt and drawn.
            this.bChanged = false;
            this.bValueChanged = false;
            this.bRankingChanged = false;
            this.bChartChanged = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases each cached bitmap and drops ControlValueChanged subscribers, but only on
            // explicit disposal of a control not yet disposed. base.Dispose runs in every case.
            if (!this.IsDisposed && disposing)
            {
                if (this.bmCache != null)
                {
                    this.bmCache.Dispose();
                    this.bmCache = null;
                }

                if (this.bmValue != null)
                {
                    this.bmValue.Dispose();
                    this.bmValue = null;
                }

                if (this.bmChart != null)
                {
                    this.bmChart.Dispose();
                    this.bmChart = null;
                }

                if (this.bmScale != null)
                {
                    this.bmScale.Dispose();
                    this.bmScale = null;
                }

                if (this.bmInfo != null)
                {
                    this.bmInfo.Dispose();
                    this.bmInfo = null;
                }

                if (this.bmRankingImageInactive != null)
                {
                    this.bmRankingImageInactive.Dispose();
                    this.bmRankingImageInactive = null;
                }

                if (this.bmRankingImageActive != null)
                {
                    this.bmRankingImageActive.Dispose();
                    this.bmRankingImageActive = null;
                }

                if (this.bmchart_grid != null)
                {
                    this.bmchart_grid.Dispose();
                    this.bmchart_grid = null;
                }

                this.ControlValueChanged = null;
            }

            base.Dispose(disposing);
        }

        #endregion Overrides

        #region NET Properties

        /// <summary>
        /// Drag and drop wizard
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Get & Set ConnectionProperties
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Data")]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            get
            {
                // Reading the property creates the two default connections when the collection is
                // null or empty, so a reader never gets an empty collection.
                return this.GetConnectionProperties();
            }

            set
            {
                this.mConnectionProperties = value;
            }
        }

        /// <summary>
        /// Get ConnectionProperties
        /// </summary>
        /// <returns>Returns the ConnectionPropertyCollection object</returns>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            if ((this.mConnectionProperties == null) || (mConnectionProperties.Count == 0))
            {
                // Order matters because SetValue routes by position. Index 0 (Data, String)
                // carries the "value|history|rank" text, and index 1 (Event, Boolean) toggles
                // Enabled. Both are outputs (IsInput false), the only kind SetValue matches.
                this.mConnectionProperties = new ConnectionPropertyCollection();
                ConnectionProperty cProperty = new ConnectionProperty();
                cProperty.ConnectionString = string.Empty;
                cProperty.Description = "Data";
                cProperty.ControlElement = this.GetType().Name + "ConnectionStringMember";
                cProperty.SupportedDataTypes.Add(SelraTorDataType.String);
                cProperty.IsInput = false;
                this.mConnectionProperties.Add(cProperty);

                cProperty = new ConnectionProperty();
                cProperty.ConnectionString = string.Empty;
                cProperty.Description = "Event";
                cProperty.ControlElement = this.GetType().Name + "ConnectionStringClick";
                cProperty.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                cProperty.IsInput = false;
                this.mConnectionProperties.Add(cProperty);
            }

            return this.mConnectionProperties;
        }

        /// <summary>
        /// Clear all Connections
        /// </summary>
        public void ClearConnections()
        {
            // Passes the field as it is, without creating the default connections first.
            ConnectionPropertyCollection.ClearConnections(this.mConnectionProperties);
        }

        /// <summary>
        /// Set Connection Parameters
        /// </summary>
        /// <param name="property">The ConnectionProperty that defines the type of connection</param>
        /// <param name="dragDropItem">The DragDropItem that contains the connection parameters</param>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            // A null property or drag-drop item is ignored.
            if ((property != null) && (dragDropItem != null))
            {
                property.SetParameters(dragDropItem);
            }
        }

        /// <summary>
        /// Get & Set Font
        /// </summary>
        [ControlUserMode(ControlUserModes.NotAvailable)]
        [Category("Appearance")]
        [DefaultValueEx(typeof(System.Drawing.Font), "SensorBarEx.Font")]
        [Description("Get or sets the font of description.")]
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // Only a font that differs from the current one raises the frame, value and
                // ranking flags and invalidates. base.Font is assigned in either case.
                if (this.Font != value)
                {
                    bChanged = true;
                    bValueChanged = true;
                    bRankingChanged = true;
                    this.Invalidate();
                }
                base.Font = value;
            }
        }

        /// <summary>
        /// Get & Set ForeColor
        /// </summary>
        [ControlUserMode(ControlUserModes.Simple)]
        [Category("Appearance")]
        [DefaultValueEx(typeof(System.Drawing.Color), "SensorBarEx.ForeColor")]
        [Description("Get or sets the color of the font style.")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // ForeColor is used by every text-drawing layer, including the chart's y-axis
                // labels, so all four flags are set.
                Boolean bChange = (this.ForeColor == value) ? false : true;

                if (bChange)
                {
                    bChanged = true;
                    bChartChanged = true;
                    bRankingChanged = true;
                    bValueChanged = true;
                    this.Invalidate();
                }
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Get & Set ForeColorOutline
        /// </summary>
        [ControlUserMode(ControlUserModes.Simple)]
        [Category("Appearance")]
        [DefaultValueEx(typeof(System.Drawing.Color), "SensorBarEx.ForeColorOutline")]
        [Description("Get or sets the forecolor of outline.")]
        public override Color ForeColorOutline
        {
            get
            {
                return base.ForeColorOutline;
            }
            set
            {
                // Sets the same flags as ForeColor but does not invalidate, so the new outline
                // appears at the next paint.
                if (base.ForeColorOutline != value)
                {
                    bChanged = true;
                    bChartChanged = true;
                    bRankingChanged = true;
                    bValueChanged = true;
                    base.ForeColorOutline = value;
                }
            }
        }

        /// <summary>
        /// Get & Set Drawing Mode
        /// </summary>
        [ControlUserMode(ControlUserModes.NotAvailable)]
        [Category("Appearance")]
        [DefaultValueEx(typeof(System.Drawing.Drawing2D.SmoothingMode), "General.DrawingMode")]
        [Description("Get or sets drawing mode.")]
        public override System.Drawing.Drawing2D.SmoothingMode DrawingMode
        {
            get
            {
                return base.DrawingMode;
            }
            set
            {
                // The smoothing mode is applied to every layer's Graphics, so all four flags are
                // set when it changes.
                if (base.DrawingMode != value)
                {
                    bRankingChanged = true;
                    bValueChanged = true;
                    bChanged = true;
                    bChartChanged = true;
                }
                base.DrawingMode = value;
            }
        }

        /// <summary>
        /// Get & Set ShowGlow
        /// </summary>
        [ControlUserMode(ControlUserModes.Simple)]
        [DefaultValue(typeof(Boolean), "False")]
        [Category("Appearance")]
        [Description("Get or sets the glow effect of font style.")]
        public override Boolean ShowGlow
        {
            get
            {
                return base.ShowGlow;
            }
            set
            {
                // Glow is passed only to the reading in CreateValueImage, so only bmValue is
                // rebuilt.
                if (base.ShowGlow != value)
                {
                    bValueChanged = true;
                    base.ShowGlow = value;
                }
            }
        }

        /// <summary>
        /// Get & Set Line Color
        /// </summary>
        [ControlUserMode(ControlUserModes.Simple)]
        [Category("Appearance")]
        [DefaultValueEx(typeof(System.Drawing.Color), "SensorBarEx.Line")]
        [Description("Get or sets the color of line.")]
        public Color LineColor
        {
            get
            {
                return this.cLineColor;
            }
            set
            {
                // The line color is used for the bracket in CreateImages, so only the frame flag
                // (bChanged) is set.
                Boolean change = this.cLineColor == value ? false : true;

                if (change)
                {
                    this.cLineColor = value;
                    this.bChanged = true;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Get & Set Grid Color
        /// </summary>
        [ControlUserMode(ControlUserModes.Simple)]
        [Category("Appearance")]
        [DefaultValueEx(typeof(System.Drawing.Color), "SensorBarEx.GridColor")]
        [Description("Get or sets the color of grid.")]
        public Color GridColor
        {
            get
            {
                return this.cGridColor;
            }
            set
            {
                // bChanged also makes OnPaint rebuild the grid, which is drawn in this color.
                Boolean change = this.cGridColor == value ? false : true;

                if (change)
                {
                    this.cGridColor = value;
                    this.bChanged = true;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Get & Set Sensor type
        /// </summary>
        [ControlUserMode(ControlUserModes.NotAvailable)]
        [Category("Appearance")]
        [DefaultValue(typeof(SensorBarTypes), "AirQuality")]
        [Description("Get or sets the sensor type.")]
        public SensorBarTypes SensorType
        {
            get
            {
                return this.mSensorType;
            }
            set
            {
                Boolean change = this.mSensorType == value ? false : true;

                if (change)
                {
                    this.mSensorType = value;

                    // In design mode the preview reading restarts at the new type's minimum, so it
                    // lies within the new range.
                    if (this.DesignMode)
                    {
                        fValue = GetMinimum(mSensorType);
                    }

                    // Clearing the scale makes the next CreateChart build it from the new type's
                    // GetMinimum/GetMaximum range.
                    this.autoScaleItem = null;

                    this.bChanged = true;
                    this.bChartChanged = true;
                    this.bRankingChanged = true;
                    this.bValueChanged = true;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Get & Set AutoScale
        /// </summary>
        [ControlUserMode(ControlUserModes.DesignerAndTestMode)]
        [Category("History")]
        [DefaultValue(typeof(Boolean), "False")]
        [Description("Get or sets fit maximum and minimum of scale.")]
        public Boolean AutoScale
        {
            get
            {
                return this.bAutoScale;
            }
            set
            {
                if (this.bAutoScale != value)
                {
                    this.bAutoScale = value;
                    this.bChartChanged = true;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Get & Set Show Area
        /// </summary>
        [ControlUserMode(ControlUserModes.DesignerAndTestMode)]
        [Category("History")]
        [DefaultValue(typeof(Boolean), "True")]
        [Description("Get or sets the visibility of history area.")]
        public Boolean ShowArea
        {
            get
            {
                return this.bShowArea;
            }
            set
            {
                Boolean change = this.bShowArea == value ? false : true;

                if (change)
                {
                    this.bShowArea = value;
                    this.bChartChanged = true;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Get & Set Marker
        /// </summary>
        [ControlUserMode(ControlUserModes.DesignerAndTestMode)]
        [Category("History")]
        [DefaultValue(typeof(Boolean), "True")]
        [Description("Get or sets the visibility of marker elements of history.")]
        public Boolean ShowMarker
        {
            get
            {
                return this.bShowMarker;
            }
            set
            {
                Boolean bChange = this.bShowMarker == value ? false : true;

                if (bChange)
                {
                    this.bShowMarker = value;
                    this.bChartChanged = true;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Get & Set ShowGrid
        /// </summary>
        [ControlUserMode(ControlUserModes.DesignerAndTestMode)]
        [Category("History")]
        [DefaultValue(typeof(Boolean), "True")]
        [Description("Get or sets the visibility of history grid.")]
        public Boolean ShowGrid
        {
            get
            {
                return this.bShowGrid;
            }
            set
            {
                Boolean change = this.bShowGrid == value ? false : true;

                if (change)
                {
                    this.bShowGrid = value;

                    // Grid visibility works through bChanged: OnPaint skips the grid when it is
                    // off, and CreateChartGrid leaves bmchart_grid null.
                    this.bChanged = true;
                    this.Invalidate();
                }
            }
        }

        #endregion .NET Properties

        #region Web Properties

        /// <summary>
        /// Get Web - ScaleMin
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the scale minimum.")]
        [Serialization(SerializationMode.Manually)]
        public double WebScaleMinimum
        {
            get
            {
                // The same per-type range used by the chart scale and test-mode scaling.
                return GetMinimum(mSensorType);
            }
        }

        /// <summary>
        /// Get Web - ScaleMax
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the scale maximum.")]
        [Serialization(SerializationMode.Manually)]
        public double WebScaleMaximum
        {
            get
            {
                return GetMaximum(mSensorType);
            }
        }

        /// <summary>
        /// Web + Icon + Image
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the web image")]
        [Serialization(SerializationMode.Manually)]
        public Image WebImage
        {
            get
            {
                // Returns the cached frame bitmap itself, building it if needed. CreateImages
                // disposes and replaces this instance on the next rebuild.
                if (bmCache == null)
                {
                    this.CreateImages();
                }

                return this.bmCache;
            }
        }

        /// <summary>
        /// Get Web - Image Ranking Inactive
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the web image of ranking inactive active elements.")]
        [Serialization(SerializationMode.Manually)]
        public Image WebImageRanking
        {
            get
            {
                // Each read builds a new strip with every element inactive, owned by the caller.
                return this.CreateRankingImage(0);
            }
        }

        /// <summary>
        /// Get Web - Image Ranking Active
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the web image of ranking active elements.")]
        [Serialization(SerializationMode.Manually)]
        public Image WebImageRankingActive
        {
            get
            {
                // Each read builds a new strip with every element active, owned by the caller.
                return this.CreateRankingImage(100);
            }
        }

        /// <summary>
        /// Get Web - RankingElements
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the number of ranking elements.")]
        [Serialization(SerializationMode.Manually)]
        public int WebRankingElements
        {
            get
            {
                return RankingElements;
            }
        }

        /// <summary>
        /// Get Web - RankingElementSize
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the size of ranking element.")]
        [Serialization(SerializationMode.Manually)]
        public Size WebRankingElementSize
        {
            get
            {
                return NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Ranking.Size;
            }
        }

        /// <summary>
        /// Get Web - RankingLocation
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the number of ranking elements.")]
        [Serialization(SerializationMode.Manually)]
        public Point WebRankingLocation
        {
            get
            {
                // The same fixed point CreateInfoImage uses to place the ranking strip.
                return new Point(162, 4);
            }
        }

        /// <summary>
        /// Web - Rectangle Ranking Text
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the location and size of description element.")]
        [Serialization(SerializationMode.Manually)]
        public Rectangle WebRectangleRankingText
        {
            get
            {
                return RectRankingText;
            }
        }

        /// <summary>
        /// Get Web - FontRanking
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the web font of description.")]
        [Serialization(SerializationMode.Manually)]
        public Font WebFontRanking
        {
            get
            {
                // Returns a new 10-point clone on each read; CreateInfoImage disposes it after
                // drawing the description.
                return Functions.Clone(DrawingSettings.SensorBarEx.Font, 10.0f);
            }
        }

        /// <summary>
        /// Get Web - FontYAxisLabel
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the web font of grid scaling.")]
        [Serialization(SerializationMode.Manually)]
        public Font WebFontYAxisLabel
        {
            get
            {
                // Returns a new 8-point clone on each read; CreateChart disposes it after drawing
                // the labels.
                return Functions.Clone(DrawingSettings.SensorBarEx.Font, 8.0f);
            }
        }

        /// <summary>
        /// Web - Rectangle Chart
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the location and size of chart element.")]
        [Serialization(SerializationMode.Manually)]
        public Rectangle WebRectangleChart
        {
            get
            {
                return RectChartElement;
            }
        }

        /// <summary>
        /// Get WebFontActualValue
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the web font of pre digit.")]
        [Serialization(SerializationMode.Manually)]
        public Font WebFontActualValue
        {
            get
            {
                // Returns the DrawingSettings font directly rather than a clone, and the drawing
                // code does not dispose it.
                return DrawingSettings.SensorBarEx.FontNumber;
            }
        }

        /// <summary>
        /// Get Web - ActualValue
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the location and size of actual value.")]
        [Serialization(SerializationMode.Manually)]
        public Rectangle WebRectangleActualValue
        {
            get
            {
                // The same per-type rectangle that CreateValueImage draws the reading into.
                return GetActualValueRectangle(this.mSensorType);
            }
        }

        /// <summary>
        /// Get Web - Color Chart Marker
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the chart marker color.")]
        [Serialization(SerializationMode.Manually)]
        public Color WebColorChartMarker
        {
            get
            {
                return DrawingSettings.SensorBarEx.ChartMarker;
            }
        }

        /// <summary>
        /// Get Web - Color Chart Marker Border
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the chart marker border color.")]
        [Serialization(SerializationMode.Manually)]
        public Color WebColorChartMarkerBorder
        {
            get
            {
                return DrawingSettings.SensorBarEx.ChartMarkerBorder;
            }
        }

        /// <summary>
        /// Get Web - Color Chart Line
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the chart line color.")]
        [Serialization(SerializationMode.Manually)]
        public Color WebColorChartLine
        {
            get
            {
                return DrawingSettings.SensorBarEx.ChartLine;
            }
        }

        /// <summary>
        /// Get Web - Color Chart Area 1
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the chart area color 1.")]
        [Serialization(SerializationMode.Manually)]
        public Color WebColorChartArea1
        {
            get
            {
                return DrawingSettings.SensorBarEx.ChartArea1;
            }
        }

        /// <summary>
        /// Get Web - Color Chart Area 2
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the chart surface color 2.")]
        [Serialization(SerializationMode.Manually)]
        public Color WebColorChartArea2
        {
            get
            {
                return DrawingSettings.SensorBarEx.ChartArea2;
            }
        }

        /// <summary>
        /// Get Web - Image Chart Grid
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Description("Gets the chart grid color.")]
        [Serialization(SerializationMode.Manually)]
        public Image WebImageChartGrid
        {
            get
            {
                // Builds the grid on first read. It stays null while ShowGrid is off, and the
                // returned instance is the cached one that CreateChartGrid disposes on rebuild.
                if (this.bmchart_grid == null)
                {
                    this.CreateChartGrid();
                }
                return this.bmchart_grid;
            }
        }
        #endregion Web Properties
    }
}
