// Stand-in for Mono.Android's Android.Webkit and Android.Net types: a WebView that fetches pages through the device proxy with CookieManager's cookies and runs javascript: URLs (Jint) with its JavaScript interfaces, atob and a document whose head runs appended scripts.
using System.Net;
using System.Reflection;
using System.Text;
using Android.Views;
using Jint;
using Jint.Runtime;
using Jint.Runtime.Interop;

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

        /// <summary>
        /// Unlike Android's WebView, which loads asynchronously, this stub fetches the page
        /// synchronously on the caller's thread. It calls OnPageFinished before returning, even
        /// when the fetch fails and Page is null.
        /// </summary>
        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:"))
            {
                // Each javascript: URL runs in a fresh Jint engine, so globals set by one call are
                // gone in the next. In a real WebView the script runs inside the loaded page.
                var engine = new Engine(options => options.SetTypeResolver(new TypeResolver { MemberFilter = member => member.GetCustomAttribute<JavascriptInterfaceAttribute>() != null }));
                foreach (var item in interfaces)
                {
                    engine.SetValue(item.Key, item.Value);
                }
                engine.SetValue("atob", new Func<string, string>(data => Encoding.Latin1.GetString(Convert.FromBase64String(data))));
                engine.SetValue("run", new Action<string>(script => engine.Execute(script)));
                try
                {
                    engine.Execute("var window = this, document = { createElement: function () { return {}; }, getElementsByTagName: function () { return { item: function () { return { appendChild: function (script) { run(script.innerText || ''); } }; } }; } };");
                    engine.Execute(url.Substring(11));
                }
                catch (JavaScriptException e)
                {
                    Host.Show("console: " + e.Message);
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
