// Stand-in for Mono.Android's Java.Lang, Java.Interop and Java.Net types: Java objects and the Java system properties, among them the device proxy (http.proxyHost, http.proxyPort).
using System.Net;

namespace Java.Lang
{
    public class Object { }

    public static class JavaSystem
    {
        static readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public static string GetProperty(string key) => properties.GetValueOrDefault(key);
        public static void SetProperty(string key, string value) => properties[key] = value;
    }
}

namespace Java.Interop
{
    public class ExportAttribute : Attribute { }
}

namespace Java.Net
{
    public static class ProxySelector
    {
        internal static IWebProxy Default => Lang.JavaSystem.GetProperty("http.proxyHost") is string host ? new WebProxy(host, int.Parse(Lang.JavaSystem.GetProperty("http.proxyPort"))) : null;
    }
}
