/*
 * Draws four sensor readings side by side on a fixed 720 by 130 surface, one reading in each
 * 180-pixel segment. Painting uses two cached bitmaps. The background, with brackets, labels,
 * recoloured icons and a placeholder number, is rebuilt when mChanged is set. The value layer,
 * with the four numbers, is rebuilt when mFontChanged is set. SetValue clamps incoming numbers
 * into four fields, choosing the field by test mode or by matching the event's connection string
 * against the four ConnectionProperties entries in index order. Property setters, skin changes and
 * enable changes only raise the flags and invalidate, and OnPaint rebuilds whatever is flagged and
 * then clears both flags.
 */
using StandardResources = global::SelraTor.ScreenDesigner.ControlsStandard.Properties.Resources;
using Convert = System.Convert;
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
using NORREFEN.SelraTor.Controls;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard {
    [Designer(typeof(ControlDesigner))]
    [Serializable]
    [ToolboxBitmap(typeof (SensorBar), "SensorBar.ico")]
    [Category("General")]
    [ToolboxVisible(false)]
    public class SensorBar : BaseSkinControl, IControlInterface, IDisposable {
        /// <summary>
        /// Set when the background bitmap must be rebuilt on the next paint; starts true so the
        /// first OnPaint builds it.
        /// </summary>
        [NonSerialized] private bool mChanged = true;
        /// <summary>
        /// Set when the value layer must be rebuilt; every accepted value change and every setter
        /// that alters how numbers look raises it.
        /// </summary>
        [NonSerialized] private bool mFontChanged = true;
        /// <summary>
        /// Colour passed to each DrawBracket call in the background; unlike the cached state below
        /// it has no NonSerialized mark, so it is kept with the control.
        /// </summary>
        private Color cLineColor = DrawingSettings.SensorBar.Line;

        /// <summary>
        /// Value-layer and background bitmaps owned by this control; each is disposed before it is
        /// replaced and again in Dispose.
        /// </summary>
        [NonSerialized] private Image mImageValue;
        [NonSerialized] private Image mImageWeb;
        /// <summary>
        /// Readings for the first to third segments, kept in the range 0 to 99.9 by
        /// ProcessBarsValueLimit.
        /// </summary>
        [NonSerialized] private double mValueHigh;
        [NonSerialized] private double mValueActual;
        [NonSerialized] private double mValueAverage;
        /// <summary>
        /// Reading for the fourth segment, kept in the wider range -9.9 to 99.9 by
        /// ProcessBarsValueHighLowLimit.
        /// </summary>
        [NonSerialized] private double mValueIdeal;
        /// <summary>
        /// When true, SetValue ignores connection strings and writes one number into all four
        /// readings.
        /// </summary>
        [NonSerialized] private bool mIsTestMode;
        /// <summary>
        /// Index order matters: SetValue maps entries 0 to 3 onto the four readings, so reordering
        /// entries moves values between segments.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;

        #region "Constructor"

        /// <summary>
        /// InitializeComponent assigns colours and font through the overridden setters, so the
        /// flags are raised and the first paint builds both bitmaps.
        /// </summary>
        public SensorBar() {
            InitializeComponent();
        }

        #endregion

        #region "Events"

        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        #endregion

        #region "Public Properties"

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard {
            get { return null; }
        }

        [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        [ControlUserMode(ControlUserModes.Standard)]
        [Category("Appearance")]
        [Description("Get or sets drawing mode.")]
        public override SmoothingMode DrawingMode {
            get { return base.DrawingMode; }
            // Smoothing affects both bitmaps, so both flags are raised; no Invalidate is called,
            // so the change appears at the next repaint.
            set {
                if (base.DrawingMode != value) {
                    mChanged = mFontChanged = true;
                    base.DrawingMode = value;
                }
            }
        }

        [DefaultValueEx(typeof(Font), "SensorBar.Font")]
        [ControlUserMode(ControlUserModes.Standard)]
        [Category("Appearance")]
        [Description("Get or sets the font of description.")]
        public override Font Font {
            get { return base.Font; }
            // Equals guards against redundant rebuilds; the font draws the bracket labels in the
            // background, while the digits use WebFontActualValue.
            set {
                if (!Equals(base.Font, value)) {
                    mChanged = mFontChanged = true;
                    base.Font = value;
                    Invalidate();
                }
            }
        }

		[DefaultValueEx(typeof(Color), "SensorBar.ForeColor")]
		[ControlUserMode(ControlUserModes.Extended)]
		[Category("Appearance")]
        [Description("Get or sets the color of the font style.")]
        public override Color ForeColor {
			get { return base.ForeColor; }
			// Fore colour is used by both layers, hence both flags.
			set {
				if (base.ForeColor != value) {
				    mChanged = mFontChanged = true;
					base.ForeColor = value;
					Invalidate();
				}
			}
		}

		[DefaultValueEx(typeof(Color), "SensorBar.ForeColorOutline")]
		[ControlUserMode(ControlUserModes.Extended)]
		[Category("Appearance")]
        [Description("Get or sets the outline forecolor.")]
        public override Color ForeColorOutline {
			get { return base.ForeColorOutline; }
			// Outline colour is used by both layers; like DrawingMode it waits for the next
			// repaint.
			set {
				if (base.ForeColorOutline != value) {
					mChanged = mFontChanged = true;
					base.ForeColorOutline = value;
				}
			}
		}

        [DefaultValueEx(typeof(Color), "SensorBar.Line")]
        [ControlUserMode(ControlUserModes.Extended)]
        [Category("Appearance")]
        [Description("Get or sets the color of line.")]
        public Color LineColor {
            get { return cLineColor; }
            // Line colour only reaches the background brackets, so only mChanged is raised.
            set {
                if (cLineColor != value) {
                    cLineColor = value;
                    mChanged = true;
                    Invalidate();
                }
            }
        }

        [DefaultValue(typeof(bool), "False")]
        [ControlUserMode(ControlUserModes.Extended)]
        [Category("Appearance")]
        [Description("Get or sets the glow effect of font style.")]
        public override bool ShowGlow {
            get { return base.ShowGlow; }
            // Glow is only passed to the value-layer numbers, so only mFontChanged is raised.
            set {
                if (base.ShowGlow != value) {
                    mFontChanged = true;
                    base.ShowGlow = value;
                }
            }
        }

        [Category("Appearance")]
        [Browsable(false)]
        [Description("Gets the web segment width.")]
        [SerializationAttribute(SerializationMode.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int WebSegmentWidth {
            get { return cSegmentWidth; }
        }


        [Category("Appearance")]
        [Browsable(false)]
        [Description("Gets the web segment height.")]
        [SerializationAttribute(SerializationMode.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int WebSegmentHeight {
            get { return cSegmentHeight; }
        }

        [Category("Appearance")]
        [Browsable(false)]
        [Description("Gets the web image")]
        [SerializationAttribute(SerializationMode.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebImage {
            // Only a null cache triggers a build here; a cached background is returned as is even
            // when mChanged is set.
            get {
                if (mImageWeb == null)
                    UpdateImageWeb();
                return mImageWeb;
            }
        }

        [Category("Appearance")]
        [Browsable(false)]
        [Description("Gets the web font of unit.")]
        [SerializationAttribute(SerializationMode.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Font WebFontActualValue {
            get { return DrawingSettings.SensorBar.FontNumber; }
        }

        [Category("Appearance")]
        [Description("Gets the location and size of actual value.")]
        [SerializationAttribute(SerializationMode.Never)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Rectangle WebRectangleActualValue {
            // Rectangle for the first segment's number (x 5, width 98). UpdateImageValue shifts it
            // by 180 per segment, giving x 5, 185, 365 and 545.
            get { return new Rectangle(5, Drawing.NumberRectangle.Top, 98, Drawing.NumberRectangle.Height); }
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Only switches how later SetValue calls route values; readings already shown stay until
        /// the next value arrives.
        /// </summary>
        public void SetDesignAndTestMode(bool isTestMode) {
            if (mIsTestMode != isTestMode) {
                mIsTestMode = isTestMode;
            }
        }

        /// <summary>
        /// Only numbers boxed as int, long, double, short or byte are used; float, decimal,
        /// unsigned types and strings fall through untouched.
        /// </summary>
        public void SetValue(object sender, SelraTorEventArgs e) {
            if (!this.HasValue(e))
                return;

            if (mIsTestMode) {
                if (e.Value is int || e.Value is long || e.Value is double || e.Value is short || e.Value is byte) {
                    // Test mode feeds one number to all four segments, for example 120 gives 99.9
                    // everywhere, and -5 gives 0 for the first three and -5 for the fourth.
                    var value = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);
                    // The check compares the raw value with the clamped actual reading, so a
                    // repeated out-of-range input such as 150 (stored as 99.9) still passes and
                    // rewrites the same values.
                    if (mValueActual != value) {
                        mValueHigh = ProcessBarsValueLimit(value);
                        mValueActual = ProcessBarsValueLimit(value);
                        mValueAverage = ProcessBarsValueLimit(value);
                        mValueIdeal = ProcessBarsValueHighLowLimit(value);

                        mFontChanged = true;
                        Invalidate();
                    }
                }
                return;
            }

            // Outside test mode, values are routed only by connection string, so an unset or empty
            // collection drops every value.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
                return;

            if (e.Value is int || e.Value is long || e.Value is double || e.Value is short || e.Value is byte) {
                // Entries are tried in order 0 to 3 and the first case-insensitive match takes the
                // value; an event whose connection string equals an unbound entry's empty string
                // lands in index 0.
                if (string.Compare(mConnectionProperties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0) {
                    var valueHigh = ProcessBarsValueLimit(Convert.ToDouble(e.Value, CultureInfo.InvariantCulture));

                    // Comparing after clamping avoids a repaint when an input stays outside the
                    // range, for example 120 then 130 both store 99.9.
                    if (mValueHigh != valueHigh) {
                        mValueHigh = valueHigh;
                        mFontChanged = true;
                        Invalidate();
                    }
                } else if (string.Compare(mConnectionProperties[1].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0) {
                    var valueActual = ProcessBarsValueLimit(Convert.ToDouble(e.Value, CultureInfo.InvariantCulture));

                    if (mValueActual != valueActual) {
                        mValueActual = valueActual;
                        mFontChanged = true;
                        Invalidate();
                    }
                } else if (string.Compare(mConnectionProperties[2].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0) {
                    var valueAverage = ProcessBarsValueLimit(Convert.ToDouble(e.Value, CultureInfo.InvariantCulture));

                    if (mValueAverage != valueAverage) {
                        mValueAverage = valueAverage;
                        mFontChanged = true;
                        Invalidate();
                    }
                } else if (string.Compare(mConnectionProperties[3].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0) {
                    // The fourth reading uses the wider clamp, so negatives down to -9.9 are kept.
                    var valueIdeal = ProcessBarsValueHighLowLimit(Convert.ToDouble(e.Value, CultureInfo.InvariantCulture));

                    if (mValueIdeal != valueIdeal) {
                        mValueIdeal = valueIdeal;
                        mFontChanged = true;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Clamps to 0 to 99.9, for example 100 becomes 99.9 and -3 becomes 0; NaN fails both
        /// comparisons and is returned unchanged.
        /// </summary>
        private double ProcessBarsValueLimit(double value) {
            if (value > 99.9)
                value = 99.9;
            if (value < 0)
                value = 0;
            return value;
        }

        /// <summary>
        /// Clamps to -9.9 to 99.9, for example -15 becomes -9.9 and 42.5 is unchanged; NaN passes
        /// through as in the other clamp.
        /// </summary>
        private double ProcessBarsValueHighLowLimit(double value) {
            double newValue = value;
            if (value > 99.9)
                newValue = 99.9;
            if (value < -9.9)
                newValue = -9.9;
            return newValue;
        }

        public void Reset() {
            // The first three readings become 0, and -10 is clamped to -9.9, so the fourth segment
            // shows the bottom of its range.
            mValueHigh = mValueActual = mValueAverage = ProcessBarsValueLimit(0);
            mValueIdeal = ProcessBarsValueHighLowLimit(-10);

            mFontChanged = true;
            Invalidate();
        }

        #endregion

        #region "Constants"

        /// <summary>
        /// Four segments of 180 give the fixed width of 720 used in InitializeComponent and
        /// OnResize.
        /// </summary>
        private const int cSegmentWidth = 180;
        private const int cSegmentHeight = 130;
        /// <summary>
        /// Brackets are drawn 5 pixels shorter than the 130-pixel segment height.
        /// </summary>
        private const int cBracketHeight = 125;
        #endregion

        #region "IComplexProperty Members"

        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Data")]
        /// <summary>
        /// Internal collection of possible connections
        /// </summary>
        public ConnectionPropertyCollection ConnectionProperties {
            // Reading goes through GetConnectionProperties, so the getter never returns null or an
            // empty collection; the setter stores whatever it is given, and null or empty is
            // replaced by defaults at the next read.
            get { return GetConnectionProperties(); }
            set { mConnectionProperties = value; }
        }

        /// <summary>
        /// Gets connection properties by its implementation
        /// </summary>
        /// <returns>Instance of connection property collection</returns>
        public ConnectionPropertyCollection GetConnectionProperties() {
            // Builds the four default entries in the index order SetValue relies on; each is
            // output only, unbound (empty connection string) and accepts Real32 and Int32 data,
            // with a control element name formed from the runtime type name plus a suffix.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0) {
                mConnectionProperties = new ConnectionPropertyCollection();
                var property = new ConnectionProperty();
 
                property.Description = Module.an<String>(4160674280u);
                property.IsInput = false;
                property.ConnectionString = String.Empty;
                property.ControlElement = GetType().Name + Module.ao<String>(2394420486u);
                property.SupportedDataTypes.Add(SelraTorDataType.VicoReal32);
                property.SupportedDataTypes.Add(SelraTorDataType.VicoInt32);
                mConnectionProperties.Add(property);

                property = new ConnectionProperty();
                property.Description = Module.ap<String>(906599626u);
                property.IsInput = false;
                property.ConnectionString = String.Empty;
                property.ControlElement = GetType().Name + Module.aq<String>(970474260u);
                property.SupportedDataTypes.Add(SelraTorDataType.VicoReal32);
                property.SupportedDataTypes.Add(SelraTorDataType.VicoInt32);
                mConnectionProperties.Add(property);

                property = new ConnectionProperty();
                property.Description = Module.ao<String>(4082281608u);
                property.IsInput = false;
                property.ConnectionString = String.Empty;
                property.ControlElement = GetType().Name + Module.ao<String>(1840318068u);
                property.SupportedDataTypes.Add(SelraTorDataType.VicoReal32);
                property.SupportedDataTypes.Add(SelraTorDataType.VicoInt32);
                mConnectionProperties.Add(property);

                property = new ConnectionProperty();
                property.Description = Module.aq<String>(2374917365u);
                property.IsInput = false;
                property.ConnectionString = String.Empty;
                property.ControlElement = GetType().Name + Module.ao<String>(3150259622u);
                property.SupportedDataTypes.Add(SelraTorDataType.VicoReal32);
                property.SupportedDataTypes.Add(SelraTorDataType.VicoInt32);
                mConnectionProperties.Add(property);
            }
            return mConnectionProperties;
        }

        /// <summary>
        /// Clears all setting in connect properties
        /// </summary>
        public void ClearConnections() {
            // Works on the field rather than the getter, so no default collection is created here.
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }

        /// <summary>
        /// Sets parameter of specified property from DragDropItem instance
        /// </summary>
        /// <param name="property">Connection property</param>
        /// <param name="dragDropItem">Drag Drop Item</param>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem) {
            // Null arguments are ignored silently instead of throwing.
            if (property == null || dragDropItem == null)
                return;
            property.SetParameters(dragDropItem);
        }

        #endregion

        #region "Base Methods"

        /// <summary>
        /// Drops the background bitmap and raises both flags before the base handler runs, so the
        /// next paint rebuilds both layers with the new skin settings.
        /// </summary>
        protected override void OnSkinChangeFinished(object sender, EventArgs e) {
            if (mImageWeb != null) {
                mImageWeb.Dispose();
                mImageWeb = null;
            }
            mChanged = true;
            mFontChanged = true;

            base.OnSkinChangeFinished(sender, e);
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // Any resize is forced back to 720 by 130; setting the same size again raises no
            // further resize, so this does not loop.
            Size = new Size(720, cSegmentHeight);
        }

        protected override void OnEnabledChanged(EventArgs e) {
            // In design mode the base handler is skipped and no rebuild is flagged.
            if (DesignMode)
                return;
            base.OnEnabledChanged(e);
            mChanged = true;
            mFontChanged = true;
            Invalidate();
        }

        #endregion

        #region "Events"

        protected override void OnPaint(PaintEventArgs e) {
            Graphics gr;

            // Nothing is drawn until initialisation has finished, while a skin change is under
            // way, or when the control has no area.
            if (!InitializeFinished || SkinChanging || Width <= 0 || Height <= 0)
                return;

            gr = e.Graphics;
            gr.SmoothingMode = DrawingMode;
            gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Background first, then the value layer on top at the same origin, so the numbers sit
            // over the brackets and icons.
            if (mImageWeb == null || mChanged) {
                UpdateImageWeb();
            }

            if (mImageWeb != null) {
                gr.DrawImage(mImageWeb, 0, 0, mImageWeb.Width, mImageWeb.Height);
            }

            if (mImageValue == null || mFontChanged) {
                UpdateImageValue();
            }

            if (mImageValue != null) {
                gr.DrawImage(mImageValue, 0, 0, mImageValue.Width, mImageValue.Height);
            }

            // Both flags are cleared only after both layers have been brought up to date in this
            // pass.
            mChanged = false;
            mFontChanged = false;
        }

        #endregion

        #region "Web Methods"

        private void UpdateImageWeb() {
            if (mImageWeb != null)
                mImageWeb.Dispose();
            // Sized to the current control, which OnResize keeps at 720 by 130; premultiplied ARGB
            // keeps the areas that are not drawn transparent.
            mImageWeb = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

            using (Graphics gr = Graphics.FromImage(mImageWeb)) {
                gr.SmoothingMode = DrawingMode;
                gr.TextRenderingHint = TextRenderingHint.AntiAlias;
                gr.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // Four brackets at x 0, 180, 360 and 540, each 180 wide and 125 high, with the
                // same line colour and label styling.
                Drawing.DrawBracket(gr,StandardResources.SensorBarBrightness, Font, ForeColor, ForeColorOutline, new Rectangle(0, 0, cSegmentWidth, cBracketHeight), cLineColor, 81, false);
                Drawing.DrawBracket(gr,StandardResources.SensorBarAirQuality, Font, ForeColor, ForeColorOutline, new Rectangle(cSegmentWidth, 0, cSegmentWidth, cBracketHeight), cLineColor, 81, false);
                Drawing.DrawBracket(gr,StandardResources.SensorBarHumidity, Font, ForeColor, ForeColorOutline,new Rectangle(360, 0, cSegmentWidth, cBracketHeight), cLineColor, 81, false);
                Drawing.DrawBracket(gr,StandardResources.SensorBarDewPoint, Font, ForeColor, ForeColorOutline, new Rectangle(540, 0, cSegmentWidth, cBracketHeight), cLineColor, 81, false);

                // One icon offset from the settings is reused in every segment by adding the
                // segment's x origin.
                Point actImage = DrawingSettings.SensorBarEx.LocationImage;
                using (Image temp = DrawingSettings.GeneralImages.SensorBrightness) {
                    if (temp != null) {
                        // The recoloured copy from Drawing.GetColorSubstitution is drawn and then
                        // disposed together with the source image; a null source or result simply
                        // leaves that segment without an icon.
                        using (var replaceImage = Drawing.GetColorSubstitution(temp, DrawingSettings.General.Replace, DrawingSettings.SensorBar.IconColor, true)) {
                            if (replaceImage != null)
                                gr.DrawImage(replaceImage, new Point(actImage.X, actImage.Y));
                        };
                    }

                }
                using (Image temp = DrawingSettings.GeneralImages.SensorAirQuality) {
                    if (temp != null) {
                        using (var replaceImage = Drawing.GetColorSubstitution(temp, DrawingSettings.General.Replace, DrawingSettings.SensorBar.IconColor, true)) {
                            if (replaceImage != null)
                                gr.DrawImage(replaceImage, new Point(cSegmentWidth + actImage.X, actImage.Y));
                        };
                    }
                }

                using (Image temp = DrawingSettings.GeneralImages.SensorHumidity) {
                    if (temp != null) {
                        using (Image replaceImage = Drawing.GetColorSubstitution(temp, DrawingSettings.General.Replace, DrawingSettings.SensorBar.IconColor, true))
						    if (replaceImage != null)
							    gr.DrawImage(replaceImage, new Point(360 + actImage.X, actImage.Y));
                    }
				}

                using (Image temp = DrawingSettings.GeneralImages.SensorDewPoint) {
                    if (temp != null) {
                        using (Image replaceImage = Drawing.GetColorSubstitution(temp, DrawingSettings.General.Replace, DrawingSettings.SensorBar.IconColor, true)) {
                            if (replaceImage != null)
                                gr.DrawImage(replaceImage, new Point(540 + actImage.X, actImage.Y));
                        }
                    }
                }

                // Draws double.NaN with one decimal place and a suffix into the fourth segment's
                // number rectangle, without glow, as a fixed part of the background beneath the
                // value layer.
                Drawing.DrawNumberWithSubscriptDecimalPlaces(gr, double.NaN, 1, Module.aq<String>(1821081567u),
                        WebFontActualValue, ForeColor, ForeColorOutline, new RectangleF(540 + Drawing.NumberRectangle.Left, Drawing.NumberRectangle.Top, Drawing.NumberRectangle.Width, Drawing.NumberRectangle.Height), false);
            }
            // When disabled, the field is replaced by the image returned from
            // Drawing.GetImageDisabled.
            if (!Enabled)
                mImageWeb = Drawing.GetImageDisabled(mImageWeb);
        }

        #endregion

        #region "Private Methods"

        private void UpdateImageValue() {
            if (mImageValue != null)
                mImageValue.Dispose();
            // New transparent bitmap each time, so old numbers never show through when values
            // change.
            mImageValue = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

            using (Graphics gr = Graphics.FromImage(mImageValue)) {
                gr.SmoothingMode = DrawingMode;
                gr.TextRenderingHint = TextRenderingHint.AntiAlias;
                gr.PixelOffsetMode = PixelOffsetMode.HighQuality;
                Rectangle rectangle = WebRectangleActualValue;

                // Each reading uses one decimal place, no suffix, and the current glow setting.
                Drawing.DrawNumberWithSubscriptDecimalPlaces(gr, mValueHigh, 1, "",WebFontActualValue, ForeColor,ForeColorOutline, rectangle, ShowGlow );

                // Shifting by the segment width places the next number under the next bracket.
                rectangle.Offset(cSegmentWidth, 0);
                Drawing.DrawNumberWithSubscriptDecimalPlaces(gr, mValueActual, 1, "", WebFontActualValue, ForeColor, ForeColorOutline, rectangle, ShowGlow);

                rectangle.Offset(cSegmentWidth, 0);
                Drawing.DrawNumberWithSubscriptDecimalPlaces(gr, mValueAverage, 1, "", WebFontActualValue, ForeColor, ForeColorOutline, rectangle, ShowGlow);

                rectangle.Offset(cSegmentWidth, 0);
                Drawing.DrawNumberWithSubscriptDecimalPlaces(gr, mValueIdeal, 1, "",WebFontActualValue, ForeColor,ForeColorOutline, rectangle, ShowGlow);
            }
            // Disabled state is applied to the value layer the same way as to the background.
            if (!Enabled)
                mImageValue = Drawing.GetImageDisabled(mImageValue);
        }

        #endregion

        #region "IDisposable Methods"

        protected override void Dispose(bool disposing) {
            // The IsDisposed check makes repeated Dispose calls skip straight past the cleanup.
            if (!IsDisposed) {
                if (disposing) {
                    if (mImageValue != null) {
                        mImageValue.Dispose();
                        mImageValue = null;
                    }

                    if (mImageWeb != null) {
                        mImageWeb.Dispose();
                        mImageWeb = null;
                    }
              
                    // Clearing the event drops all subscriber references held by this control.
                    ControlValueChanged = null;
                }
                base.Dispose(disposing);
            }
        }
        #endregion

	    #region Init

        /// <summary>
        /// Sets the name, then colours and font from the sensor bar settings through the overridden
        /// setters, and fixes the size at 720 by 130 inside a suspended layout.
        /// </summary>
        void InitializeComponent() {
            SuspendLayout();
            Name = Module.aq<String>(1247392159u);

			ForeColor = DrawingSettings.SensorBar.ForeColor;
			ForeColorOutline = DrawingSettings.SensorBar.ForeColorOutline;
            Font = DrawingSettings.SensorBar.Font;

            Size = new Size(720, cSegmentHeight);
            ResumeLayout(false);
        }
        #endregion
    }
}
