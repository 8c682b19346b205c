// Stand-in of the Android host (layout inflation: builds views from the app's layout XML) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Builds views from Resources/layout/*.xml. A tag names a view class: a loaded type whose full name equals it
    /// (case-insensitively, also without a leading "com.", or a [Register] name); a bare tag is looked up in
    /// Android.Widget, Android.Views, Android.Webkit. Unknown tags fall back by suffix (…TextView, …Button, …Layout…).
    /// Kept attributes: id, text, hint, visibility, checked, enabled, background (a drawable or colour resource), layout_width/height.
    /// </summary>
    public static class LayoutBuilder
    {
        static readonly XNamespace A = ResourceTable.AndroidNs;
        static Dictionary<string, Type> types;
        [ThreadStatic] internal static AndroidX.Fragment.App.Fragment OwnerFragment;
        static int assemblyCount;


        public static View Inflate(Context context, int resource, ViewGroup root, bool attachToRoot)
        {
            var doc = ResourceTable.LoadXml("layout", resource);
            return Inflate(context, doc.Root, root, attachToRoot);
        }

        public static View Inflate(Context context, XElement rootEl, ViewGroup root, bool attachToRoot)
        {
            if (rootEl.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(context, rootEl, root);
                return root;
            }
            var view = Create(context, rootEl, root);
            var lp = root != null ? LayoutParamsFor(root, rootEl) : null;
            if (root != null && attachToRoot) { root.AddView(view, lp); return root; }
            if (lp != null) view.LayoutParameters = lp;
            return view;
        }

        static View Create(Context context, XElement el, ViewGroup parent)
        {
            var tag = el.Name.LocalName;
            if (tag == "include") return Include(context, el, parent);
            if (tag == "view") tag = (string)el.Attribute("class") ?? "View";
            if (tag == "fragment" || tag == "androidx.fragment.app.FragmentContainerView")
            {
                var frame = new Android.Widget.FrameLayout(context);
                Apply(frame, el);
                var name = (string)el.Attribute(A + "name") ?? (string)el.Attribute("class");
                if (name != null) AndroidX.Fragment.App.FragmentManager.InflateTag(context, OwnerFragment, frame, name, (string)el.Attribute(A + "tag"));
                return frame;
            }
            var type = FindViewType(tag);
            var attrs = new XmlAttributeSet(el);
            var view = Construct(type, context, attrs);
            Apply(view, el);
            if (view is ViewGroup g) AddChildren(context, el, g);
            view.OnFinishInflate();
            return view;
        }

        static View Include(Context context, XElement el, ViewGroup parent)
        {
            var (kind, name) = ResourceTable.ParseRef((string)el.Attribute("layout"));
            var id = ResourceTable.GetId(kind ?? "layout", name);
            var doc = ResourceTable.LoadXml("layout", id);
            if (doc.Root.Name.LocalName == "merge") { AddChildren(context, doc.Root, parent); return null; }
            var v = Create(context, doc.Root, parent);
            if (el.Attribute(A + "id") != null) v.Id = ResourceTable.ViewId((string)el.Attribute(A + "id"));
            if (el.Attribute(A + "visibility") != null) v.Visibility = Visibility((string)el.Attribute(A + "visibility"));
            if (el.Attribute(A + "layout_width") != null) v.LayoutParameters = LayoutParamsFor(parent, el);
            else v.LayoutParameters = LayoutParamsFor(parent, doc.Root);
            return v;
        }

        static void AddChildren(Context context, XElement el, ViewGroup parent)
        {
            foreach (var c in el.Elements())
            {
                var n = c.Name.LocalName;
                if (n == "requestFocus" || n == "tag") continue;
                var lp = LayoutParamsFor(parent, c);
                var v = Create(context, c, parent);
                if (v == null) continue;
                parent.AddView(v, n == "include" ? v.LayoutParameters ?? lp : lp);
            }
        }

        static ViewGroup.LayoutParams LayoutParamsFor(ViewGroup parent, XElement el)
        {
            if (parent == null) return null;
            var lp = parent.GenerateLayoutParams(new XmlAttributeSet(el));
            var dm = Resources.Instance.DisplayMetrics;
            int Dim(string s, int def) => s switch { null => def, "match_parent" or "fill_parent" => -1, "wrap_content" => -2, _ => (int)ResourceTable.ParseDimension(s, dm) };
            lp.Width = Dim((string)el.Attribute(A + "layout_width"), lp.Width);
            lp.Height = Dim((string)el.Attribute(A + "layout_height"), lp.Height);
            return lp;
        }

        static ViewStates Visibility(string s) => s switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };

        static void Apply(View v, XElement el)
        {
            string Get(string n) => (string)el.Attribute(A + n);
            var id = Get("id");
            if (id != null) v.Id = ResourceTable.ViewId(id);
            var vis = Get("visibility");
            if (vis != null) v.Visibility = Visibility(vis);
            var en = Get("enabled");
            if (en != null) v.Enabled = ResourceTable.Resolve(en) != "false";
            var text = Get("text");
            var hint = Get("hint");
            var chk = Get("checked");
            if (v is Android.Widget.TextView tv)
            {
                if (text != null) tv.Text = ResourceTable.Resolve(text);
                if (hint != null) tv.Hint = ResourceTable.Resolve(hint);
            }
            else if (hint != null && v is Google.Android.Material.TextField.TextInputLayout til) til.Hint = ResourceTable.Resolve(hint);
            if (chk != null && v is Android.Widget.ICheckable c) c.Checked = ResourceTable.Resolve(chk) == "true";
            var (bgKind, bgName) = ResourceTable.ParseRef(Get("background"));
            if (bgKind is "drawable" or "color" or "mipmap" && ResourceTable.GetId(bgKind, bgName) is int bg && bg != 0) v.Background = Resources.Instance.GetDrawable(bg);
        }

        static View Construct(Type t, Context context, IAttributeSet attrs)
        {
            var c2 = t.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                if (c2 != null) return (View)c2.Invoke(new object[] { context, attrs });
                var c1 = t.GetConstructor(new[] { typeof(Context) });
                if (c1 != null) return (View)c1.Invoke(new object[] { context });
            }
            catch (TargetInvocationException e) { throw new InflateException("Error inflating class " + t.FullName + ": " + e.InnerException?.Message, e.InnerException); }
            throw new InflateException("Error inflating class " + t.FullName + ": no (Context[, IAttributeSet]) constructor");
        }

        /// <summary>The view class a layout tag names.</summary>
        public static Type FindViewType(string tag)
        {
            var map = Types();
            var key = tag.ToLowerInvariant();
            if (!tag.Contains('.'))
            {
                foreach (var ns in new[] { "android.widget.", "android.views.", "android.webkit." })
                    if (map.TryGetValue(ns + key, out var t)) return t;
            }
            else
            {
                if (map.TryGetValue(key, out var t)) return t;
                if (key.StartsWith("com.") && map.TryGetValue(key.Substring(4), out t)) return t;
            }
            var simple = key.Substring(key.LastIndexOf('.') + 1);
            foreach (var (suffix, type) in Fallbacks)
                if (simple.EndsWith(suffix)) return type;
            return typeof(Android.Widget.FrameLayout);
        }

        static readonly (string, Type)[] Fallbacks =
        {
            ("edittext", typeof(Android.Widget.EditText)), ("autocompletetextview", typeof(Android.Widget.EditText)),
            ("checkbox", typeof(Android.Widget.CheckBox)), ("radiobutton", typeof(Android.Widget.RadioButton)),
            ("switchcompat", typeof(Android.Widget.Switch)), ("switchmaterial", typeof(Android.Widget.Switch)), ("switch", typeof(Android.Widget.Switch)),
            ("imagebutton", typeof(Android.Widget.ImageButton)), ("floatingactionbutton", typeof(Android.Widget.ImageButton)),
            ("button", typeof(Android.Widget.Button)), ("chip", typeof(Android.Widget.CheckBox)),
            ("textview", typeof(Android.Widget.TextView)), ("imageview", typeof(Android.Widget.ImageView)),
            ("cardview", typeof(AndroidX.CardView.Widget.CardView)), ("progressbar", typeof(Android.Widget.ProgressBar)),
            ("progressindicator", typeof(Android.Widget.ProgressBar)), ("seekbar", typeof(Android.Widget.ProgressBar)),
            ("linearlayout", typeof(Android.Widget.LinearLayout)), ("relativelayout", typeof(Android.Widget.RelativeLayout)),
            ("constraintlayout", typeof(AndroidX.ConstraintLayout.Widget.ConstraintLayout)), ("scrollview", typeof(Android.Widget.ScrollView)),
            ("space", typeof(View)), ("divider", typeof(View)), ("layout", typeof(Android.Widget.FrameLayout)),
        };

        static Dictionary<string, Type> Types()
        {
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            if (types != null && asms.Length == assemblyCount) return types;
            var m = new Dictionary<string, Type>();
            foreach (var a in asms)
            {
                if (a.IsDynamic) continue;
                Type[] ts; try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                foreach (var t in ts)
                {
                    if (!typeof(View).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition) continue;
                    if (t.FullName != null) m.TryAdd(t.FullName.Replace('+', '.').ToLowerInvariant(), t);
                    foreach (var ca in t.GetCustomAttributesData())
                        if (ca.AttributeType.Name == "RegisterAttribute" && ca.ConstructorArguments.Count > 0 && ca.ConstructorArguments[0].Value is string reg)
                            m.TryAdd(reg.Replace('/', '.').Replace('$', '.').ToLowerInvariant(), t);
                }
            }
            assemblyCount = asms.Length;
            return types = m;
        }
    }

    public class InflateException : Android.Util.AndroidRuntimeException
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>Builds menus from Resources/menu/*.xml (item: id, title, icon, visible, enabled, checked; group: id).</summary>
    internal static class MenuBuilder
    {
        static readonly XNamespace A = ResourceTable.AndroidNs;
        public static void Inflate(int menuRes, IMenu menu)
        {
            var doc = ResourceTable.LoadXml("menu", menuRes);
            Add(doc.Root, menu, 0);
        }
        static void Add(XElement el, IMenu menu, int group)
        {
            int order = 0;
            foreach (var e in el.Elements())
            {
                string Get(string n) => (string)e.Attribute(A + n);
                if (e.Name.LocalName == "group") { Add(e, menu, Get("id") != null ? ResourceTable.ViewId(Get("id")) : 0); continue; }
                if (e.Name.LocalName != "item") continue;
                var id = Get("id") != null ? ResourceTable.ViewId(Get("id")) : 0;
                var item = (MenuItem)menu.Add(group, id, order++, ResourceTable.Resolve(Get("title")));
                if (Get("visible") == "false") item.SetVisible(false);
                if (Get("enabled") == "false") item.SetEnabled(false);
                if (Get("checkable") == "true") item.SetCheckable(true);
                if (Get("checked") == "true") item.SetChecked(true);
                var (k, n) = ResourceTable.ParseRef(Get("icon"));
                if (k != null) { var iid = ResourceTable.GetId(k, n); if (iid != 0) item.SetIcon(iid); }
                var sub = e.Element("menu");
                if (sub != null) Add(sub, item.EnsureSub(), 0);
            }
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject, IDisposable
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
        int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
        string IdAttribute { get; }
        string StyleAttribute { get; }
    }

    /// <summary>The attributes of one layout XML element.</summary>
    public class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly XAttribute[] attrs;
        public XmlAttributeSet(XElement element) { Element = element; attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray(); }
        public XElement Element { get; }
        public int AttributeCount => attrs.Length;
        public string GetAttributeName(int index) => attrs[index].Name.LocalName;
        public string GetAttributeValue(int index) => attrs[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) => (string)Element.Attribute(XName.Get(name, namespaceUri ?? ""));
        public int GetAttributeResourceValue(string ns, string attribute, int defaultValue)
        {
            var (k, n) = ResourceTable.ParseRef(GetAttributeValue(ns, attribute));
            var id = k == null ? 0 : ResourceTable.GetId(k, n);
            return id == 0 ? defaultValue : id;
        }
        public bool GetAttributeBooleanValue(string ns, string attribute, bool defaultValue) { var v = ResourceTable.Resolve(GetAttributeValue(ns, attribute)); return v == null ? defaultValue : v == "true"; }
        public int GetAttributeIntValue(string ns, string attribute, int defaultValue) => int.TryParse(ResourceTable.Resolve(GetAttributeValue(ns, attribute)), out var v) ? v : defaultValue;
        public string IdAttribute => GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "id");
        public string StyleAttribute => (string)Element.Attribute("style");
    }
}
