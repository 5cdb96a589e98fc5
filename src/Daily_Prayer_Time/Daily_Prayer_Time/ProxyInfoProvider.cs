/*
 * Builds a WebProxy from the Java system properties http.proxyHost, http.proxyPort, http.proxyUser
 * and http.proxyPassword. It returns null when the host or port is missing or empty, and
 * CheckInternetConnection assigns that result directly as its request proxy.
 */
using System.Net;
using Java.Lang;

namespace com.belmerex.DailyPrayerTime
{
    public class ProxyInfoProvider : IProxyInfoProvider
    {
        public WebProxy GetProxySettings()
        {
            var proxyHost = JavaSystem.GetProperty("http.proxyHost");
            var proxyPort = JavaSystem.GetProperty("http.proxyPort");
            var proxyUser = JavaSystem.GetProperty("http.proxyUser");
            var proxyPassword = JavaSystem.GetProperty("http.proxyPassword");

            if (string.IsNullOrEmpty(proxyHost) || string.IsNullOrEmpty(proxyPort))
                return null;

            // Built even when the user or password property is absent.
            var credentials = new NetworkCredential(proxyUser, proxyPassword);
            var uri = proxyHost + ":" + proxyPort;

            var webProxy = new WebProxy(uri)
            {
                Credentials = credentials,
                BypassProxyOnLocal = true,
                BypassList = null
            };
            return webProxy;
        }
    }
}
