/*
 * Defines the weather control's designer appearance properties, its location and proxy settings,
 * its shared static icon lists and the read-only values a web renderer reads for fonts, colours,
 * images and positions. Appearance setters compare the new value with the current one and only on
 * a real change raise forceRender so the cached drawing is redone, then invalidate or re-run
 * resize handling. A skin change passes through two overrides: the start clears
 * WeatherIconsCreated, and the finish drops the cached separator image, raises both flags and
 * rebuilds the skinned icon list. The separator image is requested from DrawBackground lazily, on
 * the first read of WebImageForecastSeparator while it is null.
 */
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls;

using ResourceManager = NORREFEN.SelraTor.Controls.ResourceManager;
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class Weather : BaseSkinControl
    {
        #region Private Fields

        [NonSerialized] private readonly object backGroundLock = new object();

        [NonSerialized] private readonly object drawLock = new object();

        /// <summary>
        /// Starts true so the first layout pass runs in full; OnSkinChangeFinished raises it again
        /// because the new skin can change sizes.
        /// </summary>
        [NonSerialized] private bool forceLayout = true;

        /// <summary>
        /// Starts true so the first paint renders; each appearance setter in this file raises it
        /// only when its value actually changes, and a skin change raises it too.
        /// </summary>
        [NonSerialized] private bool forceRender = true;

        [NonSerialized] private DateTime forecastSyncDateTime = DateTime.Now;

        [NonSerialized] private WeatherForecast forecastYahoo = WeatherForecast.Empty;

        /// <summary>
        /// Readonly, so the list object itself is never replaced; its contents can only be changed
        /// in place.
        /// </summary>
        [NonSerialized] private readonly List<WeatherForecast> forecasts = new List<WeatherForecast>();

        private string mDestinationScreen = string.Empty;

        /// <summary>
        /// WebWeatherIcons returns the skinned list only for Metro; any other value falls back to
        /// the normal icon list.
        /// </summary>
        private WeatherIconStyle mWeatherIconStyle = WeatherIconStyle.Metro;

        private string mCity = "Phoenix";

        private string mCountry = string.Empty;

        private string mZipCode = "85004";

        private string mProxyServer = string.Empty;

        /// <summary>
        /// Declared as uint, so a negative port cannot be stored.
        /// </summary>
        private uint mProxyPort = 8080;

        private string mProxyUsername = string.Empty;

        private string mProxyPassword = string.Empty;

        private string mProxyDomain = string.Empty;

        private bool bShowFullWeekday = true;

        private bool mShowForecast = true;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Runs once, before the first use of Weather, so every instance shares one set of icon
        /// lists. The lists must be allocated before the Create calls, because
        /// CreateWeatherIconsNormal calls Clear on its list and a null list would throw.
        /// </summary>
        static Weather()
        {
            WeatherIconsNormal = new List<WeatherIcon>();
            WeatherIconsMetro = new List<WeatherIcon>();
            WeatherIconsMetroSkin = new List<WeatherIcon>();
            WeatherIconsCreated = false;
            CreateWeatherIconsNormal();
            CreateIconList();
            CreateIconListSkin();
        }

        public Weather()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }

        #endregion Public Constructors

        #region Public Properties

        [DefaultValueEx(typeof(Color), "Weather.ForeColor")]
        [Description("Get or sets the color of the font style.")]
        [ControlUserModeAttribute(ControlUserModes.All)]
        [Category("Appearance")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                // The base value is assigned even when unchanged, but the render flag and
                // Invalidate are reached only on a real change.
                var changed = base.ForeColor != value;
                base.ForeColor = value;

                if (!changed) return;

                forceRender = true;

                Invalidate();
            }
        }

        [DefaultValueEx(typeof(Color), "Weather.ForeColorOutline")]
        [Description("Get or sets the outline forecolor.")]
        [ControlUserModeAttribute(ControlUserModes.All)]
        [Category("Appearance")]
        public override Color ForeColorOutline
        {
            get
            {
                return base.ForeColorOutline;
            }

            set
            {
                // Unlike ForeColor, the value is assigned only after the equality check, and
                // forceRender is set before the base setter runs, so any repaint the base triggers
                // already sees the flag raised.
                var changed = base.ForeColorOutline != value;

                if (!changed) return;

                forceRender = true;

                base.ForeColorOutline = value;
            }
        }

        [DefaultValue(typeof(bool), "True")]
        [Description("Get or sets the day format (short or long description).")]
        [ControlUserModeAttribute(ControlUserModes.AsDesigner)]
        [Category("Appearance")]
        public bool ShowFullWeekday
        {
            get
            {
                return bShowFullWeekday;
            }

            set
            {
                // Comparing before assigning is what lets an unchanged value skip both the
                // re-render and the repaint.
                var changed = bShowFullWeekday != value;
                this.bShowFullWeekday = value;

                if (!changed) return;

                forceRender = true;

                Invalidate();
            }
        }

        [DefaultValue(typeof(bool), "False")]
        [Description("Get or sets the glow effect of font style.")]
        [ControlUserModeAttribute(ControlUserModes.All)]
        [Category("Appearance")]
        public override bool ShowGlow
        {
            get
            {
                return base.ShowGlow;
            }

            set
            {
                // Same order as ForeColorOutline: return early on an equal value, raise the flag,
                // then hand the value to the base setter.
                var changed = base.ShowGlow != value;

                if (!changed) return;

                forceRender = true;

                base.ShowGlow = value;
            }
        }

        [DefaultValue(typeof(bool), "True")]
        [Description("Get or sets the visibility of forecast.")]
        [ControlUserModeAttribute(ControlUserModes.AsDesigner)]
        [Category("Appearance")]
        public bool ShowForecast
        {
            get
            {
                return this.mShowForecast;
            }

            set
            {
                var changed = this.mShowForecast != value;
                this.mShowForecast = value;

                if (!changed) return;

                forceRender = true;

                // Calls OnResize with empty arguments rather than Invalidate, so the resize path
                // runs again for the new forecast visibility; WebImageForecastSeparator also
                // returns null while the forecast is hidden.
                OnResize(EventArgs.Empty);
            }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnSkinChangeStarted(object sender, EventArgs e)
        {
            // Cleared before the base handler runs, so anything reacting during the skin change
            // sees the icons as not yet created.
            WeatherIconsCreated = false;
            base.OnSkinChangeStarted(sender, e);
        }

        /// <summary>
        /// Drop the cached separator image so the next read of WebImageForecastSeparator rebuilds
        /// it with the new skin's colours; it is rebuilt only when forecastSeparatorImage is null.
        /// </summary>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            if (forecastSeparatorImage != null)
            {
                // Disposing before dropping the reference releases the image's GDI resources at
                // once instead of leaving them to the finalizer.
                forecastSeparatorImage.Dispose();
                forecastSeparatorImage = null;
            }

            // Always true at this point, since forecastSeparatorImage was just cleared; the cached
            // render must be redone after a skin change.
            if (forecastSeparatorImage == null) forceRender = true;

            forceLayout = true;
            // The skinned list is static, so a skin finish on any instance rebuilds the list every
            // instance reads.
            CreateIconListSkin();
            base.OnSkinChangeFinished(sender, e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clear first, so a second call does not duplicate entries; the thirteen entries sit in
        /// resource-name order, 01 at index 0 through 13 at index 12.
        /// </summary>
        private static void CreateWeatherIconsNormal()
        {
            WeatherIconsNormal.Clear();
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_01", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_02", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_03", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_04", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_05", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_06", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_07", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_08", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_09", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_10", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_11", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_12", WeatherIconStyle.Normal));
            WeatherIconsNormal.Add(new WeatherIcon("ICON_NORMAL_13", WeatherIconStyle.Normal));
        }

        #endregion Private Methods

        #region Web Properties

        /// <summary>
        /// Read from the current skin's drawing settings on every access, so it follows a skin
        /// change without caching; hidden from the designer and excluded from serialization, like
        /// the other web properties below.
        /// </summary>
        [Description("Gets the web font of beaufort.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Font WebFontBeaufort => ResourceManager.DrawingSettings.Weather.FontBeaufort;

        [Description("Gets the web font of weekday.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Font WebFontWeekDayShort => ResourceManager.DrawingSettings.Weather.FontWeekDayShort;

        [Description("Gets the web font of full weekday.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Font WebFontWeekDayFull => ResourceManager.DrawingSettings.Weather.FontWeekDayFull;

        [Description("Gets the web font of forecast temperature.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Font WebFontTemperatureForecast => ResourceManager.DrawingSettings
            .Weather.FontTemperatureForecast;

        [Description("Gets the web font of actual temperature.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Font WebFontTemperatureActual => ResourceManager.DrawingSettings
            .Weather.FontTemperatureActual;

        [Description("Gets the web font of actual temperature unit.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Font WebFontTemperatureActualUnit => ResourceManager.DrawingSettings
            .Weather.FontTemperatureActualUnit;

        [Description("Gets the web weather icons.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<WeatherIcon> WebWeatherIcons
        {
            get
            {
                // Hands back a shared static list, not a copy, so a caller that changes it changes
                // it for every instance; WeatherIconsMetro is never returned here.
                var icons = WeatherIconsNormal;

                if (this.mWeatherIconStyle == WeatherIconStyle.Metro)
                {
                    icons = WeatherIconsMetroSkin;
                }

                return icons;
            }
        }

        [Description("Gets the web image of wind rose.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebImageWindRose
        {
            get
            {
                // Recomputed on every read by substituting the skin's Replace colour with the
                // active colour in the wind rose resource.
                return Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.weather_windrose,
                    ResourceManager.DrawingSettings
                        .General.Replace, WebColorActive, true);
            }
        }
        [Description("Gets the web location of wind rose.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Point WebLocationWindRose
        {
            // Right-aligns the wind rose with a 6-pixel margin at a fixed height of 29; for
            // example a Width of 200 and an image 40 wide give x = 200 - 40 - 6 = 154. Each read
            // also recomputes WebImageWindRose just to get its width.
            get { return new Point(Width - WebImageWindRose.Width - 6, 29); }
        }
        [Description("Gets the location of actual weather image.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Point WebLocationWeather
        {
            // Fixed position: 5 pixels in from the left at the top edge, whatever the control's
            // size.
            get { return new Point(5, 0); }
        }

        [Description("Gets the active color.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color WebColorActive => ResourceManager.DrawingSettings.Weather.Active;

        [Description("Gets the outline active color.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color WebColorOutlineActive => ResourceManager.DrawingSettings
            .Weather.ForeColorOutlineActive;

        [Description("Gets the image of forecast separators.")]
        [Category("Appearance")]
        [Serialization(SerializationMode.No)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebImageForecastSeparator
        {
            get
            {
                // Returns null without building anything while the forecast is hidden, so callers
                // must handle a null image.
                if (!mShowForecast) return null;

                // Acts as the cache check: after a skin change the field is null, so the next read
                // asks DrawBackground again.
                if (forecastSeparatorImage == null)
                {
                    DrawBackground();
                }

                return this.forecastSeparatorImage;
            }
        }

        #endregion Web Properties
    }
}
