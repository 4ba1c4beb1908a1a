/*
 * Fetches the weather for one place in the background and reports the response body as a string
 * through DataChanged, or a failure through DataInvalid. The place and proxy properties only write
 * into a YahooRequestData, which Load later reads to build the query URL and the proxy.
 * RequestUpdate starts Load on its own thread only when ServiceUrl is set, the service is not
 * disposed and no earlier request is still running. Dispose stops further events from being
 * raised.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// Loads the weather of a place from the weather service and hands the answer (weather XML)
    /// to DataChanged; a failed request raises DataInvalid. The service address comes from the
    /// setting "WeatherServiceUrl" (application settings) or from ServiceUrl; without an address
    /// no request is made.
    /// </summary>
    public sealed class WeatherService : IDisposable
    {
        /// <summary>
        /// Shared between the caller's thread, which sets the properties, and the request thread,
        /// which reads them in Load.
        /// </summary>
        private readonly YahooRequestData request = new YahooRequestData();
        /// <summary>
        /// Guards the check-and-start in RequestUpdate, so two quick calls cannot start two request
        /// threads.
        /// </summary>
        private readonly object requestLock = new object();
        private Thread requestThread;
        private bool disposed;

        /// <summary>Address of the weather service that all Weather controls ask.</summary>
        public static string ServiceUrl { get; set; } = ConfigurationManager.AppSettings["WeatherServiceUrl"];

        internal WeatherService(string city, string zipCode, string country, string proxyServer, uint proxyPort, string proxyUsername, string proxyPassword, string proxyDomain)
        {
            City = city;
            ZipCode = zipCode;
            Country = country;
            ProxyServer = proxyServer;
            ProxyPort = proxyPort;
            ProxyUsername = proxyUsername;
            ProxyPassword = proxyPassword;
            ProxyDomain = proxyDomain;
        }

        /// <summary>
        /// Both events fire on the request thread, so handlers that touch controls run off the UI
        /// thread.
        /// </summary>
        internal event EventHandler<string> DataChanged;
        internal event EventHandler DataInvalid;

        internal string City { get => request.City; set => request.City = value; }
        internal string ZipCode { get => request.ZipCode; set => request.ZipCode = value; }
        internal string Country { get => request.Country; set => request.Country = value; }
        internal string ProxyServer { get => request.ProxyServer; set => request.ProxyServer = value; }
        internal uint ProxyPort { get => request.ProxyPort; set => request.ProxyPort = value; }
        internal string ProxyUsername { get => request.ProxyUsername; set => request.ProxyUsername = value; }
        internal string ProxyPassword { get => request.ProxyPassword; set => request.ProxyPassword = value; }
        internal string ProxyDomain { get => request.ProxyDomain; set => request.ProxyDomain = value; }

        /// <summary>Starts a request in the background unless one is running.</summary>
        internal void RequestUpdate()
        {
            lock (requestLock)
            {
                // A call made while a request is running is dropped, not queued.
                if (disposed || string.IsNullOrWhiteSpace(ServiceUrl) || (requestThread != null && requestThread.IsAlive))
                    return;

                // IsBackground lets the process exit without waiting for a pending request.
                requestThread = new Thread(Load) { Name = "Weather Service", IsBackground = true };
                requestThread.Start();
            }
        }

        private void Load()
        {
            string data;
            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(request.GetRequestUri(ServiceUrl));
                // The value is in milliseconds, so the request waits at most 10 seconds.
                webRequest.Timeout = 10000;
                var proxy = request.GetProxy();
                // Without a proxy server, the request keeps its default proxy.
                if (proxy != null)
                    webRequest.Proxy = proxy;

                using (var response = webRequest.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    data = reader.ReadToEnd();
            }
            catch (Exception ex) when (ex is WebException || ex is IOException || ex is UriFormatException)
            {
                // The disposed flag is checked after the network call, so a service disposed
                // during a request raises no event.
                if (!disposed)
                    DataInvalid?.Invoke(this, EventArgs.Empty);
                return;
            }

            if (!disposed)
                DataChanged?.Invoke(this, data);
        }

        public void Dispose()
        {
            // This does not stop a running request thread; Load only checks the flag before it
            // raises an event.
            disposed = true;
            DataChanged = null;
            DataInvalid = null;
        }
    }
}
