// Stand-in of the Android host (package manager, permissions, shared preferences kept in files) for running the app without a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Runtime;

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    [Flags] public enum PackageInfoFlags { None = 0, Activities = 1, Permissions = 4096, MetaData = 128 }
    [Flags] public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, Density = 4096, LayoutDirection = 8192, FontScale = 1073741824 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7, FullSensor = 10, Locked = 14 }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        /// <summary>Permissions the device grants (all granted by default).</summary>
        public static Func<string, Permission> PermissionState { get; set; } = _ => Permission.Granted;
        /// <summary>The app's version name and code.</summary>
        public static string VersionName { get => versionName ??= Android.App.Application.ManifestValue("versionName") ?? "1.0"; set => versionName = value; }
        public static long VersionCode { get => versionCode ??= long.TryParse(Android.App.Application.ManifestValue("versionCode"), out var c) ? c : 1; set => versionCode = value; }
        static string versionName;
        static long? versionCode;

        /// <summary>
        /// The package name is ignored and the answer comes from PermissionState alone, unlike
        /// Android, which checks the permission for the named package.
        /// </summary>
        public Permission CheckPermission(string permName, string pkgName) => PermissionState(permName);
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Any package but the app's own throws NameNotFoundException. The flags are ignored,
            // so no activities, permissions or install times are filled in. Android answers for
            // other installed packages and fills what the flags ask for.
            if (packageName != Android.App.Application.Package) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = VersionName, LongVersionCode = VersionCode, VersionCode = (int)VersionCode, ApplicationInfo = new ApplicationInfo { PackageName = packageName, DataDir = Android.App.Application.DataDirectory } };
        }
        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags) => GetPackageInfo(packageName, flags).ApplicationInfo;
        /// <summary>Activities of other apps able to take an intent: the device's camera takes a photo capture (answered as an outside intent); none else on the stand-in.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => intent?.ComponentType != null ? new List<ResolveInfo> { new ResolveInfo() }
            : intent?.Action == Android.Provider.MediaStore.ActionImageCapture ? new List<ResolveInfo> { new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = "com.android.camera" } } } : new List<ResolveInfo>();
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, int flags) => QueryIntentActivities(intent, (PackageInfoFlags)flags);
        /// <summary>
        /// Always null, even for the app's own package, unlike Android, which gives the launcher
        /// intent of a package that has one.
        /// </summary>
        public Intent GetLaunchIntentForPackage(string packageName) => null;
        /// <summary>
        /// Every feature is reported absent, camera included, unlike Android, which reports the
        /// device's features.
        /// </summary>
        public bool HasSystemFeature(string name) => false;
        /// <summary>
        /// Gives the package name whatever label the manifest sets, unlike Android, which gives
        /// that label.
        /// </summary>
        public Java.Lang.ICharSequence GetApplicationLabel(ApplicationInfo info) => new Java.Lang.String(Android.App.Application.Package);
        public const string FeatureCamera = "android.hardware.camera";

        public class NameNotFoundException : Android.Util.AndroidRuntimeException
        {
            public NameNotFoundException() { }
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public long LongVersionCode { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
        public long FirstInstallTime { get; set; }
        public long LastUpdateTime { get; set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string DataDir { get; set; }
        /// <summary>
        /// An empty bundle even without metadata, unlike Android, which gives null unless metadata
        /// was asked for and declared.
        /// </summary>
        public Android.OS.Bundle MetaData { get; set; } = new Android.OS.Bundle();
        /// <summary>
        /// Fixed at 33, whatever the manifest says.
        /// </summary>
        public int TargetSdkVersion { get; set; } = 33;
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; } = new ActivityInfo();
    }
    public class ActivityInfo : Java.Lang.Object
    {
        public string Name { get; set; }
        public string PackageName { get; set; }
    }
}

namespace Android.Content
{
    public interface ISharedPreferences : IJavaObject, IDisposable
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
    }

    public interface ISharedPreferencesEditor : IJavaObject, IDisposable
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
    }

    /// <summary>Preferences kept in DataDirectory/shared_prefs/NAME.json: {"key": {"t": "string|bool|int|long|float|set", "v": value}}.</summary>
    public sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string file;
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        readonly object gate = new object();

        public static ISharedPreferences Get(string name)
        {
            var dir = Path.Combine(Android.App.Application.DataDirectory, "shared_prefs");
            var f = Path.Combine(dir, (name ?? "default") + ".json");
            lock (open)
            {
                if (!open.TryGetValue(f, out var p)) open[f] = p = new SharedPreferences(f);
                return p;
            }
        }

        /// <summary>Forgets opened preferences (after the device changes DataDirectory).</summary>
        public static void Reset() { lock (open) open.Clear(); }

        SharedPreferences(string file)
        {
            this.file = file;
            if (!File.Exists(file)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (var p in doc.RootElement.EnumerateObject())
            {
                var t = p.Value.GetProperty("t").GetString();
                var v = p.Value.GetProperty("v");
                map[p.Name] = t switch
                {
                    "bool" => v.GetBoolean(), "int" => v.GetInt32(), "long" => v.GetInt64(), "float" => v.GetSingle(),
                    "set" => (object)v.EnumerateArray().Select(x => x.GetString()).ToList(), _ => v.GetString()
                };
            }
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (var kv in map)
                {
                    w.WriteStartObject(kv.Key);
                    switch (kv.Value)
                    {
                        case bool b: w.WriteString("t", "bool"); w.WriteBoolean("v", b); break;
                        case int i: w.WriteString("t", "int"); w.WriteNumber("v", i); break;
                        case long l: w.WriteString("t", "long"); w.WriteNumber("v", l); break;
                        case float f: w.WriteString("t", "float"); w.WriteNumber("v", f); break;
                        case ICollection<string> s: w.WriteString("t", "set"); w.WriteStartArray("v"); foreach (var x in s) w.WriteStringValue(x); w.WriteEndArray(); break;
                        default: w.WriteString("t", "string"); w.WriteString("v", kv.Value as string); break;
                    }
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            File.WriteAllBytes(file, ms.ToArray());
        }

        T Read<T>(string key, T def)
        {
            lock (gate)
            {
                if (key == null || !map.TryGetValue(key, out var v)) return def;
                if (v is T t) return t;
                throw new Java.Lang.ClassCastException(v.GetType().Name + " cannot be cast to " + typeof(T).Name);
            }
        }
        public IDictionary<string, object> All { get { lock (gate) return new Dictionary<string, object>(map); } }
        public bool Contains(string key) { lock (gate) return key != null && map.ContainsKey(key); }
        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
        public float GetFloat(string key, float defValue) => Read(key, defValue);
        public int GetInt(string key, int defValue) => Read(key, defValue);
        public long GetLong(string key, long defValue) => Read(key, defValue);
        public string GetString(string key, string defValue) { lock (gate) return key != null && map.TryGetValue(key, out var v) ? (v as string ?? throw new Java.Lang.ClassCastException(v.GetType().Name + " cannot be cast to String")) : defValue; }
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) => Read(key, defValues);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removed = new HashSet<string>();
            bool clear;
            public Editor(SharedPreferences p) { prefs = p; }
            ISharedPreferencesEditor Put(string key, object v) { changes[key] = v; removed.Remove(key); return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => value == null ? Remove(key) : Put(key, value);
            /// <summary>
            /// Sets are held as lists, so duplicate strings and their order are kept, unlike
            /// Android, which stores a set.
            /// </summary>
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => values == null ? Remove(key) : Put(key, values.ToList());
            public ISharedPreferencesEditor Remove(string key) { removed.Add(key); changes.Remove(key); return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            public void Apply() => Commit();
            /// <summary>
            /// Writes the file at once, so Apply blocks just like Commit, and a failed write throws
            /// rather than giving false. Android writes asynchronously on Apply and returns false
            /// from a failed Commit.
            /// </summary>
            public bool Commit()
            {
                lock (prefs.gate)
                {
                    if (clear) prefs.map.Clear();
                    foreach (var k in removed) prefs.map.Remove(k);
                    foreach (var kv in changes) prefs.map[kv.Key] = kv.Value;
                    prefs.Save();
                    changes.Clear(); removed.Clear(); clear = false;
                }
                return true;
            }
        }
    }
}
