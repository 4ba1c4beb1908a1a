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
        [NonSerialized] private readonly object avk = new object();
        /// <summary>Lock of the wind rose layer.</summary>
        [NonSerialized] private readonly object avj = new object();
        /// <summary>Released on dispose.</summary>
        [NonSerialized] private object avh;
        [NonSerialized] private object avi;
        /// <summary>Last known connection state (the tick refreshes on reconnect).</summary>
        [NonSerialized] private bool avl;
        /// <summary>Weather layer must be redrawn.</summary>
        [NonSerialized] private bool avm = true;
        /// <summary>Wind rose layer must be redrawn.</summary>
        [NonSerialized] private bool avn = true;
        /// <summary>Time of the last refresh.</summary>
        [NonSerialized] private DateTime avo = DateTime.Now;
        [NonSerialized] private WeatherService avp;
        [NonSerialized] private System.Windows.Forms.Timer avq;
        /// <summary>Current weather.</summary>
        [NonSerialized] private WeatherData avr;
        /// <summary>Forecast of the next days.</summary>
        [NonSerialized] private List<WeatherData> avs = new List<WeatherData>();
        /// <summary>Thread that turns the wind rose pointer.</summary>
        [NonSerialized] private Thread avt;
        /// <summary>Shown wind direction in degrees.</summary>
        [NonSerialized] private int avu;
        [NonSerialized] private Image avv;
        [NonSerialized] private Image avw;
        [NonSerialized] private Image avx;
        /// <summary>Wind direction set in test mode.</summary>
        [NonSerialized] private int avy;
        /// <summary>Test mode.</summary>
        [NonSerialized] private bool avz;
    }
}
