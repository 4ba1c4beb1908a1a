/*
 * Builds a composite colour controller out of five child controls: a hue ring, a brightness ring,
 * a preset grid, a set of colour bands and a radial time-interval slider. Each child sits in its
 * own SegmentWidth by SegmentHeight cell, and the cells wrap into more rows as the control gets
 * narrower. Incoming data enters through SetValue, which matches the sender's connection string
 * against entries 0 to 6 of the list built by GetConnectionProperties. User actions on the
 * children raise ControlValueChanged through entries 7 to 14 of the same list. The background is
 * one cached bitmap, mWebImage, assembled from per-cell caption images; setting mRedraw forces
 * that bitmap to be rebuilt on the next paint. The many Web* read-only properties expose those
 * images, positions and fixed layout numbers to other code.
 */
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Events;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    // ------------------------------------------------------------------------
    // RGBController
    // ------------------------------------------------------------------------
    /// <summary>
    /// Provides an RGB controller
    /// </summary>
    [Serializable()]
    [Category("General")]
    [ToolboxBitmap(typeof(RGBController), "RGBController.ico")]
    [Designer(typeof(ControlDesigner))]
    public class RGBController : BaseSkinControl, IControlInterface
    {
        //---------------------------------------------------------------------
        // Constants
        //---------------------------------------------------------------------
        private const int SegmentWidth = 180;
        /// <summary>
        /// Every part occupies one cell of SegmentWidth by SegmentHeight pixels. OnResize takes the
        /// column count from Width / SegmentWidth and sets Height to rows times SegmentHeight, and
        /// CreateWebImage steps through the cells in the same units.
        /// </summary>
        private const int SegmentHeight = 182;

        /// <summary>
        /// Height of the caption bracket inside a cell. The two rings and the time interval use the
        /// shorter bracket; presets and bands use the taller one. Both fit inside the 182-pixel
        /// cell bitmap.
        /// </summary>
        private const int BracketHeightRadialSliders = 116;
        private const int BracketHeightPresets = 169;

        /// <summary>
        /// Loaded once in the static constructor and shared by every instance. They are only handed
        /// out through WebColorBandTracker and WebColorTracker and are never disposed here.
        /// </summary>
        private static readonly Image ImageBandTracker;
        private static readonly Image ImageTracker;

        /// <summary>
        /// Caption texts for the five cell brackets, loaded from ControlTexts in the static
        /// constructor so all instances use the same strings.
        /// </summary>
        private static readonly string CaptionColor;
        private static readonly string CaptionBrightness;
        private static readonly string CaptionColorBand;
        private static readonly string CaptionColoring;
        private static readonly string CaptionTimeInterval;

        //---------------------------------------------------------------------
        // Member
        //---------------------------------------------------------------------
        [NonSerialized()] private Image mWebImage;
        /// <summary>
        /// Cached caption bitmaps, one per cell. CreateWebImage rebuilds each one only when it is
        /// null or mRedraw is set, then copies them into mWebImage at their grid positions. Dispose
        /// releases them.
        /// </summary>
        [NonSerialized()] private Image mBrightnessImage;
        [NonSerialized()] private Image mColorImage;
        [NonSerialized()] private Image mColorBandImage;
        [NonSerialized()] private Image mColoringImage;
        [NonSerialized()] private Image mTimeIntervalImage;

        /// <summary>
        /// Starts true so the first paint builds every image. Appearance setters, OnResize, Reset
        /// and design-mode enable changes set it; OnPaint clears it once the composite has been
        /// rebuilt.
        /// </summary>
        [NonSerialized()] private bool mRedraw = true;

        /// <summary>
        /// Last brightness and hue taken from SetValue. They are combined through
        /// HSLValue.HSLToColor into the mode colour shared by both rings.
        /// </summary>
        [NonSerialized()] private double mBrightness;
        [NonSerialized()] private int mHue;

        /// <summary>
        /// mLastSendTime throttles UpdateModeColor to one send burst per 100 ms. mValueSending is
        /// set when such a burst goes out and cleared by the rings' ValueChanged handlers. While it
        /// is set, SetValue does not apply incoming hue or brightness values to the rings.
        /// </summary>
        [NonSerialized()] private DateTime mLastSendTime = DateTime.Now;
        [NonSerialized()] private bool mValueSending;

        /// <summary>
        /// Unlike most fields here this one is serialized. When true, UpdateModeColor sends hue and
        /// brightness while a ring is still being dragged, not only on release.
        /// </summary>
        private bool mSendEventOnMouseMove;

        /// <summary>
        /// When true, SetValue returns before looking at the value, so no incoming data changes the
        /// children.
        /// </summary>
        [NonSerialized()] private bool mIsTestMode;

        /// <summary>
        /// Serialized list whose positions carry meaning. Entries 0 to 6 are created with IsInput
        /// false and are read by SetValue. Entries 7 to 14 are created with IsInput true and are
        /// written through ControlValueChanged by the event handlers, each of which checks Count
        /// before indexing.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;
        /// <summary>
        /// Line colour passed to every DrawBracket call. Changing it through LineColor rebuilds the
        /// cell images.
        /// </summary>
        private Color cLineColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RGBController.Line;

        // Controls
        [NonSerialized()] private ColorPresets mColorPresets;
        /// <summary>
        /// All five children are created in InitializeComponent. Dispose sets the rings, presets
        /// and bands back to null, and most members below dereference them without a null check.
        /// </summary>
        [NonSerialized()] private ColorBands mColorBands;
        [NonSerialized()] private ColorRing mColorRing;
        [NonSerialized()] private ColorRing mBrightnessRing;
        [NonSerialized()] private RadialSlider mTimeIntervalSlider;

        //---------------------------------------------------------------------
        // Event
        //---------------------------------------------------------------------
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        //---------------------------------------------------------------------
        // Properties
        //---------------------------------------------------------------------
        /// <summary>
        /// Parameter settings if the UI control was create from drag and drop of a connection item
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard
        {
            // Always null for this control.
            get { return null; }
        }

        /// <summary>
        /// Get or sets drawing mode.
        /// </summary>
        [ControlUserMode(ControlUserModes.RuntimeAndDesignTime)]
        [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        [Description("Get or sets drawing mode.")]
        [Category("Appearance")]
        public override SmoothingMode DrawingMode
        {
            get { return base.DrawingMode; }
            set
            {
                // Only a real change marks the caches stale. No Invalidate follows, so the new
                // smoothing mode appears at the next paint from any other cause.
                if (base.DrawingMode != value)
                {
                    mRedraw = true;

                    base.DrawingMode = value;
                }
            }
        }

        /// <summary>
        /// Get or sets the font of description.
        /// </summary>
        [ControlUserMode(ControlUserModes.RuntimeAndDesignTime)]
        [DefaultValueEx(typeof(Font), "RGBController.Font")]
        [Description("Get or sets the font of description.")]
        [Category("Appearance")]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // Marking mRedraw before Invalidate makes the coming paint rebuild every cell
                // caption with the new font, not just reuse the cached images.
                if (base.Font != value)
                {
                    mRedraw = true;
                    base.Font = value;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Get or sets the color of the font style.
        /// </summary>
        [ControlUserMode(ControlUserModes.DesignTimeOnly)]
        [DefaultValueEx(typeof(Color), "RGBController.ForeColor")]
        [Description("Get or sets the color of the font style.")]
        [Category("Appearance")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // Same pattern as Font: the captions are redrawn in the new colour on the forced
                // repaint.
                if (base.ForeColor != value)
                {
                    mRedraw = true;
                    base.ForeColor = value;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Get or sets the outline forecolor.
        /// </summary>
        [ControlUserMode(ControlUserModes.DesignTimeOnly)]
        [DefaultValueEx(typeof(Color), "RGBController.ForeColorOutline")]
        [Description("Get or sets the outline forecolor.")]
        [Category("Appearance")]
        public override Color ForeColorOutline
        {
            get { return base.ForeColorOutline; }
            set
            {
                // Marks the caches stale without Invalidate, so the outline colour shows on the
                // next paint.
                if (base.ForeColorOutline != value)
                {
                    mRedraw = true;
                    base.ForeColorOutline = value;
                }
            }
        }

        /// <summary>
        /// Get or sets the color of line.
        /// </summary>
        [ControlUserMode(ControlUserModes.DesignTimeOnly)]
        [DefaultValueEx(typeof(Color), "RGBController.Line")]
        [Description("Get or sets the color of line.")]
        [Category("Appearance")]
        public Color LineColor
        {
            get { return cLineColor; }
            set
            {
                // The bracket lines are baked into the cell images, so a change needs mRedraw as
                // well as Invalidate.
                if (cLineColor != value)
                {
                    cLineColor = value;
                    mRedraw = true;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Get or sets fill color.
        /// </summary>
        [ControlUserMode(ControlUserModes.DesignTimeOnly)]
        [DefaultValueEx(typeof(Color), "RGBController.PresetEmpty")]
        [Description("Get or sets fill color.")]
        [Category("Appearance")]
        public Color EmptyColor
        {
            // Returns Color.Empty while mColorPresets does not exist yet; otherwise the presets'
            // empty colour is the value reported.
            get { return mColorPresets == null ? Color.Empty : mColorPresets.EmptyColor; }
            set
            {
                // The comparison reads only the presets, but the value is written to both presets
                // and bands, so the two share one empty-slot fill.
                if (mColorPresets.EmptyColor != value)
                {
                    mColorPresets.EmptyColor = value;
                    mColorBands.EmptyColor = value;
                }
            }
        }

        /// <summary>
        /// Get or sets the glow effect of font style.
        /// </summary>
        [ControlUserMode(ControlUserModes.DesignTimeOnly)]
        [DefaultValue(typeof(Boolean), "False")]
        [Description("Get or sets the glow effect of font style.")]
        [Category("Appearance")]
        public override bool ShowGlow
        {
            // Glow is stored only on the time interval slider; the rings, presets and bands are
            // not affected. The getter reports false while the slider is null.
            get { return mTimeIntervalSlider == null ? false : mTimeIntervalSlider.ShowGlow; }
            set
            {
                if (mTimeIntervalSlider.ShowGlow != value)
                    mTimeIntervalSlider.ShowGlow = value;
            }
        }

        /// <summary>
        /// Get or sets if the event send on mouse move or only on mouse up.
        /// </summary>
        [ControlUserMode(ControlUserModes.RuntimeOnly)]
        [DefaultValue(typeof(bool), "false")]
        [Description("Get or sets if the event send on mouse move or only on mouse up.")]
        [Category("Behavior")]
        public bool SendEventOnMouseMove
        {
            get { return mSendEventOnMouseMove; }
            set
            {
                // Read by UpdateModeColor on every ring movement to decide whether to send values
                // before the drag ends.
                if (mSendEventOnMouseMove != value)
                    mSendEventOnMouseMove = value;
            }
        }

        /// <summary>
        /// Get or sets the maximum value of time interval.
        /// </summary>
        [ControlUserMode(ControlUserModes.RuntimeOnly)]
        [DefaultValue(typeof(float), "60")]
        [Description("Get or sets the maximum value of time interval.")]
        [Category("Data")]
        public float TimeIntervalMaximum
        {
            // Getter returns 0 while no slider exists. The setter caps the value at 99, so 120 is
            // stored as 99. The cap is applied after the change test, so a request of 120 while
            // the maximum is already 99 still writes 99.
            get { return mTimeIntervalSlider != null ? mTimeIntervalSlider.Maximum : 0; }
            set
            {
                if (mTimeIntervalSlider.Maximum != value)
                {
                    if (value > 99)
                        value = 99;

                    mTimeIntervalSlider.Maximum = value;
                }
            }
        }

        /// <summary>
        /// Get or sets the minimum value of time interval.
        /// </summary>
        [ControlUserMode(ControlUserModes.RuntimeOnly)]
        [DefaultValue(typeof(float), "1")]
        [Description("Get or sets the minimum value of time interval.")]
        [Category("Data")]
        public float TimeIntervalMinimum
        {
            // Getter returns 0 while no slider exists. The setter raises any value below 1 to 1,
            // for example 0 or -5 becomes 1.
            get { return mTimeIntervalSlider != null ? mTimeIntervalSlider.Minimum : 0; }
            set
            {
                if (mTimeIntervalSlider.Minimum != value)
                {
                    if (value < 1)
                        value = 1;

                    mTimeIntervalSlider.Minimum = value;
                }
            }
        }

        // Web
        /// <summary>
        /// Gets the web image.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web image.")]
        public Image WebImage
        {
            get
            {
                // Builds the composite on first request, so the image is available even before the
                // control has painted once.
                if (mWebImage == null)
                    CreateWebImage();

                return mWebImage;
            }
        }

        /// <summary>
        /// Gets the web image for random mode.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web image for random mode.")]
        public Image WebRandom
        {
            // Shared resource images from the skin drawing settings, not copies owned by this
            // control.
            get { return NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.GeneralImages.RGBControllerRandom; }
        }

        /// <summary>
        /// Gets the web image of active random mode.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web image of active random mode.")]
        public Image WebRandomActive
        {
            get { return NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.GeneralImages.RGBControllerRandomActive; }
        }

        /// <summary>
        /// Gets the web image for on mode.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web image for on mode.")]
        public Image WebOn
        {
            get { return NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.GeneralImages.RGBControllerOn; }
        }

        /// <summary>
        /// Gets the web image of active on mode.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web image of active on mode.")]
        public Image WebOnActive
        {
            get { return NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.GeneralImages.RGBControllerOnActive; }
        }

        /// <summary>
        /// Gets the web segment width.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web segment width.")]
        public Int32 WebSegmentWidth
        { 
            // Exposes the fixed cell size so consumers can place the five parts on the same grid
            // that OnResize and CreateWebImage use.
            get { return SegmentWidth; } 
        }

        /// <summary>
        /// Gets the web segment height.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web segment height.")]
        public Int32 WebSegmentHeight
        { 
            get { return SegmentHeight; } 
        }

        /// <summary>
        /// Gets the web color presets mask.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets mask.")]
        public Image WebColorPresetsMask
        {
            // Reads straight through to the preset control, so this and the following preset and
            // band properties require the children to exist.
            get { return mColorPresets.FrameMask; }
        }

        /// <summary>
        /// Gets the web color presets active frame.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets active frame.")]
        public Image WebColorPresetsActiveFrame
        {
            get { return mColorPresets.FrameActiveElement; }
        }

        /// <summary>
        /// Gets the web color presets mask element size.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets mask element size.")]
        public Size WebColorPresetsMaskElementSize
        {
            get { return mColorPresets.MaskElementSize; }
        }

        /// <summary>
        /// Gets the web color presets left margin.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets left margin.")]
        public Int32 WebColorPresetsLeftMargin
        {
            // Fixed layout numbers (margins 5, horizontal gap 12, vertical gap 15) reported to
            // consumers. They are not read anywhere in this control's own drawing.
            get { return 5; }
        }

        /// <summary>
        /// Gets the web color presets top margin.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets top margin.")]
        public Int32 WebColorPresetsTopMargin
        {
            get { return 5; }
        }

        /// <summary>
        /// Gets the web color presets horizonatl gap.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets horizonatl gap.")]
        public Int32 WebColorPresetsGapHorizontal
        {
            get { return 12; }
        }

        /// <summary>
        /// Gets the web color presets vertical gap.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets vertical gap.")]
        public Int32 WebColorPresetsGapVertical
        {
            get { return 15; }
        }

        /// <summary>
        /// Gets the web color presets rows.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets rows.")]
        public Int32 WebColorPresetsRows
        {
            // Rows and columns come from the preset control. Columns is set to 3 in
            // InitializeComponent, and Rows times Columns also sizes the array that SetValue
            // fills.
            get { return mColorPresets.Rows; }
        }

        /// <summary>
        /// Gets the web color presets columns.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets columns.")]
        public Int32 WebColorPresetsColumns
        {
            get { return mColorPresets.Columns; }
        }

        /// <summary>
        /// Gets the web color presets frame mask offset x.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets frame mask offset x.")]
        public Int32 WebColorPresetFrameOffsetX
        {
            // Fixed frame offset of 2 pixels on each axis, reported for consumers only.
            get { return 2; }
        }

        /// <summary>
        /// Gets the web color presets frame mask offset y.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets frame mask offset y.")]
        public Int32 WebColorPresetFrameOffsetY
        {
            get { return 2; }
        }

        /// <summary>
        /// Gets the web color bands mask.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color bands mask.")]
        public Image WebColorBandsMask
        {
            // Mask and active frame images come from the bands control itself, so they follow that
            // control's current skin state.
            get { return mColorBands.ColorBandsMask; }
        }

        /// <summary>
        /// Gets the web color bands active frame.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color bands active frame.")]
        public Image WebColorBandActiveFrame
        {
            get { return mColorBands.ColorBandActiveFrame; }
        }

        /// <summary>
        /// Gets the web color bands mask element size.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color bands mask element size.")]
        public Size WebColorBandsMaskElementSize
        {
            get { return mColorBands.MaskElementSize; }
        }

        /// <summary>
        /// Gets the web color bands left margin.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color bands left margin.")]
        public Int32 WebColorBandsLeftMargin
        {
            // Fixed band-layout numbers for consumers, with the same 5 and 15 values used for the
            // presets.
            get { return 5; }
        }

        /// <summary>
        /// Gets the web color bands top margin.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color bands top margin.")]
        public Int32 WebColorBandsTopMargin
        {
            get { return 5; }
        }

        /// <summary>
        /// Gets the web color bands vertical gap.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color bands vertical gap.")]
        public Int32 WebColorBandsGapVertical
        {
            get { return 15; }
        }

        /// <summary>
        /// Gets the web color ring position.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color ring position.")]
        public Point WebColorRingLocation
        {
            // Positions are those assigned in OnResize, so they change with the control's column
            // layout.
            get { return mColorRing.Location; }
        }

        /// <summary>
        /// Gets the web color ring image.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color ring image.")]
        public Image WebColorRing
        {
            get { return mColorRing.RingImage; }
        }

        /// <summary>
        /// Gets the web color brightness position.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color brightness position.")]
        public Point WebColorBrightnessLocation
        {
            get { return mBrightnessRing.Location; }
        }

        /// <summary>
        /// Gets the web color brightness image.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color brightness image.")]
        public Image WebColorBrightness
        {
            get { return mBrightnessRing.RingImage; }
        }

        /// <summary>
        /// Gets the web color presets position.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color presets position.")]
        public Point WebColorPresetsLocation
        {
            get { return mColorPresets.Location; }
        }

        /// <summary>
        /// Gets the web color bands position.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color bands position.")]
        public Point WebColorBandsLocation
        {
            get { return mColorBands.Location; }
        }

        /// <summary>
        /// Gets the web string of all controls.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web string of all controls.")]
        public NORREFENFormCtrls WebControls
        {
            // Exports only the time interval slider through XmlExport; the rings, presets and
            // bands are described by the other Web* properties instead.
            get { return NORREFEN.SelraTor.ScreenDesigner.Controls.XmlExport.CreateXMLControlsCollection(mTimeIntervalSlider); }
        }

        /// <summary>
        /// Gets the web color tracker image.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color tracker image.")]
        public Image WebColorTracker
        {
            // Returns the shared static images loaded once in the static constructor.
            get { return ImageTracker; }
        }

        /// <summary>
        /// Gets the web color band tracker image.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SerializationAttribute(SerializationMode.ReadOnly)]
        [Category("Appearance")]
        [Description("Gets the web color band tracker image.")]
        public Image WebColorBandTracker
        {
            get { return ImageBandTracker; }
        }

        //---------------------------------------------------------------------
        // Methods
        //---------------------------------------------------------------------
        /// <summary>
        /// Static constructor
        /// </summary>
        static RGBController()
        {
            // Runs once per process before the first use of the type, so every instance shares
            // these images and captions.
            ImageBandTracker = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RGBControllerBandTracker;
            ImageTracker = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Tracker;

            CaptionColor = global::ControlTexts.RGBControllerColor;
            CaptionBrightness = global::ControlTexts.RGBControllerBrightness;
            CaptionColorBand = global::ControlTexts.RGBControllerColorBand;
            CaptionColoring = global::ControlTexts.RGBControllerColoring;
            CaptionTimeInterval = global::ControlTexts.RGBControllerTimeInterval;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RGBController()
        {
            // This call is required by the Component Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Methods to refresh the skins from an higher control container
        /// </summary>
        /// <param name="sender">The object which trigger the refresh</param>
        /// <param name="e">empty</param>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // Drops only the composite. The per-cell caption images are reused on the next rebuild
            // unless mRedraw is also set.
            bool dok = (mWebImage != null);

            if (dok)
            {
                mWebImage.Dispose();
                mWebImage = null;
            }

            // The rings discard their own cached images so they redraw with the new skin.
            if (mColorRing != null)
            {
                mColorRing.ResetImages();
            }

            if (mBrightnessRing != null)
            {
                mBrightnessRing.ResetImages();
            }

            if (mColorPresets != null)
            {
                // Presets take the active and border colours from the current skin, then rebuild
                // their frame with them.
                mColorPresets.ActiveUserColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RGBController.Active;
                mColorPresets.FrameUserColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RGBController.BorderColor;

                mColorPresets.ReinitializeFrame();
            }

            if (mColorBands != null)
            {
                // Bands receive the same two skin colours through their fields, then rebuild their
                // background.
                mColorBands._activeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RGBController.Active;
                mColorBands._borderColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RGBController.BorderColor;

                mColorBands.ResetBackground();
            }

            // The base handler runs after the children have been updated.
            base.OnSkinChangeFinished(sender, e);
        }

        /// <summary>
        /// Sets the design and test mode
        /// </summary>
        /// <param name="isTestMode">If set to <c>true</c> [is test mode].</param>
        public void SetDesignAndTestMode(Boolean isTestMode)
        {
            // Only stores the flag; SetValue checks it on every call.
            if (mIsTestMode != isTestMode)
                mIsTestMode = isTestMode;
        }

        /// <summary>
        /// Sets the value of the control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        public void SetValue(object sender, SelraTorEventArgs e)
        {
            // Routes one incoming value by comparing e.ConnectionString, ignoring case, against
            // entries 0 to 6 in order; the first match wins and the rest are not checked. So if
            // two entries share a connection string, only the lower index is served. The Count
            // checks on each branch let a shorter, deserialized list work without indexing errors.
            string[] bands;
            string[] presets;
            HSLValue[] presetColors;
            string[] states;
            int i;

            bool brightnessActive;
            bool colorActive;
            int bandIndex;
            int presetIndex;
            int interval;

            Color c;

            // Nothing can match without connection entries.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
                return;

            // Stops when the value is absent for this control, or when test mode is on.
            if (!ConnectionPropertyExtension.HasValue(this, e) || mIsTestMode)
                return;

            // Entry 0 carries band images as Base64 texts joined by '@'. For example "X@Y@Z" sets
            // bands 0, 1 and 2; bands beyond the number of parts keep their current image.
            if (mConnectionProperties.Count > 0 && String.Compare(mConnectionProperties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Color bands
                bands = e.Value.ToString().Split('@');

                for (i = 0; i < bands.Length; i++)
                {
                    mColorBands.SetColorBand(i, NORREFEN.SelraTor.Data.Convert.Base64ToImage(bands[i]));
                }
            }
            else if (mConnectionProperties.Count > 1 && String.Compare(mConnectionProperties[1].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Color presets
                presetColors = new HSLValue[mColorPresets.Rows * mColorPresets.Columns];
                // Entry 1 carries preset HSL texts joined by '@'. The array holds Rows times
                // Columns slots, for example 3 by 3 gives 9. A tenth part is ignored, and with
                // only 4 parts slots 4 to 8 stay null.
                presets = e.Value.ToString().Split('@');

                for (i = 0; i < presets.Length; i++)
                {
                    if (i < presetColors.Length)
                        presetColors[i] = HSLValue.Parse(presets[i]);
                }

                // The whole array is written from slot 0, so slots missing from the text are
                // passed as null, not left as they were.
                mColorPresets.SetPresetColors(0, presetColors);
            }
            else if (mConnectionProperties.Count > 2 && String.Compare(mConnectionProperties[2].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Color band tracker
                if (e.Value is Byte || e.Value is Int16 || e.Value is Int32 || e.Value is Int64 || e.Value is Double)
                {
                    // Entry 2 is the band tracker position. Only whole-number or double values are
                    // accepted; the value goes through text, formatted and parsed in the same
                    // current culture.
                    mColorBands.TrackerPosition = Double.Parse(e.Value.ToString(), CultureInfo.CurrentCulture);
                }
            }
            else if (mConnectionProperties.Count > 3 && String.Compare(mConnectionProperties[3].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // All states in one
                states = e.Value.ToString().Split('|');

                // Entry 3 packs five fields separated by '|' in the order brightness active,
                // colour active, band index, preset index, interval, for example
                // "False|True|-1|2|30". A field count other than five, or any field that fails to
                // parse, discards the whole message.
                if (states.Length == 5 &&
                    Boolean.TryParse(states[0], out brightnessActive) &&
                    Boolean.TryParse(states[1], out colorActive) &&
                    Int32.TryParse(states[2], out bandIndex) &&
                    Int32.TryParse(states[3], out presetIndex) &&
                    Int32.TryParse(states[4], out interval))
                {
                    mColorRing.ActiveMode = colorActive;
                    mBrightnessRing.ActiveMode = brightnessActive;

                    mColorBands.SelectedColorBandIndex = bandIndex;
                    mColorPresets.SelectedPresetColorIndex = presetIndex;

                    // An active colour ring or a selected band (any index from 0) hides both ring
                    // trackers.
                    if (colorActive || bandIndex > -1)
                    {
                        mColorRing.HideTracker();
                        mBrightnessRing.HideTracker();
                    }

                    // The parsed interval is applied as a double to the slider.
                    mTimeIntervalSlider.SetValue((double)interval);
                }
            }
            else if (mConnectionProperties.Count > 4 && String.Compare(mConnectionProperties[4].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Hue
                if (!mValueSending && (e.Value is Byte || e.Value is Int16 || e.Value is Int32 || e.Value is Int64))
                {
                    // Entry 4 is hue, accepted only as an integer type. It is skipped while
                    // mValueSending is set, so an echo does not move the ring during a throttled
                    // drag.
                    mHue = Int32.Parse(e.Value.ToString(), CultureInfo.CurrentCulture);
                    mColorRing.SetValue(mHue);
                }

                // The mode colour is recomputed even when the value was skipped, using mHue and
                // the cached mBrightness.
                c = HSLValue.HSLToColor(new HSLValue(mHue, mBrightness));

                // A Color.Empty result leaves both rings' mode colour as it was.
                if (c != Color.Empty)
                {
                    mColorRing.ModeColor = c;
                    mBrightnessRing.ModeColor = c;
                }
            }
            else if (mConnectionProperties.Count > 5 && String.Compare(mConnectionProperties[5].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Brightness
                if (!mValueSending && (e.Value is Byte || e.Value is Int16 || e.Value is Int32 || e.Value is Int64 || e.Value is Double))
                {
                    // Entry 5 is brightness. Doubles are accepted here as well as integer types,
                    // and the value is skipped while mValueSending is set.
                    mBrightness = Double.Parse(e.Value.ToString(), CultureInfo.CurrentCulture);
                    mBrightnessRing.SetValue(mBrightness);
                }

                // mHue may be stale after user or preset changes to the ring, so it is resynced
                // from the ring first; a fractional ring value is truncated, for example 123.7
                // becomes 123.
                if (mHue != mColorRing.Value)
                    mHue = (int)mColorRing.Value;

                c = HSLValue.HSLToColor(new HSLValue(mHue, mBrightness));

                if (c != Color.Empty)
                {
                    mColorRing.ModeColor = c;
                    mBrightnessRing.ModeColor = c;
                }
            }
            else if (e.Value is Boolean && mConnectionProperties.Count > 6 && String.Compare(mConnectionProperties[6].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Enabled
                Enabled = (Boolean)e.Value;
            }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Returns every part to its empty state: presets and bands cleared, slider set to 0,
            // no band or preset selected, both rings inactive. The caches are then rebuilt on the
            // forced repaint.
            mColorPresets.ClearPresets();

            mColorBands.ClearBands();

            mTimeIntervalSlider.SetValue(0);

            mColorBands.SelectedColorBandIndex = -1;
            mColorPresets.SelectedPresetColorIndex = -1;

            mColorRing.ActiveMode = false;
            mBrightnessRing.ActiveMode = false;

            mRedraw = true;
            Invalidate();
        }

        #region Drag and Drop

        /// <summary>
        /// Gets or sets the connection properties.
        /// </summary>
        /// <value>The connection properties.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Category("Data")]
        public ConnectionPropertyCollection ConnectionProperties
        {
            // The getter fills in the default list when empty; the setter replaces the list
            // without adding defaults.
            get { return GetConnectionProperties(); }
            set { mConnectionProperties = value; }
        }

        /// <summary>
        /// Gets the connection properties.
        /// </summary>
        /// <returns></returns>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            // Creates the list on demand and, only when it is empty, adds the 15 default entries
            // in a fixed order. SetValue and the event handlers address entries by position, so
            // changing the order changes what each connection means.
            bool db;
            ConnectionProperty lProp;

            if (mConnectionProperties == null)
                mConnectionProperties = new ConnectionPropertyCollection();

            // A list that already has entries, for example from serialization, is returned as it
            // is, even if it is shorter than 15.
            db = mConnectionProperties.Count == 0;

            if (db)
            {
                // Entry 0: band images as '@'-joined Base64 text, read by SetValue. The
                // SupportedDataTypes initializer adds to the property's existing collection.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".ColorBands",
                    Description = "Color Bands",

                    IsInput = false,

                    SupportedDataTypes = { SelraTorDataType.Text }
                };

                mConnectionProperties.Add(lProp);

                // Entry 1: preset colours as '@'-joined HSL text, read by SetValue.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".ColorPresets",
                    Description = "Color Preset(s) in array format",

                    IsInput = false,

                    SupportedDataTypes = { SelraTorDataType.Text }
                };

                mConnectionProperties.Add(lProp);

                // Entry 2: band tracker position, read by SetValue.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".TrackerPosition",
                    Description = "Tracker Position",

                    IsInput = false,

                    SupportedDataTypes = { SelraTorDataType.Float8 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 3: the five '|'-separated state fields, read by SetValue.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".ColorBand",
                    Description = "Color Band(all information in one)",

                    IsInput = false,

                    SupportedDataTypes = { SelraTorDataType.Text }
                };

                mConnectionProperties.Add(lProp);

                // Entry 4: incoming hue, applied to the colour ring.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".Hue",
                    Description = "Color Ring Value",

                    IsInput = false,

                    SupportedDataTypes = { SelraTorDataType.Integer4 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 5: incoming brightness, applied to the brightness ring.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".Brightness",
                    Description = "Brightness Value",

                    IsInput = false,

                    SupportedDataTypes = { SelraTorDataType.Float8 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 6: incoming Boolean that sets Enabled.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".Enabled",
                    Description = "Enabled",

                    IsInput = false,

                    SupportedDataTypes = { SelraTorDataType.Boolean4 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 7, the first IsInput entry: colour ring pressed state, sent by
                // ColorRing_PressedStateChanged.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".RandomMode(Color)",
                    Description = "Random Mode",

                    IsInput = true,

                    SupportedDataTypes = { SelraTorDataType.Boolean4 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 8: brightness ring pressed state, sent by
                // BrightnessRing_PressedStateChanged.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".RandomMode(Brightness)",
                    Description = "Random Mode",

                    IsInput = true,

                    SupportedDataTypes = { SelraTorDataType.Boolean4 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 9: the same element name as entry 1 but marked IsInput. It receives the
                // serialized preset list when a preset is added.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".ColorPresets",
                    Description = "Color Preset(s) in array format",

                    IsInput = true,

                    SupportedDataTypes = { SelraTorDataType.Text }
                };

                mConnectionProperties.Add(lProp);

                // Entry 10: selected preset index, sent on preset selection.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".SelectedColorPresetIndex",
                    Description = "Selected Color Preset Index",

                    IsInput = true,

                    SupportedDataTypes = { SelraTorDataType.Integer4 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 11: selected band index, sent on band selection.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".SelectedColorBandIndex",
                    Description = "Selected Color Band Index",

                    IsInput = true,

                    SupportedDataTypes = { SelraTorDataType.Integer4 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 12: time interval, sent as a whole number when the slider changes.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".TimeInterval",

                    Description = "Time interval",

                    IsInput = true,

                    SupportedDataTypes = { SelraTorDataType.Integer4 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 13: hue sent from the colour ring, either on release or during throttled
                // dragging.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".Hue",
                    Description = "Color Ring Value",

                    IsInput = true,

                    SupportedDataTypes = { SelraTorDataType.Integer4 }
                };

                mConnectionProperties.Add(lProp);

                // Entry 14: brightness sent from the brightness ring. UpdateModeColor requires
                // this last entry to exist before it sends anything.
                lProp = new ConnectionProperty
                {
                    ConnectionString = String.Empty,

                    ControlElement = GetType().Name + ".Brightness",
                    Description = "Brightness Value",

                    IsInput = true,

                    SupportedDataTypes = { SelraTorDataType.Float8 }
                };

                mConnectionProperties.Add(lProp);
            }

            // The same instance is returned every time, so callers edit the control's own list.
            return mConnectionProperties;
        }

        /// <summary>
        /// Clears the connections.
        /// </summary>
        public void ClearConnections()
        {
            // Delegates to the collection's static helper for the current list, which may still be
            // null if GetConnectionProperties was never called.
            NORREFEN.SelraTor.ScreenDesigner.DragDrop.ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }

        /// <summary>
        /// Sets the connection parameters.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="dragDropItem">The drag drop item.</param>
        public void SetConnectionParameters(NORREFEN.SelraTor.ScreenDesigner.DragDrop.ConnectionProperty property, NORREFEN.SelraTor.ScreenDesigner.DragDrop.DragDropItem dragDropItem)
        {
            // now set some Default settings from drag and drop
            if (property != null)
            {
                // Parameters are copied only when both the property and the dragged item are
                // present; otherwise nothing changes.
                if (dragDropItem != null)
                    property.SetParameters(dragDropItem);
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// OnResize
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            // Arranges the children on the cell grid by how many 180-pixel columns fit. For
            // example Width 400 gives 2 columns, so 3 rows and Height 546; Width 900 gives 5
            // columns and one row.
            int columns;
            int rows;

            bool singleRow;

            // A width below one cell is raised to one cell, so the column count is never zero.
            if (Width < SegmentWidth)
                Width = SegmentWidth;

            // The hue ring always occupies the top-left cell.
            mColorRing.Location = new Point(15, 38);

            // Integer division drops a partial column, for example 539 / 180 = 2.
            columns = (Width / SegmentWidth);
            rows = 1;

            switch (columns)
            {
                // Child x positions follow the grid as 15 plus n times 180 (15, 195, 375, 555,
                // 735), and y positions add 182 per row. They match where CreateWebImage places
                // each caption cell.
                case 1:
                    rows = 5;
                    mBrightnessRing.Location = new Point(15, 220);
                    mColorPresets.Location = new Point(15, 400);
                    mColorBands.Location = new Point(15, 582);
                    mTimeIntervalSlider.Location = new Point(15, 770);
                    break;

                case 2:
                    rows = 3;
                    mBrightnessRing.Location = new Point(195, 38);
                    mColorPresets.Location = new Point(15, 218);
                    mColorBands.Location = new Point(195, 218);
                    mTimeIntervalSlider.Location = new Point(15, 406);
                    break;

                case 3:
                    rows = 2;
                    mBrightnessRing.Location = new Point(195, 38);
                    mColorPresets.Location = new Point(375, 36);
                    mColorBands.Location = new Point(15, 218);
                    mTimeIntervalSlider.Location = new Point(195, 224);
                    break;

                case 4:
                    rows = 2;
                    mBrightnessRing.Location = new Point(195, 38);
                    mColorPresets.Location = new Point(375, 36);
                    mColorBands.Location = new Point(555, 36);
                    mTimeIntervalSlider.Location = new Point(15, 224);
                    break;

                case 5:
                    rows = 1;
                    mBrightnessRing.Location = new Point(195, 38);
                    mColorPresets.Location = new Point(375, 36);
                    mColorBands.Location = new Point(555, 36);
                    mTimeIntervalSlider.Location = new Point(735, 42);
                    break;

                // Six or more columns (Width of 1080 or more) set Width to 900. In this pass rows
                // stays 1, so Height is not changed and the children are not moved.
                default:
                    Width = 900;
                    break;
            }

            // In the one-row layout the height is left to the caller; in every other layout it is
            // forced to fit the rows exactly.
            singleRow = (rows == 1);

            if (!singleRow)
                Height = (rows * SegmentHeight);

            // Cell positions in the composite depend on Width, so the composite must be rebuilt
            // after any resize.
            mRedraw = true;

            base.OnResize(e);
        }

        /// <summary>
        ///    OnEnabledChanged
        /// </summary>
        /// <param name="e">
        ///    An EventArgs that contains the event data.
        /// </param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Only in design mode does an enable change force a rebuild and repaint here, so the
            // greyed composite appears in the designer at once.
            if (DesignMode)
            {
                mRedraw = true;

                Invalidate();
            }

            base.OnEnabledChanged(e);
        }

        /// <summary>
        ///    OnPaint
        /// </summary>
        /// <param name="e">
        ///    An EventArgs that contains the event data.
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // A zero-sized control is skipped because a Bitmap cannot be created with a zero
            // dimension.
            if (Width > 0 && Height > 0)
            {
                // Rebuilds when the composite is missing or stale, for example after a resize or a
                // font change.
                if (mWebImage == null || mRedraw)
                    CreateWebImage();

                if (mWebImage != null)
                {
                    // The composite is drawn at its own pixel size from the top-left, not
                    // stretched to the current client area.
                    e.Graphics.DrawImage(mWebImage, 0, 0, mWebImage.Width, mWebImage.Height);
                }

                // Cleared only after a possible rebuild, so every cell image rebuilt in this pass
                // is reused by later paints until something marks them stale again.
                mRedraw = false;
            }
        }

        /// <summary>
        /// Releases the used resources.
        /// </summary>
        /// <param name="disposing">True to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Runs the cleanup once, and only for explicit disposal. Cached images and the rings,
            // presets and bands are disposed and set to null.
            if (!IsDisposed && disposing)
            {
                if (mWebImage != null)
                {
                    mWebImage.Dispose();
                    mWebImage = null;
                }

                if (mColorImage != null)
                {
                    mColorImage.Dispose();
                    mColorImage = null;
                }

                if (mBrightnessImage != null)
                {
                    mBrightnessImage.Dispose();
                    mBrightnessImage = null;
                }

                if (mColorBandImage != null)
                {
                    mColorBandImage.Dispose();
                    mColorBandImage = null;
                }

                if (mColoringImage != null)
                {
                    mColoringImage.Dispose();
                    mColoringImage = null;
                }

                if (mTimeIntervalImage != null)
                {
                    mTimeIntervalImage.Dispose();
                    mTimeIntervalImage = null;
                }

                if (mColorRing != null)
                {
                    mColorRing.Dispose();
                    mColorRing = null;
                }

                if (mBrightnessRing != null)
                {
                    mBrightnessRing.Dispose();
                    mBrightnessRing = null;
                }

                if (mColorPresets != null)
                {
                    mColorPresets.Dispose();
                    mColorPresets = null;
                }

                if (mColorBands != null)
                {
                    mColorBands.Dispose();
                    mColorBands = null;
                }

                // Removing all subscribers stops later child events from reaching outside
                // handlers.
                ControlValueChanged = null;
            }

            // The base class disposes its own resources after this control's resources are
            // released.
            base.Dispose(disposing);
        }
        #endregion

        //---------------------------------------------------------------------
        // Support
        //---------------------------------------------------------------------
        // Methods
        private void CreateWebImage()
        {
            // Composes the background by placing the five caption cells in reading order and
            // wrapping with GetNextSegmentLocation. At Width 360: colour (0,0), brightness
            // (180,0), presets wrap to (0,182), bands (180,182), time interval wraps to (0,364),
            // matching the two-column child layout.
            Point location;

            // Releases the previous composite before a new one replaces it.
            bool xx = (mWebImage != null);

            if (xx)
            {
                mWebImage.Dispose();
            }

            // The composite always matches the control's current size.
            mWebImage = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

            using (Graphics g = Graphics.FromImage(mWebImage))
            {
                // Color
                if (mColorImage == null || mRedraw)
                    CreateColorImage();

                // The colour caption always goes to the origin cell.
                if (mColorImage != null)
                    g.DrawImage(mColorImage, 0, 0, mColorImage.Width, mColorImage.Height);

                // Brightness
                location = GetNextSegmentLocation(new Point(SegmentWidth, 0));

                if (mBrightnessImage == null || mRedraw)
                    CreateBrightnessImage();

                if (mBrightnessImage != null)
                    g.DrawImage(mBrightnessImage, location.X, location.Y, mBrightnessImage.Width, mBrightnessImage.Height);

                location.X += SegmentWidth;
                location = GetNextSegmentLocation(location);

                // Color presets
                if (mColoringImage == null || mRedraw)
                    CreateColoringImage();

                if (mColoringImage != null)
                    g.DrawImage(mColoringImage, location.X, location.Y, mColoringImage.Width, mColoringImage.Height);

                location.X += SegmentWidth;
                location = GetNextSegmentLocation(location);

                // Color bands
                if (mColorBandImage == null || mRedraw)
                    CreateColorBandImage();

                if (mColorBandImage != null)
                    g.DrawImage(mColorBandImage, location.X, location.Y, mColorBandImage.Width, mColorBandImage.Height);

                location.X += SegmentWidth;
                location = GetNextSegmentLocation(location);

                // Time interval
                if (mTimeIntervalImage == null || mRedraw)
                    CreateTimeIntervalImage();

                if (mTimeIntervalImage != null)
                    g.DrawImage(mTimeIntervalImage, location.X, location.Y, mTimeIntervalImage.Width, mTimeIntervalImage.Height);
            }

            // A disabled control stores the greyed version returned by Drawing.GetImageDisabled as
            // the composite.
            if (!Enabled)
                mWebImage = Drawing.GetImageDisabled(mWebImage);
        }

        /// <summary>
        /// Moves to the next row when a cell starting at bl would cross the right edge. With Width
        /// 540, (540,0) becomes (0,182); with Width 900, (720,0) stays, since 720 + 180 is not
        /// greater than 900.
        /// </summary>
        private Point GetNextSegmentLocation(Point bl)
        {
            Point location;

            // Strictly greater, so a cell ending exactly on the right edge stays on the current
            // row.
            bool xx = ((bl.X + SegmentWidth) > this.Width);

            if (xx)
            {
                bl.X = 0;
                bl.Y += SegmentHeight;
            }

            location = bl;

            return location;
        }

        /// <summary>
        /// Draws the colour caption bracket into a fresh cell bitmap, using the shorter bracket
        /// height and the current font, colours, line colour and smoothing mode.
        /// </summary>
        private void CreateColorImage()
        {
            bool xx = (mColorImage != null);

            if (xx)
            {
                mColorImage.Dispose();
            }

            mColorImage = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);

            using (Graphics g = Graphics.FromImage(mColorImage))
            {
                // Anti-aliased text and high-quality pixel offset apply to every caption cell.
                // Smoothing follows the DrawingMode property, which is why changing it marks the
                // caches stale.
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.SmoothingMode = DrawingMode;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                Drawing.DrawBracket(g, CaptionColor, Font, ForeColor, ForeColorOutline, new Rectangle(0, 0, SegmentWidth, BracketHeightRadialSliders), cLineColor, 9, false);
            }
        }

        /// <summary>
        /// Same drawing as the colour cell but with the brightness caption.
        /// </summary>
        private void CreateBrightnessImage()
        {
            bool xx = (mBrightnessImage != null);

            if (xx)
            {
                mBrightnessImage.Dispose();
            }

            mBrightnessImage = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);

            using (Graphics g = Graphics.FromImage(mBrightnessImage))
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.SmoothingMode = DrawingMode;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                Drawing.DrawBracket(g, CaptionBrightness, Font, ForeColor, ForeColorOutline, new Rectangle(0, 0, SegmentWidth, BracketHeightRadialSliders), cLineColor, 9, false);
            }
        }

        /// <summary>
        /// Band caption cell, drawn with the taller bracket height and the DrawBracket overload
        /// that takes one extra argument.
        /// </summary>
        private void CreateColorBandImage()
        {
            bool xx = (mColorBandImage != null);

            if (xx)
            {
                mColorBandImage.Dispose();
            }

            mColorBandImage = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(mColorBandImage))
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.SmoothingMode = DrawingMode;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                Drawing.DrawBracket(g, CaptionColorBand, Font, ForeColor, ForeColorOutline, new Rectangle(0, 0, SegmentWidth, BracketHeightPresets), cLineColor, 9, 3, false);
            }
        }

        /// <summary>
        /// Caption for the preset cell, which CreateWebImage draws third, in the cell where the
        /// presets sit.
        /// </summary>
        private void CreateColoringImage()
        {
            bool xx = (mColoringImage != null);

            if (xx)
            {
                mColoringImage.Dispose();
            }

            mColoringImage = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(mColoringImage))
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.SmoothingMode = DrawingMode;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                Drawing.DrawBracket(g, CaptionColoring, Font, ForeColor, ForeColorOutline, new Rectangle(0, 0, SegmentWidth, BracketHeightPresets), cLineColor, 9, 3, false);
            }
        }

        /// <summary>
        /// Time interval caption cell, drawn with the shorter bracket height like the two rings.
        /// </summary>
        private void CreateTimeIntervalImage()
        {
            bool xx;

            xx = (mTimeIntervalImage != null);

            if (xx)
            {
                mTimeIntervalImage.Dispose();
            }

            mTimeIntervalImage = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);

            using (Graphics g = Graphics.FromImage(mTimeIntervalImage))
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.SmoothingMode = DrawingMode;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                Drawing.DrawBracket(g, CaptionTimeInterval, Font, ForeColor, ForeColorOutline, new Rectangle(0, 0, SegmentWidth, BracketHeightRadialSliders), cLineColor, 9, false);
            }
        }

        /// <summary>
        /// Sends the newly selected band index as a long through entry 11. It sends only when the
        /// list has at least 12 entries, that entry has a connection string and someone is
        /// subscribed.
        /// </summary>
        private void ColorBands_SelectedColorBandChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            // New Value in ConnectionProperties
            if (mConnectionProperties != null)
            {
                if (mConnectionProperties.Count >= 12)
                {
                    if (!String.IsNullOrWhiteSpace(mConnectionProperties[11].ConnectionString))
                    {
                        if (ControlValueChanged != null)
                            ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[11].ConnectionString, (long)e.NewIndex));
                    }
                }
            }
        }

        /// <summary>
        /// Loads the chosen preset's hue and brightness into the two rings, then sends the index
        /// through entry 10. When the slot is empty (null), the rings keep their values but the
        /// index is still sent.
        /// </summary>
        private void ColorPresets_SelectedPresetColorChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            HSLValue v;

            bool ce;

            // New Value in ConnectionProperties
            if (mConnectionProperties != null)
            {
                if (mConnectionProperties.Count >= 11)
                {
                    v = mColorPresets.GetPresetColor(e.NewIndex);
                    ce = v != null;

                    if (ce)
                    {
                        mColorRing.Value = v.Hue;
                        mBrightnessRing.Value = v.Brightness;
                    }

                    if (!String.IsNullOrWhiteSpace(mConnectionProperties[10].ConnectionString))
                    {
                        if (ControlValueChanged != null)
                            ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[10].ConnectionString, (long)e.NewIndex));
                    }
                }
            }
        }

        private void ColorPresets_PresetColorAdded(object sender, AddPresetColorEventArgs e)
        {
            HSLValue[] colorArray;
            string val;

            Int32 r;
            HSLValue color;

            // New Value in ConnectionProperties
            if (mConnectionProperties != null && mConnectionProperties.Count >= 10 && ControlValueChanged != null)
            {
                if (!String.IsNullOrWhiteSpace(mConnectionProperties[9].ConnectionString))
                {
                    // The hue is truncated to a whole number before storing, for example 200.9
                    // becomes 200.
                    int sel_color = (Int32)mColorRing.Value;
                    mColorPresets.SetPresetColor(e.PresetIndex, new HSLValue(sel_color, mBrightnessRing.Value));

                    colorArray = mColorPresets.GetPresetColors();
                    val = string.Empty;

                    if (colorArray != null)
                    {
                        for (r = 0; r < colorArray.Length; r++)
                        {
                            color = colorArray[r];

                            if (color != null)
                                val += color.ToString() + "@";
                            else
                                val += "@";
                        }

                        // Removes the trailing separator added after the last slot; an empty array
                        // leaves val as empty text.
                        if (val.Length > 0)
                        {
                            val = val.Substring(0, val.Length - 1);
                        }
                    }

                    // The full list is sent, not only the slot that was added.
                    ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[9].ConnectionString, val));
                }
            }
        }

        /// <summary>
        /// The end of a hue change clears mValueSending, so SetValue applies incoming hue and
        /// brightness again. The final hue is sent through entry 13 as a truncated long.
        /// </summary>
        private void ColorRing_ValueChanged(object sender, Double e)
        {
            mValueSending = false;

            if (mConnectionProperties != null && mConnectionProperties.Count >= 14)
            {
                if (!String.IsNullOrWhiteSpace(mConnectionProperties[13].ConnectionString))
                {
                    if (ControlValueChanged != null)
                        ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[13].ConnectionString, (long)e));
                }
            }
        }

        /// <summary>
        /// Also clears mValueSending; the brightness is sent through entry 14 as a double without
        /// rounding.
        /// </summary>
        private void BrightnessRing_ValueChanged(object sender, Double brightness)
        {
            mValueSending = false;

            if (mConnectionProperties != null && mConnectionProperties.Count >= 15)
            {
                if (!String.IsNullOrWhiteSpace(mConnectionProperties[14].ConnectionString))
                {
                    if (ControlValueChanged != null)
                        ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[14].ConnectionString, brightness));
                }
            }
        }

        /// <summary>
        /// Both rings' in-progress changes share UpdateModeColor, so the mode colour tracks either
        /// ring while it moves.
        /// </summary>
        private void ColorRing_ValueChanging(object sender, Double e)
        {
            UpdateModeColor();
        }

        private void BrightnessRing_ValueChanging(object sender, Double e)
        {
            UpdateModeColor();
        }

        /// <summary>
        /// Recomputes the shared mode colour from both rings' current values and, when sending
        /// during drags is on, sends hue and brightness at most once per 100 ms. For example,
        /// changes at 0, 60 and 120 ms send at 0 and 120 only.
        /// </summary>
        private void UpdateModeColor()
        {
            Color c;
            DateTime now;

            c = HSLValue.HSLToColor(new HSLValue((Int32)mColorRing.Value, mBrightnessRing.Value));

            if (c != Color.Empty)
            {
                // Change ColorRing and ColorRing mode color (selection 'inside' color)
                mColorRing.ModeColor = c;
                mBrightnessRing.ModeColor = c;
            }

            // With sending during drags off, only the colour updates here; the values go out later
            // through the ValueChanged handlers.
            if (mSendEventOnMouseMove)
            {
                now = DateTime.Now;

                if (now.Subtract(mLastSendTime).TotalMilliseconds >= 100)
                {
                    // The send time is taken again instead of reusing now, so the 100 ms window
                    // starts after the check.
                    mLastSendTime = DateTime.Now;

                    if (mConnectionProperties != null && mConnectionProperties.Count >= 15 && ControlValueChanged != null)
                    {
                        // Set before the sends and left set until a ValueChanged handler clears
                        // it, so echoes arriving during the drag are ignored by SetValue.
                        mValueSending = true;

                        if (!String.IsNullOrWhiteSpace(mConnectionProperties[13].ConnectionString))
                            ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[13].ConnectionString, (long)mColorRing.Value));

                        if (!String.IsNullOrWhiteSpace(mConnectionProperties[14].ConnectionString))
                            ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[14].ConnectionString, mBrightnessRing.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Sends the pressed state through entry 7 only when it differs from the ring's current
        /// ActiveMode, so pressing an already active ring sends nothing.
        /// </summary>
        private void ColorRing_PressedStateChanged(object sender, Boolean e)
        {
            if (mConnectionProperties != null && mConnectionProperties.Count >= 8)
            {
                if (!String.IsNullOrWhiteSpace(mConnectionProperties[7].ConnectionString) && mColorRing.ActiveMode != e)
                {
                    if (ControlValueChanged != null)
                        ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[7].ConnectionString, e));
                }
            }
        }

        /// <summary>
        /// Same rule for the brightness ring through entry 8.
        /// </summary>
        private void BrightnessRing_PressedStateChanged(object sender, Boolean e)
        {
            if (mConnectionProperties != null && mConnectionProperties.Count >= 9)
            {
                if (!String.IsNullOrWhiteSpace(mConnectionProperties[8].ConnectionString) && mBrightnessRing.ActiveMode != e)
                {
                    if (ControlValueChanged != null)
                        ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[8].ConnectionString, e));
                }
            }
        }

        /// <summary>
        /// Both rings subscribe to this handler, so a tracker shown or hidden on either ring is
        /// shown or hidden on both.
        /// </summary>
        private void Ring_TrackerStateChanged(object sender, Boolean e)
        {
            mColorRing.ShowTracker = e;
            mBrightnessRing.ShowTracker = e;
        }

        /// <summary>
        /// The interval is sent through entry 12 with the fraction dropped, for example 12.8 is
        /// sent as 12.
        /// </summary>
        private void TimeIntervalSlider_ValueChanged(object sender, Double e)
        {
            if (mConnectionProperties != null && mConnectionProperties.Count >= 13)
            {
                if (!String.IsNullOrWhiteSpace(mConnectionProperties[12].ConnectionString))
                {
                    if (ControlValueChanged != null)
                        ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[12].ConnectionString, (long)e));
                }
            }
        }

        /// <summary>
        /// Creates the five children, sets their defaults and wires their events. Hue uses a 0 to
        /// 360 scale starting at 360, brightness a 0 to 1 scale starting at 0.5, and the interval
        /// runs from 1 to 60. The starting Size of 900 by one cell height is the five-column,
        /// one-row layout. OnResize replaces the positions set here whenever the control resizes.
        /// </summary>
        private void InitializeComponent()
        {
            mBrightnessRing = new ColorRing();
            mColorRing = new ColorRing();
            mColorBands = new ColorBands();
            mColorPresets = new ColorPresets();
            mTimeIntervalSlider = new RadialSlider();

            this.SuspendLayout();
            // 
            // mColorBands
            // 
            mColorBands.EmptyColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RGBController.PresetEmpty;
            mColorBands.Location = new System.Drawing.Point(319, 22);
            mColorBands.Name = "mColorBands";
            mColorBands.Size = new System.Drawing.Size(128, 131);
            mColorBands.TabIndex = 1;
            mColorBands.SelectedColorBandChanged += new System.EventHandler<SelectedIndexChangedEventArgs>(ColorBands_SelectedColorBandChanged);
            mColorBands.SelectedColorBandIndex = -1;
            mColorBands.TrackerPosition = -1D;
            // 
            // mColorPresets
            // 
            mColorPresets.Columns = 3;
            mColorPresets.EmptyColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RGBController.PresetEmpty;
            mColorPresets.Location = new System.Drawing.Point(478, 22);
            mColorPresets.Name = "mColorPresets";
            mColorPresets.SelectedPresetColorIndex = -1;
            mColorPresets.Size = new System.Drawing.Size(127, 128);
            mColorPresets.TabIndex = 0;
            mColorPresets.SelectedPresetColorChanged += new System.EventHandler<SelectedIndexChangedEventArgs>(ColorPresets_SelectedPresetColorChanged);
            mColorPresets.PresetColorAdded += new System.EventHandler<AddPresetColorEventArgs>(ColorPresets_PresetColorAdded);
            // 
            // mColorRing
            // 
            mColorRing.Location = new System.Drawing.Point(19, 22);
            mColorRing.Maximum = 360f;
            mColorRing.Name = "mColorRing";
            mColorRing.Size = new System.Drawing.Size(124, 124);
            mColorRing.TabIndex = 2;
            mColorRing.Value = 360D;
            mColorRing.ValueChanged += new System.EventHandler<double>(ColorRing_ValueChanged);
            mColorRing.ValueChanging += new System.EventHandler<double>(ColorRing_ValueChanging);
            mColorRing.PressedStateChanged += new System.EventHandler<bool>(ColorRing_PressedStateChanged);
            mColorRing.TrackerStateChanged += new System.EventHandler<bool>(Ring_TrackerStateChanged);
            // 
            // mBrightnessRing
            // 
            mBrightnessRing.ColorRingType = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums.ColorRingType.Brightness;
            mBrightnessRing.Location = new System.Drawing.Point(153, 22);
            mBrightnessRing.Maximum = 1f;
            mBrightnessRing.Name = "mBrightnessRing";
            mBrightnessRing.Size = new System.Drawing.Size(124, 124);
            mBrightnessRing.TabIndex = 3;
            mBrightnessRing.Value = 0.5;
            mBrightnessRing.ValueChanged += new System.EventHandler<double>(BrightnessRing_ValueChanged);
            mBrightnessRing.ValueChanging += new System.EventHandler<double>(BrightnessRing_ValueChanging);
            mBrightnessRing.PressedStateChanged += new System.EventHandler<bool>(BrightnessRing_PressedStateChanged);
            mBrightnessRing.TrackerStateChanged += new System.EventHandler<bool>(Ring_TrackerStateChanged);
            // 
            // mTimeIntervalSlider
            // 
            mTimeIntervalSlider.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            mTimeIntervalSlider.Caption = "Interval";
            mTimeIntervalSlider.Degrees = 360;
            mTimeIntervalSlider.Location = new System.Drawing.Point(631, 22);
            mTimeIntervalSlider.Maximum = 60f;
            mTimeIntervalSlider.Minimum = 1f;
            mTimeIntervalSlider.Mode = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums.RadialSliderModes.Value;
            mTimeIntervalSlider.Name = "mTimeIntervalSlider";
            mTimeIntervalSlider.Size = new System.Drawing.Size(124, 124);
            mTimeIntervalSlider.TabIndex = 4;
            mTimeIntervalSlider.ValueChanged += new System.EventHandler<double>(TimeIntervalSlider_ValueChanged);
            // 
            // RGBController
            // 
            this.Controls.Add(mTimeIntervalSlider);
            this.Controls.Add(mColorPresets);
            this.Controls.Add(mColorBands);
            this.Controls.Add(mBrightnessRing);
            this.Controls.Add(mColorRing);
            this.Font = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.FontRegular;
            this.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.ForeColor;
            this.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.ForeColorOutline;
            this.Name = "RGBController";
            this.Size = new System.Drawing.Size(900, SegmentHeight);
            this.ResumeLayout(false);
        }
    }
}
