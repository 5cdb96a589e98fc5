/*
 * First tab: a WebView with JavaScript enabled loads MainActivity.url. The bridge object is
 * exposed to the page as "JSInterface". CustomWebClient is attached, so after each load the script
 * is injected and any location cookie is captured.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Webkit;
using Java.Net;

namespace com.belmerex.DailyPrayerTime
{
    public class Tab1 : Fragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with a null root, so the container's layout parameters are not applied to
            // the view.
            var view = inflater.Inflate(Resource.Layout.webview_layout, null);
            view.FindViewById<WebView>(Resource.Id.webview).Settings.JavaScriptEnabled = true;
            view.FindViewById<WebView>(Resource.Id.webview).Settings.AllowUniversalAccessFromFileURLs = true;
            // Reads the static bridge object, so MainActivity.OnCreate must have set it before
            // this view is created.
            view.FindViewById<WebView>(Resource.Id.webview).AddJavascriptInterface(MainActivity.jsInterface, "JSInterface");
            view.FindViewById<WebView>(Resource.Id.webview).SetWebViewClient(new CustomWebClient());
            view.FindViewById<WebView>(Resource.Id.webview).LoadUrl(MainActivity.url);
            view.FindViewById<WebView>(Resource.Id.webview).Settings.LoadWithOverviewMode = true;
            view.FindViewById<WebView>(Resource.Id.webview).Settings.UseWideViewPort = true;
            return view;
        }
    }
}
