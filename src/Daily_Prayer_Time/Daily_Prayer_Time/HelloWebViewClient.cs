/*
 * Keeps link navigation inside the WebView. Both overloads load the requested URL into the same
 * view themselves and return false.
 */
using Android.Webkit;

namespace com.belmerex.DailyPrayerTime
{
    public class HelloWebViewClient : WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            view.LoadUrl(url);
            return false;
        }
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            view.LoadUrl(request.Url.ToString());
            return false;
        }
    }
}
