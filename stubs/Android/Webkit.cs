// Stand-in for Mono.Android's Android.Webkit and Android.Net types: a WebView that fetches pages through the device proxy with CookieManager's cookies and runs the calls of its JavaScript interfaces.
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : View
    {
        readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object>();
        WebViewClient client = new WebViewClient();

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public string Page { get; private set; }

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => interfaces[interfaceName] = obj;
        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public void LoadData(string data, string mimeType, string encoding)
        {
            Page = data;
            Host.Show("webview shows: " + data);
        }

        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:"))
            {
                foreach (Match call in Regex.Matches(url, @"(\w+)\.(\w+)\("))
                {
                    var target = interfaces.GetValueOrDefault(call.Groups[1].Value);
                    var method = target?.GetType().GetMethod(call.Groups[2].Value);
                    if (method?.GetCustomAttribute<JavascriptInterfaceAttribute>() != null)
                    {
                        method.Invoke(target, null);
                    }
                }
                return;
            }
            Url = url;
            Host.Show("webview loads " + url);
            var proxy = Java.Net.ProxySelector.Default;
            using (var http = new HttpClient(new HttpClientHandler { CookieContainer = CookieManager.Instance.cookies, Proxy = proxy, UseProxy = proxy != null }))
            {
                try
                {
                    Page = http.GetStringAsync(url).Result;
                }
                catch (AggregateException)
                {
                    Page = null;
                }
            }
            client.OnPageFinished(this, url);
        }
    }

    public class WebSettings
    {
        public bool JavaScriptEnabled, AllowUniversalAccessFromFileURLs, LoadWithOverviewMode, UseWideViewPort;
    }

    public class WebViewClient
    {
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
    }

    public interface IWebResourceRequest
    {
        Net.Uri Url { get; }
    }

    public class CookieManager
    {
        internal readonly CookieContainer cookies = new CookieContainer();

        public static CookieManager Instance { get; internal set; } = new CookieManager();

        public string GetCookie(string url)
        {
            var cookie = cookies.GetCookieHeader(new Uri(url));
            return cookie == "" ? null : cookie;
        }
    }

    public class JavascriptInterfaceAttribute : Attribute { }
}

namespace Android.Net
{
    public class Uri { }
}
