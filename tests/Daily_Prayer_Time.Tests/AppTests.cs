using Android;
using Android.App;
using Android.Webkit;
using Android.Widget;
using com.belmerex.DailyPrayerTime;
using Xunit;

public class AppTests
{
    static WebView PrayerTimes(Activity app) => (WebView)app.FindViewById(Resource.Id.webview);

    [Fact]
    public void LaunchShowsTitleAndTabsAndPassesTheConnectionCheck()
    {
        Device.Run();
        // Only the text and tab lines are compared, in order: the title, then each tab label, with
        // the selection of tab 0 shown right after the first label.
        Assert.Equal(new[] { "text: مواقيت الصلاة اليومية", "text: مواقيت الصلاة", "tab: 0", "text: القبلة", "text: حول" }, Host.Shown.Where(line => line.StartsWith("text") || line.StartsWith("tab")));
        Assert.DoesNotContain(Host.Shown, line => line.StartsWith("dialog:"));
    }

    [Fact]
    public void UnreachablePortalShowsAndTracksTheError()
    {
        Device.Run("--offline");
        // Single fails the test if the offline start shows no error dialog or more than one.
        // Substring(8) drops the "dialog: " prefix so that the bare message can be matched inside
        // the tracked-error line.
        var message = Host.Shown.Single(line => line.StartsWith("dialog: ")).Substring(8);
        Assert.Contains("error tracked: " + message + " (Location=Startup, Type=Connection)", Host.Shown);
        // The error must be tracked only after the webview has tried to load the portal.
        Assert.True(Host.Shown.IndexOf("webview loads http://times-portal.example/") < Host.Shown.FindIndex(line => line.StartsWith("error tracked")));
    }

    [Fact]
    public void PrayerTimesLoadThePortalAndRunTheInjectedScript()
    {
        var page = PrayerTimes(Device.Run());
        Assert.Equal("http://times-portal.example/", page.Url);
        Assert.Contains("name=\"location\"", page.Page);
        Assert.Equal("toast: ...", Host.Shown.Last());
        // Replaces the script injected after each page load with one that calls the JavaScript
        // interface directly, so the toast can only reappear if this new script runs.
        MainActivity.jsInjection = "var app = JSInterface, quote = '\"';\napp.doThings();";
        // Clearing Shown lets the next assertion see only what the reload produced.
        Host.Shown.Clear();
        page.LoadUrl(page.Url);
        Assert.Equal("toast: ...", Host.Shown.Last());
    }

    [Fact]
    public void LocationCookieTakesItsLineAndAnUnknownLineChangesNothing()
    {
        Device.Run("location:3", "location:99");
        // The portal sets the cookie location=3 and then location=99. GetLocation must still
        // return the line for 3.
        Assert.Equal("33,16,14,35,11,47,1,1,2,49", MainActivity.GetLocation());
    }

    [Fact]
    public void QiblaMapMarksMeccaAndTheLocationTurnedTowardsIt()
    {
        Device.Run("location:0", "tab:1");
        // Location 0 puts the arrow at 33.871944, 35.509722. The test expects it rotated 161.9
        // towards Mecca and the camera centred on it at zoom 15.
        Assert.Equal(new[]
        {
            "activity: MapActivity",
            "marker: مكة المكرمة at 21.422778, 39.825278, rotation 0, anchor 0, 0, flat False, icon default",
            "marker: الموقع at 33.871944, 35.509722, rotation 161.9, anchor 0.5, 0.5, flat True, icon arrow.png",
            "camera: 33.871944, 35.509722, zoom 15"
        }, Host.Shown.TakeLast(4));
    }

    [Fact]
    public void WithoutPlayServicesTheUserIsSentToUpdateThem()
    {
        Device.Run("--no-play-services", "tab:1");
        // The last three lines shown must be, in order, the Play services store page and then the
        // two dialogs.
        Assert.Equal(new[] { "store page: com.google.android.gms", "dialog: Google Play services: SERVICE_MISSING", "dialog: الرجاء تحديث التطبيق Google Play Services" }, Host.Shown.TakeLast(3));
    }

    [Fact]
    public void AmazonDevicesGetTheWebMapAtTheLocation()
    {
        // With the Amazon store as installer, the Qibla tab fills the prayer-times WebView with a
        // map page holding location 2's coordinates instead of starting MapActivity.
        var map = PrayerTimes(Device.Run("--installer", "com.amazon.venezia", "location:2", "tab:1")).Page;
        Assert.Contains("[33.5605555", map);
        Assert.Contains(", 35.375833", map);
        Assert.DoesNotContain("activity: MapActivity", Host.Shown);
    }

    [Fact]
    public void AboutTabShowsTheAboutText()
    {
        var app = Device.Run("tab:2");
        Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets/about")), ((TextView)app.FindViewById(Resource.Id.abouttext)).Text);
    }

    [Fact]
    public void LeavingTheQiblaTabPutsThePrayerTimesBack()
    {
        var app = Device.Run("tab:1", "tab:0");
        Assert.Equal("http://times-portal.example/", PrayerTimes(app).Url);
    }

    [Fact]
    public void SixthStartAsksOnceForARating()
    {
        // Device.Run starts the app once and each restart starts it again, seven starts in all.
        // The rating dialog and the store page must each appear exactly once, and nbuses must read
        // 5 afterwards.
        Device.Run("restart", "restart", "restart", "restart", "restart", "restart");
        Assert.Single(Host.Shown, "dialog: الرجاء تقييم التطبيق");
        Assert.Single(Host.Shown, "store page: com.belmerex.DailyPrayerTime");
        Assert.Equal(5, Application.Context.GetSharedPreferences("UserInfo", 0).GetInt("nbuses", 0));
    }

    [Fact]
    public void SixthStartOnAmazonOpensTheAmazonReviews()
    {
        // One start plus five restarts makes six starts; with the Amazon installer, the WebView
        // must end on the Amazon reviews URL.
        var app = Device.Run("--installer", "com.amazon.venezia", "restart", "restart", "restart", "restart", "restart");
        Assert.Equal("https://www.amazon.com/product-reviews/B079KKG1YB", PrayerTimes(app).Url);
    }
}
