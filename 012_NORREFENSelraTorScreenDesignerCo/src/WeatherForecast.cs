namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// Forecast slot of the WeatherForecast version of Weather (Weather.WebProperties.cs); that
    /// version keeps only its empty start value, the data itself comes as WeatherData from the
    /// service.
    /// </summary>
    internal sealed class WeatherForecast
    {
        internal static readonly WeatherForecast Empty = new WeatherForecast();
    }
}
