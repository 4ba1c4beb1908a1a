/*
 * Renders the control's forecast list into an offscreen bitmap for a standby view, and releases
 * the control's resources on disposal. GetStandbyWeather refreshes the data, then, holding
 * dataLock, sizes a bitmap to at most five forecast cells, either stacked or side by side, and
 * draws each entry with DrawStandbyForecast. Dispose frees the cached images, clears the
 * forecasts, and stops the pointer thread and timer before the base class disposes.
 */
using WeatherData = global::SelraTor.ScreenDesigner.ControlsStandard.WeatherData;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Schema;

using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class Weather :
        BaseSkinControl, IControlInterface
    {
        #region Constants
        private const int WeatherStandbyMaximumForecast = 5;
        #endregion

        #region Public Methods
        public Image GetStandbyWeather(bool isVertical)
        {
            RefreshData();

            // Holding the lock keeps the forecast list unchanged between counting it for the
            // bitmap size and drawing its entries.
            lock (dataLock)
            {
                // With no forecasts the caller gets null instead of an empty image.
                if (forecastWeather.Count == 0) return null;

                // Caps the cell count, e.g. 8 forecasts give 5 cells, so a horizontal strip is 5 ×
                // WeatherStandbyForecastWidth wide.
                int maxNumberOfForecasts = forecastWeather.Count > WeatherStandbyMaximumForecast ? WeatherStandbyMaximumForecast : forecastWeather.Count;
                int width = isVertical ? WeatherStandbyForecastWidth : maxNumberOfForecasts * WeatherStandbyForecastWidth;
                int height = isVertical ? maxNumberOfForecasts * WeatherStandbyForecastHeight : WeatherStandbyForecastHeight;

                // The bitmap is not stored by the control, so the caller owns it and must dispose
                // it.
                Image weatherStandby = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
                using (Graphics graph = Graphics.FromImage(weatherStandby))
                {
                    graph.SmoothingMode = DrawingMode;
                    graph.TextRenderingHint = TextRenderingHint.AntiAlias;
                    graph.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    int index = 0;
                    foreach (WeatherData weatherUpdate in forecastWeather)
                    {
                        if (index > 5) break;
                        DrawStandbyForecast(graph, weatherUpdate, index, isVertical);

                        index++;
                    }
                }
                return weatherStandby;
            }
        }//GetStandbyWeather()
        #endregion

        #region Protected Methods
        protected override void Dispose(Boolean disposing)
        {
            // The IsDisposed check stops managed cleanup from running a second time.
            if (disposing && !IsDisposed)
            {
                if (windRoseImage != null)
                {
                    windRoseImage.Dispose();
                    windRoseImage = null;
                }

                if (forecastSeparatorImage != null)
                {
                    forecastSeparatorImage.Dispose();
                    forecastSeparatorImage = null;
                }

                if (weatherImage != null)
                {
                    weatherImage.Dispose();
                    weatherImage = null;
                }

                forecastWeather.Clear();
                avh = null;
                avi = null;

                if (pointerThread != null)
                {
                    pointerThread.Abort();
                    pointerThread = null;
                }

                DestroyTimer();
                RemoveObjects();
            }
            // Runs whether or not managed cleanup happened, so the base class always releases its
            // own resources.
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Weather
            // 
            this.BackColor = Color.Transparent;
            this.Font = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.FontRegular;
            this.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Weather.ForeColor;
            this.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Weather.ForeColorOutline;
            this.Name = "Weather";
            this.Size = new System.Drawing.Size(342, 193);
            this.ResumeLayout(false);

        }

        private void LoadingThreadStart()
        {
            InitializeObjects();
        }
        #endregion
    }//Weather
}//NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
