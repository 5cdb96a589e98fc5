// Stand-in for Google Play Services (Base, Maps) and Mono.Android's Android.Locations: availability from the device setting, a map that prints its markers and camera.
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;

namespace Android.Gms.Common
{
    public class ConnectionResult
    {
        public const int Success = 0, ServiceMissing = 1;
    }

    public class GoogleApiAvailability
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Only Success or ServiceMissing can come back here, and only ServiceMissing counts as
        /// resolvable, whereas Google Play services also reports and lets users resolve codes such
        /// as a required update or a disabled service.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => Host.PlayServices ? ConnectionResult.Success : ConnectionResult.ServiceMissing;
        public bool IsUserResolvableError(int errorCode) => errorCode == ConnectionResult.ServiceMissing;
        public string GetErrorString(int errorCode) => new[] { "SUCCESS", "SERVICE_MISSING" }[errorCode];
        public Dialog GetErrorDialog(Activity activity, int errorCode, int requestCode) => new AlertDialog.Builder(activity).SetMessage("Google Play services: " + GetErrorString(errorCode)).Create();
    }
}

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class MapFragment : Fragment
    {
        public void GetMapAsync(IOnMapReadyCallback callback) => Host.Post(() => callback.OnMapReady(new GoogleMap()));
    }

    public class UiSettings
    {
        public bool ZoomControlsEnabled, CompassEnabled, MyLocationButtonEnabled;
    }

    public class GoogleMap
    {
        public UiSettings UiSettings { get; } = new UiSettings();

        public void AddMarker(MarkerOptions o) => Host.Show(FormattableString.Invariant($"marker: {o.title} at {o.position}, rotation {o.rotation:0.#}, anchor {o.u}, {o.v}, flat {o.flat}, icon {o.icon.name}"));
        public void MoveCamera(CameraUpdate update) => Host.Show($"camera: {update.target}, zoom {update.zoom}");
    }

    public class CameraUpdate
    {
        internal LatLng target;
        internal float zoom;
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate { target = latLng, zoom = zoom };
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public override string ToString() => FormattableString.Invariant($"{Latitude:0.######}, {Longitude:0.######}");
    }

    public class BitmapDescriptor
    {
        internal string name;
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor DefaultMarker() => new BitmapDescriptor { name = "default" };

        public static BitmapDescriptor FromAsset(string assetName)
        {
            Application.Context.Assets.Open(assetName).Dispose();
            return new BitmapDescriptor { name = assetName };
        }
    }

    public class MarkerOptions
    {
        internal string title;
        internal LatLng position;
        internal float rotation, u, v;
        internal bool flat;
        internal BitmapDescriptor icon;

        public MarkerOptions SetTitle(string title) => Set(() => this.title = title);
        public MarkerOptions SetPosition(LatLng latlng) => Set(() => position = latlng);
        public MarkerOptions SetRotation(float rotation) => Set(() => this.rotation = rotation);
        public MarkerOptions Anchor(float u, float v) => Set(() => (this.u, this.v) = (u, v));
        public MarkerOptions Flat(bool flat) => Set(() => this.flat = flat);
        public MarkerOptions SetIcon(BitmapDescriptor icon) => Set(() => this.icon = icon);

        MarkerOptions Set(Action set)
        {
            set();
            return this;
        }
    }
}

namespace Android.Locations
{
    public class LocationManager
    {
        public const string PassiveProvider = "passive";
    }

    public class Location
    {
        public Location(string provider) { }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// Gives the initial great-circle bearing on a sphere, in degrees from -180 to 180; Android
        /// computes it on the WGS84 ellipsoid, so results can differ slightly.
        /// </summary>
        public float BearingTo(Location dest)
        {
            double rad = Math.PI / 180, from = Latitude * rad, to = dest.Latitude * rad, delta = (dest.Longitude - Longitude) * rad;
            return (float)(Math.Atan2(Math.Sin(delta) * Math.Cos(to), Math.Cos(from) * Math.Sin(to) - Math.Sin(from) * Math.Cos(to) * Math.Cos(delta)) / rad);
        }
    }
}
