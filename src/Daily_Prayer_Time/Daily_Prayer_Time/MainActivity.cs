/*
 * Main screen with three action-bar tabs backed by the Tab1, Tab2 and Tab3 fragments. OnCreate
 * loads the injected script and the about text from assets into static fields. It also sets the
 * start URL and the JavaScript bridge, which Tab1, Tab2, Tab3 and CustomWebClient read when they
 * build their views. It then checks connectivity and shows any network error in a dialog. The
 * shared location string is written by CustomWebClient and read by MapActivity and Tab2. On
 * resume, Rate may ask for a store review.
 */
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Webkit;
using Android.Widget;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using ActionBar = Android.Support.V7.App.ActionBar;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace com.belmerex.DailyPrayerTime
{
    [Activity(Label = "@string/ApplicationName", MainLauncher = true, Icon = "@drawable/Icon", Name = "com.belmerex.DailyPrayerTime.MainActivity", Theme = "@style/Theme.AppCompat.Light")]
    public class MainActivity : AppCompatActivity, ActionBar.ITabListener
    {
        public static string aboutText = String.Empty;

        /// <summary>
        /// Comma-separated numbers. The map code reads fields 0 to 2 and 3 to 5 as degrees, minutes
        /// and seconds of latitude and longitude, and fields 6 and 7 as hemisphere flags.
        /// </summary>
        public static string _location = "33,52,19,35,30,35,1,1,2,46"; //default location
        //JSInterface
        public static string jsInjection;
        public static JavaScriptInterface jsInterface;      
       
        public static string url;
        /// <summary>
        /// Per instance, so Rate runs its check only on the first resume of each activity instance.
        /// </summary>
        bool poppedUp = false;
        /// <summary>
        /// Indexed by tab position, so its order must match the order of the AddTabToActionBar
        /// calls.
        /// </summary>
        Android.Support.V4.App.Fragment[] _fragments;
        public static AssetManager assets;
        public static FragmentManager fm;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            // Starts analytics and crash reporting before the rest of setup, so the
            // Crashes.TrackError call in CheckInternetConnection can report.
            AppCenter.Start("YOUR_APPCENTER_SECRET", typeof(Analytics), typeof(Crashes));
            base.OnCreate(savedInstanceState);
            SupportActionBar.NavigationMode = ActionBar.NavigationModeTabs;
            SupportActionBar.SetDisplayShowTitleEnabled(false);               
            SupportActionBar.SetDisplayOptions(ActionBar.DisplayShowCustom, ActionBar.DisplayShowCustom);
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.title);

            SetContentView(Resource.Layout.main_layout);
            // Each fragment instance is created once and reused every time its tab is selected.
            _fragments = new Android.Support.V4.App.Fragment[]
            {
                new Tab1(),
                new Tab2(),
                new Tab3()
            };
            AddTabToActionBar(Resource.String.tab1_text, Resource.Drawable.tab1_icon);
            AddTabToActionBar(Resource.String.tab2_text, Resource.Drawable.tab2_icon);
            AddTabToActionBar(Resource.String.tab3_text, Resource.Drawable.tab3_icon);
      
            jsInterface = new JavaScriptInterface(this);
            assets = Assets;
            // Read once here and injected by CustomWebClient after every page load.
            using (StreamReader reader = new StreamReader(assets.Open("script.js")))
            {
                jsInjection = reader.ReadToEnd();
            }
            // The start page that Tab1 loads.
            url = "http://times-portal.example/";
            using (StreamReader reader = new StreamReader(assets.Open("about")))
            {
                aboutText = reader.ReadToEnd();
            }
            //get screensize 
            Android.Util.DisplayMetrics displaymetrics = new Android.Util.DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            fm = this.FragmentManager;           
            // OnCreate is async void, so the boolean result is not used. A failed check only shows
            // the error dialog.
            await CheckInternetConnection();
        }
        protected override void OnResume()
        {
            base.OnResume();
            Rate();
        }
        /// <summary>
        /// Requests the site and returns true if any response arrives. An HTTP error status also
        /// raises WebException with HttpWebRequest, so it counts as a failure. Exceptions of other
        /// types are not caught here.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CheckInternetConnection()
        {
            string checkUrl = "http://times-portal.example";
            try
            {
              
                HttpWebRequest iNetRequest = (HttpWebRequest)WebRequest.Create(checkUrl);
                // Set the Timeout to 5 seconds.
                iNetRequest.Timeout = 5000;
                // Null when no system proxy is configured, which makes the request go out
                // directly.
                iNetRequest.Proxy = new ProxyInfoProvider().GetProxySettings();
                // Attempt to get the response
                WebResponse iNetResponse = await iNetRequest.GetResponseAsync();
                iNetResponse.Close();
                return true;
            }
            catch (WebException ex)
            {
                // Reporting is wrapped separately, so a failure to track the error does not stop
                // the dialog from showing.
                try
                {
                    var attributes = new Dictionary<string, string>
                    {
                        { "Location", "Startup" },
                        { "Type", "Connection" }
                    };

                    Crashes.TrackError(ex, attributes);
                }
                catch { }
                // Any earlier "connection" dialog is removed first, so repeated failures do not
                // stack dialogs. The transaction goes on the back stack so Back dismisses it.
                var transaction = FragmentManager.BeginTransaction();
                var fragmentOld = FragmentManager.FindFragmentByTag("connection");
                if (fragmentOld != null)
                {
                    transaction.Remove(fragmentOld);
                }
                transaction.AddToBackStack(null);
                // Create and show the dialog.
                string about = ex.Message;
                DialogFragment newFragment = AboutDialogFragment.NewInstance(null, about);
                newFragment.Show(transaction, "connection");
                return false;
            }

        }
        /// <summary>
        /// Tabs get positions in the order they are added. Those positions index _fragments in
        /// OnTabSelected.
        /// </summary>
        void AddTabToActionBar(int labelResourceId, int iconResourceId)
        {
            var tab = SupportActionBar.NewTab();
            tab.SetCustomView(Resource.Layout.tab);
            tab.CustomView.FindViewById<AppCompatImageView>(Resource.Id.tabIcon).SetImageResource(iconResourceId);
            tab.CustomView.FindViewById<AppCompatTextView>(Resource.Id.tabText).SetText(labelResourceId);
            tab.SetTabListener(this);
            SupportActionBar.AddTab(tab);
        }              
        public void OnTabReselected(ActionBar.Tab tab, FragmentTransaction ft)
        {
        }

        /// <summary>
        /// The action bar commits the transaction, so the container ends up holding the fragment at
        /// the tab's position.
        /// </summary>
        public void OnTabSelected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            var fragment = _fragments[tab.Position];
            ft.Replace(Resource.Id.fragmentContainer, fragment);
                
        }
        /// <summary>
        /// Only leaving position 1 (Tab2) puts Tab1 back in the container. For other tabs, the
        /// following OnTabSelected does the replacing.
        /// </summary>
        public void OnTabUnselected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            switch (tab.Position)
            {
                case 1:                  
                    ft.Replace(Resource.Id.fragmentContainer, _fragments[0]);
                  
                    break;
                default:
                    break;
            }
            
        }
        /// <summary>
        /// Shared static state with no locking. It is written from CustomWebClient and read by the
        /// map code.
        /// </summary>
        public static string GetLocation()
        {
            return _location;
        }

        public static void SetLocation(string location)
        {
            _location = location;
        }
        /// <summary>
        /// The "nbuses" counter defaults to 5 and drops by one per activity instance. Trace: stored
        /// values go 4, 3, 2, 1, 0 over five instances, and the sixth reads 0 and prompts. Once
        /// "rated" is stored as true, nothing changes any more.
        /// </summary>
        public void Rate()
        {
            Android.Content.ISharedPreferences prefs = Android.App.Application.Context.GetSharedPreferences("UserInfo", 0);
            Android.Content.ISharedPreferencesEditor editor = prefs.Edit();
            bool rated = prefs.GetBoolean("rated", false);
            if (poppedUp == false)
            {
                if (rated != true)
                {
                    try
                    {
                        int startsBeforeRating = prefs.GetInt("nbuses", 5);
                        if (startsBeforeRating == 0)
                        {
                            string installer = Android.App.Application.Context.PackageManager.GetInstallerPackageName(Android.App.Application.Context.PackageName);
                            // A null installer or one of the two listed Google installers gets the
                            // in-app message followed by the store review page.
                            if (installer == null || (installer != null && "com.android.vending".Equals(installer)) || (installer != null && "com.google.android.feedback".Equals(installer)))
                            {                               
                                var transaction = FragmentManager.BeginTransaction();
                                var fragmentOld = FragmentManager.FindFragmentByTag("rate");
                                if (fragmentOld != null)
                                {
                                    transaction.Remove(fragmentOld);
                                }
                                transaction.AddToBackStack(null);                               
                                string about = "الرجاء تقييم التطبيق";
                                DialogFragment newFragment = AboutDialogFragment.NewInstance(null, about);
                                newFragment.Show(transaction, "rate");
                                editor.PutBoolean("rated", true);
                                editor.Apply();
                                Plugin.StoreReview.CrossStoreReview.Current.OpenStoreReviewPage(Android.App.Application.Context.PackageName);
                            }
                            else if ("com.amazon.venezia".Equals(installer))
                            {
                                editor.PutBoolean("rated", true);
                                editor.Apply();
                                WebView browser = (WebView)FindViewById(Resource.Id.webview);
                                browser.LoadUrl("https://www.amazon.com/product-reviews/B079KKG1YB");
                            }
                        }
                        // The local rated copy is still false even after a prompt, so reaching
                        // zero always resets the counter to 5. This includes unrecognised
                        // installers, for which nothing was shown.
                        if (rated != true)
                        {
                            if (startsBeforeRating == 0)
                            {
                                editor.PutInt("nbuses", 5);
                            }
                            else
                            {
                                editor.PutInt("nbuses", prefs.GetInt("nbuses", 5) - 1);
                            }
                            editor.Apply();
                        }                        
                    }
                    catch { }
                }
                // Set even when the app is already rated, so later resumes of this instance skip
                // every preference read.
                poppedUp = true;
            }
        }
    }
}
