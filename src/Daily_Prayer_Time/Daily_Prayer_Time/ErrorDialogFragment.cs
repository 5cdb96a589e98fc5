/*
 * Wraps an already built Dialog so it can be shown through a fragment manager. OnCreateDialog
 * returns that same instance.
 */
using Android.App;
using Android.OS;

namespace com.belmerex.DailyPrayerTime
{
    class ErrorDialogFragment : DialogFragment
    {
        public ErrorDialogFragment(Dialog dialog)
        {
            Dialog = dialog;
        }

        public Dialog Dialog { get; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return Dialog;
        }
    }
}
