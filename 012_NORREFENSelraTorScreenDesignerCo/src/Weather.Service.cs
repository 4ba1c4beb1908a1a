/*
 * Runs the weather control's background work. Unless the control is running outside the designer
 * with a non-blank first connection string, loading creates a WeatherService plus a WinForms
 * timer. Service events feed ParseWeatherData with either the received text or an empty string
 * after forecast icons are cleared. Each tick checks connectivity and elapsed time to decide
 * whether to refresh, or to shift the forecast at a day change. Static helpers build a shared
 * Metro icon list and a recolored skin copy of it. AnimatePointer moves the wind rose one degree
 * per step with a redraw each time.
 */
using WeatherData = global::SelraTor.ScreenDesigner.ControlsStandard.WeatherData;
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using NORREFEN.SelraTor.Controls.ResourceManager;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class Weather : BaseSkinControl, IControlInterface, IDisposable
    {
        #region Constructor / Destructor
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // True only at runtime with a first connection entry holding a non-blank string; in
            // every other case, including design mode, the local service and timer are created
            // below.
            var hasConnection = !DesignMode
                                && mConnectionProperties != null
                                && mConnectionProperties.Count > 0
                                && !string.IsNullOrWhiteSpace(mConnectionProperties[0].ConnectionString);

            if (!hasConnection)
            {
                InitializeObjects();
            }
        }
        #endregion

        #region Methods
        private void InitializeObjects()
        {
            // Detaching and disposing any earlier service first means repeated initialization
            // never leaves two services feeding ParseWeatherData.
            RemoveObjects();

            //Create DataService
            weatherService = new WeatherService(mCity, mZipCode, mCountry, mProxyServer, mProxyPort, mProxyUsername, mProxyPassword, mProxyDomain);
            weatherService.DataInvalid += service_OnDataInvalid;
            weatherService.DataChanged += objWeatherService_DataChanged;
            // CreateTimer destroys any existing timer first, so only one OnTick subscription is
            // active.
            CreateTimer();
        }

        private void CreateTimer()
        {
            DestroyTimer();

            //Create Timer
            tickTimer = new System.Windows.Forms.Timer();
            // The first tick comes after 10 ms so the first check runs almost at once; OnTick's
            // finally block then sets the interval to 1000 ms.
            tickTimer.Interval = 10;
            tickTimer.Tick += OnTick;
            tickTimer.Enabled = true;
            tickTimer.Start();
        }

        private void objWeatherService_DataChanged(object sender, string e)
        {
            ParseWeatherData(e);
        }

        private void service_OnDataInvalid(object sender, EventArgs e)
        {
            // Uses the same lock OnTick takes while rotating forecastWeather, so icons are not
            // cleared while the list is being shifted.
            lock (dataLock)
            {
                for (var i = 0; i < forecastWeather.Count; i++)
                {
                    forecastWeather[i].Icon = string.Empty;
                }
            }

            ParseWeatherData(string.Empty);
        }

        private void AnimatePointer()
        {
            if (currentWeather == null)
            {
                return;
            }

            // Records which way the last step went, so the snap check below compares against the
            // target from the correct side.
            var toRight = false;

            // Moves one degree per pass with a 15 ms sleep on the calling thread. Going from 350
            // to 10, for example, takes 340 decrements, which is about 5.1 s of sleeps.
            while (windDirection != currentWeather.WindDegrees)
            {
                if (windDirection < currentWeather.WindDegrees)
                {
                    windDirection++;
                    toRight = true;
                }
                else
                {
                    windDirection--;
                    toRight = false;
                }

                // Keeps the animated value within 0 to 360 while it steps.
                if (windDirection < 0)
                {
                    windDirection = 0;
                }
                else if (windDirection > 360)
                {
                    windDirection = 360;
                }

                // If a one-degree step passes the target, it snaps onto the target, which ends the
                // loop.
                if (toRight)
                {
                    if (windDirection > currentWeather.WindDegrees)
                    {
                        windDirection = currentWeather.WindDegrees;
                    }
                }
                else if (windDirection < currentWeather.WindDegrees)
                {
                    windDirection = currentWeather.WindDegrees;
                }

                redrawWindRose = true;
                PerformUpdate();
                Thread.Sleep(15);
            }

            // Redraws once more after the loop, even when no steps ran, then stores the target as
            // the final angle.
            redrawWindRose = true;
            PerformUpdate();
            windDirection = currentWeather.WindDegrees;
        }

        private void OnTick(object sender, EventArgs e)
        {
            try
            {
                // Stops the timer while the handler runs so ticks cannot overlap; the finally
                // block always restarts it, even after the early return below.
                tickTimer.Stop();

                if (weatherService == null)
                {
                    return;
                }

                var currentTime = DateTime.Now;
                var isConnected = NORREFEN.SelraTor.ScreenDesigner.Controls.NativeMethods.IsConnectedToInternet();

                // Only a change from disconnected to connected triggers an immediate refresh,
                // which also restarts the 20-minute interval.
                var isReconnected = !wasConnected && isConnected;

                if (isReconnected)
                {
                    wasConnected = isConnected;
                    lastRefresh = currentTime;
                    RefreshData();
                }
                else
                {
                    // Losing the connection only clears the flag; nothing is refreshed or cleared.
                    var isDisconnected = wasConnected && !isConnected;

                    if (isDisconnected)
                    {
                        wasConnected = false;
                    }
                }

                // Refreshes at most once every 20 minutes of elapsed time; every refresh path
                // resets lastRefresh so the interval restarts.
                var isTimeExpired = currentTime.Subtract(lastRefresh).TotalMilliseconds > 1200000; // 1200000 = 20 Minutes

                if (isTimeExpired)
                {
                    lastRefresh = currentTime;
                    RefreshData();
                }
                else if (currentTime.Day != lastRefresh.Day)
                {
                    // Runs on a calendar-day change that falls inside the 20-minute window. With
                    // at least four entries, it drops the oldest forecast, appends an empty
                    // WeatherData and copies the new first entry's icon into currentWeather. If
                    // currentWeather is null, the exception is caught below.
                    lock (dataLock)
                    {
                        if (forecastWeather != null && forecastWeather.Count >= 4)
                        {
                            forecastWeather.RemoveAt(0);
                            var forecast = new WeatherData();
                            forecastWeather.Add(forecast);
                            currentWeather.Icon = forecastWeather[0].Icon;
                        }
                    }

                    // Resetting lastRefresh stops this branch from repeating until the day changes
                    // again, and it also restarts the 20-minute interval.
                    lastRefresh = currentTime;
                    ParseWeatherData(string.Empty);
                }
            }
            catch
            {
                // without this try block timer dies with exceptions, not knowing why
                CreateTimer();
            }
            finally
            {
                // Applies to whichever timer is current, including the one just created in the
                // catch block; from here on, ticks arrive every second.
                tickTimer.Interval = 1000;
                tickTimer.Start();
            }
        }

        private void DestroyTimer()
        {
            // Returning early when no timer exists lets CreateTimer call this before the first
            // timer has been made.
            if (tickTimer == null)
            {
                return;
            }

            // Unsubscribes before disposing so the disposed timer keeps no reference to this
            // handler.
            tickTimer.Tick -= OnTick;
            tickTimer.Dispose();
            tickTimer = null;
        }

        private void RemoveObjects()
        {
            // The flag is true when no service exists, so the block below runs only when a service
            // is present.
            var objectsCreated = weatherService == null;

            if (objectsCreated == false)
            {
                weatherService.DataInvalid -= service_OnDataInvalid;
                weatherService.DataChanged -= objWeatherService_DataChanged;
                weatherService.Dispose();
                weatherService = null;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Any resize is overridden with a fixed size: 342x193 when the forecast is shown and
            // 342x130 otherwise. Both drawing areas are then marked for redraw.
            Size = mShowForecast ? new System.Drawing.Size(342, 193) : new System.Drawing.Size(342, 130);
            redrawWeather = true;
            redrawWindRose = true;
        }

        private static void CreateIconList()
        {
            // The list is static and shared by every Weather instance; it is cleared and refilled
            // with 13 Metro icons in a fixed order.
            WeatherIconsMetro.Clear();

            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.ClearDay, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.ClearNight, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.FewCloudsDay, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.FewCloudsNight, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.ScatteredClouds, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.OvercastClouds, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.ShowerRainDay, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.ShowerRainNight, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.RainDay, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.RainNight, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.Thunderstorm, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.Snow, WeatherIconStyle.Metro));
            WeatherIconsMetro.Add(new WeatherIcon(ControlsResourceStrings.Mist, WeatherIconStyle.Metro));
        }

        private static void CreateIconListSkin()
        {
            // After the first call sets this static flag, later calls return at once for as long
            // as the flag stays true.
            if (WeatherIconsCreated)
            {
                return;
            }

            WeatherIconsCreated = true;

            // First Clear
            foreach (var startObj in WeatherIconsMetroSkin)
            {
                // Disposes the old skin icons before dropping them from the list.
                startObj.Dispose();
            }

            WeatherIconsMetroSkin.Clear();

            // Then create again
            foreach (var weatherIcon in WeatherIconsMetro)
            {
                // Clones from the Metro list, so the skin list stays empty unless CreateIconList
                // has filled that list first.
                WeatherIconsMetroSkin.Add(weatherIcon.Clone(WeatherIconStyle.Metro));
            }

            // Then substitute the colors in it.
            foreach (var weatherIcon in WeatherIconsMetroSkin)
            {
                // Each of the four bitmaps per icon gets DrawingSettings.General.Replace swapped
                // for the active weather color.
                weatherIcon.Small = Drawing.GetColorSubstitution(weatherIcon.Small, DrawingSettings.General.Replace, DrawingSettings.Weather.Active, true);
                weatherIcon.SmallNight = Drawing.GetColorSubstitution(weatherIcon.SmallNight, DrawingSettings.General.Replace, DrawingSettings.Weather.Active, true);
                weatherIcon.Large = Drawing.GetColorSubstitution(weatherIcon.Large, DrawingSettings.General.Replace, DrawingSettings.Weather.Active, true);
                weatherIcon.LargeNight = Drawing.GetColorSubstitution(weatherIcon.LargeNight, DrawingSettings.General.Replace, DrawingSettings.Weather.Active, true);
            }
        }
        #endregion
    }
}
