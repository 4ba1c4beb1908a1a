/*
 * Paints the weather control from cached bitmaps: a weather picture, an optional forecast
 * separator picture and a wind rose, layered in that order at the control's origin. Each picture
 * is built only when missing or flagged for redraw, under its own lock (dataLock for the first
 * two, windRoseLock for the rose). The redraw flags are cleared only after every layer is drawn.
 * Any exception silently ends the paint.
 */
using System.Windows.Forms;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class Weather : BaseSkinControl, IControlInterface
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics graphics;
                // Painting is skipped while the skin changes or the control has no area; the
                // return is needed because graphics stays unassigned in that case.
                if (!base.SkinChanging && (base.Width > 0 && base.Height > 0))
                {
                    graphics = e.Graphics;
                    graphics.SmoothingMode = DrawingMode;
                    graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                    graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                }
                else
                {
                    return;
                }

                lock (dataLock)
                {
                    // The weather picture is rebuilt when flagged or not built yet; the forecast
                    // picture is only built once and is not rebuilt by the redrawWeather flag.
                    if (redrawWeather || (weatherImage == null))
                    {
                        DrawForeground();
                    }
                    if ((weatherImage != null))
                    {
                        // Pictures are drawn at their own size from the top-left corner, with no
                        // scaling to the control.
                        graphics.DrawImage(weatherImage, 0, 0, weatherImage.Width, weatherImage.Height);
                    }
                    if (mShowForecast && (forecastSeparatorImage == null))
                    {
                        DrawBackground();
                    }
                    if ((forecastSeparatorImage != null))
                    {
                        if (Enabled)
                        {
                            graphics.DrawImage(forecastSeparatorImage, 0, 0, forecastSeparatorImage.Width, forecastSeparatorImage.Height);
                        }
                        else
                        {
                            // The separator gets its disabled look at draw time, while the wind
                            // rose is converted once when it is built.
                            Drawing.DrawImageDisabled(graphics, forecastSeparatorImage);
                        }
                    }
                }
                lock (windRoseLock)
                {
                    if (redrawWindRose || (windRoseImage == null))
                    {
                        WeatherWindRose();
                    }
                    if ((windRoseImage != null))
                    {
                        graphics.DrawImage(windRoseImage, 0, 0, windRoseImage.Width, windRoseImage.Height);
                    }
                }
                // An exception earlier jumps past these resets, so the flags stay set and the next
                // paint rebuilds again.
                redrawWeather = false;
                redrawWindRose = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds windRoseImage as a transparent bitmap the size of the control, with the rose
        /// image rotated to the wind direction.
        /// </summary>
        private void WeatherWindRose()
        {
            try
            {
                if ((Width <= 0) || (Height <= 0))
                {
                    return;
                }

                if ((windRoseImage != null))
                {
                    windRoseImage.Dispose();
                }

                windRoseImage = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
                using (Graphics graphics = Graphics.FromImage(windRoseImage))
                {
                    graphics.SmoothingMode = DrawingMode;
                    graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                    graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    // The image from WebImageWindRose is disposed right after this single draw.
                    using (Image tmpImage = WebImageWindRose)
                    {
                        if ((tmpImage != null))
                        {
                            // The 180 offset turns the graphic to the opposite bearing: a
                            // direction of 90 rotates it by 270 degrees; test mode uses
                            // testWindDirection instead.
                            Drawing.DrawImageRotated(graphics, tmpImage, 180 + (inTestMode ? testWindDirection : windDirection), WebLocationWindRose);
                        }
                    }
                }

                if (!Enabled)
                {
                    // The cached bitmap is swapped for its disabled version, so OnPaint draws it
                    // unchanged.
                    windRoseImage = Drawing.GetImageDisabled(windRoseImage);
                }
            }
            catch
            {
            }
        }
    }
}
