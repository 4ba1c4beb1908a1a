using System;
using System.Net;
using System.Web;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// What a weather request asks for (place) and how it is sent (proxy): builds the request URL
    /// on the service address and the proxy of the request.
    /// </summary>
    internal sealed class YahooRequestData
    {
        internal string City { get; set; }
        internal string ZipCode { get; set; }
        internal string Country { get; set; }
        internal string ProxyServer { get; set; }
        internal uint ProxyPort { get; set; }
        internal string ProxyUsername { get; set; }
        internal string ProxyPassword { get; set; }
        internal string ProxyDomain { get; set; }

        /// <summary>The service address with the place as query (city, zip, country).</summary>
        internal Uri GetRequestUri(string serviceUrl)
        {
            var builder = new UriBuilder(serviceUrl);
            builder.Query = "city=" + HttpUtility.UrlEncode(City ?? string.Empty)
                            + "&zip=" + HttpUtility.UrlEncode(ZipCode ?? string.Empty)
                            + "&country=" + HttpUtility.UrlEncode(Country ?? string.Empty);
            return builder.Uri;
        }

        /// <summary>The proxy to use, or null without a proxy server.</summary>
        internal IWebProxy GetProxy()
        {
            if (string.IsNullOrWhiteSpace(ProxyServer))
                return null;

            var proxy = new WebProxy(ProxyServer, (int)ProxyPort);
            if (!string.IsNullOrEmpty(ProxyUsername))
                proxy.Credentials = new NetworkCredential(ProxyUsername, ProxyPassword, ProxyDomain);
            return proxy;
        }
    }
}
