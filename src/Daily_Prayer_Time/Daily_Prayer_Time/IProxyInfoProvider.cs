/*
 * Declares a single call that returns proxy settings as a System.Net WebProxy.
 */
using System.Net;

namespace com.belmerex.DailyPrayerTime
{
    public interface IProxyInfoProvider
    {
        WebProxy GetProxySettings();
    }
}
