/*
 * Loads four variants of one named weather image from the assembly's resources when it is
 * constructed: large and small, each in a day and a night form. The requested style decides which
 * set of key prefixes is used. The constructor calls GetIcon once for each variant and keeps the
 * results. Any variant with no matching resource stays null. Dispose releases and clears the
 * images, and Clone loads them again for the same name, possibly in another style.
 */
using System;
using System.Drawing;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    [Serializable]
    public sealed class WeatherIcon : IDisposable
    {
        private const string WeatherSmall = "weather_small_";
        private const string WeatherLarge = "weather_large_";

        private const string WeatherMetroSmall = "weather_metro_small_";
        private const string WeatherMetroLarge = "weather_metro_large_";

        private const string WeatherNight = "_night";

        private readonly string mName;
        private Image mLarge;
        private Image mLargeNight;
        private Image mSmall;
        private Image mSmallNight;


        public string Name
        {
            get { return mName; }
        }

        public Image Large
        {
            get { return mLarge; }
            set { if (mLarge != value) mLarge = value; }
        }

        public Image LargeNight
        {
            get { return mLargeNight; }
            set { if (mLargeNight != value) mLargeNight = value; }
        }

        public Image Small
        {
            get { return mSmall; }
            set { if (mSmall != value) mSmall = value; }
        }

        public Image SmallNight
        {
            get { return mSmallNight; }
            set { if (mSmallNight != value) mSmallNight = value; }
        }


        /// <summary>
        /// A null, empty or whitespace-only name throws before any resource lookup happens.
        /// </summary>
        public WeatherIcon(string icon, WeatherIconStyle style)
        {
            if (string.IsNullOrWhiteSpace(icon))
                throw new ArgumentException($"WeatherIcon name to use");

            mName = icon;

            mLarge = GetIcon(icon, false, false, style);
            mLargeNight = GetIcon(icon, false, true, style);

            mSmall = GetIcon(icon, true, false, style);
            mSmallNight = GetIcon(icon, true, true, style);
        }

        private static Image GetIcon(string icon, bool small, bool night, WeatherIconStyle style)
        {
            if (string.IsNullOrWhiteSpace(icon)) return null;

            var item = $"";

            // The key is built as prefix, then name, then the optional night suffix. For example,
            // "Sunny" in Metro style, small, at night gives "weather_metro_small_Sunny_night".
            if (style == WeatherIconStyle.Metro)
            {
                item = small
                    ? $"{WeatherMetroSmall}{icon}"
                    : $"{WeatherMetroLarge}{icon}";
            }
            else
            {
                item = small
                    ? $"{WeatherSmall}{icon}"
                    : $"{WeatherLarge}{icon}";
            }

            if (night)
                item += $"{WeatherNight}";

            // Lowercasing makes "Sunny" and "sunny" resolve to the same resource key.
            item = item.ToLowerInvariant();
            // GetObject returns null for an unknown key, and the as-cast gives null for a
            // non-Image object, so a missing variant is null instead of an exception.
            var result = Resources.ResourceManager.GetObject(item) as Image;
            return result;
        }

        public override string ToString()
        {
            return mName;
        }

        /// <summary>
        /// Each field is nulled after disposal, so a second call skips it, and the properties then
        /// return null.
        /// </summary>
        public void Dispose()
        {
            if (mLarge != null)
            {
                mLarge.Dispose();
                mLarge = null;
            }

            if (mLargeNight != null)
            {
                mLargeNight.Dispose();
                mLargeNight = null;
            }

            if (mSmall != null)
            {
                mSmall.Dispose();
                mSmall = null;
            }

            if (mSmallNight != null)
            {
                mSmallNight.Dispose();
                mSmallNight = null;
            }
        }

        /// <summary>
        /// Passing a different style here reloads the same name's images with the other prefixes.
        /// </summary>
        public WeatherIcon Clone(WeatherIconStyle style)
        {
            return new WeatherIcon(mName, style);
        }
    }
}
