// Stand-in for Mono.Android's Android.Views, Android.Widget and Android.Text.Method types: views inflated from the app's Resources/layout files.
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Text.Method;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Views
{
    public class View
    {
        internal readonly List<View> children = new List<View>();
        public int Id { get; set; }

        public T FindViewById<T>(int id) where T : View => (T)(Id == id ? this : children.Select(c => c.FindViewById<T>(id)).FirstOrDefault(v => v != null));
    }

    public class ViewGroup : View { }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display
    {
        /// <summary>
        /// Leaves outMetrics unchanged in this stub, unlike Android, which fills in the display's
        /// size and density.
        /// </summary>
        public void GetMetrics(Util.DisplayMetrics outMetrics) { }
    }

    public class LayoutInflater
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Root and attachToRoot are ignored, so the new view is never attached, unlike Android
        /// when attachToRoot is true.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot = false) => Make(XElement.Load(Host.File("Resources/layout/" + Host.Name("Layout", resource) + ".axml")));

        View Make(XElement element)
        {
            View view = element.Name.LocalName switch
            {
                "TextView" => new AppCompatTextView(),
                "ImageView" => new AppCompatImageView(),
                "WebView" => new WebView(),
                _ => new ViewGroup()
            };
            var id = (string)element.Attribute(android + "id");
            if (id != null)
            {
                view.Id = Host.Id(id.Substring(id.IndexOf('/') + 1));
            }
            var text = (string)element.Attribute(android + "text");
            if (text != null)
            {
                ((TextView)view).SetText(text.StartsWith("@string/") ? Host.Text(text.Substring(8)) : text, TextView.BufferType.Normal);
            }
            if (element.Name == "fragment")
            {
                var name = ((string)element.Attribute(android + "name") ?? (string)element.Attribute("class")).Split('.').Last();
                var fragment = (Fragment)Activator.CreateInstance(GetType().Assembly.GetTypes().First(t => t.Name == name));
                fragment.Activity = (Activity)context;
                fragment.Activity.FragmentManager.added[view.Id] = fragment;
            }
            view.children.AddRange(element.Elements().Select(Make));
            return view;
        }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public string Text { get; private set; }
        public IMovementMethod MovementMethod { get; set; }

        public void SetText(int resid) => SetText(Host.Text(Host.Name("String", resid)), BufferType.Normal);

        public void SetText(string text, BufferType type)
        {
            Text = text;
            Host.Show("text: " + text);
        }

        public enum BufferType { Normal }
    }

    public class ImageView : View
    {
        public void SetImageResource(int resId) => File.ReadAllBytes(Host.File("Resources/drawable/" + Host.Name("Drawable", resId) + ".png"));
    }

    public enum ToastLength { Short, Long }

    public class Toast
    {
        string text;

        /// <summary>
        /// The duration is ignored; the text is only printed.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public void Show() => Host.Show("toast: " + text);
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }

    public class ScrollingMovementMethod : IMovementMethod { }
}
