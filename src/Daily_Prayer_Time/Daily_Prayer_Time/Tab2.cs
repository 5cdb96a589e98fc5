/*
 * Second tab. For the Amazon installer it shows a web map built from the AWS.html asset, with the
 * stored coordinates filled in. For any other installer, including a null one, it starts
 * MapActivity each time this view is created. It then returns the unused inflated layout.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Webkit;
using Java.Net;
using System;
using System.IO;
using System.Linq;

namespace com.belmerex.DailyPrayerTime
{
    public class Tab2 : Fragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.webview_layout, container, false);
            // A null installer fails the Equals test below, so it leaves hasGoogleMaps true.
            string installer = Android.App.Application.Context.PackageManager.GetInstallerPackageName(Android.App.Application.Context.PackageName);   
            bool hasGoogleMaps = true;
            if ("com.amazon.venezia".Equals(installer))
            {
                hasGoogleMaps = false;
            }           
            if (hasGoogleMaps) {
                StartActivity(new Intent(this.Context, typeof(MapActivity)), savedInstanceState);
            }
            else
            {
                view = WebMap(inflater);
            }
            
            return view;
        }

        /// <summary>
        /// Converts the stored location exactly as MapActivity does, then substitutes it into the
        /// page template.
        /// </summary>
        public View WebMap(LayoutInflater inflater)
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
            double mylatitude = coordinates[0] + coordinates[1] / 60 + coordinates[2] / 3600;
            if(coordinates[6] == 0)
            {
                mylatitude = -1 * mylatitude;
            }
            double mylongitude = coordinates[3] + coordinates[4] / 60 + coordinates[5] / 3600;
            if (coordinates[7] == 0)
            {
                mylongitude = -1 * mylongitude;
            }
        
            string data;
            using (StreamReader reader = new StreamReader(MainActivity.assets.Open("AWS.html")))
            {
                // ToString follows the current culture, so a decimal comma is turned into a dot
                // for the page. For example, "33,8719" becomes "33.8719". Every occurrence of each
                // placeholder is replaced.
                data = reader.ReadToEnd().Replace("LOCATION_LATITUDE", mylatitude.ToString().Replace(",", ".")).Replace("LOCATION_LONGITUDE",mylongitude.ToString().Replace(",","."));
            }            
            var view = inflater.Inflate(Resource.Layout.webview_layout, null);
            view.FindViewById<WebView>(Resource.Id.webview).Settings.JavaScriptEnabled = true;
            view.FindViewById<WebView>(Resource.Id.webview).Settings.AllowUniversalAccessFromFileURLs = true;
            // Keeps clicked links inside this WebView.
            view.FindViewById<WebView>(Resource.Id.webview).SetWebViewClient(new HelloWebViewClient());
            view.FindViewById<WebView>(Resource.Id.webview).LoadData(data, "text/html", "UTF-8");
            view.FindViewById<WebView>(Resource.Id.webview).Settings.LoadWithOverviewMode = true;
            view.FindViewById<WebView>(Resource.Id.webview).Settings.UseWideViewPort = true;
            return view;
        }
    }
}
