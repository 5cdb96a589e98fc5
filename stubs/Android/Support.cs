// Stand-in for the Android Support Library (v4 fragments, v7 AppCompat): the action bar with its tabs, fragment transactions, AppCompat widgets.
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    public class Fragment
    {
        public Context Context { get; internal set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public void StartActivity(Intent intent, Bundle options) => Context.StartActivity(intent);
    }

    public class FragmentTransaction
    {
        readonly Android.App.Activity activity;
        readonly Dictionary<int, Fragment> replaced = new Dictionary<int, Fragment>();

        internal FragmentTransaction(Android.App.Activity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            replaced[containerViewId] = fragment;
            return this;
        }

        internal void Commit()
        {
            foreach (var (id, fragment) in replaced)
            {
                var container = activity.FindViewById(id);
                fragment.Context = activity;
                container.children.Clear();
                container.children.Add(fragment.OnCreateView(activity.LayoutInflater, (ViewGroup)container, null));
            }
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        ActionBar actionBar;

        public ActionBar SupportActionBar => actionBar ??= new ActionBar(this);
    }

    public class ActionBar
    {
        public const int NavigationModeTabs = 2, DisplayShowCustom = 16;
        readonly AppCompatActivity activity;
        readonly List<Tab> tabs = new List<Tab>();
        Tab selected;

        internal ActionBar(AppCompatActivity activity)
        {
            this.activity = activity;
        }

        public int NavigationMode { get; set; }
        /// <summary>
        /// Title and display option settings are ignored in this stub, unlike AppCompat, where they
        /// change what the action bar shows.
        /// </summary>
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
        public void SetDisplayOptions(int options, int mask) { }
        public void SetDisplayShowCustomEnabled(bool enabled) { }
        /// <summary>
        /// The custom view is inflated and then discarded, not shown in the bar as in AppCompat.
        /// </summary>
        public void SetCustomView(int resId) => activity.LayoutInflater.Inflate(resId, null);
        public Tab NewTab() => new Tab { activity = activity };

        public void AddTab(Tab tab)
        {
            tab.Position = tabs.Count;
            tabs.Add(tab);
            if (selected == null)
            {
                SetSelectedNavigationItem(0);
            }
        }

        public void SetSelectedNavigationItem(int position)
        {
            var tab = tabs[position];
            var transaction = new FragmentTransaction(activity);
            if (tab == selected)
            {
                tab.listener.OnTabReselected(tab, transaction);
            }
            else
            {
                selected?.listener.OnTabUnselected(selected, transaction);
                tab.listener.OnTabSelected(tab, transaction);
            }
            selected = tab;
            Host.Show("tab: " + position);
            Host.Post(transaction.Commit);
        }

        public class Tab
        {
            internal AppCompatActivity activity;
            internal ITabListener listener;

            public int Position { get; internal set; }
            public View CustomView { get; private set; }

            public Tab SetCustomView(int layoutResId)
            {
                CustomView = activity.LayoutInflater.Inflate(layoutResId, null);
                return this;
            }

            public Tab SetTabListener(ITabListener tabListener)
            {
                listener = tabListener;
                return this;
            }
        }

        public interface ITabListener
        {
            void OnTabReselected(Tab tab, FragmentTransaction ft);
            void OnTabSelected(Tab tab, FragmentTransaction ft);
            void OnTabUnselected(Tab tab, FragmentTransaction ft);
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class AppCompatTextView : TextView { }

    public class AppCompatImageView : ImageView { }
}
