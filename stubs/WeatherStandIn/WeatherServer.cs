// Stand-in for the weather service that 012's Weather control asks: answers
// GET /?city=..&zip=..&country=.. on loopback with weather XML (current conditions and one
// forecast element per day). The control reads its element and attribute names through hidden
// strings, so the XML is written under the placeholders those accessors return here (for example
// "ap782354450"); no name is decoded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace NORREFEN.StandIns.Weather
{
    /// <summary>Weather of one day.</summary>
    public sealed class DayWeather
    {
        public int Temperature { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public int WindSpeed { get; set; }
        public int WindDegrees { get; set; }
        public string WindDirection { get; set; } = "N";
        public int Humidity { get; set; }
        public int Pressure { get; set; }
        public int Visibility { get; set; }
        public string Icon { get; set; } = "Clear sky";
    }

    public sealed class WeatherServer : IDisposable
    {
        // Names under which the control looks the values up (its hidden-string placeholders).
        private const string CurrentElement = "ap782354450";
        private const string ForecastElement = "aq3607190344";
        private const string AttributeCheck = "ao1418679246";
        private const string AttributeValue = "ap3556135634";
        private const string WindWrapper = "an1042278599";
        private const string WindWrapperCheck = "am907034123";
        private const string AstronomyWrapper = "aq3678901520";
        private const string AstronomyValueWrapper = "an3575931654";
        private const string AstronomyCheckWrapper = "ap3208001109";
        private const string AstronomyValue = "am3531833317";

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread acceptThread;
        private volatile bool running = true;
        private readonly object forecastLock = new object();
        private readonly Dictionary<string, List<DayWeather>> forecasts = new Dictionary<string, List<DayWeather>>(StringComparer.OrdinalIgnoreCase);

        public WeatherServer(int port)
        {
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            acceptThread = new Thread(Accept) { IsBackground = true, Name = "Weather stand-in" };
            acceptThread.Start();
        }

        public int Port { get; }

        /// <summary>Address for the setting WeatherServiceUrl.</summary>
        public string Url => "http://127.0.0.1:" + Port + "/weather";

        /// <summary>Cities asked so far.</summary>
        public List<string> Requests { get; } = new List<string>();

        /// <summary>Sets the weather of a city: today first, then the following days.</summary>
        public void SetWeather(string city, params DayWeather[] days)
        {
            lock (forecastLock)
                forecasts[city] = new List<DayWeather>(days);
        }

        /// <summary>The weather of a city; a city without set weather gets five days derived from its name.</summary>
        public List<DayWeather> GetWeather(string city)
        {
            lock (forecastLock)
            {
                if (forecasts.TryGetValue(city ?? string.Empty, out var days))
                    return days;
            }

            // Unlike a real weather service, a city without set weather gets made-up values. Its
            // name is folded into a seed with seed * 31 + c, and that seed drives the generator,
            // so within one run the same city gets the same five days on each request.
            int seed = 0;
            foreach (char c in city ?? string.Empty)
                seed = seed * 31 + c;
            var random = new Random(seed);
            string[] icons = { "Clear sky", "Few clouds", "Scattered clouds", "Overcast clouds", "Rain", "Snow" };
            var result = new List<DayWeather>();
            for (int day = 0; day < 5; day++)
            {
                int minimum = random.Next(-5, 15);
                result.Add(new DayWeather
                {
                    Minimum = minimum,
                    Maximum = minimum + random.Next(2, 12),
                    Temperature = minimum + random.Next(0, 6),
                    WindSpeed = random.Next(0, 60),
                    WindDegrees = random.Next(0, 360),
                    Humidity = random.Next(30, 100),
                    Pressure = random.Next(980, 1040),
                    Visibility = random.Next(1, 20),
                    Icon = icons[random.Next(icons.Length)],
                });
            }
            return result;
        }

        /// <summary>The XML the service answers for the city.</summary>
        public string CreateXml(string city)
        {
            var days = GetWeather(city);
            var document = new XmlDocument();
            var root = document.CreateElement("weather");
            document.AppendChild(root);

            if (days.Count > 0)
            {
                var today = days[0];
                var current = document.CreateElement(CurrentElement);
                root.AppendChild(current);
                AddValue(current, "ap1981920532", today.Temperature);
                AddWind(current, "am3292739235", today.WindSpeed.ToString(CultureInfo.InvariantCulture));
                AddWind(current, "ao1871913305", today.WindDirection);
                AddWind(current, "aq654881782", today.WindDegrees.ToString(CultureInfo.InvariantCulture));
                AddValue(current, "am596386340", today.Humidity);
                AddValue(current, "ap3117162608", today.Pressure);
                AddValue(current, "am1407910030", today.Visibility);
                AddValue(current, "ao196829117", today.Icon);
                // The astronomy values are fixed strings, the same for every city and every day,
                // here and in each forecast element.
                AddAstronomy(current, "am310171536", "06:30", "an301342331", "20:15", "ap1505137995", "21:00", "ap2420893558", "07:00");
            }

            foreach (var day in days)
            {
                var forecast = document.CreateElement(ForecastElement);
                root.AppendChild(forecast);
                AddValue(forecast, "ao2816712225", day.Minimum);
                AddValue(forecast, "ao3937693995", day.Maximum);
                AddWind(forecast, "ap1349975488", day.WindSpeed.ToString(CultureInfo.InvariantCulture));
                AddWind(forecast, "an3607334200", day.WindDirection);
                AddWind(forecast, "am3507400338", day.WindDegrees.ToString(CultureInfo.InvariantCulture));
                AddValue(forecast, "an84705718", day.Humidity);
                AddValue(forecast, "ao1594862096", day.Pressure);
                AddValue(forecast, "aq2981643370", day.Visibility);
                AddValue(forecast, "ap2769028083", day.Icon);
                AddAstronomy(forecast, "am310171536", "06:30", "aq234541531", "20:15", "aq439748254", "21:00", "ap2420893558", "07:00");
            }

            return document.OuterXml;
        }

        private static void AddValue(XmlElement parent, string name, object value)
        {
            var element = parent.OwnerDocument.CreateElement(name);
            element.SetAttribute(AttributeCheck, string.Empty);
            element.SetAttribute(AttributeValue, Convert.ToString(value, CultureInfo.InvariantCulture));
            parent.AppendChild(element);
        }

        private static XmlElement Wrapper(XmlElement parent, string name)
        {
            var wrapper = parent[name];
            if (wrapper == null)
            {
                wrapper = parent.OwnerDocument.CreateElement(name);
                parent.AppendChild(wrapper);
            }
            return wrapper;
        }

        private static void AddWind(XmlElement parent, string name, string value)
        {
            AddValue(Wrapper(parent, WindWrapper), name, value);
            Wrapper(parent, WindWrapperCheck).AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        private static void AddAstronomy(XmlElement parent, params string[] namesAndValues)
        {
            Wrapper(parent, AstronomyWrapper);
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                var value = parent.OwnerDocument.CreateElement(namesAndValues[i]);
                value.SetAttribute(AstronomyValue, namesAndValues[i + 1]);
                Wrapper(parent, AstronomyValueWrapper).AppendChild(value);
                var check = parent.OwnerDocument.CreateElement(namesAndValues[i]);
                check.SetAttribute(AttributeValue, namesAndValues[i + 1]);
                Wrapper(parent, AstronomyCheckWrapper).AppendChild(check);
            }
        }

        private void Accept()
        {
            while (running)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) when (!running)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }

                try
                {
                    string city = context.Request.QueryString["city"] ?? string.Empty;
                    lock (Requests)
                        Requests.Add(city);
                    byte[] body = Encoding.UTF8.GetBytes(CreateXml(city));
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is IOException || ex is ObjectDisposedException)
                {
                    // The client went away.
                }
            }
        }

        public void Dispose()
        {
            running = false;
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }
    }
}
