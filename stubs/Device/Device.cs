// The start: stands in for the phone. It starts the app's MainLauncher activity on the stand-in host, with the times portal's replacement as the device proxy, and does the taps named on its command line.
using System.Reflection;
using Android;
using Android.App;
using Android.Support.V7.App;
using Android.Webkit;
using com.belmerex.DailyPrayerTime;
using Java.Lang;

public static class Device
{
    public static void Main(string[] args) => Run(args);

    public static Activity Run(params string[] args)
    {
        var installer = Array.IndexOf(args, "--installer");
        Host.Boot(installer < 0 ? null : args[installer + 1], !args.Contains("--no-play-services"));
        var offline = args.Contains("--offline");
        JavaSystem.SetProperty("http.proxyHost", offline ? null : "127.0.0.1");
        JavaSystem.SetProperty("http.proxyPort", offline ? null : Portal.Port.ToString());
        var launcher = typeof(Resource).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        var app = Host.Start(launcher);
        foreach (var action in args.Select(a => a.Split(':')))
        {
            switch (action[0])
            {
                case "tab":
                    ((AppCompatActivity)app).SupportActionBar.SetSelectedNavigationItem(int.Parse(action[1]));
                    break;
                case "location":
                    ((WebView)app.FindViewById(Resource.Id.webview)).LoadUrl(Portal.Url + "?location=" + action[1]);
                    break;
                case "restart":
                    app = Host.Start(launcher);
                    break;
            }
            Host.Run();
        }
        return app;
    }
}
