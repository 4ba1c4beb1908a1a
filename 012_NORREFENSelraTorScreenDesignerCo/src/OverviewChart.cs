/*
 * Draws a chart control that plots each series' value history as a line, with optional horizontal
 * bars for the current values, a caption, a legend and a grid. SetValue takes string payloads
 * whose connection string matches a non-input connection entry. SetValuesProcessing splits each
 * payload into a current value and a history and passes them to every series with that connection
 * string. Painting uses three cached bitmaps: foreground (caption and legend), grid, and
 * background (bars and lines). They are rebuilt only when mFirstPaint or mRefreshNeeded is set,
 * and OnPaint clears both flags afterwards. OnResize snaps the size to the visible series and
 * recomputes the rectangles that CalculateGraphArea produces and the Web* properties expose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls.Skins;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using DrawingSettings = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings;
using DrawingHelper = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing;
using DataConvert = NORREFEN.SelraTor.Data.Convert;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// OverviewChart
    /// </summary>
    [Serializable(), DisplayName("Chart - Overview"), ToolboxBitmap(typeof(SensorBarEx), "OverviewChart.ico"), Designer(typeof(ControlDesigner)), Category("Charts")]
    public class OverviewChart : BaseSkinControl, IControlInterface
    {
        #region Constants

        /// <summary>
        /// Separates the three fields of an incoming payload; SetValuesProcessing drops any string
        /// that does not split into exactly three parts.
        /// </summary>
        private const string DataSplitter = "|";
        /// <summary>
        /// Separates the history samples inside the second payload field.
        /// </summary>
        private const string ValueSplitter = "~";
        /// <summary>
        /// Diameter in pixels of the history markers drawn by RenderGraphLine.
        /// </summary>
        private const int MarkerSize = 6;
        /// <summary>
        /// Rows and columns of the grid image passed to SensorBarEx.CreateGridImage for the line
        /// graph area.
        /// </summary>
        private const int ChartRows = 9;
        private const int ChartColumns = 24;
        /// <summary>
        /// Vertical offset of a bar inside its BarHeight row, so series index 2 starts at Top + 2 *
        /// 16 + 4 = Top + 36.
        /// </summary>
        private const int BarOffsetTop = 4;
        private const int BarOffsetBottom = 3;
        /// <summary>
        /// Height of one series row in the bar area. OnResize multiplies it by the visible series
        /// count, with a minimum of 3 rows. RenderForeground also uses it as the caption's left
        /// offset.
        /// </summary>
        private const int BarHeight = 16;
        /// <summary>
        /// Fixed width of the bar area, including the value label column that WebRectangleGraphBar
        /// carves off its right end.
        /// </summary>
        private const int BarWidth = 113;
        /// <summary>
        /// Fixed width of the caption rectangle; its height comes from the measured caption text.
        /// </summary>
        private const int CaptionWidth = 117;
        /// <summary>
        /// Gap kept below both graph areas; OnResize adds it to the derived height.
        /// </summary>
        private const int MarginBottom = 10;
        /// <summary>
        /// Gap kept to the right of the line graph by CalculateGraphArea.
        /// </summary>
        private const int MarginRight = 10;
        /// <summary>
        /// Widths above MinWidth are rounded up to a multiple of this value; a width of 400 becomes
        /// ceiling(400 / 180) * 180 = 540.
        /// </summary>
        private const int SegmentWidth = 180;
        /// <summary>
        /// At or below MinWidth the control is forced to MinWidth by MinHeight, whatever the number
        /// of series.
        /// </summary>
        private const int MinWidth = 342;
        private const int MinHeight = 95;

        #endregion //Constants

        #region Shared

        /// <summary>
        /// Shared by all instances and read only in test mode, where it scales a numeric test value
        /// differently for each series.
        /// </summary>
        [NonSerialized]
        private static readonly Random random = new Random(DateTime.Now.Second);

        #endregion //Shared

        #region Fields

        /// <summary>
        /// Set when anything affecting the caption, legend or grid changes. It makes OnPaint
        /// rebuild the foreground and grid images, and the finally block in OnPaint clears it.
        /// </summary>
        [NonSerialized]
        private bool mFirstPaint = true;
        /// <summary>
        /// Set by new values, scale or format changes; makes OnPaint rebuild the bars-and-lines
        /// image and is cleared with mFirstPaint after each paint.
        /// </summary>
        [NonSerialized]
        private bool mRefreshNeeded = true;
        /// <summary>
        /// Line graph area. Empty means not calculated yet, which makes WebRectangleGraphLine and
        /// OnPaint call CalculateGraphArea. OnResize resets it.
        /// </summary>
        [NonSerialized]
        private Rectangle mRectangleGraph = Rectangle.Empty;
        /// <summary>
        /// Bar area including the value label column; it stays Empty while ShowBarGraph is off or
        /// when the control is too small.
        /// </summary>
        [NonSerialized]
        private Rectangle mRectangleGraphBar = Rectangle.Empty;
        /// <summary>
        /// Bars-and-lines layer, painted last so it lies over the foreground and grid; replaced on
        /// every rebuild and released in Dispose.
        /// </summary>
        [NonSerialized]
        private Image mImageBackground;
        /// <summary>
        /// Caption-and-legend layer; it is also what WebImage returns, rendered on demand if
        /// missing.
        /// </summary>
        [NonSerialized]
        private Image mImageForeground;
        /// <summary>
        /// Cached grid layer built by SensorBarEx.CreateGridImage for the current size and line
        /// graph area.
        /// </summary>
        [NonSerialized]
        private Image mImageGrid;
        /// <summary>
        /// When true, numeric values passed to SetValue become random per-series demo values
        /// instead of being matched against connections.
        /// </summary>
        [NonSerialized]
        private bool mIsTestMode;

        private string mCaption = CultureSettings.OverviewChart_mCaption_Caption;
        private Color cGridColor = DrawingSettings.OverviewChart.GridColor;
        private bool mShowBarGraph = true;
        private bool mShowLegend = true;
        private bool mShowGrid = DrawingSettings.OverviewChart.ShowGrid;
        /// <summary>
        /// Null lets GetMaximum derive the scale from the data. A value fixes the top of the scale
        /// for both bars and lines.
        /// </summary>
        private float? mMaximum = null;
        /// <summary>
        /// Null lets GetMinimum derive the scale from the data. A value fixes the bottom of the
        /// scale for both bars and lines.
        /// </summary>
        private float? mMinimum = null;
        private string mUnit = String.Empty;
        /// <summary>
        /// Capped at 3 by the setter; used only to format the bar value labels.
        /// </summary>
        private byte mDecimalPlaces = 0;
        /// <summary>
        /// Pixel width of the value label column at the right end of the bar area; the setter
        /// clamps negative values to 0, which also switches the labels off.
        /// </summary>
        private int mBarGraphValueWidth = 55;
        private StringAlignment mBarGraphValueAlignment = DrawingSettings.OverviewChart.BarGraphValueAlignment;
        /// <summary>
        /// Observed by SeriesCollectionChanged, so every add, remove or clear reattaches the
        /// series, rebuilds the connection entries and relayouts the control.
        /// </summary>
        private readonly ObservableCollection<OverviewChartSeries> mSeries = new ObservableCollection<OverviewChartSeries>();
        private string mDestinationScreen = String.Empty;

        #region Background

        // Do not delete -Saving storage of active skin color
        private Color storagedActiveSkinColor = DrawingSettings.General.Active1;

        #endregion //Background

        /// <summary>
        /// Holds one entry per series in the same order as mSeries, then one trailing entry.
        /// SetConnectionParameters relies on that index match to copy settings back into the
        /// series.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;

        #endregion //Fields

        #region Events

        /// <summary>
        /// Occurs when the ControlValueChanged
        /// </summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        #endregion //Events

        /// <summary>
        /// DragDropWizard
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard
        {
            // Always null, so no drag-and-drop wizard is offered for this control.
            get { return null; }
        }

        #region Initialize

        /// <summary>
        /// Initializes a new instance of the <see cref="OverviewChart"/> class.
        /// </summary>
        public OverviewChart()
        {
            // The handler is attached before the default series are added, so each Add already
            // attaches its series and rebuilds the connection entries.
            InitializeComponent();
            mSeries.CollectionChanged += SeriesCollectionChanged;

            // Three default series with names from the culture resources and colors from the
            // drawing settings; the first uses the skin's active color, which OnSkinChangeFinished
            // later keeps in step.
            mSeries.Add(new OverviewChartSeries(CultureSettings.OverviewChartSeries_Heater_Name, DrawingSettings.General.Active1));
            mSeries.Add(new OverviewChartSeries(CultureSettings.OverviewChartSeries_Cooler_Name,
                                                DrawingSettings.Miscellaneous.Cooling));
            mSeries.Add(new OverviewChartSeries(CultureSettings.OverviewChartSeries_Generator_Name,
                                                DrawingSettings.Miscellaneous.Heating));
        }

        /// <summary>
        /// Initializes the layout of the control
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Font = DrawingSettings.OverviewChart.Font;
            ForeColor = DrawingSettings.OverviewChart.ForeColor;
            ForeColorOutline = DrawingSettings.OverviewChart.ForeColorOutline;
            Name = nameof(OverviewChart);
            Size = new Size(MinWidth, MinHeight);
            ResumeLayout(false);
        }

        #endregion //Initialize

        #region Properties

        #region Branding

        /// <summary>
        /// Gets or sets drawing mode
        /// </summary>
        [Category("Appearance"), Description("Get or sets drawing mode."), DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode"), ControlUserMode(ControlUserModes.Expert)]
        public override SmoothingMode DrawingMode
        {
            get { return base.DrawingMode; }
            set
            {
                // Only a real change invalidates the caches. Smoothing affects every layer, so
                // both flags are set and all three images are rebuilt on the next paint.
                if (base.DrawingMode != value)
                {
                    base.DrawingMode = value;
                    mRefreshNeeded = true;
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the caption
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(String), "Caption"), Description("Get or sets the caption."), ControlUserMode(ControlUserModes.Expert)]
        public string Caption
        {
            get { return mCaption; }
            set
            {
                // Ordinal comparison, so a change in case alone counts as a change. Only the
                // foreground shows the caption, so only mFirstPaint is set.
                if (String.Compare(this.mCaption, value, StringComparison.Ordinal) != 0)
                {
                    this.mCaption = value;
                    Invalidate();
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the font of description
        /// </summary>
        [Category("Appearance"), Description("Get or sets the font of description."), DefaultValueEx(typeof(Font), "OverviewChart.Font"), ControlUserMode(ControlUserModes.Expert)]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // The font sizes the caption, the legend rows and the footer height, so every
                // layer is marked for rebuilding.
                if (base.Font != value)
                {
                    base.Font = value;
                    Invalidate();
                    mRefreshNeeded = true;
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// A new text color affects the caption, legend and value labels, so all layers are marked
        /// for rebuilding.
        /// </summary>
        [Category("Appearance"), Description("Get or sets the color of the font style."), DefaultValueEx(typeof(Color), "OverviewChart.ForeColor"), ControlUserMode(ControlUserModes.Normal)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                if (base.ForeColor != value)
                {
                    base.ForeColor = value;
                    Invalidate();
                    mRefreshNeeded = true;
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the forecolor of outline
        /// </summary>
        [Category("Appearance"), Description("Get or sets the forecolor of outline."), DefaultValueEx(typeof(Color), "OverviewChart.ForeColorOutline"), ControlUserMode(ControlUserModes.Normal)]
        public override Color ForeColorOutline
        {
            get { return base.ForeColorOutline; }
            set
            {
                // Outline color is used for the caption, legend and value labels, so both flags
                // are set; no Invalidate is issued here.
                if (base.ForeColorOutline != value)
                {
                    base.ForeColorOutline = value;
                    mRefreshNeeded = true;
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of grid.
        /// </summary>
        [Category("Appearance"), Description("Get or sets the color of grid."), DefaultValueEx(typeof(Color), "OverviewChart.GridColor"), ControlUserMode(ControlUserModes.Normal)]
        public Color GridColor
        {
            get { return cGridColor; }
            set
            {
                // Only the grid image uses this color, and it is rebuilt when mFirstPaint is set.
                if (cGridColor != value)
                {
                    cGridColor = value;
                    Invalidate();
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the visibility of Bargraph.
        /// </summary>
        [Category("Appearance"), Description("Get or sets the visibility of Bargraph."), DefaultValue(typeof(Boolean), "True"), ControlUserMode(ControlUserModes.Normal)]
        public bool ShowBarGraph
        {
            get { return mShowBarGraph; }
            set
            {
                // Hiding or showing bars changes the footer height and the split between bar and
                // line areas. OnResize therefore recomputes size and rectangles and sets both
                // flags.
                if (mShowBarGraph != value)
                {
                    mShowBarGraph = value;
                    OnResize(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the glow effect of font style
        /// </summary>
        [Category("Appearance"), Description("Get or sets the glow effect of font style."), DefaultValue(typeof(Boolean), "False"), ControlUserMode(ControlUserModes.Normal)]
        public override Boolean ShowGlow
        {
            get { return base.ShowGlow; }
            set
            {
                // Glow changes how every text is drawn, so all layers are rebuilt.
                if (base.ShowGlow != value)
                {
                    base.ShowGlow = value;
                    mRefreshNeeded = true;
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the visibility of Legend.
        /// </summary>
        [Category("Appearance"), Description("Get or sets the visibility of Legend."), DefaultValueEx(typeof(bool), "OverviewChart.ShowLegend"), ControlUserMode(ControlUserModes.Normal)]
        public bool ShowLegend
        {
            get { return mShowLegend; }
            set
            {
                // The legend adds rows to the footer, so the size and graph rectangles are
                // recomputed through OnResize.
                if (mShowLegend != value)
                {
                    mShowLegend = value;
                    OnResize(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the visibility of history grid
        /// </summary>
        [Category("Appearance"), DefaultValueEx(typeof(Boolean), "OverviewChart.ShowGrid"), Description("Get or sets the visibility of history grid."), ControlUserMode(ControlUserModes.Design)]
        public bool ShowGrid
        {
            get { return mShowGrid; }
            set
            {
                // OnPaint still draws the grid only while this is true; setting mFirstPaint
                // refreshes the cached image.
                if (mShowGrid != value)
                {
                    mShowGrid = value;
                    Invalidate();
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value of scale
        /// </summary>
        [Category("Series"), Description("Get or sets the maximum value of scale."), DefaultValue(typeof(float?), "null"), ControlUserMode(ControlUserModes.Expert)]
        public float? Maximum
        {
            get { return mMaximum; }
            set
            {
                if (mMaximum != value)
                {
                    // The comparison with Minimum only runs once InitializeFinished is true, so
                    // any Maximum is accepted before that. Afterwards, a value less than or equal
                    // to a set Minimum throws ArgumentException.
                    if (value.HasValue && InitializeFinished && mMinimum.HasValue && value.Value <= mMinimum.Value)
                        throw new ArgumentException(CultureSettings.OverviewChart_Maximum_Maximum_has_to_be_greater_than_minimum);

                    mMaximum = value;

                    Invalidate();
                    mRefreshNeeded = true;
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum value of scale
        /// </summary>
        [Category("Series"), Description("Get or sets the minimum value of scale."), DefaultValue(typeof(float?), "null"), ControlUserMode(ControlUserModes.Expert)]
        public float? Minimum
        {
            get { return mMinimum; }
            set
            {
                if (mMinimum != value)
                {
                    // Checked regardless of initialization: with Maximum 100, setting Minimum to
                    // 100 or more throws ArgumentException.
                    if (value.HasValue && mMaximum.HasValue && mMaximum.Value <= value.Value)
                        throw new ArgumentException(CultureSettings.OverviewChart_Minimum_Minimum_has_to_be_less_than_maximum);

                    mMinimum = value;

                    Invalidate();
                    mRefreshNeeded = true;
                    mFirstPaint = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the global unit of series
        /// </summary>
        [Category("Series"), Description("Get or sets the global unit of series."), ControlUserMode(ControlUserModes.Expert)]
        public String Unit
        {
            get { return mUnit; }
            set
            {
                // Compared before trimming, so setting " kW" stores "kW", and a later "kW" then
                // compares equal and changes nothing.
                if (String.Compare(mUnit, value, StringComparison.Ordinal) != 0)
                {
                    mUnit = value;

                    if (!String.IsNullOrEmpty(mUnit))
                        mUnit = mUnit.Trim();

                    mRefreshNeeded = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets decimal places of value
        /// </summary>
        [DefaultValue(typeof(byte), "0"), Description("Get or sets decimal places of value."), ControlUserMode(ControlUserModes.Expert), Category("Series")]
        public byte DecimalPlaces
        {
            get { return mDecimalPlaces; }
            set
            {
                if (mDecimalPlaces != value)
                {
                    // Values above 3 are stored as 3, so 5 formats values with three decimal
                    // places.
                    if (value > 3)
                        mDecimalPlaces = 3;
                    else
                        mDecimalPlaces = value;

                    Invalidate();
                    mRefreshNeeded = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets width of BarGraph value
        /// </summary>
        [DefaultValue(typeof(int), "55"), Description("Get or sets width of BarGraph value."), ControlUserMode(ControlUserModes.Expert), Category("Series")]
        public int BarGraphValueWidth
        {
            get { return mBarGraphValueWidth; }
            set
            {
                if (mBarGraphValueWidth != value)
                {
                    mBarGraphValueWidth = value;

                    // A negative width is stored as 0; RenderGraphBar then draws no value labels.
                    if (mBarGraphValueWidth < 0)
                        mBarGraphValueWidth = 0;

                    Invalidate();
                    mRefreshNeeded = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the alignment of BarGraph value
        /// </summary>
        [Category("Series"), Description("Get or sets the alignment of BarGraph value."), DefaultValueEx(typeof(StringAlignment), "OverviewChart.BarGraphValueAlignment"), ControlUserMode(ControlUserModes.Expert)]
        public StringAlignment BarGraphValueAlignment
        {
            get { return mBarGraphValueAlignment; }
            set
            {
                if (mBarGraphValueAlignment != value)
                {
                    mBarGraphValueAlignment = value;
                    Invalidate();
                    mRefreshNeeded = true;
                }
            }
        }

        /// <summary>
        /// Series of the chart
        /// </summary>
        [Category("Series"), Description("Series of the chart."), Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor)), ControlUserMode(ControlUserModes.Expert)]
        public ObservableCollection<OverviewChartSeries> Series
        {
            get { return mSeries; }
            set
            {
                // Assigning the collection itself does nothing; any other collection is copied
                // item by item into the existing one so its CollectionChanged subscription stays
                // in place.
                if (ReferenceEquals(mSeries, value))
                    return;

                // Clear and each Add raise CollectionChanged, so the connection entries and layout
                // are rebuilt several times during one assignment.
                mSeries.Clear();

                // Assigning null leaves the chart with no series.
                if (value == null)
                    return;

                foreach (var series in value)
                    mSeries.Add(series);
            }
        }

        #endregion //Branding

        #region Behavior

        /// <summary>
        /// Gets or sets the screen destination
        /// </summary>
        [Category("Destination Screen"), Description("Get or sets the screen destination."), Editor(typeof(DestinationScreenEditor), typeof(UITypeEditor)), ControlUserMode(ControlUserModes.Design)]
        public string DestinationScreen
        {
            get { return mDestinationScreen; }
            set
            {
                // Trimmed before comparing, so surrounding spaces never reach OnClick; null is
                // stored as null.
                if (!String.IsNullOrEmpty(value))
                    value = value.Trim();

                if (String.Compare(mDestinationScreen, value, StringComparison.Ordinal) != 0)
                    mDestinationScreen = value;
            }
        }

        #endregion //Behavior

        #region Serialization

        /// <summary>
        /// Gets the web image
        /// </summary>
        [Category("Appearance"), Description("Gets the web image"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Serialization]
        public Image WebImage
        {
            get
            {
                // Rendered on demand from the current size and mRectangleGraph; if the graph area
                // is not calculated yet, the image holds only the caption.
                if (mImageForeground == null)
                    RenderForeground();

                return mImageForeground;
            }
        }

        /// <summary>
        /// Gets the location and size of LineGraph element
        /// </summary>
        [Category("Appearance"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Serialization, Description("Gets the location and size of LineGraph element.")]
        public Rectangle WebRectangleGraphLine
        {
            get
            {
                // Calculated on demand so callers get a valid area before the first paint.
                if (mRectangleGraph.IsEmpty)
                    CalculateGraphArea();

                return mRectangleGraph;
            }
        }

        /// <summary>
        /// Gets the location and size of BarGraph element
        /// </summary>
        [Category("Appearance"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Serialization, Description("Gets the location and size of BarGraph element.")]
        public Rectangle WebRectangleGraphBar
        {
            get
            {
                if (mRectangleGraphBar.IsEmpty)
                    CalculateGraphArea();

                // With ShowBarGraph off, the bar area is still Empty after calculation and is
                // returned as is.
                if (mRectangleGraphBar.IsEmpty)
                    return mRectangleGraphBar;

                // The bar drawing part excludes the value column: 113 - 55 = 58 pixels. A value
                // column of 120 would leave 0.
                var width = mRectangleGraphBar.Width - mBarGraphValueWidth;

                if (width < 0)
                    width = 0;

                return new Rectangle(mRectangleGraphBar.Left, mRectangleGraphBar.Top, width, mRectangleGraphBar.Height);
            }
        }

        /// <summary>
        /// Gets the location and size of BarGraph value element
        /// </summary>
        [Category("Appearance"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Serialization, Description("Gets the location and size of BarGraph value element.")]
        public Rectangle WebRectangleGraphBarValue
        {
            get
            {
                int left, width;

                if (mRectangleGraphBar.IsEmpty)
                    CalculateGraphArea();

                if (mRectangleGraphBar.IsEmpty)
                    return mRectangleGraphBar;

                // The value column is the right end of the bar area, clamped into it. With Left
                // 20, Right 133 and width 55 it spans 78 to 133; a width of 200 is reduced to the
                // full 20 to 133.
                left = mRectangleGraphBar.Right - mBarGraphValueWidth;

                if (left < mRectangleGraphBar.Left)
                    left = mRectangleGraphBar.Left;

                width = mBarGraphValueWidth;

                if (width > mRectangleGraphBar.Width)
                    width = mRectangleGraphBar.Width;

                return new Rectangle(left, mRectangleGraphBar.Top, width, mRectangleGraphBar.Height);
            }
        }

        /// <summary>
        /// Gets the chart grid image
        /// </summary>
        [Category("Appearance"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Serialization, Description("Gets the chart grid color.")]
        public Image WebImageChartGrid
        {
            get
            {
                // Built on demand only while the grid is shown, using mRectangleGraph as it stands
                // at that moment.
                if ((mImageGrid == null) && mShowGrid)
                {
                    mImageGrid = SensorBarEx.CreateGridImage(Width, Height, cGridColor, mRectangleGraph,
                                                             ChartRows, ChartColumns);
                }

                // Returns null whenever the grid is hidden, even if an image is cached.
                return mShowGrid ? mImageGrid : null;
            }
        }

        /// <summary>
        /// Gets the web font of BarGraph value
        /// </summary>
        [Category("Appearance"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Serialization, Description("Gets the web font of BarGraph value.")]
        public Font WebFontBarGraphValue
        {
            // Fixed from the drawing settings and independent of the Font property; RenderGraphBar
            // uses it for the value labels.
            get { return DrawingSettings.OverviewChart.FontBarGraphValue; }
        }

        /// <summary>
        /// Gets the web font of Legend
        /// </summary>
        [Category("Appearance"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Serialization, Description("Gets the web font of Legend.")]
        public Font WebFontLegend
        {
            // Fixed legend font; its point size sets the legend dot size, and its pixel height
            // sets the extra footer rows.
            get { return DrawingSettings.OverviewChart.FontLegend; }
        }

        /// <summary>
        /// Gets the chart marker border color
        /// </summary>
        [Category("Appearance"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Serialization, Description("Gets the chart marker border color.")]
        public Color WebColorChartMarkerBorder
        {
            // Border color for the history markers drawn by RenderGraphLine.
            get { return DrawingSettings.OverviewChart.ChartMarkerBorder; }
        }

        #endregion //Serialization

        #endregion //Properties

        #region Methods

        #region Public

        #region Values

        /// <summary>
        /// Only stores the flag; it takes effect with the next numeric value passed to SetValue and
        /// causes no repaint by itself.
        /// </summary>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            if (mIsTestMode == isTestMode)
                return;

            this.mIsTestMode = isTestMode;
        }

        /// <summary>
        /// Sets the value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SetValue(object sender, SelraTorEventArgs e)
        {
            // Numeric values matter only in test mode. Outside it they fall through to the
            // connection loop, where they are neither string nor bool and change nothing. Other
            // types, such as float or decimal, are dropped at the else branch.
            if (e.Value is short || e.Value is byte || e.Value is int || e.Value is long || e.Value is double)
            {
                if (mIsTestMode)
                {
                    // Each series gets r times a random factor in [0, 1) as its current value and
                    // no history. A test value of 100 gives each series its own value below 100.
                    var r = System.Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);

                    foreach (var series in mSeries)
                    {
                        if (series == null)
                            continue;

                        series.SetValues(r * random.NextDouble(), null);
                    }

                    mRefreshNeeded = true;
                    Invalidate();

                    return;
                }
            }
            else if (!(e.Value is bool) && !(e.Value is string))
                return;

            // Without connection entries there is nothing to match the event against, so the value
            // is ignored.
            var referencesSensoronline = (mConnectionProperties != null) && (mConnectionProperties.Count > 0);

            if (!referencesSensoronline)
                return;

            foreach (var property in mConnectionProperties)
            {
                // Only non-input entries whose connection string equals the event's, ignoring
                // case, accept the value; every entry this control builds has IsInput false.
                if (property.IsInput || String.Compare(property.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) != 0)
                    continue;

                var valueString = e.Value as string;

                // Strings are parsed as series data, and a bool switches Enabled. If several
                // entries match, the same value is processed once per match.
                if (valueString != null)
                    SetValuesProcessing(e.ConnectionString, valueString);
                else if (e.Value is bool)
                    Enabled = (bool)e.Value;
            }
        }

        /// <summary>
        /// Sets values by string array
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="valueString"></param>
        private void SetValuesProcessing(string connectionString, string valueString)
        {
            // Needs at least one series and a non-blank connection string and payload.
            if ((mSeries.Count == 0) || String.IsNullOrWhiteSpace(connectionString) || String.IsNullOrWhiteSpace(valueString))
                return;

            var valueSplitted = valueString.Split(new [] { DataSplitter }, StringSplitOptions.None);

            // "12.5|1~2~3|x" splits into three fields and is processed. "12.5|1~2~3" has two and
            // is silently dropped.
            if (valueSplitted.Length != 3)
                return;

            double value;

            // An unparsable current value becomes NaN; the scale scans skip it, and RenderGraphBar
            // receives it as the series' current value.
            if (!Double.TryParse(valueSplitted[0], NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                value = Double.NaN;

            var lstValue = new List<double>();
            // Each sample that fails to parse becomes NaN, so "1~~3" yields [1, NaN, 3] and an
            // empty history field yields a single NaN.
            var valueHistory = valueSplitted[1].Split(new [] { ValueSplitter }, StringSplitOptions.None);

            for (var i = 0; i < valueHistory.Length; i++)
            {
                var valueHistoryString = valueHistory[i];
                double valueHistoryParsed;
                var valueHistoryParsedSuccess = double.TryParse(valueHistoryString, NumberStyles.Any, CultureInfo.InvariantCulture, out valueHistoryParsed);

                if (valueHistoryParsedSuccess)
                    lstValue.Add(valueHistoryParsed);
                else
                    lstValue.Add(Double.NaN);
            }

            foreach (var series in mSeries)
            {
                if (series == null)
                    continue;

                // Every series with this connection string, ignoring case, receives the same
                // current value and history.
                var ownReference = String.Compare(series.ConnectionString, connectionString, StringComparison.OrdinalIgnoreCase) == 0;

                if (!ownReference)
                    continue;

                series.SetValues(value, lstValue.ToArray());
            }

            // Only the bars-and-lines layer depends on the values, so mRefreshNeeded is enough
            // here.
            mRefreshNeeded = true;
            Invalidate();
        }

        #endregion //Values

        /// <summary>
        /// Reset the control
        /// </summary>
        public void Reset()
        {
            // Resetting gives every series a current value of 0 and no history, then rebuilds all
            // layers.
            foreach (OverviewChartSeries item in mSeries)
            {
                if (item == null)
                    continue;

                item.SetValues(0d, null);
            }

            mFirstPaint = true;
            mRefreshNeeded = true;
            Invalidate();
        }

        #region Connection

        /// <summary>
        /// Gets the ConnectionProperties
        /// </summary>
        [Browsable(false)]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            get
            {
                // Every read rebuilds the collection from the series, so a collection assigned
                // through the setter is replaced on the next read, except its last entry.
                return GetConnectionProperties();
            }
            set
            {
                mConnectionProperties = value;
            }
        }

        /// <summary>
        /// Gets the connection properties as Collection.
        /// </summary>
        /// <returns></returns>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            ConnectionProperty onlineProperty = null;
            ConnectionProperty connectionProperty = null;

            // The last entry of the previous collection is carried over as the trailing entry, so
            // the connection it holds survives the rebuild.
            if ((mConnectionProperties != null) && (mConnectionProperties.Count > 0))
                onlineProperty = mConnectionProperties[mConnectionProperties.Count - 1];

            mConnectionProperties = new ConnectionPropertyCollection();

            // Output numbering starts at 1, so the first series' entry is named
            // "OverviewChart_Output1".
            int i = 1;

            foreach (OverviewChartSeries series in mSeries)
            {
                // Because of the finally block, the entry is still added and the counter still
                // advances before an exception from reading a series leaves the loop.
                try
                {
                    connectionProperty = new ConnectionProperty();

                    if (series != null)
                    {
                        connectionProperty.CurrentDataType = series.ConnectionDataType;
                        connectionProperty.ConnectionString = series.ConnectionString;

                        connectionProperty.Description = !String.IsNullOrEmpty(series.Name) ?
                            CultureSettings.OverviewChartSeries_OverviewChartSeries + series.Name + CultureSettings.OverviewChartSeries_OverviewChartSeries2 : CultureSettings.OverviewChartSeries_OverviewChartSeries3;

                        connectionProperty.ConnectionID = series.ConnectionId;
                    }
                }
                finally
                {
                    if (series != null)
                    {
                        // Series entries are outputs that accept Double values only.
                        connectionProperty.IsInput = false;
                        connectionProperty.ControlElement = this.GetType().Name + @"_Output" + i.ToString(CultureInfo.InvariantCulture);
                        connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Double);
                    }
                    else
                    {
                        // A null series still gets an entry, with the generic description, so
                        // entry indices keep matching series indices.
                        connectionProperty.Description = CultureSettings.OverviewChartSeries_OverviewChartSeries3;
                    }

                    mConnectionProperties.Add(connectionProperty);
                    i++;
                }
            }

            // Without a previous entry, a fresh trailing entry is created that accepts String
            // values and has an empty connection string.
            if (onlineProperty != null)
                mConnectionProperties.Add(onlineProperty);
            else
            {
                connectionProperty = new ConnectionProperty();
                connectionProperty.ControlElement = GetType().Name + @"_Online";
                connectionProperty.IsInput = false;
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.String);
                connectionProperty.ConnectionString = String.Empty;
                connectionProperty.Description = CultureSettings.Label_GetConnectionProperties_Payload;
                mConnectionProperties.Add(connectionProperty);
            }

            return mConnectionProperties;
        }

        public void ClearConnections()
        {
            // Clears each series' own connection, then the connections of the entries; the entries
            // themselves remain in the collection.
            foreach (var series in mSeries)
                series.ResetConnection();

            if (mConnectionProperties != null)
                mConnectionProperties.ClearConnections();
        }

        #endregion //Connection

        #region ConnectionParameters

        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            if ((property == null) || (dragDropItem == null))
                return;

            // The entry is updated first. The series at the same index then mirrors its data type,
            // connection string and id. The trailing entry sits at index mSeries.Count, so it
            // falls outside the range and only the entry changes.
            property.SetParameters(dragDropItem);

            int index = mConnectionProperties.IndexOf(property);

            if ((index < 0) || (index >= this.mSeries.Count))
                return;

            this.mSeries[index].ConnectionDataType = dragDropItem.ConnectorDataType;
            this.mSeries[index].ConnectionString = dragDropItem.ConnectionString;
            this.mSeries[index].ConnectionId = dragDropItem.ConnectionID;
        }

        #endregion // ConnectionParameters

        #endregion //Public

        #region Events

        #region Series

        /// <summary>
        /// When the dataset changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SeriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // After any change every series is attached again, not only new ones, before the
            // connection entries and the layout are rebuilt.
            foreach (OverviewChartSeries series in mSeries)
            {
                series.AttachToControl(this);
            }

            GetConnectionProperties();
            OnResize(EventArgs.Empty);
        }

        #endregion //Series

        #region OnSkinChangeFinished / OnSkinChangeStarted

        //Do not delete
        protected override void OnSkinChangeStarted(object sender, EventArgs e)
        {
            // Stores the active color before the skin switches, so OnSkinChangeFinished can find
            // the series that still use it.
            this.storagedActiveSkinColor = SkinManager.ActiveSkin.ActiveColor;
            base.OnSkinChangeStarted(sender, e);
        }

        //Do not delete
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // The foreground and grid images are released so OnPaint rebuilds them with the new
            // skin settings; the background image is kept and redrawn only when mRefreshNeeded is
            // set.
            var renderForeground = mImageForeground != null;

            if (renderForeground)
            {
                mImageForeground.Dispose();
                mImageForeground = null;
            }

            if (mImageGrid != null)
            {
                mImageGrid.Dispose();
                mImageGrid = null;
            }

            var activeSkinColor = DrawingSettings.General.Active1;

            // Only series whose color equals the previous active color take the new one; series
            // with other colors keep them.
            foreach (var item in mSeries.Where(item => item.Color == storagedActiveSkinColor))
            {
                item.Color = activeSkinColor;
            }

            base.OnSkinChangeFinished(sender, e);
        }

        #endregion //OnSkinChangeFinished / OnSkinChangeStarted

        #region OnClick

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // A non-blank destination asks the screen viewer, if there is one, to switch to that
            // screen.
            if (!string.IsNullOrWhiteSpace(mDestinationScreen))
            {
                IScreenViewer viewer = ScreenViewer;
                if (viewer != null)
                    viewer.SetScreenDestination(mDestinationScreen);
            }

            bool doAction = PlayAudioOnClick;

            if (doAction)
                Sound.PlaySound();
        }

        #endregion //OnClick

        #region OnResize

        protected override void OnResize(EventArgs e)
        {
            int width;
            int height;

            // The base handler runs first; then both flags and both rectangles are reset, so the
            // next paint recalculates the areas and rebuilds every layer.
            base.OnResize(e);

            mFirstPaint = true;
            mRefreshNeeded = true;

            mRectangleGraph = Rectangle.Empty;
            mRectangleGraphBar = Rectangle.Empty;

            width = Width;

            // Widths below MinWidth are raised, and a width of exactly MinWidth takes the fixed
            // MinHeight branch.
            if (width < MinWidth)
                width = MinWidth;

            if (width > MinWidth)
            {
                // With width 400, four visible series, Font.Height 15, legend height 12 and four
                // legend entries: width 540, footer 4 + 15 + 12 + 4 = 35, height 4 * 16 + 35 + 10
                // = 109.
                width = (int)(Math.Ceiling(width / (double)SegmentWidth)) * SegmentWidth;
                height = GetSegmentCount();

                // At least three rows are reserved, even with fewer visible series.
                if (height < 3)
                    height = 3;

                height *= BarHeight;
                height += GetHeightFooter();
                height += MarginBottom;
            }
            else
            {
                height = MinHeight;
            }

            // If the size changes, Resize runs this method again. The snapped width then rounds to
            // itself and the height repeats, so it stops there.
            Size = new Size(width, height);
        }

        #endregion //OnResize

        #region OnEnableChanged

        /// <summary>
        /// Handles the EnabledChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // In the designer, the whole chart is redrawn when Enabled changes; at runtime,
            // OnPaint shows the disabled look through GetImageDisabled.
            if (DesignMode)
            {
                mFirstPaint = true;
                mRefreshNeeded = true;
                Invalidate();
            }

            base.OnEnabledChanged(e);
        }

        #endregion //OnEnableChanged

        #region OnPaint

        /// <summary>
        /// Paints the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is drawn while the skin is changing or when either side is zero, since the
            // layer bitmaps are sized to the control.
            if (base.SkinChanging || (Width <= 0) || (Height <= 0))
                return;

            try
            {
                var graphics = e.Graphics;

                graphics.SmoothingMode = DrawingMode;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // Recalculated only when both areas are empty; with bars hidden the bar area is
                // always empty, so the line area alone decides.
                if (mRectangleGraphBar.IsEmpty && mRectangleGraph.IsEmpty)
                    CalculateGraphArea();

                // Render foreground, grid and values image
                if ((mImageForeground == null) || mFirstPaint)
                    RenderForeground();

                // On the first paint after a change the grid is rebuilt even when it is hidden.
                if ((mImageGrid == null) || mFirstPaint)
                    RenderGrid();

                if ((mImageBackground == null) || mRefreshNeeded)
                    RenderBackground();

                // Layer order is foreground, then grid, then bars and lines on top; when disabled,
                // each layer is drawn through GetImageDisabled.
                if (mImageForeground != null)
                    graphics.DrawImage(Enabled ? mImageForeground : DrawingHelper.GetImageDisabled(mImageForeground), 0, 0, mImageForeground.Width, mImageForeground.Height);

                if (mShowGrid && (mImageGrid != null))
                {
                    if (!Enabled)
                        graphics.DrawImage(DrawingHelper.GetImageDisabled(mImageGrid), 0, 0, mImageGrid.Width, mImageGrid.Height);
                    else
                        graphics.DrawImage(mImageGrid, 0, 0, mImageGrid.Width, mImageGrid.Height);
                }

                if (mImageBackground != null)
                    graphics.DrawImage(Enabled ? mImageBackground : DrawingHelper.GetImageDisabled(mImageBackground), 0, 0, mImageBackground.Width, mImageBackground.Height);
            }
            finally
            {
                // Both flags are cleared even if rendering throws, so a failing render is not
                // repeated on every paint until something sets them again.
                mFirstPaint = false;
                mRefreshNeeded = false;
            }
        }

        #endregion //OnPaint

        #endregion //Events

        #region Rendering

        /// <summary>
        /// Renders the foreground layer with caption and legend
        /// </summary>
        private void RenderForeground()
        {
            if (mImageForeground != null)
                mImageForeground.Dispose();

            // Sized to the whole control with premultiplied alpha; everything not drawn stays
            // transparent so lower layers show through.
            mImageForeground = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

            using (var graphics = Graphics.FromImage(mImageForeground))
            {
                Size size;

                // Only the measured height is used: the caption box starts 16 pixels from the left
                // and 4 from the top, and is CaptionWidth wide.
                size = DrawingHelper.GetAutoSize(mCaption, Font).ToSize();

                graphics.SmoothingMode = DrawingMode;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                if (!string.IsNullOrWhiteSpace(mCaption))
                    DrawingHelper.DrawStringOutline(graphics, mCaption, Font, ForeColor, ForeColorOutline, ContentAlignment.TopLeft, new Rectangle(BarHeight, 4, CaptionWidth, size.Height), ShowGlow);

                // The legend is drawn into the same image as the caption.
                if (mShowLegend)
                    RenderBackgroundStatic(graphics);
            }
        }

        /// <summary>
        /// Renders the legend
        /// </summary>
        /// <param name="e"></param>
        private void RenderBackgroundStatic(Graphics graphics)
        {
            float offsetX, offsetY;

            // Nothing is drawn until the line graph area exists, as when WebImage is read before
            // any layout.
            if ((graphics == null) || (mSeries.Count == 0) || mRectangleGraph.IsEmpty)
                return;

            // The legend has three columns, each a third of the line graph width. A width of 396
            // puts columns at Left, Left + 132 and Left + 264.
            offsetX = mRectangleGraph.Width / 3f;
            // With bars shown, the legend shares the caption row beside the bar area. A 12-point
            // caption and an 8-point legend font give a top of 4 + 12 - 8 + 3 = 11.
            offsetY = 4f + Font.SizeInPoints - WebFontLegend.SizeInPoints + 3f;

            // Without bars, the legend starts below the caption, using the caption font's pixel
            // height.
            if (!mShowBarGraph)
                offsetY = 4 + Font.Height + 3;

            var pen = new Pen(DrawingSettings.OverviewChart.LegendEllipseBorder, 1f);

            try
            {
                var brush = new SolidBrush(DrawingSettings.OverviewChart.LegendEllipseBorder);

                try
                {
                    var pos = 0;
                    RectangleF rect;

                    foreach (var item in mSeries)
                    {
                        bool isLegendValid;

                        if ((item == null) || !item.Visible || !item.ShowInLegend)
                            continue;

                        // After three entries the next entry wraps to a new row, lowered by the
                        // caption font size in whole points.
                        if (pos == 3)
                        {
                            pos = 0;
                            offsetY += (int)Font.SizeInPoints;
                        }

                        // The dot is a square with sides equal to the legend font size in points.
                        rect = new RectangleF(mRectangleGraph.Left + (pos * offsetX), offsetY, WebFontLegend.SizeInPoints, WebFontLegend.SizeInPoints);

                        var color = item.Color;

                        // A series with an empty color gets only the outlined dot.
                        if (!color.IsEmpty)
                        {
                            brush.Color = item.Color;
                            graphics.FillEllipse(brush, rect);
                        }

                        graphics.DrawEllipse(pen, rect);

                        isLegendValid = !string.IsNullOrWhiteSpace(item.Name);

                        if (isLegendValid)
                        {
                            // The name starts 2 pixels right of the dot and may use the rest of
                            // its column minus 5 pixels.
                            rect = new RectangleF(mRectangleGraph.Left + (pos * offsetX) + WebFontLegend.SizeInPoints + 2f, offsetY, offsetX - WebFontLegend.SizeInPoints - 5f, WebFontLegend.SizeInPoints);
                            DrawingHelper.DrawStringOutline(graphics, item.Name, WebFontLegend, ForeColor, ForeColorOutline, ContentAlignment.MiddleLeft, rect, ShowGlow, false, false, false);
                        }

                        pos++;
                    }
                }
                finally
                {
                    if (brush != null)
                        brush.Dispose();
                }
            }
            finally
            {
                if (pen != null)
                    pen.Dispose();
            }
        }

        /// <summary>
        /// Renders the grid layer
        /// </summary>
        private void RenderGrid()
        {
            if (mImageGrid != null)
                mImageGrid.Dispose();

            // The grid covers the line graph area with 9 rows and 24 columns.
            mImageGrid = SensorBarEx.CreateGridImage(Width, Height, cGridColor, mRectangleGraph, ChartRows, ChartColumns);
        }

        /// <summary>
        /// Renders the layer with the values of the series
        /// </summary>
        private void RenderBackground()
        {
            if (mImageBackground != null)
                mImageBackground.Dispose();

            // The bitmap is always replaced; with no visible series it stays fully transparent.
            mImageBackground = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

            if (GetSegmentCount() == 0)
                return;

            using (var graphics = Graphics.FromImage(mImageBackground))
            {
                graphics.SmoothingMode = DrawingMode;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // Bars and lines are scaled by the same scan over history and current values of
                // the visible series, so both share one scale.
                var barMinimum = GetMinimum(true, true);
                var barMaximum = GetMaximum(true, true);
                var lineMinimum = GetMinimum(true, true);
                var lineMaximum = GetMaximum(true, true);

                foreach (var item in mSeries)
                {
                    if (item == null || !item.Visible)
                        continue;

                    // Bars are optional, and lines are drawn for every visible series.
                    if (mShowBarGraph)
                        RenderGraphBar(graphics, item, barMinimum, barMaximum);

                    RenderGraphLine(graphics, item, lineMinimum, lineMaximum);
                }
            }
        }

        /// <summary>
        /// Renders the Curved points of the chart
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="series"></param>
        /// <param name="minimumValue"></param>
        /// <param name="maximumValue"></param>
        private void RenderGraphLine(Graphics graphics, OverviewChartSeries series, double minimumValue, double maximumValue)
        {
            Rectangle rectGraph;
            double[] historyValues;
            float widthSegment, startX, startY, top, height;

            // A flat scale draws no line. When every value is 5 and no limits are set, minimum and
            // maximum are both 5.
            if ((graphics == null) || (series == null) || !series.Visible || (minimumValue >= maximumValue))
                return;

            rectGraph = WebRectangleGraphLine;

            if (rectGraph.IsEmpty || (rectGraph.Width <= 0) || (rectGraph.Height <= 0))
                return;

            historyValues = series.GetHistoryValues();

            // A line needs at least two history samples.
            if (historyValues == null || historyValues.Length <= 1)
                return;

            // Points start 3 pixels in from the left and the usable height loses 3 pixels.
            startX = 3;
            startY = 3;
            top = rectGraph.Top;
            height = rectGraph.Height - startY;

            // Sample slots are spread over the width minus the inset; 24 samples over a width of
            // 363 give 360 / 23 ≈ 15.65 pixels per slot.
            widthSegment = (rectGraph.Width - startX) / (historyValues.Length - 1);
            var sampleIndex = 0;
            var list = new List<List<PointF>>();

            foreach (var d in historyValues)
            {
                // A NaN sample keeps its slot but gets no point. Only one point list is ever
                // created, so the points on either side of it are still joined.
                if (double.IsNaN(d))
                {
                    sampleIndex++;
                    continue;
                }

                if (list.Count == 0)
                    list.Add(new List<PointF>());

                var sample = d;

                // Samples are clamped to the scale before mapping, so values outside it run along
                // the top or bottom edge.
                if (sample < minimumValue)
                    sample = minimumValue;

                if (sample > maximumValue)
                    sample = maximumValue;

                sample -= minimumValue;

                // The minimum maps to the bottom and the maximum to the top. With Top 40, Height
                // 63 (60 usable), scale 0 to 100 and sample 25: y = 40 + 60 - 15 = 85.
                list[list.Count - 1].Add(new PointF(rectGraph.Left + startX + (sampleIndex * widthSegment), (float)(top + height - height / (maximumValue - minimumValue) * sample)));

                sampleIndex++;
            }

            var pen = new Pen(series.Color, series.LineWidth);

            try
            {
                pen.DashStyle = series.DashStyle;

                foreach (var linePoints in list)
                {
                    var useSpline = series.UseSpline;

                    // Spline lines need at least two points; otherwise the points are joined by
                    // straight segments through a path.
                    if (useSpline)
                    {
                        if (linePoints.Count > 1)
                            graphics.DrawCurve(pen, linePoints.ToArray());

                        continue;
                    }

                    var path = new GraphicsPath();

                    try
                    {
                        path.AddLines(linePoints.ToArray());
                        graphics.DrawPath(pen, path);
                    }
                    finally
                    {
                        if (path != null)
                            path.Dispose();
                    }
                }
            }
            finally
            {
                if (pen != null)
                    pen.Dispose();
            }

            var markers = series.ShowMarker;

            if (!markers)
                return;

            // Markers must be at least a whole slot apart, with a floor of 12 pixels. With 100
            // samples over 363 pixels, points are 3.64 apart, so every fourth point gets a marker.
            widthSegment = rectGraph.Width / historyValues.Length;

            if (widthSegment <= 12f)
                widthSegment = 12f;

            // Starting from x = 0, the first marker appears only at a point whose x is at least
            // the spacing.
            var previousPoint = (PointF) Point.Empty;
            var recGraph = new SolidBrush(series.Color);

            try
            {
                var markerPen = new Pen(WebColorChartMarkerBorder, 1f);

                try
                {
                    foreach (var linePoints in list)
                    {
                        foreach (var pointF in linePoints)
                        {
                            if (double.IsNaN(pointF.X) || double.IsNaN(pointF.Y))
                                continue;

                            // Points closer than the spacing to the last marker are skipped, which
                            // thins markers on dense histories.
                            if (previousPoint.X + widthSegment > pointF.X)
                                continue;

                            previousPoint = pointF;
                            graphics.FillEllipse(recGraph, pointF.X - MarkerSize / 2f, pointF.Y - MarkerSize / 2f, MarkerSize, MarkerSize);
                            graphics.DrawEllipse(markerPen, pointF.X - MarkerSize / 2f, pointF.Y - MarkerSize / 2f, MarkerSize, MarkerSize);
                        }
                    }
                }
                finally
                {
                    if (markerPen != null)
                        markerPen.Dispose();
                }
            }
            finally
            {
                if (recGraph != null)
                    recGraph.Dispose();
            }
        }

        /// <summary>
        /// Renders the BarGraph points of the chart
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="series"></param>
        /// <param name="minimumValue"></param>
        /// <param name="maximumValue"></param>
        private void RenderGraphBar(Graphics graphics, OverviewChartSeries series, double minimumValue, double maximumValue)
        {
            Rectangle rectGraph;
            float y, top;
            double length;
            
            if ((graphics == null) || (series == null) || !series.Visible)
                return;

            rectGraph = WebRectangleGraphBar;

            if (rectGraph.Width <= 0)
                return;

            // The row comes from the series' index in mSeries, hidden series included, so a hidden
            // series leaves an empty row.
            y = rectGraph.Top + ((mSeries.IndexOf(series) * BarHeight) + BarOffsetTop);
            // Each bar is 9 pixels thick.
            top = 9f;
            // Length is proportional to the clamped current value over the drawing width minus 3.
            // Width 58, scale 0 to 100 and value 50 give 55 / 100 * 50 = 27.5 pixels; a value at
            // the minimum draws no bar.
            length = ((rectGraph.Width) - 3) / (maximumValue - minimumValue) * (GetMaximumValue(minimumValue, maximumValue, series.GetCurrentValue()) - minimumValue);

            if ((length > 0) && (top > 0))
            {
                using (var solidBrush = new SolidBrush(series.Color))
                {
                    graphics.FillRectangle(solidBrush, new RectangleF(rectGraph.Left, y, (float) length, top));
                }
            }

            if (!series.ShowBarGraphValue)
                return;

            // The label is placed in the value column just right of the bar part, formatted with
            // DecimalPlaces and followed by the series or global unit.
            if ((mBarGraphValueWidth <= 0) || (top <= 0))
                return;

            DrawingHelper.DrawStringOutline(graphics, DataConvert.ToDecimal(series.GetCurrentValue(), mDecimalPlaces) + GetUnit(series), WebFontBarGraphValue, ForeColor, ForeColorOutline, DrawingHelper.ContentAlignmentFromStringAlignment(mBarGraphValueAlignment), new RectangleF(rectGraph.Right, y, mBarGraphValueWidth, top), ShowGlow, false, false, false);
        }

        /// <summary>
        /// Limits the current value to the range of minimum and maximum
        /// </summary>
        /// <param name="minimum"></param>
        /// <param name="maximum"></param>
        /// <param name="currentValue"></param>
        /// <returns></returns>
        private static double GetMaximumValue(double minimum, double maximum, double currentValue)
        {
            // Clamps the value into [minimum, maximum]: on a 0 to 100 scale, 130 becomes 100 and
            // -5 becomes 0.
            var maximumValue = currentValue;

            if (currentValue > maximum)
                maximumValue = maximum;

            return maximumValue < minimum ? minimum : maximumValue;
        }

        /// <summary>
        /// Gets the unit of series or global unit
        /// </summary>
        /// <param name="series"></param>
        /// <returns></returns>
        private string GetUnit(OverviewChartSeries series)
        {
            // A series' own unit wins, and a null series or an empty unit falls back to the global
            // Unit.
            var useGlobalUnit = (series == null) || string.IsNullOrEmpty(series.Unit);

            var result = useGlobalUnit ? mUnit : series.Unit;

            return result;
        }

        #endregion //Rendering

        #region Size and position

        /// <summary>
        /// Gets the maximum
        /// </summary>
        /// <param name="includeHistory"></param>
        /// <param name="includeCurrent"></param>
        /// <returns></returns>
        private double GetMaximum(bool includeHistory, bool includeCurrent)
        {
            double maximum;

            // A fixed Maximum skips the scan entirely.
            if (mMaximum.HasValue)
                return mMaximum.Value;

            // Starts below every real value so the first non-NaN value replaces it; hidden series
            // and NaN samples are ignored.
            maximum = Double.MinValue;

            foreach (var series in mSeries)
            {
                if ((series == null) || !series.Visible)
                    continue;

                if (includeHistory)
                {
                    var historyValues = series.GetHistoryValues();

                    if ((historyValues != null) && (historyValues.Length != 0))
                    {
                        foreach (var value in historyValues)
                        {
                            if (!Double.IsNaN(value) && (value > maximum))
                                maximum = value;
                        }
                    }
                }

                if (includeCurrent)
                {
                    var currentValue = series.GetCurrentValue();

                    if (!Double.IsNaN(currentValue) && (currentValue > maximum))
                        maximum = currentValue;
                }
            }

            // With no usable value at all, the maximum falls back to 0. If the minimum also falls
            // back to 0, RenderGraphLine draws nothing.
            if (maximum == Double.MinValue)
                maximum = 0;

            return maximum;
        }

        /// <summary>
        /// Gets the minimum
        /// </summary>
        /// <param name="includeHistory"></param>
        /// <param name="includeCurrent"></param>
        /// <returns></returns>
        private double GetMinimum(bool includeHistory, bool includeCurrent)
        {
            double minimum;

            // A fixed Minimum skips the scan entirely.
            if (mMinimum.HasValue)
                return mMinimum.Value;

            // Starts above every real value so the first non-NaN value replaces it; hidden series
            // and NaN samples are ignored.
            minimum = Double.MaxValue;

            foreach (var series in mSeries)
            {
                if ((series == null) || !series.Visible)
                    continue;

                if (includeHistory)
                {
                    var historyValues = series.GetHistoryValues();

                    if ((historyValues != null) && (historyValues.Length != 0))
                    {
                        foreach (var value in historyValues)
                        {
                            if (!Double.IsNaN(value) && (value < minimum))
                                minimum = value;
                        }
                    }
                }

                if (includeCurrent)
                {
                    var currentValue = series.GetCurrentValue();

                    if (!Double.IsNaN(currentValue) && (currentValue < minimum))
                        minimum = currentValue;
                }
            }

            // With no usable value at all, the minimum falls back to 0.
            if (minimum == Double.MaxValue)
                minimum = 0;

            return minimum;
        }

        /// <summary>
        /// Gets the segment count
        /// </summary>
        /// <returns></returns>
        private int GetSegmentCount()
        {
            // The count of visible series sets the number of rows in OnResize, and a count of 0
            // makes RenderBackground leave its image empty.
            int count = 0;

            foreach (var series in mSeries)
            {
                if ((series == null) || !series.Visible)
                    continue;

                count++;
            }

            return count;
        }

        /// <summary>
        /// Gets the legend count
        /// </summary>
        /// <returns></returns>
        private int GetLegendCount()
        {
            int count = 0;

            // A hidden legend counts as zero entries, whatever the series settings.
            if (!mShowLegend)
                return 0;

            foreach (var series in mSeries)
            {
                if (series == null)
                    continue;

                if (!series.Visible || !series.ShowInLegend)
                    continue;

                count += 1;
            }

            return count;
        }

        /// <summary>
        /// Gets the height of the header with caption and legend
        /// </summary>
        /// <returns></returns>
        private int GetHeightFooter()
        {
            // Despite its name, the result is the height reserved above the graph areas for the
            // caption and any further legend rows.
            int legendCount = GetLegendCount();
            int resultHeight;

            // Three legend entries fit beside the caption, and each further group of three adds
            // one legend line. Seven entries with Font.Height 15 and legend height 12 give 4 + 15
            // + 12 * 2 + 4 = 47.
            if (legendCount > 3)
                resultHeight = 4 + Font.Height + (int)(WebFontLegend.Height * Math.Ceiling((legendCount - 3) / 3d)) + 4;
            else
                resultHeight = 4 + Font.Height + 4;

            //legend in an own row if no bargraph is shown
            if (!mShowBarGraph && mShowLegend)
                resultHeight += WebFontLegend.Height + 3;

            return resultHeight;
        }

        /// <summary>
        /// Calculates the area of the Graph and BarGraph
        /// </summary>
        private void CalculateGraphArea()
        {
            // Both graph areas start below the caption and legend rows.
            int pxLegend = GetHeightFooter();

            // The bar area starts 20 pixels from the left, is BarWidth wide and ends MarginBottom
            // above the bottom edge.
            mRectangleGraphBar = new Rectangle(20, pxLegend, BarWidth, Height - pxLegend - MarginBottom);

            //Calculate rect graph and rect bargraph
            if (!mShowBarGraph)
            {
                // Without bars, the line graph starts where the bar area would and sits 2 pixels
                // higher. With width 540 it is 540 - 20 - 1 - 10 = 509 wide.
                mRectangleGraph = new Rectangle(mRectangleGraphBar.Left, mRectangleGraphBar.Top - 2, Width - mRectangleGraphBar.Left - 1 - MarginRight, mRectangleGraphBar.Height);
                mRectangleGraphBar = Rectangle.Empty;
            }
            else
            {
                // With bars, the line graph starts at the bar area's right edge, 133. With width
                // 540 it is 540 - 133 - 1 - 10 = 396 wide.
                mRectangleGraph = new Rectangle(mRectangleGraphBar.Right, mRectangleGraphBar.Top, Width - mRectangleGraphBar.Right - 1 - MarginRight, mRectangleGraphBar.Height);
            }

            // A negative size, as when the control is shorter than the footer plus margin, turns
            // the area into Empty so the rendering methods skip it.
            if ((mRectangleGraphBar.Height < 0) || (mRectangleGraphBar.Width < 0))
                mRectangleGraphBar = Rectangle.Empty;

            if ((mRectangleGraph.Height < 0) || (mRectangleGraph.Width < 0))
                mRectangleGraph = Rectangle.Empty;
        }

        #endregion //Size and position

        #region Other

        /// <summary>
        /// Occurs when the ResizeControl
        /// </summary>
        internal void RefreshDesignerSelectionFrame()
        {
            // Skipped until the window handle exists; afterwards it reruns the full layout through
            // OnResize.
            if (!IsHandleCreated)
                return;
            
            OnResize(EventArgs.Empty);
        }

        #endregion //Other

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs only for an explicit dispose of a control not already disposed. It releases the
            // three cached images and drops all ControlValueChanged subscribers before the base
            // class cleans up.
            if (!IsDisposed && disposing)
            {
                if (mImageForeground != null)
                {
                    mImageForeground.Dispose();
                    mImageForeground = null;
                }

                if (mImageBackground != null)
                {
                    mImageBackground.Dispose();
                    mImageBackground = null;
                }

                if (mImageGrid != null)
                {
                    mImageGrid.Dispose();
                    mImageGrid = null;
                }

                ControlValueChanged = null;
            }

            base.Dispose(disposing);
        }

        #endregion //Methods
    }
}
