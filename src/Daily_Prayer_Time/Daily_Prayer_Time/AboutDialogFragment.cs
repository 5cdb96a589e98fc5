/*
 * Shows a plain alert dialog whose message is the text handed to NewInstance. The text is held in
 * a static field rather than in the bundle, so it must be set before the dialog is built.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace com.belmerex.DailyPrayerTime
{
    public class AboutDialogFragment : DialogFragment
    {
        static string aboutText;

        public static DialogFragment NewInstance(Bundle bundle, string about)
        {
            AboutDialogFragment fragment = new AboutDialogFragment
            {
                Arguments = bundle
            };
            // Static, so a later NewInstance call replaces the text of any instance whose dialog
            // has not been built yet.
            aboutText = about;
            return fragment;
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder adb = new AlertDialog.Builder(Activity);
            adb.SetMessage(aboutText);
            return adb.Create();
        }
    }
}
