// Stand-in for Mono.Android's Android.App, Android.Content, Android.OS, Android.Runtime and Android.Util types that the app calls.
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label, Icon, Name, Theme;
        public bool MainLauncher;
        public Type ParentActivity;
    }

    public class Application
    {
        public static Context Context { get; } = new Context();
    }

    public class Activity : Context, IWindowManager
    {
        FragmentManager fragmentManager;
        View content;

        public FragmentManager FragmentManager => fragmentManager ??= new FragmentManager { activity = this };
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public IWindowManager WindowManager => this;
        Display IWindowManager.DefaultDisplay => new Display();

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnResume() { }
        protected virtual void OnStop() { }
        /// <summary>
        /// The base OnBackPressed does nothing in this stub, unlike Android, whose default pops the
        /// fragment back stack or finishes the activity.
        /// </summary>
        public virtual void OnBackPressed() { }
        public void SetContentView(int layoutResID) => content = LayoutInflater.Inflate(layoutResID, null);
        public View FindViewById(int id) => content.FindViewById<View>(id);
    }

    public class Fragment
    {
        internal string tag;
        public Activity Activity { get; internal set; }
        public Bundle Arguments { get; set; }
    }

    public class DialogFragment : Fragment
    {
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => null;

        public void Show(FragmentTransaction transaction, string tag)
        {
            transaction.work += () =>
            {
                this.tag = tag;
                Activity = transaction.manager.activity;
                transaction.manager.added[tag] = this;
                OnCreateDialog(null).Show();
            };
            Host.Post(transaction.work);
        }

        public void Show(FragmentManager manager, string tag) => Show(manager.BeginTransaction(), tag);
    }

    public class FragmentManager
    {
        internal Activity activity;
        internal readonly Dictionary<object, Fragment> added = new Dictionary<object, Fragment>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction { manager = this };
        public Fragment FindFragmentByTag(string tag) => added.GetValueOrDefault(tag);
        public Fragment FindFragmentById(int id) => added.GetValueOrDefault(id);
    }

    public class FragmentTransaction
    {
        internal FragmentManager manager;
        internal Action work;

        public FragmentTransaction Remove(Fragment fragment)
        {
            work += () => manager.added.Remove(fragment.tag);
            return this;
        }

        /// <summary>
        /// The name is ignored and nothing is recorded, so a back press never reverses the
        /// transaction, unlike Android's back stack.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) => this;
    }

    public class Dialog
    {
        internal string message;
        public void Show() => Host.Show("dialog: " + message);
    }

    public class AlertDialog : Dialog
    {
        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { }

            public Builder SetMessage(string message)
            {
                dialog.message = message;
                return this;
            }

            public AlertDialog Create() => dialog;
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public AssetManager Assets => new AssetManager();
        public PackageManager PackageManager => new PackageManager();
        public string PackageName => (string)XElement.Load(Host.File("Properties/AndroidManifest.xml")).Attribute("package");

        public ISharedPreferences GetSharedPreferences(string name, int mode) => Host.Preferences.TryGetValue(name, out var found) ? found : Host.Preferences[name] = new SharedPreferences();
        public void StartActivity(Intent intent) => Host.Post(() => Host.Start(intent.type));
    }

    public class Intent
    {
        internal readonly Type type;

        public Intent(Context packageContext, Type type)
        {
            this.type = type;
        }
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        void Apply();
    }

    class SharedPreferences : Dictionary<string, object>, ISharedPreferences, ISharedPreferencesEditor
    {
        public ISharedPreferencesEditor Edit() => this;
        public bool GetBoolean(string key, bool defValue) => (bool)this.GetValueOrDefault(key, defValue);
        public int GetInt(string key, int defValue) => (int)this.GetValueOrDefault(key, defValue);
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
        public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
        /// <summary>
        /// Apply does nothing here because each Put writes into the dictionary at once, whereas
        /// Android readers see edits only after Apply or Commit.
        /// </summary>
        public void Apply() { }

        ISharedPreferencesEditor Put(string key, object value)
        {
            this[key] = value;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
        /// <summary>
        /// The package name is ignored and one configured value is returned for any name; Android
        /// looks up the named package and throws if it is not installed.
        /// </summary>
        public string GetInstallerPackageName(string packageName) => Host.Installer;
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        public Stream Open(string fileName) => File.OpenRead(Host.File("Assets/" + fileName));
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Android.Util
{
    public class DisplayMetrics { }

    public enum Base64Flags { NoWrap = 2 }

    public static class Base64
    {
        /// <summary>
        /// The flags are ignored, so the output never has line breaks; that matches Android only
        /// for NoWrap.
        /// </summary>
        public static string EncodeToString(byte[] input, Base64Flags flags) => Convert.ToBase64String(input);
    }
}
