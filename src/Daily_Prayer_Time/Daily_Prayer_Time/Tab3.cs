/*
 * Third tab: reuses webview_layout but fills its abouttext TextView with MainActivity.aboutText. A
 * scrolling movement method lets long text scroll inside the view.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using static Android.Widget.TextView;

namespace com.belmerex.DailyPrayerTime
{
    public class Tab3 : Fragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.webview_layout, null);
            // Reads the static text loaded from the "about" asset in MainActivity.OnCreate.
            view.FindViewById<TextView>(Resource.Id.abouttext).SetText(MainActivity.aboutText, BufferType.Normal);
            view.FindViewById<TextView>(Resource.Id.abouttext).MovementMethod = new ScrollingMovementMethod();
            return view;
        }
    }
}
