/*
 * Checks that the Weather control fetches a four-day forecast from a local weather server and
 * draws it. WeatherService.ServiceUrl is static, so pointing it at the server affects the whole
 * process. The finally block restores it whatever the outcome.
 */
using System.Linq;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard;
using NORREFEN.StandIns.Weather;
using Xunit;

namespace NORREFEN.Tests.ScreenDesigner
{
    public class WeatherTests
    {
        [Fact]
        public void WeatherShowsTheForecastOfTheService()
        {
            using (var service = new WeatherServer(VideoViewTests.FreePort()))
            {
                // Only the first day has a current temperature and wind. The other days give a
                // minimum, a maximum and an icon name.
                service.SetWeather("Zwickau",
                    new DayWeather { Temperature = 18, Minimum = 9, Maximum = 21, WindDegrees = 90, WindDirection = "E", Icon = "Rain" },
                    new DayWeather { Minimum = 7, Maximum = 15, Icon = "Snow" },
                    new DayWeather { Minimum = 5, Maximum = 12, Icon = "Clear sky" },
                    new DayWeather { Minimum = 3, Maximum = 10, Icon = "Mist" });
                string previousUrl = WeatherService.ServiceUrl;
                WeatherService.ServiceUrl = service.Url;
                try
                {
                    var weather = new Weather { City = "Zwickau", ZipCode = "08056", Country = "Germany" };
                    using (var form = Ui.Show(weather))
                    {
                        // Captured before any data arrives, and compared at the end to show that
                        // the control redrew.
                        var empty = Ui.Render(weather);
                        // GetStandbyWeather(false) returns null before any forecast has loaded.
                        Assert.Null(weather.GetStandbyWeather(false));
                        // The control loads by itself once its timer finds the machine online; the
                        // refresh (the designer's action) asks at once, also where only loopback is up.
                        weather.RefreshData();

                        Assert.True(Ui.WaitFor(() => weather.GetStandbyWeather(false) != null, 15000), "no forecast shown");
                        // The city name must have reached the server in a request.
                        lock (service.Requests)
                            Assert.Contains("Zwickau", service.Requests);

                        // Four forecast days side by side, 93 pixels each.
                        using (var standby = weather.GetStandbyWeather(false))
                            Assert.Equal(4 * 93, standby.Width);
                        // Polled, because painting the loaded forecast can lag behind the data.
                        Assert.True(Ui.WaitFor(() => !Ui.Same(empty, Ui.Render(weather)), 5000), "the control still shows no weather");
                    }
                }
                finally
                {
                    WeatherService.ServiceUrl = previousUrl;
                }
            }
        }
    }
}
