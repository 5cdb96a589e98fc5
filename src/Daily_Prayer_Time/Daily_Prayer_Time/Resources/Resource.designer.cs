// The app's Resource class, as Xamarin's build writes it from Resources/ (values from aapt).
[assembly: global::Android.Runtime.ResourceDesignerAttribute("com.belmerex.DailyPrayerTime.Resource", IsApplication = true)]

namespace com.belmerex.DailyPrayerTime
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int Icon = 2130837504;
            public const int tab1_icon = 2130837505;
            public const int tab2_icon = 2130837506;
            public const int tab3_icon = 2130837507;
        }

        public partial class Id
        {
            public const int abouttext = 2131034116;
            public const int fragmentContainer = 2131034112;
            public const int map = 2131034113;
            public const int tabIcon = 2131034114;
            public const int tabText = 2131034115;
            public const int webview = 2131034117;
        }

        public partial class Layout
        {
            public const int main_layout = 2130903040;
            public const int map_layout = 2130903041;
            public const int tab = 2130903042;
            public const int title = 2130903043;
            public const int webview_layout = 2130903044;
        }

        public partial class String
        {
            public const int ApplicationName = 2130968576;
            public const int tab1_text = 2130968577;
            public const int tab2_text = 2130968578;
            public const int tab3_text = 2130968579;
        }
    }
}
