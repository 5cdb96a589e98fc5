/*
 * After every page load, injects the script text from MainActivity.jsInjection into the page and
 * then reads the page's cookies. For any cookie whose name contains "location", the value is used
 * as a line index into the "locations" asset. The text pulled from that line is stored through
 * MainActivity.SetLocation. Parsing errors are swallowed, so a bad cookie leaves the stored
 * location unchanged.
 */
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
                    System.Net.CookieCollection cookies = new System.Net.CookieCollection();
                    // Pairs are separated by ';'. Names after the first keep a leading space,
                    // which the Contains checks below tolerate.
                    string[] cookiePairs = cookieString.Split(';');
                    foreach (string cookiePair in cookiePairs)
                    {
                        string[] nameAndValue = cookiePair.Split('=');
                        // A name such as "a:b" is cut to "a" before use.
                        if (nameAndValue[0].Contains(":"))
                        {
                            nameAndValue[0] = nameAndValue[0].Substring(0, nameAndValue[0].IndexOf(":"));
                        }
                        try
                        {
                            // A pair with no '=' throws here and is skipped. If its name also
                            // contains "location", the int.Parse below throws into the outer catch
                            // and ends the loop.
                            cookies.Add(new System.Net.Cookie() { Name = nameAndValue[0], Value = nameAndValue[1] });
                        }
                        catch (Exception) { }
                        //Save location
                        if (nameAndValue[0].Contains("location"))
                        {
                            string locations;
                            using (StreamReader reader = new StreamReader(MainActivity.assets.Open("locations")))
                            {
                                locations = reader.ReadToEnd();
                            }
                            // Takes the text after the first '=', cuts it at the first '>', then
                            // keeps what lies between the first two double quotes. For example, a
                            // line x="abc">y yields abc.
                            string location = locations.Split('\n')[int.Parse(nameAndValue[1])].Split('=')[1].Split('>')[0].Split('"')[1];
                            MainActivity.SetLocation(location);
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
                // NoWrap keeps the Base64 text on one line, so it fits inside the single-quoted
                // JavaScript literal that atob decodes in the page.
                String encoded = Android.Util.Base64.EncodeToString(System.Text.Encoding.UTF8.GetBytes(MainActivity.jsInjection), Android.Util.Base64Flags.NoWrap);
                view.LoadUrl("javascript:(function() {var parent = document.getElementsByTagName('head').item(0);var script = document.createElement('script');script.type = 'text/javascript';script.innerText = window.atob('" + encoded + "');parent.appendChild(script)})()");
            }
            catch { }
        }
    }
}
