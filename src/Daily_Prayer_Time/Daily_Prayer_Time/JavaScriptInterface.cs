using Android.Content;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Java.Interop;
using Java.Lang;

namespace com.belmerex.DailyPrayerTime
{
    /// <summary>
    /// Derives from Java.Lang.Object so it can cross into Java. Export together with
    /// JavascriptInterface makes doThings callable from page script.
    /// </summary>
    public class JavaScriptInterface : Object
    {
        Context activity;

        /** Instantiate the interface and set the context */
        public JavaScriptInterface(Context activity)
        {
            this.activity = activity;

        }

        /** Show a toast from the web page */
        [ExportAttribute]
        [JavascriptInterface]
        public void doThings()
        {
            Toast.MakeText(activity, "...", ToastLength.Short).Show();
        }

    }

}
