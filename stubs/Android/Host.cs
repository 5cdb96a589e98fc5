// Stand-in for the Android device that runs the app: its settings, the app's files, posted work (the UI thread's looper, also for awaits), the activity lifecycle and what the screen shows.
using System.Collections.Concurrent;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Webkit;

namespace Android
{
    public static class Host
    {
        public static readonly List<string> Shown = new List<string>();
        internal static readonly Dictionary<string, SharedPreferences> Preferences = new Dictionary<string, SharedPreferences>();
        internal static string Installer;
        internal static bool PlayServices;
        static BlockingCollection<Action> posted = new BlockingCollection<Action>();
        static readonly Looper looper = new Looper();
        static Type resource;

        public static void Boot(string installer, bool playServices)
        {
            Installer = installer;
            PlayServices = playServices;
            Shown.Clear();
            Preferences.Clear();
            posted = new BlockingCollection<Action>();
            looper.operations = 0;
            SynchronizationContext.SetSynchronizationContext(looper);
            CookieManager.Instance = new CookieManager();
        }

        public static Activity Start(Type type)
        {
            resource ??= type.Assembly.GetType(type.Assembly.GetCustomAttribute<ResourceDesignerAttribute>().FullName);
            Show("activity: " + type.Name);
            var activity = (Activity)Activator.CreateInstance(type);
            activity.OnCreate(null);
            // Work posted during OnCreate runs here, before OnResume. On Android the main looper
            // runs such work only after the launch and resume calls have returned.
            while (posted.TryTake(out var work))
            {
                work();
            }
            activity.OnResume();
            Run();
            return activity;
        }

        public static void Run()
        {
            while (posted.Count > 0 || looper.operations > 0)
            {
                posted.Take()();
            }
        }

        public static void Show(string line)
        {
            Shown.Add(line);
            Console.WriteLine(line);
        }

        internal static void Post(Action work) => posted.Add(work);

        internal static string File(string path) => Path.Combine(AppContext.BaseDirectory, path);

        internal static string Name(string kind, int id) => resource.GetNestedType(kind).GetFields().First(f => (int)f.GetValue(null) == id).Name;

        internal static int Id(string name) => (int)resource.GetNestedType("Id").GetField(name).GetValue(null);

        internal static string Text(string name) => XElement.Load(File("Resources/values/Strings.xml")).Elements().First(e => (string)e.Attribute("name") == name).Value;
    }

    class Looper : SynchronizationContext
    {
        internal int operations;

        public override void Post(SendOrPostCallback d, object state) => Host.Post(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);
    }
}
