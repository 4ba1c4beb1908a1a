/*
 * Defines a weather display control for the screen designer whose properties hold a location, a
 * proxy configuration, an icon style, drawing options and a destination screen. The location
 * setters (City, Country, ZipCode) trim the value, ignore an assignment that is ordinally equal
 * and, only outside design mode, call RefreshData. The proxy and destination setters just store
 * the trimmed value. The appearance setters (icon style, drawing mode, font) set the redrawWeather
 * flag, and the icon style and font setters also invalidate the control. Runtime fields for the
 * timer, update thread, request data and cached images are marked NonSerialized, while the icon
 * lists are static and shared by every instance.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Threading;
    using System.Windows.Forms.Design;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Controls;
    using Controls.Editor;
    using DragDrop;
    using Enums;
    using Interfaces;
    using Data;

    [ToolboxBitmap(typeof(Weather), "Weather.ico")]
    [Category("Data")]
    [Designer(typeof(ControlDesigner))]
    [Serializable]
    public partial class Weather : BaseSkinControl, IControlInterface, IDisposable
    {
        #pragma warning disable 1591

        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        public event EventHandler WeatherDataChanged;

        /// <summary>
        /// The null-conditional invoke reads the delegate once, so a handler removed on another
        /// thread between the check and the call cannot cause a NullReferenceException.
        /// </summary>
        private void InvokeWeatherDataChanged()
        {
            WeatherDataChanged?.Invoke(this, EventArgs.Empty);
        }

        #pragma warning restore 1591

       /// <summary>
       /// Always returns null and is hidden from both IntelliSense and the property grid.
       /// </summary>
       [EditorBrowsable(EditorBrowsableState.Never)]
       [Browsable(false)]
       public string DragDropWizard => null;

        #region --- Resources

        private const string UnknownIconName = "unknown";

        #endregion --- Resources

        #region --- designer

        private DragDrop.ConnectionPropertyCollection mConnectionProperties;

       [Category("Destination Screen")]
       [ControlUserMode(ControlUserModes.Administration)]
       [Editor(typeof(DestinationScreenEditor), typeof(System.Drawing.Design.UITypeEditor))]
       [Description("Get or sets the screen destination.")]
       public string DestinationScreen
       {
           get { return mDestinationScreen; }
           // Unlike the location properties, a new destination is only stored; nothing is
           // refreshed or invalidated.
           set
           {
              // Only non-empty values are trimmed, so null stays null; for example "  Main "
              // becomes "Main" before the comparison, so padding alone never counts as a change.
              if(!string.IsNullOrEmpty(value))
              {
                  value = value.Trim();
              }

              // An ordinal comparison treats null and the empty string as different, so switching
              // between them still assigns the field.
              if(string.Compare(mDestinationScreen, value, StringComparison.Ordinal) != 0)
              {
                  mDestinationScreen = value;
              }
           }
       }
        #endregion --- designer

        #region --- weather

        private const uint WeatherRequestInterval = 1200000; // 20 minutes
        private const int WeatherStandbyForecastHeight = 110;
        private const int WeatherStandbyForecastWidth = 93;
        private const int WeatherStandbyForecastSegments = 5;
        private static bool WeatherIconsCreated;
        /// <summary>
        /// Readonly fixes only the list references, and their contents can still be filled. Being
        /// static, these lists and the WeatherIconsCreated flag are shared by every Weather
        /// instance.
        /// </summary>
        private static readonly List<WeatherIcon> WeatherIconsNormal;
        private static readonly List<WeatherIcon> WeatherIconsMetro;
        private static readonly List<WeatherIcon> WeatherIconsMetroSkin;

        /// <summary>
        /// NonSerialized keeps these runtime-only fields out of serialization of the Serializable
        /// control; after binary deserialization they hold their type defaults, because field
        /// initializers such as "= true" do not run then.
        /// </summary>
        [NonSerialized]
        private bool ThreadTerminationRequested = false;

        [NonSerialized]
        private YahooRequestData YahooWeatherData;

        [NonSerialized]
        private System.Windows.Forms.Timer UpdateTimer;

        [NonSerialized]
        private Thread UpdateThread;

        [NonSerialized]
        private int WeatherForecastSegment = 0;

        [NonSerialized]
        private Image WeatherCurrentImage;

        [NonSerialized]
        private Image WeatherForecast1;

        [NonSerialized]
        private Image WeatherForecast2;

        [NonSerialized]
        private int WeatherLastCondition = 0;

        [NonSerialized]
        private bool UseMetricUnits = true;

        [Category("Appearance")]
        [DefaultValue(WeatherIconStyle.Metro)]
        [Description("Get or sets the weather icon style.")]
        [ControlUserMode(ControlUserModes.Operation)]
        public WeatherIconStyle WeatherIconStyle
        {
            get { return mWeatherIconStyle; }
            set
            {
                // The equality check skips the flag and the repaint when the same style is
                // assigned again.
                if (mWeatherIconStyle != value)
                {
                    mWeatherIconStyle = value;
                    // redrawWeather is set so the next paint takes the new icon style into account.
                    redrawWeather = true;

                    // Invalidate only marks the control for repainting, so several property
                    // changes in a row lead to one later paint rather than one each.
                    Invalidate();
                }
            }
        }

        [Category("Data")]
        [DefaultValue(typeof(string), "Zwickau")]
        [ControlUserMode(ControlUserModes.Operation)]
        [Description("Get or sets the location of city.")]
        public string City
        {
            get
            {
                return mCity;
            }
            set
            {
                // Same trimming rule as DestinationScreen: " Zwickau " is stored as "Zwickau", and
                // assigning it when "Zwickau" is already set returns early without a refresh.
                value = !string.IsNullOrEmpty(value) ? value.Trim() : value;
                var changed = string.Compare(mCity, value, StringComparison.Ordinal) != 0;
                if (!changed)
                {
                    return;
                }

                mCity = value;

                // In design mode the new value is stored but RefreshData is not called, so editing
                // the property in the designer leaves the displayed data as it is.
                if (base.DesignMode)
                {
                    return;
                }

                // RefreshData is called directly, so it starts on the same thread that assigned
                // the property.
                RefreshData();
            }
        }

        /// <summary>
        /// <see cref="M:City"/> for more information.
        /// </summary>
        [Category("Data")]
        [DefaultValue(typeof(string), "Germany")]
        [ControlUserMode(ControlUserModes.Operation)]
        [Description("Get or sets the country of city.")]
        public string Country
        {
            get { return mCountry; }
            set
            {
                // Country follows the same rules as City: it is trimmed, compared ordinally, and a
                // real change calls RefreshData only outside design mode.
                value = !string.IsNullOrEmpty(value) ? value.Trim() : value;
                var changed = string.Compare(mCountry, value, StringComparison.Ordinal) != 0;
                if (!changed)
                {
                    return;
                }

                mCountry = value;

                if (base.DesignMode)
                {
                    return;
                }

                RefreshData();
            }
        }

        [Category("Data")]
        [DefaultValue(typeof(string), "08056")]
        [ControlUserMode(ControlUserModes.Operation)]
        [Description("Get or sets the zip code of city.")]
        public string ZipCode
        {
            get
            {
                return mZipCode;
            }
            set
            {
                // Kept as a string, so a leading zero survives; the default "08056" would become
                // 8056 as a number.
                value = !string.IsNullOrEmpty(value) ? value.Trim() : value;
                var changed = string.Compare(mZipCode, value, StringComparison.Ordinal) != 0;
                if (!changed)
                {
                    return;
                }

                mZipCode = value;

                if (base.DesignMode)
                {
                    return;
                }

                RefreshData();
            }
        }

        [Category("Appearance")]
        [Description("Get or sets drawing mode.")]
        [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        [ControlUserMode(ControlUserModes.Operation)]
        public override SmoothingMode DrawingMode
        {
            get { return base.DrawingMode; }
            set
            {
                // An unchanged mode returns before redrawWeather is set, so assigning the current
                // value causes no extra work.
                var changeDrawingMode = base.DrawingMode != value;
                if (!changeDrawingMode)
                {
                    return;
                }

                // redrawWeather is set before the base setter runs, so the flag is already in place
                // for anything the base class triggers.
                redrawWeather = true;
                base.DrawingMode = value;
            }
        }

        [Description("Get or sets the proxy.")]
        [DefaultValue(typeof(string), "")]
        [Category("Data")]
        [ControlUserMode(ControlUserModes.Operation)]
        public string ProxyServer
        {
            get { return mProxyServer; }
            set
            {
                // Like the other proxy settings, a change is only stored; no refresh or repaint
                // follows, so the new value matters only to code that reads it later.
                value = !string.IsNullOrEmpty(value) ? value.Trim() : value;
                var changed = string.Compare(mProxyServer, value, StringComparison.Ordinal) != 0;
                if (!changed)
                {
                    return;
                }

                mProxyServer = value;
            }
        }

        [DefaultValue(typeof(uint), "8080")]
        [Category("Data")]
        [ControlUserMode(ControlUserModes.Operation)]
        [Description("Get or sets the proxy port.")]
        public uint ProxyPort
        {
            get { return mProxyPort; }
            set
            {
                // A uint cannot hold a negative port; a changed value is stored without a refresh.
                var changed = mProxyPort != value;
                if (!changed)
                {
                    return;
                }

                mProxyPort = value;
            }
        }

        [Description("Get or sets the proxy username.")]
        [DefaultValue(typeof(string), "")]
        [Category("Data")]
        [ControlUserMode(ControlUserModes.Operation)]
        public string ProxyUsername
        {
            get { return mProxyUsername; }
            set
            {
                value = !string.IsNullOrEmpty(value) ? value.Trim() : value;
                var changed = string.Compare(mProxyUsername, value, StringComparison.Ordinal) != 0;
                if (!changed)
                {
                    return;
                }

                mProxyUsername = value;
            }
        }

        [Description("Get or sets the proxy password.")]
        [DefaultValue(typeof(string), "")]
        [Category("Data")]
        [ControlUserMode(ControlUserModes.Operation)]
        [PasswordPropertyText(true)]
        public string ProxyPassword
        {
            get { return mProxyPassword; }
            set
            {
                value = !string.IsNullOrEmpty(value) ? value.Trim() : value;
                // Like the other strings, the password is trimmed, so leading or trailing spaces
                // are not kept.
                var changed = string.Compare(mProxyPassword, value, StringComparison.Ordinal) != 0;
                if (!changed)
                {
                    return;
                }

                mProxyPassword = value;
            }
        }

        [DefaultValue(typeof(string), "")]
        [Category("Data")]
        [Description("Get or sets the proxy domain.")]
        [ControlUserMode(ControlUserModes.Operation)]
        public string ProxyDomain
        {
            get { return mProxyDomain; }
            set
            {
                value = !string.IsNullOrEmpty(value) ? value.Trim() : value;
                var changed = string.Compare(mProxyDomain, value, StringComparison.Ordinal) != 0;
                if (!changed)
                {
                    return;
                }

                mProxyDomain = value;
            }
        }

        [Category("Appearance")]
        [DefaultValueEx(typeof(Font), "General.FontRegular")]
        [Description("Get or sets the item font.")]
        [ControlUserMode(ControlUserModes.Operation)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // Font defines no == operator, so this compares references: a separately built
                // font with the same values still counts as a change.
                var unchanged = base.Font == value;
                if (unchanged)
                {
                    return;
                }

                // Unlike the DrawingMode setter, this one calls Invalidate before assigning
                // base.Font, and the flag is set first so any repaint that follows already sees
                // it.
                redrawWeather = true;
                Invalidate();
                base.Font = value;
            }
        }
        #endregion --- item
    }
}
