using WeatherData = global::SelraTor.ScreenDesigner.ControlsStandard.WeatherData;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    // The run-time fields that the Service, Values, Paint, Layers, XmlData and Standby pieces
    // use (current weather, forecasts, service, timer, cached layers, redraw flags); declared
    // nowhere else.
    public partial class Weather
    {
        /// <summary>Lock of the current weather, the forecasts and the weather layers.</summary>
        [NonSerialized] private readonly object dataLock = new object();
        /// <summary>Lock of the wind rose layer.</summary>
        [NonSerialized] private readonly object windRoseLock = new object();
        /// <summary>Released on dispose.</summary>
        [NonSerialized] private object avh;
        [NonSerialized] private object avi;
        /// <summary>Last known connection state (the tick refreshes on reconnect).</summary>
        [NonSerialized] private bool wasConnected;
        /// <summary>Weather layer must be redrawn.</summary>
        [NonSerialized] private bool redrawWeather = true;
        /// <summary>Wind rose layer must be redrawn.</summary>
        [NonSerialized] private bool redrawWindRose = true;
        /// <summary>Time of the last refresh.</summary>
        [NonSerialized] private DateTime lastRefresh = DateTime.Now;
        [NonSerialized] private WeatherService weatherService;
        [NonSerialized] private System.Windows.Forms.Timer tickTimer;
        /// <summary>Current weather.</summary>
        [NonSerialized] private WeatherData currentWeather;
        /// <summary>Forecast of the next days.</summary>
        [NonSerialized] private List<WeatherData> forecastWeather = new List<WeatherData>();
        /// <summary>Thread that turns the wind rose pointer.</summary>
        [NonSerialized] private Thread pointerThread;
        /// <summary>Shown wind direction in degrees.</summary>
        [NonSerialized] private int windDirection;
        [NonSerialized] private Image weatherImage;
        [NonSerialized] private Image windRoseImage;
        [NonSerialized] private Image forecastSeparatorImage;
        /// <summary>Wind direction set in test mode.</summary>
        [NonSerialized] private int testWindDirection;
        /// <summary>Test mode.</summary>
        [NonSerialized] private bool inTestMode;
    }
}
