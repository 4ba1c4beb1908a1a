using WeatherData = global::SelraTor.ScreenDesigner.ControlsStandard.WeatherData;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.Xml;
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class Weather : BaseSkinControl, IControlInterface, IDisposable
    {
        /// <summary>
        /// Returns null for a blank name, or when neither the name nor the fallback entry is in the
        /// chosen list. Style Metro uses the Metro skin list; every other style uses the normal
        /// list.
        /// </summary>
        private static Image GetWeatherIcon(WeatherData weather, WeatherIconStyle iconStyle, string iconName, bool small, bool useNightIcons)
        {
            if (string.IsNullOrWhiteSpace(iconName))
                return (Image)null;

            List<WeatherIcon> icons = iconStyle == WeatherIconStyle.Metro ? Weather.WeatherIconsMetroSkin : Weather.WeatherIconsNormal;
            WeatherIcon icon = null;
            foreach (WeatherIcon weatherIcon in icons)
            {
                // The first case-insensitive match wins, so a duplicate name later in the list is
                // never used.
                if (string.Compare(weatherIcon.Name, iconName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    icon = weatherIcon;
                    break;
                }
            }

            // An unknown name falls back to a fixed entry, and that fallback always gets the day
            // image, never the night one.
            if (icon == null)
            {
                foreach (WeatherIcon weatherIcon in icons)
                {
                    if (string.Compare(weatherIcon.Name, Module.ap<string>(2110568544U), StringComparison.OrdinalIgnoreCase) == 0)
                        return small ? weatherIcon.Small : weatherIcon.Large;
                }
                return (Image)null;
            }

            if (useNightIcons)
            {
                // Defaults of 06:00 and 20:00 apply when there is no weather or either sun time is
                // an unset DateTime (zero ticks).
                int sunRiseHour = 6;
                int sunSetHour = 20;
                int sunRiseMinute = 0;
                int sunSetMinute = 0;
                // Only hour and minute are used; the date part of SunRise and SunSet is ignored.
                bool hasSunTimes = weather != null && weather.SunRise.Ticks != 0L && weather.SunSet.Ticks != 0L;
                if (hasSunTimes)
                {
                    sunRiseHour = weather.SunRise.Hour;
                    sunRiseMinute = weather.SunRise.Minute;
                    sunSetHour = weather.SunSet.Hour;
                    sunSetMinute = weather.SunSet.Minute;
                }
                // The range runs from sunset to sunrise, so it crosses midnight. With 20:00 and
                // 06:00, 23:30 and 05:59 count as night.
                bool isNight = Functions.TimeBetween(DateTime.Now, new TimeSpan(sunSetHour, sunSetMinute, 0), new TimeSpan(sunRiseHour, sunRiseMinute, 0));
                if (isNight)
                    return small ? icon.SmallNight : icon.LargeNight;
            }

            return small ? icon.Small : icon.Large;
        }

        /// <summary>
        /// Parses weather XML under dataLock: the first matching element becomes currentWeather and
        /// every forecast element is added to forecastWeather. Any exception, including malformed
        /// XML, is swallowed.
        /// </summary>
        private void ParseWeatherData(string data)
        {
            try
            {
                object syncRoot = this.dataLock;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(syncRoot, ref lockTaken);
                    // Blank input leaves currentWeather and forecastWeather as they were, but the
                    // redraw and a new worker thread below still run.
                    if (!string.IsNullOrWhiteSpace(data))
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml(data);
                        XmlNodeList currentNodes = document.GetElementsByTagName(Module.ap<string>(782354450U));
                        bool hasCurrentWeather = currentNodes != null && currentNodes.Count > 0;
                        if (hasCurrentWeather)
                        {
                            this.currentWeather = new WeatherData(ReadChildValue(currentNodes[0], Module.ap<string>(1981920532U)), string.Empty, string.Empty, ReadWrappedValue(currentNodes[0], Module.am<string>(3292739235U)), ReadWrappedValue(currentNodes[0], Module.ao<string>(1871913305U)), ReadWrappedValue(currentNodes[0], Module.aq<string>(654881782U)), ReadChildValue(currentNodes[0], Module.am<string>(596386340U)), ReadChildValue(currentNodes[0], Module.ap<string>(3117162608U)), ReadChildValue(currentNodes[0], Module.am<string>(1407910030U)), ReadChildValue(currentNodes[0], Module.ao<string>(196829117U)), ReadOtherWrappedValue(currentNodes[0], Module.am<string>(310171536U)), ReadOtherWrappedValue(currentNodes[0], Module.an<string>(301342331U)), ReadOtherWrappedValue(currentNodes[0], Module.ap<string>(1505137995U)), ReadOtherWrappedValue(currentNodes[0], Module.ap<string>(2420893558U)));
                        }

                        // forecastWeather is cleared only after LoadXml succeeds, so bad XML keeps
                        // the old forecasts. A current-conditions element that is missing keeps the
                        // old currentWeather.
                        this.forecastWeather.Clear();
                        XmlNodeList forecastNodes = document.GetElementsByTagName(Module.aq<string>(3607190344U));
                        bool hasForecasts = forecastNodes != null && forecastNodes.Count > 0;
                        if (hasForecasts)
                        {
                            foreach (XmlNode forecastNode in forecastNodes)
                            {
                                this.forecastWeather.Add(new WeatherData(string.Empty, ReadChildValue(forecastNode, Module.ao<string>(2816712225U)), ReadChildValue(forecastNode, Module.ao<string>(3937693995U)), ReadWrappedValue(forecastNode, Module.ap<string>(1349975488U)), ReadWrappedValue(forecastNode, Module.an<string>(3607334200U)), ReadWrappedValue(forecastNode, Module.am<string>(3507400338U)), ReadChildValue(forecastNode, Module.an<string>(84705718U)), ReadChildValue(forecastNode, Module.ao<string>(1594862096U)), ReadChildValue(forecastNode, Module.aq<string>(2981643370U)), ReadChildValue(forecastNode, Module.ap<string>(2769028083U)), ReadOtherWrappedValue(forecastNode, Module.am<string>(310171536U)), ReadOtherWrappedValue(forecastNode, Module.aq<string>(234541531U)), ReadOtherWrappedValue(forecastNode, Module.aq<string>(439748254U)), ReadOtherWrappedValue(forecastNode, Module.ap<string>(2420893558U))));
                            }
                        }
                    }
                }
                finally
                {
                    // The lock is released before the UI work, so the paints that AnimatePointer
                    // starts on the new thread can take dataLock without waiting on this call.
                    if (lockTaken)
                        Monitor.Exit(syncRoot);
                }
                this.DrawForeground();
                this.Invalidate();
                this.InvokeWeatherDataChanged();
                // A new worker thread is started on every call; the earlier one is only replaced
                // in pointerThread, not joined here.
                this.pointerThread = new Thread(new ThreadStart(AnimatePointer));
                // The control's Name is added to the thread name so each control's worker can be
                // told apart.
                pointerThread.Name = Module.aq<string>(583170606U) + this.Name;
                pointerThread.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the attribute value of the child <paramref name="name"/>, or empty when the
        /// node, the child or the attribute is missing.
        /// </summary>
        private string ReadChildValue(XmlNode node, string name)
        {
            if (node == null || string.IsNullOrWhiteSpace(name) || node[name] == null)
                return string.Empty;
            // The null check and the value read use different keys, so the read can still throw;
            // ParseWeatherData catches it.
            return node[name].Attributes[Module.ao<string>(1418679246U)] == null ? string.Empty : node[name].Attributes[Module.ap<string>(3556135634U)].Value.ToString();
        }

        private string ReadWrappedValue(XmlNode node, string name)
        {
            // Reads attribute values from the child named by name under a fixed wrapper child and
            // gives empty when any part is missing.
            if (node == null || node[Module.an<string>(1042278599U)] == null || string.IsNullOrWhiteSpace(name))
                return string.Empty;

            string s = string.Empty;
            // The existence check and the read may use different wrapper keys, so the read sits in
            // its own try and falls back to empty.
            bool hasValue = node[Module.am<string>(907034123U)][name] != null && node[Module.an<string>(1042278599U)][name].Attributes[Module.ap<string>(3556135634U)] != null;
            if (hasValue)
            {
                try
                {
                    s = node[Module.an<string>(1042278599U)][name].Attributes[Module.ap<string>(3556135634U)].Value.ToString();
                }
                catch
                {
                }
            }
            return s;
        }

        private string ReadOtherWrappedValue(XmlNode node, string name)
        {
            // Same pattern as ReadWrappedValue, under another wrapper child; a failed read gives
            // empty.
            if (node == null || node[Module.aq<string>(3678901520U)] == null || string.IsNullOrWhiteSpace(name))
                return string.Empty;

            string str = string.Empty;
            bool hasValue = node[Module.an<string>(3575931654U)][name] != null && node[Module.ap<string>(3208001109U)][name].Attributes[Module.ap<string>(3556135634U)] != null;
            if (hasValue)
            {
                try
                {
                    str = node[Module.an<string>(3575931654U)][name].Attributes[Module.am<string>(3531833317U)].Value.ToString();
                }
                catch
                {
                }
            }
            return str;
        }
    }
}
