/*
 * Renders the weather control's layers into off-screen bitmaps and onto a supplied surface.
 * DrawForeground rebuilds weatherImage with the current-conditions icon, the wind figures, and
 * then either a four-day forecast strip or one large current temperature. DrawBackground rebuilds
 * forecastSeparatorImage with three faded vertical lines that divide the bottom band into four
 * columns. DrawStandbyForecast paints one forecast day's weekday, icon and min/max temperatures
 * onto a given Graphics, stacked in rows in standby mode or placed side by side otherwise. Both
 * bitmaps are sized to the control, and the previous bitmap is disposed before it is replaced.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

using ResourceManager = NORREFEN.SelraTor.Controls.ResourceManager;
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class Weather : BaseSkinControl, IControlInterface
    {
        /// <summary>
        /// Draws the main area
        /// </summary>
        private void DrawForeground()
        {
            // Calls from other threads are queued to the UI thread with BeginInvoke, and the
            // caller returns at once without waiting for the drawing.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(DrawForeground));
                return;
            }
            
            // Any exception raised while drawing is swallowed by the empty catch, and the method
            // simply returns.
            try
            {
                // A Bitmap cannot have a zero or negative size, so a collapsed control keeps its
                // previous image.
                if (Width <= 0 || Height <= 0) return;
                // weatherImage is replaced while holding dataLock, so code that takes the same lock
                // never sees a disposed or half-drawn bitmap.
                lock (dataLock)
                {
                    // The old bitmap is released before the field points to the new one; otherwise
                    // its memory would only be freed by finalization.
                    if (weatherImage != null) weatherImage.Dispose();

                    // A premultiplied 32-bit ARGB format keeps the transparent background for
                    // later compositing.
                    weatherImage = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
                    using (var g = Graphics.FromImage(weatherImage))
                    {
                        g.SmoothingMode = DrawingMode;
                        g.TextRenderingHint = TextRenderingHint.AntiAlias;
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        // Draw the basics
                        if (currentWeather != null)
                        {
                            // The current-conditions icon is drawn at its own pixel size, anchored
                            // at WebLocationWeather.
                            var icon = GetWeatherIcon(currentWeather, mWeatherIconStyle, currentWeather.Icon, false, true);
                            if (icon != null)
                            {
                                g.DrawImage(icon, WebLocationWeather.X, WebLocationWeather.Y, icon.Width, icon.Height);
                            }

                            // A Beaufort value of -1 or below means no wind data, so neither
                            // figure is drawn.
                            var isWind = currentWeather.WindBeaufort > -1;
                            if (isWind)
                            {
                                // Both texts are measured first so they can be right-aligned
                                // together along the top edge, with the direction placed to the
                                // left of the Beaufort number.
                                var size = Drawing.GetAutoSize(currentWeather.WindBeaufort.ToString(CultureInfo.CurrentCulture), WebFontBeaufort);
                                var sizeDirection = Drawing.GetAutoSize(currentWeather.WindDirection, WebFontBeaufort);
                                Drawing.DrawStringOutline(g, currentWeather.WindDirection, WebFontBeaufort, ForeColor, ForeColorOutline, ContentAlignment.MiddleRight, new RectangleF(Width + 2 - size.Width - sizeDirection.Width, 4, sizeDirection.Width, 20), false);
                                Drawing.DrawStringOutline(g, currentWeather.WindBeaufort.ToString(CultureInfo.CurrentCulture), WebFontBeaufort, WebColorActive, WebColorOutlineActive, ContentAlignment.MiddleRight, new RectangleF(Width - 7 - size.Width, 4, size.Width, 20), false);
                            }
                        }

                        if (mShowForecast)
                        {
                            // Integer division splits the width into four columns; with a width of
                            // 302 each column is 75 px and the last 2 px stay unused.
                            var dayWidth = Width / 4;
                            for (var index = 0; index < 4; index++)
                            {
                                // Column 0 is today and is drawn in the active colours; the next
                                // three columns are the following days.
                                var day = DateTime.Now.AddDays(index);
                                // Short weekday names get a trailing "." and full names do not;
                                // the row starts at y=121 and its height follows the chosen font.
                                Drawing.DrawStringOutline(g, bShowFullWeekday ? day.ToString("dddd", CultureInfo.CurrentCulture) : day.ToString("ddd", CultureInfo.CurrentCulture) + ".", bShowFullWeekday ? WebFontWeekDayFull : WebFontWeekDayShort, index == 0 ? WebColorActive : ForeColor, index == 0 ? WebColorOutlineActive : ForeColorOutline, ContentAlignment.MiddleCenter, new Rectangle(dayWidth * index, 121, dayWidth, ((bShowFullWeekday) ? WebFontWeekDayFull : WebFontWeekDayShort).Height), false);

                                // The count is checked on every pass, so a missing or short
                                // forecast list still leaves today's label drawn.
                                var showHighResult = (forecastWeather != null && forecastWeather.Count >= 4);
                                // At least four forecast entries are needed to index
                                // forecastWeather[0..3]; with fewer, the loop stops after the first
                                // weekday label is drawn.
                                if (!showHighResult) break;

                                // Each icon goes in a 64x48 box at the left of its column, at
                                // y=142, and is centred inside that box.
                                var imgForecast = GetWeatherIcon(currentWeather, mWeatherIconStyle, forecastWeather[index].Icon, true, false);
                                if (imgForecast != null)
                                {
                                    Drawing.DrawImage(g, imgForecast, new Rectangle(dayWidth * index, 142, 64, 48), ContentAlignment.MiddleCenter);
                                }
                                // The minimum temperature (y=148) and the maximum (y=164) are
                                // right-aligned in the column, so they sit beside the icon.
                                Drawing.DrawStringOutline(g, $"{forecastWeather[index].TemperatureMinimum}°", WebFontTemperatureForecast, ForeColor, ForeColorOutline, ContentAlignment.MiddleRight, new Rectangle(dayWidth * index, 148, dayWidth, 20), false);
                                Drawing.DrawStringOutline(g, $"{forecastWeather[index].TemperatureMaximum}°", WebFontTemperatureForecast, ForeColor, ForeColorOutline, ContentAlignment.MiddleRight, new Rectangle(dayWidth * index, 164, dayWidth, 20), false);
                            }
                        }
                        else if (currentWeather != null)
                        {
                            // The large temperature is centred within x=114..266, and its number
                            // is formatted with the invariant culture.
                            var rect = new RectangleF(114, 24, 152, WebFontTemperatureActual.Height);
                            var sizeTemperature = Drawing.DrawStringOutline(g, currentWeather.TemperatureCurrent.ToString(CultureInfo.InvariantCulture), WebFontTemperatureActual, WebColorActive, WebColorOutlineActive, ContentAlignment.MiddleCenter, rect, ShowGlow, true, false, true);
                            var sizeUnit = Drawing.GetAutoSize("°", WebFontTemperatureActualUnit);

                            // The degree sign starts just right of the centred number's right
                            // edge; for example, centre 114+76=190 and a 40 px number give
                            // x=190+20-5=205, raised by 5 px.
                            rect = new RectangleF(rect.Left + rect.Width / 2 + sizeTemperature.Width / 2 - 5, rect.Top - 5, sizeUnit.Width, sizeUnit.Height);
                            Drawing.DrawStringOutline(g, "°", WebFontTemperatureActualUnit, WebColorActive, WebColorOutlineActive, ContentAlignment.MiddleLeft, rect, false, true, false, true);
                        }
                    }
                }

                // If disabled, make grayscale
                if (!Enabled)
                {
                    // The grayscale copy replaces weatherImage outside the lock.
                    weatherImage = Drawing.GetImageDisabled(weatherImage);
                }
            }
            catch
            {
                // Do nothing
            }
        }


        /// <summary>
        /// This draws the backgrounds
        /// </summary>
        private void DrawBackground()
        {
            // As in DrawForeground, a control with no area keeps its old separator bitmap.
            if (Width <= 0 || Height <= 0) return;
            if (forecastSeparatorImage != null) forecastSeparatorImage.Dispose();

            forecastSeparatorImage = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
            using (var g = Graphics.FromImage(forecastSeparatorImage))
            {
                g.SmoothingMode = SmoothingMode.Default;

                // Draw vertical lines

                // The amount of days
                var dayOffset = Width / 4;

                // The same configured line colour is used at alpha 10 and alpha 180, so the
                // gradient only changes opacity.
                var line1 = Color.FromArgb(10, ResourceManager.DrawingSettings.Weather.Line);
                var line2 = Color.FromArgb(180, ResourceManager.DrawingSettings.Weather.Line);
                // The separators cover only the bottom 50 px, where the forecast columns are
                // drawn.
                var rect  = new Rectangle(0, Height - 50, Width, 50);

                // Vertical backgrounds
                using (var gb = new System.Drawing.Drawing2D.LinearGradientBrush(rect, line1, line2, 90f))
                {
                    // At an angle of 90 degrees the gradient runs from top to bottom, and the
                    // faint-strong-strong-faint blend makes each line fade out at both ends.
                    var cb = new System.Drawing.Drawing2D.ColorBlend();
                    cb.Colors = new[] { line1, line2, line2, line1 };
                    // One position per colour, spanning the full gradient from 0 to 1.
                    cb.Positions = new float[] { 0f, 0.2f, 0.8f, 1f };
                    gb.InterpolationColors = cb;

                    // Three 1 px lines fall between the four columns; with a width of 300 they sit
                    // at x=75, 150 and 225.
                    for (var vertical = 1; vertical < 4; vertical++)
                    {
                        g.FillRectangle(gb, new RectangleF(dayOffset * vertical, rect.Top, 1, rect.Height));
                    }
                }
            }
        }



        /// <summary>
        /// Draws the forecast of the days
        /// </summary>
        /// <param name="g"></param>
        /// <param name="wich"></param>
        /// <param name="day"></param>
        /// <param name="standby"></param>
        private void DrawStandbyForecast(Graphics g, IWeatherInformation wich, int day, bool standby)
        {
            // Without a surface, data or a valid day offset, nothing is drawn.
            if (g == null) return;
            if (wich == null) return;
            if (day < 0) return;

            // The full-weekday font is used for the temperature line and the weekday line alike.
            var font       = WebFontWeekDayFull;

            Rectangle position;
            if (standby)
            {
                // In standby mode each day owns a row of WeatherStandbyForecastHeight, and the
                // temperature sits 8 px above the row's bottom; with a row of 100 and a font of
                // 20, day 1's text starts at y=172.
                position = new Rectangle(0, (day + 1) * WeatherStandbyForecastHeight - 8 - font.Height, WeatherStandbyForecastWidth, font.Height);
            }
            else
            {
                // Outside standby the days form columns, and the temperature line ends at y=102.
                position = new Rectangle(day * WeatherStandbyForecastWidth, 102 - font.Height, WeatherStandbyForecastWidth, font.Height);
            }
            // The temperatures are drawn as "min/max°" in the standby information colours.
            Drawing.DrawStringOutline(g, string.Format("{0}/{1}°", wich.TemperatureMinimum, wich.TemperatureMaximum), font, ResourceManager.DrawingSettings.StandbyInformation.ForeColor, ResourceManager.DrawingSettings.StandbyInformation.ForeColorOutline, ContentAlignment.MiddleCenter, position, false);


            if (standby)
            {
                // The weekday label sits 3 px below the top of the day's row or column.
                position = new Rectangle(0, day * WeatherStandbyForecastHeight + 3, WeatherStandbyForecastWidth, font.Height);
            }
            else
            {
                position = new Rectangle(day * WeatherStandbyForecastWidth, 3, WeatherStandbyForecastWidth, font.Height);
            }

            // Today is highlighted with the active colour, and its outline is the same colour at
            // alpha 80.
            var forecolor  = (day == 0) ?
                                     ResourceManager.DrawingSettings.StandbyInformation.Active :
                                     ResourceManager.DrawingSettings.StandbyInformation.ForeColor;

            // The weekday name comes from today plus the day offset, in the current culture.
            Drawing.DrawStringOutline(g, DateTime.Now.AddDays(day).ToString("dddd", CultureInfo.CurrentCulture), font, forecolor, Color.FromArgb(80, forecolor), ContentAlignment.MiddleCenter, position, false);

            // If no icon is found, the text already drawn stays and the method ends.
            var icon = GetWeatherIcon(currentWeather, mWeatherIconStyle, wich.Icon, false, false);
            if (icon == null) return;

            // The image returned by SetImageScale with factor 60 is disposed by the using block
            // once it has been drawn.
            using (var img = Drawing.SetImageScale(icon, 60f))
            {
                if (standby)
                {
                    // The icon goes directly below the weekday label and is centred horizontally
                    // in the row or column.
                    position = new Rectangle(0, day * WeatherStandbyForecastHeight + font.Height, WeatherStandbyForecastWidth, img.Height);
                }
                else
                {
                    position = new Rectangle(day * WeatherStandbyForecastWidth, font.Height, WeatherStandbyForecastWidth, img.Height);
                }

                Drawing.DrawImage(g, img, position, ContentAlignment.MiddleCenter);
            }
        }
    }
}
