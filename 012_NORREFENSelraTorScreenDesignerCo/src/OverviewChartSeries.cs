/*
 * Holds the settings and live values of one series shown by an OverviewChart. Each appearance
 * setter ignores an unchanged value and otherwise calls NotifyChanged, which asks the attached
 * chart to refresh its designer selection frame. The chart link comes from AttachToControl, so
 * changes made before attaching, or after deserialization, notify nothing. Connection settings are
 * serialized, but the current value, history and chart link are not.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using NORREFEN.SelraTor.Data;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    [Serializable]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public sealed class OverviewChartSeries
    {
        #region Internal Elements

        /// <summary>
        /// These three fields are skipped by serialization, so after deserialization the current
        /// value is 0, the history is null and mChart is null until AttachToControl runs again.
        /// </summary>
        [NonSerialized]
        private double mCurrentValue;
        [NonSerialized]
        private double[] mHistoryValues;
        [NonSerialized]
        private OverviewChart mChart;

        #endregion
        #region Private Elements

        private int mConnectionId;
        private string mConnectionString = string.Empty;
        /// <summary>
        /// Starts as Unknown; ResetConnection puts it back to this value.
        /// </summary>
        private object mConnectionDataType = SelraTorDataType.Unknown;

        #endregion
        #region Interface

        [Category("Data")]
        [Browsable(false)]
        [Description("Get or sets the name of connection string.")]
        public string ConnectionString
        {
            get { return mConnectionString; }
            set
            {
                // Unlike the Series setters, the connection setters never call NotifyChanged, so
                // changing them does not refresh the designer frame.
                if (mConnectionString == value) return;
                mConnectionString = value;
            }
        }

        [Browsable(false)]
        [Category("Data")]
        [Description("Get or sets the connection id.")]
        public int ConnectionId
        {
            get { return mConnectionId; }
            set { mConnectionId = value; }
        }

        [Browsable(false)]
        [Category("Data")]
        [Description("Get or sets the connection data type.")]
        public object ConnectionDataType
        {
            get { return mConnectionDataType; }
            set { mConnectionDataType = value; }
        }

        [Category("Series")]
        [DefaultValue(typeof(string), "Channel")]
        [Description("The name of series.")]
        public string Name
        {
            get { return mName; }
            set
            {
                // Ordinal comparison is case-sensitive: changing "Channel" to "channel" counts as
                // a change and notifies the chart.
                if (string.Compare(mName, value, StringComparison.Ordinal) == 0) return;
                mName = value;
                NotifyChanged();
            }
        }
        private string mName = "Channel";

        [Category("Series")]
        [Description("A name for the dash style to use for the graph.")]
        [DefaultValue(typeof (DashStyle), "Solid")]
        public DashStyle DashStyle
        {
            get { return mDashStyle; }
            set
            {
                if (mDashStyle == value) return;
                mDashStyle = value;
                NotifyChanged();
            }
        }
        private DashStyle mDashStyle = DashStyle.Solid;

        [Category("Series")]
        [Description("Get or sets the color of series.")]
        [Editor(typeof (System.Drawing.Design.ColorEditor), typeof (UITypeEditor))]
        public Color Color
        {
            get { return mColor; }
            set
            {
                if (mColor == value) return;
                mColor = value;
                NotifyChanged();
            }
        }
        private Color mColor = Color.DodgerBlue;

        [Category("Series")]
        [DefaultValue(typeof (bool), "True")]
        [Description("Get or sets the visibility of marker elements of history.")]
        public bool ShowMarker
        {
            get { return bShowMarker; }
            set
            {
                if (bShowMarker == value) return;
                bShowMarker = value;
                NotifyChanged();
            }
        }
        private bool bShowMarker = true;

        [Category("Series")]
        [DefaultValue(typeof (bool), "True")]
        [Description("Whether to display this series in the legend.")]
        public bool ShowInLegend
        {
            get { return bShowInLegend; }
            set
            {
                if (bShowInLegend == value) return;
                bShowInLegend = value;
                NotifyChanged();
            }
        }
        private bool bShowInLegend = true;

        [Category("Series")]
        [DefaultValue(typeof (bool), "True")]
        [Description("Get or sets the visibility of actual value of BarGraph.")]
        public bool ShowBarGraphValue
        {
            get { return bShowBarGraphValue; }
            set
            {
                if (bShowBarGraphValue == value) return;
                bShowBarGraphValue = value;
                NotifyChanged();
            }
        }
        private bool bShowBarGraphValue = true;

        [Category("Series")]
        [DefaultValue(typeof (byte), "1")]
        [Description("Pixel width of the graph line.")]
        public byte LineWidth
        {
            get { return mLineWidth; }
            set
            {
                if (mLineWidth == value) return;
                // The equality check comes first, then the range check; 0 throws
                // ArgumentException, and the byte type caps the width at 255.
                if (value < 1) throw new ArgumentException("The specified pixel width is invalid.");
                mLineWidth = value;
                NotifyChanged();
            }
        }
        private byte mLineWidth = 1;

        [Category("Series")]
        [Description("Get or sets the unit of series.")]
        public string Unit
        {
            get { return mUnit; }
            set
            {
                // The comparison runs before trimming, so with mUnit "V", setting " V" passes the
                // check, stores "V" again and still notifies.
                if (string.Compare(mUnit, value, StringComparison.Ordinal) == 0) return;
                mUnit = value;
                if (!string.IsNullOrEmpty(mUnit))
                {
                    mUnit = mUnit.Trim();
                }
                NotifyChanged();
            }
        }
        private string mUnit = string.Empty;

        [Category("Series")]
        [DefaultValue(typeof (bool), "True")]
        [Description("Get or sets the style of LineGraph.")]
        public bool UseSpline
        {
            get { return bUseSpline; }
            set
            {
                if (bUseSpline == value) return;
                bUseSpline = value;
                NotifyChanged();
            }
        }
        private bool bUseSpline = true;

        [Category("Series")]
        [DefaultValue(typeof (bool), "True")]
        [Description("Get or sets the visibility of series.")]
        public bool Visible
        {
            get { return bVisible; }
            set
            {
                if (bVisible == value) return;
                bVisible = value;
                NotifyChanged();
            }
        }
        private bool bVisible = true;

        // Methods

        public OverviewChartSeries()
        {
        }
        /// <summary>
        /// The constructors chain from the fullest to the parameterless one and write the fields
        /// directly, so no notification fires during construction.
        /// </summary>
        public OverviewChartSeries(Color color) : this()
        {
            mColor = color;
        }
        public OverviewChartSeries(string name, Color color) : this(color)
        {
            mName = name;
        }
        public OverviewChartSeries(string name, Color color, bool showInLegend) : this(name, color)
        {
            bShowInLegend = showInLegend;
        }
        public override string ToString()
        {
            // A null, empty or whitespace name falls back to the type name; for example, "   "
            // yields base.ToString().
            return string.IsNullOrWhiteSpace(mName) ? base.ToString() : mName;
        }

        #endregion
        #region Internal Interface
        internal OverviewChart Control
        {
            get { return mChart; }
        }
        /// <summary>
        /// Passing null detaches the series, after which NotifyChanged does nothing.
        /// </summary>
        internal void AttachToControl(OverviewChart control)
        {
            mChart = control;
        }
        private void NotifyChanged()
        {
            // With no chart attached this is a no-op, so setters work on a standalone series.
            mChart?.RefreshDesignerSelectionFrame();
        }
        internal void ResetConnection()
        {
            // The fields are written directly, bypassing the setters, so the chart is not
            // notified.
            mConnectionString = string.Empty;
            mConnectionId = 0;
            mConnectionDataType = SelraTorDataType.Unknown;
        }
        #endregion
        #region Public Interface

        /// <summary>
        /// The history array is stored as given, not copied; calling with only a value gives an
        /// empty array, while passing null explicitly stores null.
        /// </summary>
        public void SetValues(double value, params double[] history)
        {
            mCurrentValue = value;
            mHistoryValues = history;
        }
        public double GetCurrentValue()
        {
            return mCurrentValue;
        }
        public double[] GetHistoryValues()
        {
            // Returns the same array reference that SetValues stored, so a caller who changes it
            // changes the series data; it is null before any SetValues call.
            return mHistoryValues;
        }
        #endregion
    }
}
