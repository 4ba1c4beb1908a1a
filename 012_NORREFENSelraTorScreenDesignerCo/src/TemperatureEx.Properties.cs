/*
 * Defines the designer-facing properties of a temperature control and the read-only data it
 * exports for web rendering. Appearance setters compare against the current value, then mark
 * cached drawing layers as stale through the redrawBackground, redrawTimeSwitch, redrawMode and
 * redrawSegment flags before asking for a repaint. Minimum and Maximum are checked against each
 * other only once base initialization has finished, so a loader can assign them in any order. The
 * Web properties are hidden from the property grid and editor but are always serialized. They
 * either render fresh bitmaps from the control's drawing routines or hand back geometry and images
 * from the shared ResourceManager drawing settings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Imaging;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;


using ResourceManager = NORREFEN.SelraTor.Controls.ResourceManager;
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class TemperatureEx : BaseSkinControl, IControlInterface
    {
        #region Public implementation

        [Category("Appearance")]
        [Description("Get or sets the color of line.")]
        [ControlUserModeAttribute(ControlUserModes.ModeEngineer)]
        [DefaultValueEx(typeof(Color), "TemperatureEx.Line")]
        public Color LineColor
        {
            get
            {
                return cLineColor;
            }
            set
            {
                // Comparing first means that assigning the current color again marks nothing stale
                // and triggers no repaint.
                if (cLineColor != value)
                {
                    cLineColor = value;
                    // Only redrawBackground is set here, whereas Font and ForeColor set all four
                    // flags, because the line color affects fewer of them.
                    redrawBackground = true;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// The font used to display text in the control.
        /// </summary>
        [Description("Get or sets the font of description.")]
        [DefaultValueEx(typeof(Font), "TemperatureEx.Font")]
        [ControlUserModeAttribute(ControlUserModes.ModeNormal)]
        [Category("Appearance")]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // An equal font is ignored, so re-applying the same font does not force all four
                // layers to be rebuilt.
                if (base.Font != value)
                {
                    // Setting redrawBackground, redrawTimeSwitch, redrawMode and redrawSegment
                    // together makes every text-dependent part honour the new font on the next
                    // paint.
                    base.Font = value;
                    redrawBackground = true;
                    redrawTimeSwitch = true;
                    redrawMode = true;
                    redrawSegment = true;
                    base.Invalidate();
                }
            }
        }


        /// <summary>
        /// The color of the font of the current control.
        /// </summary>
        [Description("Get or sets the color of the font style.")]
        [DefaultValueEx(typeof(Color), "TemperatureEx.ForeColor")]
        [ControlUserModeAttribute(ControlUserModes.ModeEngineer)]
        [Category("Appearance")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                if (base.ForeColor != value)
                {
                    // ForeColor marks the same four layers stale as Font, because text color and
                    // text face affect the same drawn parts.
                    base.ForeColor = value;
                    redrawMode = true;
                    redrawTimeSwitch = true;
                    redrawBackground = true;
                    redrawSegment = true;
                    base.Invalidate();
                }
            }
        }

        [Category("Appearance")]
        [DefaultValueEx(typeof (Color), "TemperatureEx.ForeColorOutline")]
        [Description("Get or sets the forecolor of outline.")]
        [ControlUserModeAttribute(ControlUserModes.ModeEngineer)]
        public override Color ForeColorOutline
        {
            get
            {
                return base.ForeColorOutline;
            }
            set
            {
                if (base.ForeColorOutline != value)
                {
                    // Here the flags are set before the base assignment, and this setter makes no
                    // Invalidate call of its own, so any repaint comes from the base
                    // ForeColorOutline setter.
                    redrawBackground = true;
                    redrawTimeSwitch = true;
                    redrawMode = true;
                    redrawSegment = true;
                    base.ForeColorOutline = value;
                }
            }
        }

        /// <summary>
        /// Maximum value corresponds to the highest temperature value.
        /// </summary>
        [Category("Data")]
        [Description("Get or sets the maximum of temperature.")]
        [DefaultValue(typeof(float), "50.0")]
        [ControlUserModeAttribute(ControlUserModes.ModeNormal)]
        public float Maximum
        {
            get
            {
                return this.mMaximum;
            }
            set
            {
                if (this.mMaximum != value)
                {
                    // The check applies only when InitializeFinished is true, so while loading,
                    // Maximum = -10 is accepted even though Minimum is still 0. After
                    // initialization, equal bounds are also rejected: with Minimum 0, setting
                    // Maximum to 0 throws, while 0.1 is accepted.
                    if (value <= this.mMinimum && base.InitializeFinished)
                    {
                        throw new ArgumentException("The maximum value can't be set to less than the minimum.");
                    }
                    this.mMaximum = value;
                    // Only the segment layer depends on the range, so only redrawSegment is
                    // raised.
                    redrawSegment = true;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Minimum value corresponds to the lowest temperature value.
        /// </summary>
        [DefaultValue(typeof(float), "0.0")]
        [Category("Data")]
        [ControlUserModeAttribute(ControlUserModes.ModeNormal)]
        [Description("Get or sets the minimum of temperature.")]
        public float Minimum
        {
            get
            {
                return this.mMinimum;
            }
            set
            {
                if (this.mMinimum != value)
                {
                    // This mirrors the Maximum check: with Maximum 50 after initialization,
                    // Minimum 50 throws and 49.9 is accepted. During loading, no comparison is
                    // made.
                    if (this.mMaximum <= value && base.InitializeFinished)
                    {
                        throw new ArgumentException("The minimum value can't be set to bigger than the maximum.");
                    }
                    this.mMinimum = value;
                    redrawSegment = true;
                    base.Invalidate();
                }
            }
        }

        [Category("Appearance")]
        [Description("Get or sets the glow effect of font style.")]
        [DefaultValue(typeof(bool), "False")]
        [ControlUserModeAttribute(ControlUserModes.ModeEngineer)]
        public override bool ShowGlow
        {
            get
            {
                return base.ShowGlow;
            }
            set
            {
                if (base.ShowGlow != value)
                {
                    // Glow affects only the segment layer, so only redrawSegment is marked stale.
                    // This setter does not invalidate; it relies on the base ShowGlow setter.
                    redrawSegment = true;
                    base.ShowGlow = value;
                }
            }
        }

        /// <summary>
        /// Current visibility of time switch.
        /// </summary>
        [Description("Get or sets the visibility of time switch.")]
        [DefaultValue(typeof(bool), "False")]
        [Category("Appearance")]
        [ControlUserModeAttribute(ControlUserModes.ModeSetupRunning)]
        public bool ShowTimeSwitch
        {
            get
            {
                return this.mShowTimeSwitch;
            }
            set
            {
                if (this.mShowTimeSwitch != value)
                {
                    this.mShowTimeSwitch = value;
                    // Visibility changes go through base.OnResize instead of a redraw flag, so the
                    // control handles the change in the same way as a size change.
                    base.OnResize(EventArgs.Empty);
                }
            }
        }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Gets the web segment width.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.ModeIncludeAlways)]
        public int WebSegmentWidth
        {
            get
            {
                // This exposes SegmentWidth under a web name so that the serializer always writes
                // it.
                return SegmentWidth;
            }
        }

        [Category("Appearance")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.ModeIncludeAlways)]
        [Description("Gets the web segment height.")]
        public int WebSegmentHeight
        {
            get
            {
                // This exposes SegmentHeight under a web name, paired with WebSegmentWidth.
                return SegmentHeight;
            }
        }

        [Category("Appearance")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Get the web image")]
        [Serialization(SerializationMode.ModeIncludeAlways)]
        public Image WebImage
        {
            get
            {
                // When mImage is set, no web image is offered here; WebImageRegion supplies that
                // image instead. Otherwise backgroundImage is built on first access and the same
                // instance is returned afterwards.
                if (this.mImage != null)
                {
                    return null;
                }
                if (this.backgroundImage == null)
                {
                    // The following return relies on DrawHeaterMode having assigned
                    // backgroundImage; no other step in this getter fills it.
                    this.DrawHeaterMode();
                }
                return this.backgroundImage;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Serialization(SerializationMode.ModeIncludeAlways)]
        [Description("Get the finished generated region image.")]
        public Image WebImageRegion
        {
            get
            {
                // This is the counterpart of WebImage: a region image exists only when mImage is
                // set.
                if (this.mImage == null)
                {
                    return null;
                }
                if (base.Region == null)
                {
                    // A missing region is built by running the resize handling, which gives the
                    // clip below a shape to use.
                    base.OnResize(EventArgs.Empty);
                }
                // A new bitmap is created on every call, so the caller owns the returned image.
                // Premultiplied 32-bit ARGB keeps the pixels outside the clip transparent.
                Image image = new Bitmap(base.Width, base.Height, PixelFormat.Format32bppPArgb);
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.SmoothingMode = this.DrawingMode;
                    graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                    graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    // The region is checked again because the resize call above may still leave it
                    // null. In that case mImage is drawn over the whole client rectangle without a
                    // clip.
                    if (base.Region != null)
                    {
                        // Clipping to the control's region limits the copied pixels to the shaped
                        // outline of the control.
                        graphics.Clip = base.Region;
                    }
                    graphics.DrawImage(this.mImage, base.ClientRectangle);
                }
                return image;
            }
        }

        [Category("Appearance")]
        [Serialization(SerializationMode.ModeIncludeAlways)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Gets the web heater modes active.")]
        public Image WebHeaterModesActive
        {
            get
            {
                // The strip width is the number of HeaterTaskModes names multiplied by the segment
                // width. For example, 4 modes with 30-pixel segments give a strip 120 pixels wide
                // and SegmentHeight pixels tall.
                Image image = new Bitmap(Enum.GetNames(typeof(HeaterTaskModes)).Length * this.WebHeaterModeSize.Width, SegmentHeight, PixelFormat.Format32bppPArgb);
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    for (int num = 0; num < Enum.GetNames(typeof(HeaterTaskModes)).Length; num++)
                    {
                        // Each loop index is cast to HeaterTaskModes and drawn at x = index ×
                        // segment width. The strip therefore holds the mode values 0 through
                        // count−1 from left to right.
                        this.DrawSegment(graphics, (HeaterTaskModes)num, num * this.WebHeaterModeSize.Width);
                    }
                }
                return image;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [Serialization(SerializationMode.ModeIncludeAlways)]
        [Description("Gets the web heater modes.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Size WebHeaterModeSize
        {
            get
            {
                // Each mode cell in WebHeaterModesActive has this size, so web clients can slice
                // the strip with it.
                return new Size(SegmentWidth, SegmentHeight);
            }
        }

        [Category("Appearance")]
        [Description("Gets the web temperature frame.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.ModeIncludeAlways)]
        [Browsable(false)]
        public Image WebTemperatureFrame
        {
            get
            {
                // The frame is read from the shared resource settings on every call.
                Image image = ResourceManager.DrawingSettings.GeneralImages.ThermometerFrame;
                try
                {
                    if (image != null)
                    {
                        // GetColorSubstitution is called with the General.Replace and
                        // Temperature.Inactive colors. Its result, not the resource image, is what
                        // the caller receives.
                        return Drawing.GetColorSubstitution(image, ResourceManager.DrawingSettings.General.Replace, ResourceManager.DrawingSettings.Temperature.Inactive, true);
                    }
                }
                finally
                {
                    if (image != null)
                    {
                        // The resource image is disposed both after a successful return and when
                        // the substitution throws.
                        image.Dispose();
                    }
                }
                // Null is returned only when the resource settings supply no frame image.
                return null;
            }
        }

        [Category("Appearance")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.ModeIncludeAlways)]
        [Description("Gets the web temperature frame location.")]
        public Point WebTemperatureFrameLocation
        {
            get
            {
                // The location comes from the shared TemperatureEx settings, so every instance
                // reports the same point.
                return ResourceManager.DrawingSettings.TemperatureEx.LocationThermometer;
            }
        }

        [Category("Appearance")]
        [Browsable(false)]
        [Serialization(SerializationMode.ModeIncludeAlways)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Gets the web temperature bar rectangle.")]
        public Rectangle WebThermometerBar
        {
            get
            {
                // The bar rectangle is taken from Drawing, not computed from this control's size.
                return Drawing.ThermometerBar;
            }
        }

        [Serialization(SerializationMode.ModeIncludeAlways)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Category("Appearance")]
        [Description("Gets the web temperature bar fixed area rectangle.")]
        public Rectangle WebThermometerBarFixed
        {
            get
            {
                // The fixed area of the bar is likewise shared through Drawing rather than stored
                // per control.
                return Drawing.ThermometerBarFixed;
            }
        }
        #endregion
    }
}
