using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.ScreenDesigner;
using NORREFEN.SelraTor.ScreenDesigner.Controls;


namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    ///     Provides an analog temperature control.
    /// </summary>
    public partial class TemperatureEx : BaseSkinControl, IControlInterface, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the web clock image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web clock image.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Image WebClock
        {
            get
            {
                // Each call allocates a new bitmap; the caller owns it and must dispose it, since
                // nothing here keeps a reference. Premultiplied ARGB is used because it is the
                // fast format for GDI+ drawing.
                var webClock = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);
                // The graphics object is disposed before the bitmap is returned, so all drawing is
                // finished by the time the caller sees the image. Passing false renders the
                // inactive state.
                using (var g = Graphics.FromImage(webClock)) DrawTimeSwitchIcon(g, false);
                return webClock;
            }
        }

        /// <summary>
        /// Gets the web clock active image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web clock active image.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Image WebClockActive
        {
            get
            {
                // This is the same as WebClock except that the active state is rendered. The
                // caller owns and must dispose the returned bitmap.
                var webClock = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);
                using (var g = Graphics.FromImage(webClock)) DrawTimeSwitchIcon(g, true);
                return webClock;
            }
        }

        /// <summary>
        /// Gets the web arrow up image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow up image.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Image WebArrowUp
        {
            get
            {
                // The source arrow image is disposed as soon as the substitution returns, so the
                // returned image must not depend on it. Every pixel of the Replace colour is
                // swapped for the Inactive colour.
                using (var image = DrawingSettings.GeneralImages.ArrowUp)
                    return Drawing.GetColorSubstitution(image, DrawingSettings.General.Replace, DrawingSettings.TemperatureEx.Inactive, false);
            }
        }

        /// <summary>
        /// Gets the web arrow up active image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow up active image.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Image WebArrowUpActive
        {
            get
            {
                // This is the same as WebArrowUp but substitutes the Active colour, giving the
                // highlighted variant of the up arrow.
                using (var image = DrawingSettings.GeneralImages.ArrowUp)
                    return Drawing.GetColorSubstitution(image, DrawingSettings.General.Replace, DrawingSettings.TemperatureEx.Active, false);
            }
        }

        /// <summary>
        /// Gets the web arrow down image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow down image.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Image WebArrowDown
        {
            get
            {
                // The down arrow uses the same Replace-to-Inactive colour swap as the up arrow, so
                // both arrows share one key colour.
                using (var image = DrawingSettings.GeneralImages.ArrowDown)
                    return Drawing.GetColorSubstitution(image, DrawingSettings.General.Replace, DrawingSettings.TemperatureEx.Inactive, false);
            }
        }

        /// <summary>
        /// Gets the web arrow down active image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow down active image.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Image WebArrowDownActive
        {
            get
            {
                // The Active colour is substituted into the down arrow so that it matches
                // WebArrowUpActive.
                using (var image = DrawingSettings.GeneralImages.ArrowDown)
                    return Drawing.GetColorSubstitution(image, DrawingSettings.General.Replace, DrawingSettings.TemperatureEx.Active, false);
            }
        }

        /// <summary>
        /// Gets the web arrow up location.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow up location.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Point WebArrowUpLocation => new Point (110, 30);
        
        /// <summary>
        /// Gets the web arrow down location.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow down location.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Point WebArrowDownLocation => new Point (110, 32 + NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Height);
        
        /// <summary>
        /// Gets the web color of active mode.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        [Category("Appearance")]
        [Description("Gets the web color of active mode.")]
        public Color WebColorActive => DrawingSettings.TemperatureEx.ForeColorActive;
        
        /// <summary>
        /// Gets the web color for cooling.
        /// </summary>
        [Description("Gets the web color of cooling mode.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        [Category("Appearance")]
        public Color WebColorCooling => DrawingSettings.Miscellaneous.Cooling;

        /// <summary>
        /// Gets the web color of heating.
        /// </summary>
        [Description("Gets the web color of heating mode.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        [Category("Appearance")]
        public Color WebColorHeating => DrawingSettings.Miscellaneous.Heating;
        
        /// <summary>
        /// Gets the web color of the outine.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web color of active outline.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Color WebColorOutlineActive => DrawingSettings.TemperatureEx.ForeColorOutlineActive;

        /// <summary>
        ///     Gets the web font of temperature.
        /// </summary>
        /// <value>The web font temperature.</value>
        [Category("Appearance")]
        [Description("Gets the web font of temperature.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Font WebFontTemperature => DrawingSettings.TemperatureEx.FontNumber;
        
        /// <summary>
        ///     Gets the web unit.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web unit.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public string WebTemperatureUnit => Module.GetLocalizedString(nameof(@ControlsStandard.TemperatureEx.WebTemperatureUnit));

        /// <summary>
        ///     Gets the web rectangle of current temperature.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web rectangle of current temperature.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Rectangle WebRectangleTemperatureCurrent => new Rectangle(rCurrentTemperature.Left + Drawing.NumberRectangle.X, Drawing.NumberRectangle.Top, Drawing.NumberRectangle.Width, Drawing.NumberRectangle.Height);

        /// <summary>
        ///     Gets the web rectangle of target temperature.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web rectangle of target temperature.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public Rectangle WebRectangleTemperatureTarget => new Rectangle(rTargetTemperature.Left + Drawing.NumberRectangle.X, rTargetTemperature.Top + Drawing.NumberRectangle.Top, Drawing.NumberRectangle.Width, Drawing.NumberRectangle.Height);

        /// <summary>
        /// Gets the web controls collection.
        /// </summary>
        /// <value>The web controls.</value>
        [Category("Appearance")]
        [Description("Gets the web controls collection.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Export)]
        public NORREFENFormCtrls WebControls => mEnabledPopup ? XmlExport.CreateXMLControlsCollection(PopupInstance, nameof(PopupInstance)) : null;

        #endregion Properties
        #region Private Members
        
        /// <summary>
        /// Represents the global variable for the current String Value.
        /// </summary>
        [NonSerialized]
        string mValue = string.Empty;

        /// <summary>
        /// When set, the background is redrawn on the next paint. It starts true so that the first
        /// paint draws everything.
        /// </summary>
        [NonSerialized]
        bool mRedrawBackground = true;

        /// <summary>
        /// When set, the scale is redrawn on the next paint; like the other redraw flags, it starts
        /// true.
        /// </summary>
        [NonSerialized]
        bool mRedrawScale = true;

        /// <summary>
        /// When set, the current temperature area is redrawn on the next paint.
        /// </summary>
        [NonSerialized]
        bool mRedrawCurrent = true;

        /// <summary>
        /// When set, the target temperature area is redrawn on the next paint.
        /// </summary>
        [NonSerialized]
        bool mRedrawTarget = true;

        /// <summary>
        /// When set, the up and down arrows are redrawn on the next paint.
        /// </summary>
        [NonSerialized]
        bool mRedrawArrows = true;

        /// <summary>
        ///     The area of the current temperature.
        /// </summary>
        [NonSerialized]
        Rectangle rCurrentTemperature = Rectangle.Empty;

        /// <summary>
        ///     The area of the target temperature.
        /// </summary>
        [NonSerialized]
        Rectangle rTargetTemperature = Rectangle.Empty;

        /// <summary>
        /// This is the hit and draw area of the up arrow. It stays empty until a layout pass
        /// assigns it.
        /// </summary>
        [NonSerialized]
        Rectangle rArrowUp = Rectangle.Empty;

        /// <summary>
        /// This is the hit and draw area of the down arrow. It stays empty until a layout pass
        /// assigns it.
        /// </summary>
        [NonSerialized]
        Rectangle rArrowDown = Rectangle.Empty;

        /// <summary>
        /// These are the colour segments actually used for painting. The field is readonly, so its
        /// contents may change but the collection itself is never replaced.
        /// </summary>
        [NonSerialized]
        readonly ColorSegmentCollection mPaintColorSegments = new ColorSegmentCollection();

        /// <summary>
        /// The mValueLocation
        /// </summary>
        Point mValueLocation = new Point(50, 10);

        /// <summary>
        /// The default color of the value text.
        /// </summary>
        Color cForeColorValue = DrawingSettings.TemperatureEx.ForeColorValue;
        
        /// <summary>
        /// The default color of the value outline.
        /// </summary>
        Color cForeColorOutlineValue = DrawingSettings.TemperatureEx.ForeColorOutlineValue;

        /// <summary>
        ///     Represents the global variable for the property ShowValue.
        /// </summary>
        bool mShowValue = true;
          
        /// <summary>
        ///     The mTransparencyKey
        /// </summary>
        Color mTransparencyKey = DrawingSettings.General.Replace;

        /// <summary>
        ///     The backup alpha color
        /// </summary>
        byte byColorAlpha = 140;

        /// <summary>
        ///     Used AlphaColor property (for ColorSegments, Line and Knob)) to create line object.
        /// </summary>
        Color cLineColor = DrawingSettings.TemperatureEx.Line;

        /// <summary>
        ///     Represents the global variable for the current value of Maximum.
        /// </summary>
        float mMaximum = 50;

        /// <summary>
        ///     Gets a value indicating whether the control is heating.
        /// </summary>
        /// <value><c>true</c> if the control is heating; otherwise, <c>false</c>.</value>
        internal bool IsHeating { get; private set; } = false;

        /// <summary>
        ///     Gets a value indicating whether the control is cooling.
        /// </summary>
        /// <value><c>true</c> if the control is cooling; otherwise, <c>false</c>.</value>
        internal bool IsCooling { get; private set; } = false;

        /// <summary>
        ///     Represents the global variable for the property ColorSegments.
        /// </summary>
        readonly ColorSegmentCollection mColorSegments = CreateColorSegments();

        /// <summary>
        ///     All mouse activity to launch popupform only happens if EnabledForm equals true. 
        /// </summary>
        bool mEnabledPopup = true;
        #endregion

        /// <summary>
        ///     Initializes a new instance of the <see cref="TemperatureEx"/> class.
        /// </summary>
        public TemperatureEx()
        {
            // This must run first so that the designer-created components exist before any
            // property or paint code touches them.
            InitializeComponent();
        }

        /// <summary>
        ///     Switches the control between design and test mode.
        /// </summary>
        /// <param name="isTestMode"><c>true</c> for test mode; otherwise, <c>false</c>.</param>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            // Returning early when the mode is unchanged makes repeated calls with the same value
            // cost nothing.
            if (inTestMode == isTestMode) return;
            // The mode is stored in inTestMode, so true means test mode and false means design
            // mode.
            inTestMode = isTestMode;
        }
    }
}
