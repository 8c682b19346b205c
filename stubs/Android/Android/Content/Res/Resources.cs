// Stand-in of the Android host (resources: ids by name through the app's Resource class, values/ files, typed attributes) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Path = System.IO.Path;

namespace Android.Content.Res
{
    /// <summary>Resource ids and names: the app's Resource class (nested Id, Layout, String...) read by reflection, and values/*.xml.</summary>
    public static class ResourceTable
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        public static readonly XNamespace AppNs = "http://schemas.android.com/apk/res-auto";
        static readonly object gate = new object();
        static Dictionary<string, Dictionary<string, int>> byName;
        static Dictionary<string, Dictionary<int, string>> byId;
        static Dictionary<string, Dictionary<string, XElement>> values;
        static int nextDynamic = 0x7f500000;
        static Type scanned;

        /// <summary>The app's Resource class: Application.ResourceClass, else a loaded type named Resource with a nested Layout.</summary>
        public static Type AppResourceClass
        {
            get
            {
                if (Android.App.Application.ResourceClass != null) return Android.App.Application.ResourceClass;
                if (scanned != null) return scanned;
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a == typeof(ResourceTable).Assembly || a.IsDynamic) continue;
                    Type[] ts; try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
                    var t = ts.FirstOrDefault(x => x.Name == "Resource" && x.GetNestedType("Layout") != null);
                    if (t != null) return scanned = t;
                }
                return null;
            }
        }

        static string Kind(string nested) => nested.ToLowerInvariant() switch
        {
            "dimension" => "dimen", "animation" => "anim", "attribute" => "attr", "boolean" => "bool", "animator" => "animator", var k => k
        };

        static void EnsureIds()
        {
            if (byName != null) return;
            lock (gate)
            {
                if (byName != null) return;
                var n = new Dictionary<string, Dictionary<string, int>>();
                var i = new Dictionary<string, Dictionary<int, string>>();
                void Load(Type cls, string prefix)
                {
                    if (cls == null) return;
                    foreach (var nested in cls.GetNestedTypes())
                    {
                        var kind = prefix + Kind(nested.Name);
                        if (!n.TryGetValue(kind, out var names)) { n[kind] = names = new Dictionary<string, int>(); i[kind] = new Dictionary<int, string>(); }
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (f.FieldType != typeof(int)) continue;
                            var v = (int)f.GetValue(null);
                            names[f.Name] = v;
                            i[kind].TryAdd(v, f.Name);
                        }
                    }
                }
                Load(AppResourceClass, "");
                Load(typeof(Android.Resource), "android:");
                byId = i; byName = n;
            }
        }

        /// <summary>Id of a resource by kind (id, layout, string, color, dimen, drawable, menu, style, anim, xml, attr...) and name; 0 when unknown.</summary>
        public static int GetId(string kind, string name)
        {
            EnsureIds();
            if (name == null) return 0;
            if (name.StartsWith("android:")) { kind = "android:" + kind; name = name.Substring(8); }
            if (!byName.TryGetValue(kind, out var m)) return 0;
            if (m.TryGetValue(name, out var id)) return id;
            if (kind.StartsWith("android:"))
            {
                var key = m.Keys.FirstOrDefault(k => string.Equals(k, name.Replace("_", ""), StringComparison.OrdinalIgnoreCase));
                if (key != null) return m[key];
            }
            return 0;
        }

        /// <summary>Name of a resource id of the given kind (null when unknown); framework ids come as "android:name".</summary>
        public static string GetName(string kind, int id)
        {
            EnsureIds();
            if (byId.TryGetValue(kind, out var m) && m.TryGetValue(id, out var n)) return n;
            if (byId.TryGetValue("android:" + kind, out m) && m.TryGetValue(id, out n)) return "android:" + n;
            return null;
        }

        /// <summary>The name of a view id (as in @+id/name), or null.</summary>
        public static string IdName(int id) => GetName("id", id);

        /// <summary>Id for "@+id/x" / "@id/x" / "@android:id/x"; ids that the Resource class lacks get a fresh number kept by name.</summary>
        public static int ViewId(string reference)
        {
            var (kind, name) = ParseRef(reference);
            if (name == null) return View_NoId;
            var id = GetId(kind ?? "id", name);
            if (id != 0) return id;
            lock (gate)
            {
                if (!byName.TryGetValue("id", out var m)) { byName["id"] = m = new Dictionary<string, int>(); byId["id"] = new Dictionary<int, string>(); }
                if (m.TryGetValue(name, out id)) return id;
                id = nextDynamic++;
                m[name] = id; byId["id"][id] = name;
                return id;
            }
        }
        const int View_NoId = -1;

        /// <summary>Splits "@+id/x", "@string/y", "@android:color/z", "?attr/w" into (kind, name).</summary>
        public static (string kind, string name) ParseRef(string r)
        {
            if (string.IsNullOrEmpty(r) || (r[0] != '@' && r[0] != '?')) return (null, null);
            r = r.Substring(1).TrimStart('+');
            bool android = false;
            if (r.StartsWith("android:")) { android = true; r = r.Substring(8); }
            int slash = r.IndexOf('/');
            if (slash < 0) return ("attr", (android ? "android:" : "") + r);
            var kind = r.Substring(0, slash);
            var name = r.Substring(slash + 1);
            if (name.StartsWith("android:")) { android = true; name = name.Substring(8); }
            return (kind, (android ? "android:" : "") + name);
        }

        public static string ResourcesDirectory => Android.App.Application.ResourcesDirectory;

        /// <summary>Path of a file resource (layout, menu, xml, anim...) by id, or null.</summary>
        public static string FilePath(string kind, int id)
        {
            var name = GetName(kind, id);
            if (name == null) return null;
            var p = Path.Combine(ResourcesDirectory, kind, name + ".xml");
            return File.Exists(p) ? p : null;
        }

        static readonly Dictionary<string, XDocument> docs = new Dictionary<string, XDocument>();
        internal static XDocument LoadXml(string kind, int id)
        {
            var name = GetName(kind, id) ?? throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + kind + ")");
            var path = Path.Combine(ResourcesDirectory, kind, name + ".xml");
            lock (docs)
            {
                if (docs.TryGetValue(path, out var d)) return d;
                if (!File.Exists(path)) throw new Resources.NotFoundException("File " + kind + "/" + name + ".xml not found in " + ResourcesDirectory);
                d = XDocument.Load(path);
                docs[path] = d;
                return d;
            }
        }

        static void EnsureValues()
        {
            if (values != null) return;
            lock (gate)
            {
                if (values != null) return;
                var v = new Dictionary<string, Dictionary<string, XElement>>();
                var dir = Path.Combine(ResourcesDirectory, "values");
                if (Directory.Exists(dir))
                    foreach (var f in Directory.GetFiles(dir, "*.xml").OrderBy(x => x, StringComparer.Ordinal))
                    {
                        XDocument d;
                        try { d = XDocument.Load(f); } catch (System.Xml.XmlException) { continue; }
                        foreach (var e in d.Root?.Elements() ?? Enumerable.Empty<XElement>())
                        {
                            var name = (string)e.Attribute("name");
                            if (name == null) continue;
                            var kind = e.Name.LocalName switch
                            {
                                "item" => (string)e.Attribute("type") ?? "item",
                                "string-array" or "integer-array" or "array" => "array",
                                "declare-styleable" => "styleable",
                                var k => k
                            };
                            if (!v.TryGetValue(kind, out var m)) v[kind] = m = new Dictionary<string, XElement>();
                            m[name] = e;
                        }
                    }
                values = v;
            }
        }

        /// <summary>The element of a value resource (values/*.xml) by kind and name.</summary>
        public static XElement Value(string kind, string name)
        {
            EnsureValues();
            return name != null && values.TryGetValue(kind, out var m) && m.TryGetValue(name, out var e) ? e : null;
        }

        /// <summary>Text of a value resource, following @kind/name references; null when missing.</summary>
        public static string ValueText(string kind, string name, int depth = 0)
        {
            var e = Value(kind, name);
            if (e == null) return null;
            return Resolve(Unescape(e), depth);
        }

        /// <summary>Follows a reference (@string/x, @color/y...) to its text; other text is returned as is.</summary>
        public static string Resolve(string text, int depth = 0)
        {
            if (text == null || depth > 10 || text.Length < 2 || text[0] != '@' || text.StartsWith("@+")) return text;
            var (kind, name) = ParseRef(text);
            if (kind == null || name == null) return text;
            if (name.StartsWith("android:")) return FrameworkValue(kind, name.Substring(8)) ?? text;
            if (kind == "layout" || kind == "drawable" || kind == "mipmap" || kind == "menu" || kind == "anim" || kind == "xml" || kind == "id") return text;
            return ValueText(kind, name, depth + 1) ?? text;
        }

        static string FrameworkValue(string kind, string name) => (kind, name.ToLowerInvariant()) switch // the C# constants are PascalCase (Transparent)
        {
            ("color", "white") => "#FFFFFFFF", ("color", "black") => "#FF000000", ("color", "transparent") => "#00000000",
            ("string", "ok") => "OK", ("string", "cancel") => "Cancel", ("string", "yes") => "Yes", ("string", "no") => "No",
            _ => null
        };

        static string Unescape(XElement e)
        {
            var s = string.Concat(e.Nodes().Select(n => n is XText t ? t.Value : n.ToString(SaveOptions.DisableFormatting)));
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[^1] == '"') s = s.Substring(1, s.Length - 2);
            return s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?").Replace("\\t", "\t");
        }

        internal static float ParseDimension(string s, DisplayMetrics m)
        {
            s = Resolve(s)?.Trim();
            if (string.IsNullOrEmpty(s)) return 0;
            string[] units = { "dip", "dp", "sp", "px", "pt", "in", "mm" };
            foreach (var u in units)
                if (s.EndsWith(u) && float.TryParse(s.Substring(0, s.Length - u.Length), NumberStyles.Float, CultureInfo.InvariantCulture, out var f))
                    return u switch { "dp" or "dip" => f * m.Density, "sp" => f * m.ScaledDensity, "pt" => f * m.Xdpi / 72f, "in" => f * m.Xdpi, "mm" => f * m.Xdpi / 25.4f, _ => f };
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var g) ? g : 0;
        }

        internal static bool TryParseColor(string s, out Color c)
        {
            s = Resolve(s)?.Trim();
            c = default;
            if (string.IsNullOrEmpty(s) || s[0] != '#') return false;
            try { c = Color.ParseColor(s); return true; } catch (Java.Lang.IllegalArgumentException) { return false; }
        }
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        public Resources() { }
        protected Resources(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static Resources System => Instance;
        internal readonly Theme AppTheme = new Theme();

        /// <summary>Screen of the stand-in device (1080x2340 at density 3); the device program may change it.</summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 2340, Density = 3f, ScaledDensity = 3f, DensityDpi = DisplayMetricsDensity.Xxhigh, Xdpi = 480, Ydpi = 480 };
        public Configuration Configuration { get; } = new Configuration();

        static string Name(string kind, int id) => ResourceTable.GetName(kind, id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));

        public string GetString(int id)
        {
            var name = Name("string", id);
            // Framework strings other than the few ResourceTable knows (ok, cancel, yes, no) come
            // back as the reference text "@android:string/name", unlike Android, which gives the
            // platform's string.
            if (name.StartsWith("android:")) return ResourceTable.Resolve("@android:string/" + name.Substring(8));
            return ResourceTable.ValueText("string", name) ?? throw new NotFoundException("String resource " + name + " not in values/");
        }
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => Format(GetString(id), formatArgs);
        public Java.Lang.ICharSequence GetTextFormatted(int id) => new Java.Lang.String(GetString(id));
        public string GetText(int id) => GetString(id);
        public string GetQuantityString(int id, int quantity)
        {
            var e = ResourceTable.Value("plurals", Name("plurals", id));
            var items = e?.Elements("item").ToList();
            // The item is chosen by fixed rules: 1 takes "one", 0 takes "zero", and anything else
            // or a missing item takes "other". Android follows the locale's plural rules, and in
            // English 0 takes "other".
            var item = items?.FirstOrDefault(i => (string)i.Attribute("quantity") == (quantity == 1 ? "one" : quantity == 0 ? "zero" : "other"))
                ?? items?.FirstOrDefault(i => (string)i.Attribute("quantity") == "other");
            return ResourceTable.Resolve(item?.Value.Trim()) ?? throw new NotFoundException("Plurals resource #0x" + id.ToString("x"));
        }
        public string GetQuantityString(int id, int quantity, params Java.Lang.Object[] formatArgs) => Format(GetQuantityString(id, quantity), formatArgs);
        public string[] GetStringArray(int id)
        {
            var e = ResourceTable.Value("array", Name("array", id)) ?? throw new NotFoundException("Array resource #0x" + id.ToString("x"));
            return e.Elements("item").Select(i => ResourceTable.Resolve(i.Value.Trim())).ToArray();
        }
        public int[] GetIntArray(int id) => GetStringArray(id).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        /// <summary>
        /// An id known to the Resource class but absent from values/ gives 0 here (false for
        /// GetBoolean), unlike Android, which throws NotFoundException.
        /// </summary>
        public int GetInteger(int id) => int.Parse(ResourceTable.ValueText("integer", Name("integer", id)) ?? "0", CultureInfo.InvariantCulture);
        public bool GetBoolean(int id) => ResourceTable.ValueText("bool", Name("bool", id)) == "true";

        internal static string Format(string format, Java.Lang.Object[] args)
        {
            if (args == null || args.Length == 0) return format;
            var vals = args.Select(a => (object)a?.ToString()).ToArray();
            int seq = 0;
            // Each specifier is replaced by the argument's ToString, ignoring width, flags,
            // precision and the conversion letter, so "%.2f" is not rounded and "%x" is not
            // written in hex. A specifier with no matching argument is left as it stands, where
            // Java's String.format throws.
            return global::System.Text.RegularExpressions.Regex.Replace(format, @"%(?:(\d+)\$)?[-#+ 0,(]*\d*(?:\.\d+)?([sdfxX%])", m =>
            {
                if (m.Groups[2].Value == "%") return "%";
                int idx = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : seq++;
                return idx >= 0 && idx < vals.Length ? vals[idx]?.ToString() : m.Value;
            });
        }

        public Color GetColor(int id) => GetColor(id, null);
        public Color GetColor(int id, Theme theme)
        {
            var name = Name("color", id);
            var text = name.StartsWith("android:") ? ResourceTable.Resolve("@android:color/" + name.Substring(8)) : ResourceTable.ValueText("color", name);
            if (text == null)
            {
                var sel = Path.Combine(ResourceTable.ResourcesDirectory, "color", name + ".xml");
                // A colour selector file gives the android:color of its last item, ignoring states
                // and alpha, unlike Android, which builds a state list.
                if (File.Exists(sel)) text = ResourceTable.Resolve((string)XDocument.Load(sel).Root?.Elements().LastOrDefault()?.Attribute(ResourceTable.AndroidNs + "color"));
            }
            return ResourceTable.TryParseColor(text, out var c) ? c : throw new NotFoundException("Color resource " + name);
        }
        public ColorStateList GetColorStateList(int id) => new ColorStateList(GetColor(id));
        public ColorStateList GetColorStateList(int id, Theme theme) => GetColorStateList(id);
        public float GetDimension(int id) => ResourceTable.ParseDimension(ResourceTable.ValueText("dimen", Name("dimen", id)), DisplayMetrics);
        /// <summary>
        /// Any negative dimension gives 1 here, unlike Android, which keeps the sign and gives at
        /// least -1.
        /// </summary>
        public int GetDimensionPixelSize(int id) { var f = GetDimension(id); return f == 0 ? 0 : Math.Max(1, (int)(f + 0.5f)); }
        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);

        /// <summary>Drawables and mipmaps are blank placeholders that keep their resource name (a colour resource gives a ColorDrawable).</summary>
        public Drawable GetDrawable(int id) => GetDrawable(id, null);
        public Drawable GetDrawable(int id, Theme theme)
        {
            var name = ResourceTable.GetName("drawable", id) ?? ResourceTable.GetName("mipmap", id)
                ?? (id == Android.Resource.Attribute.SelectableItemBackground || id == Android.Resource.Attribute.SelectableItemBackgroundBorderless ? "android:ripple" : null);
            if (name == null)
            {
                var c = ResourceTable.GetName("color", id);
                if (c != null) return new ColorDrawable(GetColor(id));
                throw new NotFoundException("Drawable resource ID #0x" + id.ToString("x"));
            }
            return new ResourceDrawable(id, name);
        }
        public Drawable GetDrawableForDensity(int id, int density) => GetDrawable(id);

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (name == null) return 0;
            var kind = defType;
            var n = name;
            // Any package before a colon is dropped and defPackage is ignored. So
            // "android:string/ok" is looked up in the app's table, unlike Android, which looks in
            // the named package.
            int colon = n.IndexOf(':'); if (colon >= 0) n = n.Substring(colon + 1);
            int slash = n.IndexOf('/'); if (slash >= 0) { kind = n.Substring(0, slash); n = n.Substring(slash + 1); }
            return ResourceTable.GetId(kind, n);
        }
        /// <summary>
        /// Gives the entry name alone ("name", or "android:name" for framework ids) rather than
        /// Android's "package:type/entry". Only the nine listed kinds are searched, so an anim, raw
        /// or plurals id throws.
        /// </summary>
        public string GetResourceName(int resid) => GetResourceEntryName(resid);
        public string GetResourceEntryName(int resid)
        {
            foreach (var k in new[] { "id", "layout", "string", "drawable", "mipmap", "color", "dimen", "style", "menu" })
            {
                var n = ResourceTable.GetName(k, resid);
                if (n != null) return n;
            }
            throw new NotFoundException("Unable to find resource ID #0x" + resid.ToString("x"));
        }
        public string GetResourceTypeName(int resid)
        {
            foreach (var k in new[] { "id", "layout", "string", "drawable", "mipmap", "color", "dimen", "style", "menu" })
                if (ResourceTable.GetName(k, resid) != null) return k;
            throw new NotFoundException("Unable to find resource ID #0x" + resid.ToString("x"));
        }
        public Stream OpenRawResource(int id)
        {
            var name = ResourceTable.GetName("raw", id) ?? throw new NotFoundException("Raw resource #0x" + id.ToString("x"));
            var f = Directory.GetFiles(Path.Combine(ResourceTable.ResourcesDirectory, "raw"), name + ".*").FirstOrDefault() ?? throw new NotFoundException(name);
            return File.OpenRead(f);
        }
        public Theme NewTheme() => new Theme();

        public class NotFoundException : Android.Util.AndroidRuntimeException
        {
            public NotFoundException() { }
            public NotFoundException(string name) : base(name) { }
        }

        public sealed class Theme : Java.Lang.Object
        {
            // The platform's ripple backgrounds resolve to a drawable of their own id (a blank placeholder); other attributes are not resolved.
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                var ripple = resid == Android.Resource.Attribute.SelectableItemBackground || resid == Android.Resource.Attribute.SelectableItemBackgroundBorderless;
                outValue.ResourceId = ripple ? resid : 0; outValue.Data = 0; return ripple;
            }
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);
            /// <summary>
            /// The style arguments and the theme are ignored. Only attributes written in the XML
            /// are read, never defaults from a style or theme, unlike Android.
            /// </summary>
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);
            public TypedArray ObtainStyledAttributes(int resId, int[] attrs) => new TypedArray(null, attrs);
            /// <summary>
            /// Does nothing here, unlike Android, which adds the style's attributes to the theme.
            /// </summary>
            public void ApplyStyle(int resId, bool force) { }
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        public float FontScale { get; set; } = 1f;
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors) { DefaultColor = colors.Length > 0 ? colors[^1] : 0; }
        internal ColorStateList(Color c) { DefaultColor = c.ToArgb(); }
        public int DefaultColor { get; }
        public static ColorStateList ValueOf(Color color) => new ColorStateList(color);
        /// <summary>
        /// The state set and default are ignored and DefaultColor is always returned. The array
        /// constructor takes the last colour as default whatever the states, whereas Android takes
        /// the colour whose state set is empty, else the first.
        /// </summary>
        public int GetColorForState(int[] stateSet, Color defaultColor) => DefaultColor;
    }

    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();
        /// <summary>Assets live in an "Assets" folder beside the Resources folder.</summary>
        public static string Directory => Path.Combine(Path.GetDirectoryName(ResourceTable.ResourcesDirectory.TrimEnd('/', '\\')) ?? "", "Assets");
        public Stream Open(string fileName) => File.Exists(Path.Combine(Directory, fileName)) ? File.OpenRead(Path.Combine(Directory, fileName)) : throw new Java.IO.FileNotFoundException(fileName);
        public string[] List(string path) { var d = Path.Combine(Directory, path); return global::System.IO.Directory.Exists(d) ? global::System.IO.Directory.GetFileSystemEntries(d).Select(Path.GetFileName).ToArray() : new string[0]; }
    }

    /// <summary>Attribute values a view was given in XML, read by index of a styleable array of attr ids.</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly IAttributeSet set;
        readonly int[] attrs;
        public TypedArray(IAttributeSet set, int[] attrs) { this.set = set; this.attrs = attrs ?? new int[0]; }
        string Raw(int index)
        {
            if (set == null || index < 0 || index >= attrs.Length) return null;
            var name = ResourceTable.GetName("attr", attrs[index]);
            if (name == null) return null;
            return name.StartsWith("android:") ? set.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, name.Substring(8)) : set.GetAttributeValue(ResourceTable.AppNs.NamespaceName, name);
        }
        public int Length() => attrs.Length;
        /// <summary>
        /// Counts the non-zero attr ids asked for, unlike Android, which counts the attributes that
        /// have a value.
        /// </summary>
        public int IndexCount => attrs.Count(a => a != 0);
        public bool HasValue(int index) => Raw(index) != null;
        public string GetString(int index) => ResourceTable.Resolve(Raw(index));
        public string GetText(int index) => GetString(index);
        public bool GetBoolean(int index, bool defValue) { var r = ResourceTable.Resolve(Raw(index)); return r == null ? defValue : r == "true"; }
        public int GetInt(int index, int defValue) => int.TryParse(ResourceTable.Resolve(Raw(index)), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defValue;
        public int GetInteger(int index, int defValue) => GetInt(index, defValue);
        public float GetFloat(int index, float defValue) => float.TryParse(ResourceTable.Resolve(Raw(index)), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defValue;
        public Color GetColor(int index, int defValue) => ResourceTable.TryParseColor(Raw(index), out var c) ? c : new Color(defValue);
        public ColorStateList GetColorStateList(int index) => ResourceTable.TryParseColor(Raw(index), out var c) ? new ColorStateList(c) : null;
        public float GetDimension(int index, float defValue) => Raw(index) is string r ? ResourceTable.ParseDimension(r, Resources.Instance.DisplayMetrics) : defValue;
        /// <summary>
        /// Plain rounding here, so 0.3px gives 0, unlike Android, which gives at least 1 for any
        /// non-zero size.
        /// </summary>
        public int GetDimensionPixelSize(int index, int defValue) => Raw(index) is string r ? (int)(ResourceTable.ParseDimension(r, Resources.Instance.DisplayMetrics) + 0.5f) : defValue;
        public int GetDimensionPixelOffset(int index, int defValue) => Raw(index) is string r ? (int)ResourceTable.ParseDimension(r, Resources.Instance.DisplayMetrics) : defValue;
        public int GetLayoutDimension(int index, int defValue) => Raw(index) switch { null => defValue, "match_parent" or "fill_parent" => -1, "wrap_content" => -2, var r => (int)ResourceTable.ParseDimension(r, Resources.Instance.DisplayMetrics) };
        public int GetResourceId(int index, int defValue)
        {
            var (kind, name) = ResourceTable.ParseRef(Raw(index));
            if (kind == null) return defValue;
            var id = ResourceTable.GetId(kind, name);
            return id == 0 ? defValue : id;
        }
        public Drawable GetDrawable(int index) { var id = GetResourceId(index, 0); return id == 0 ? null : Resources.Instance.GetDrawable(id); }
        /// <summary>
        /// Gives its argument back, unlike Android, which gives the index of the at-th attribute
        /// that has a value.
        /// </summary>
        public int GetIndex(int at) => at;
        /// <summary>
        /// Does nothing, so a TypedArray can still be read or recycled again, unlike Android, which
        /// throws on a second Recycle.
        /// </summary>
        public void Recycle() { }
    }
}
