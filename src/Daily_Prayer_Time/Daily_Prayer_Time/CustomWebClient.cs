using Android.Webkit;
using System;
using System.IO;
using System.Text;

namespace com.belmerex.DailyPrayerTime
{
    public class CustomWebClient : WebViewClient
    {
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            injectScriptFile(view);
            string cookieString = CookieManager.Instance.GetCookie(url);
            if (cookieString != null)
            {
                try
                {
                    System.Net.CookieCollection panes = new System.Net.CookieCollection();
                    string[] temppanes = cookieString.Split(';');
                    foreach (string tempp in temppanes)
                    {
                        string[] temppane = tempp.Split('=');
                        if (temppane[0].Contains(":"))
                        {
                            temppane[0] = temppane[0].Substring(0, temppane[0].IndexOf(":"));
                        }
                        try
                        {
                            panes.Add(new System.Net.Cookie() { Name = temppane[0], Value = temppane[1] });
                        }
                        catch (Exception) { }
                        //Save location
                        if (temppane[0].Contains("location"))
                        {
                            string coordinates;
                            using (StreamReader reader = new StreamReader(MainActivity.assets.Open("locations")))
                            {
                                coordinates = reader.ReadToEnd();
                            }
                            string path = coordinates.Split('\n')[int.Parse(temppane[1])].Split('=')[1].Split('>')[0].Split('"')[1];
                            MainActivity.SetLocation(path);
                        }

                    }                    
                }
                catch (Exception) { }
            }
        }
        void injectScriptFile(WebView view)
        {
            try
            {
                String encoded = Android.Util.Base64.EncodeToString((System.Text.Encoding.UTF8.GetBytes(MainActivity.jsInjection)), Android.Util.Base64Flags.NoWrap);
                view.LoadUrl("javascript:(function() {var parent = document.getElementsByTagName('head').item(0);var script = document.createElement('script');script.type = 'text/javascript';script.innerText = window.atob('" + encoded + "');parent.appendChild(script)})()");
            }
            catch { }
        }
    }
}
