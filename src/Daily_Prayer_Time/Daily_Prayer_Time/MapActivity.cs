/*
 * Shows a Google Map with a marker at fixed coordinates and an arrow marker at the stored
 * location, rotated toward the first marker. If Google Play services are not available, it shows
 * Google's resolution dialog when possible. It then shows its own message dialog and opens the
 * store page for com.google.android.gms. Markers are added only from OnMapReady, after GetMapAsync
 * has delivered the map. Any error while placing markers is shown as its message in a dialog.
 */
using Android.App;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Support.V7.App;
using System;
using System.Linq;

namespace com.belmerex.DailyPrayerTime
{
    [Activity(Label = "@string/tab2_text", MainLauncher = false, ParentActivity = typeof(MainActivity),
        Theme = "@style/Theme.AppCompat.Light")]

    public class MapActivity : AppCompatActivity, IOnMapReadyCallback
    {
        /// <summary>
        /// Request code passed to Google's error dialog.
        /// </summary>
        public static readonly int RC_INSTALL_GOOGLE_PLAY_SERVICES = 1000;
        GoogleMap googleMap;
        bool isRuntimeInstalled;
        /// <summary>
        /// Called once GetMapAsync completes. The googleMap field is only set from here on, so
        /// AddMarkersToMap must not run earlier.
        /// </summary>
        public void OnMapReady(GoogleMap map)
        {
            googleMap = map;
            googleMap.UiSettings.ZoomControlsEnabled = true;
            googleMap.UiSettings.CompassEnabled = true;
            googleMap.UiSettings.MyLocationButtonEnabled = false;
            AddMarkersToMap();

        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.map_layout);
            // A false result may already have shown Google's own dialog. The message and store
            // page below are shown in addition to it.
            isRuntimeInstalled = TestIfRuntimeIsInstalled();
            if (isRuntimeInstalled)
            {
                MapFragment mapFragment = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map);
                mapFragment.GetMapAsync(this);

            }
            else
            {
                var transaction = FragmentManager.BeginTransaction();
                var fragmentOld = FragmentManager.FindFragmentByTag("gms");
                if (fragmentOld != null)
                {
                    transaction.Remove(fragmentOld);
                }
                transaction.AddToBackStack(null);
                string about = "الرجاء تحديث التطبيق Google Play Services";
                DialogFragment newFragment = AboutDialogFragment.NewInstance(null, about);
                newFragment.Show(transaction, "gms");
                // Opens the store page of the Google Play services package itself.
                Plugin.StoreReview.CrossStoreReview.Current.OpenStoreReviewPage("com.google.android.gms");
            }
        }
        protected override void OnStop()
        {
            base.OnStop();                   
        }
        /// <summary>
        /// Left empty, so the Back key does nothing on this screen. Leaving relies on up navigation
        /// to the parent activity.
        /// </summary>
        public override void OnBackPressed()
        {
            //Dont call anything
        }
        void AddMarkersToMap()
        {
            try
            {
                double[] coordinates;
                if (MainActivity.GetLocation() == null || MainActivity.GetLocation().Split(',').Count<string>() < 8)
                {
                    coordinates = "33,52,19,35,30,35,1,1,2,46".Split(',').Select(n => Convert.ToDouble(n)).ToArray();
                }
                else
                {
                    coordinates = MainActivity.GetLocation().Split(',').Select(n => Convert.ToDouble(n)).ToArray();
                }
                // Degrees plus minutes over 60 plus seconds over 3600. Default trace: 33 + 52/60 +
                // 19/3600 is about 33.8719. Longitude: 35 + 30/60 + 35/3600 is about 35.5097. A
                // flag of 0 negates the value, and any other flag value keeps it positive.
                double mylatitude = coordinates[0] + coordinates[1] / 60 + coordinates[2] / 3600;
                if (coordinates[6] == 0)
                {
                    mylatitude = -1 * mylatitude;
                }
                double mylongitude = coordinates[3] + coordinates[4] / 60 + coordinates[5] / 3600;
                if (coordinates[7] == 0)
                {
                    mylongitude = -1 * mylongitude;
                }

                LatLng meccaPosition = new LatLng(21.42277778, 39.82527778);
                MarkerOptions meccaoptions = new MarkerOptions();
                var meccaLocation = new Location(LocationManager.PassiveProvider);
                meccaLocation.Latitude = meccaPosition.Latitude;
                meccaLocation.Longitude = meccaPosition.Longitude;
                meccaoptions.SetPosition(meccaPosition).SetTitle("مكة المكرمة").SetIcon(BitmapDescriptorFactory.DefaultMarker());
                this.googleMap.AddMarker(meccaoptions);

                LatLng mLocation = new LatLng(mylatitude, mylongitude);
                MarkerOptions mylocationoptions = new MarkerOptions();
                
                var myLocation = new Location(LocationManager.PassiveProvider);
                myLocation.Latitude = mLocation.Latitude;
                myLocation.Longitude = mLocation.Longitude;
                // BearingTo gives the initial bearing in degrees east of true north. A flat marker
                // anchored at its centre keeps this rotation relative to north as the map turns.
                float bearing = myLocation.BearingTo(meccaLocation);
                mylocationoptions.SetRotation(bearing).Anchor(0.5f, 0.5f).Flat(true).SetPosition(mLocation).SetIcon(BitmapDescriptorFactory.FromAsset("arrow.png")).SetTitle("الموقع");
                
                this.googleMap.AddMarker(mylocationoptions);
                // Centres on the stored location at zoom level 15.
                CameraUpdate center = CameraUpdateFactory.NewLatLngZoom(mLocation, 15);

                googleMap.MoveCamera(center);
            }
            catch(Exception ex)
            {
                // Any failure above, including bad location fields, is shown as the exception
                // message in a dialog tagged "exception". Any earlier dialog with that tag is
                // replaced first.
                var transaction = FragmentManager.BeginTransaction();
                var fragmentOld = FragmentManager.FindFragmentByTag("exception");
                if (fragmentOld != null)
                {
                    transaction.Remove(fragmentOld);
                }
                transaction.AddToBackStack(null);
               
                string about = ex.Message;
                DialogFragment newFragment = AboutDialogFragment.NewInstance(null, about);
                newFragment.Show(transaction, "exception");
            }
        }

        /// <summary>
        /// Returns true only for ConnectionResult.Success. Errors the user can resolve also show
        /// Google's dialog through ErrorDialogFragment.
        /// </summary>
        bool TestIfRuntimeIsInstalled()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    Dialog dialog = GoogleApiAvailability.Instance.GetErrorDialog(this, resultCode, RC_INSTALL_GOOGLE_PLAY_SERVICES);
                    var fragment = new ErrorDialogFragment(dialog);
                    fragment.Show(FragmentManager, "GooglePlayServicesDialog");
                }
                return false;
            }
            return true;
        }
        
    }
}
