// Stand-in for App Center (Analytics, Crashes) and Plugin.StoreReview: they only record and print what they are given.
using Android;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// The secret is ignored and the services are only listed, not started as App Center does.
        /// </summary>
        public static void Start(string appSecret, params Type[] services) => Host.Show("appcenter: " + string.Join(", ", services.Select(s => s.Name)));
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties) => Host.Show("error tracked: " + exception.Message + " (" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + ")");
    }
}

namespace Plugin.StoreReview
{
    public class CrossStoreReview
    {
        public static CrossStoreReview Current { get; } = new CrossStoreReview();

        public void OpenStoreReviewPage(string appId) => Host.Show("store page: " + appId);
    }
}
