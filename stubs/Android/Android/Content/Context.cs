// Stand-in of the Android host (contexts, system services, preferences, broadcasts, services) for running the app without a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Content
{
    /// <summary>
    /// Stands in for the Android host: Context answers directories under Application.DataDirectory,
    /// caches some system services in one static table shared by all contexts, and hands
    /// activities, services and broadcasts to ActivityHost, ServiceHost and BroadcastHost.
    /// BroadcastHost keeps the registered receivers and delivers each SendBroadcast on the main
    /// looper, either to the named component or to receivers whose filter lists the intent's
    /// action.
    /// </summary>
    public enum FileCreationMode { Private = 0, Append = 32768, WorldReadable = 1, WorldWriteable = 2, MultiProcess = 4 }

    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm", ClipboardService = "clipboard", ConnectivityService = "connectivity",
            InputMethodService = "input_method", JobSchedulerService = "jobscheduler", LayoutInflaterService = "layout_inflater",
            NotificationService = "notification", WindowService = "window", AudioService = "audio", VibratorService = "vibrator",
            WifiService = "wifi", TelephonyService = "phone", DownloadService = "download", PowerService = "power",
            ActivityService = "activity", AccessibilityService = "accessibility", LocationService = "location";

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();
        internal static void ResetServices() { lock (services) services.Clear(); Android.Views.InputMethods.InputMethodManager.ResetState(); }

        public virtual Context ApplicationContext => (Context)Application.Context ?? this;
        public virtual Context BaseContext => this;
        public virtual Resources Resources => Resources.Instance;
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual Resources.Theme Theme => Resources.Instance.AppTheme;
        public virtual string PackageName => Application.Package;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual ApplicationInfo ApplicationInfo => new ApplicationInfo { DataDir = Application.DataDirectory, PackageName = PackageName };
        public virtual Java.Lang.ClassLoader ClassLoader => Java.Lang.ClassLoader.Instance;
        public virtual Java.IO.File FilesDir => Dir("files");
        public virtual Java.IO.File CacheDir => Dir("cache");
        public virtual Java.IO.File ExternalCacheDir => Dir("external/cache");
        public virtual Java.IO.File DataDir => Dir("");
        public virtual Java.IO.File GetExternalFilesDir(string type) => Dir(type == null ? "external/files" : "external/files/" + type);
        public virtual Java.IO.File[] GetExternalFilesDirs(string type) => new[] { GetExternalFilesDir(type) };
        public virtual Java.IO.File GetDir(string name, FileCreationMode mode) => Dir("app_" + name);
        public virtual Java.IO.File GetDatabasePath(string name) { Dir("databases"); return new Java.IO.File(Path.Combine(Application.DataDirectory, "databases", name)); }

        static Java.IO.File Dir(string sub)
        {
            var p = Path.Combine(Application.DataDirectory, sub);
            Directory.CreateDirectory(p);
            return new Java.IO.File(p);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (services)
            {
                if (name == LayoutInflaterService) return new LayoutInflater(this);
                if (name == WindowService) return new WindowManagerImpl();
                if (services.TryGetValue(name, out var s)) return s;
                s = name switch
                {
                    AlarmService => new AlarmManager(),
                    NotificationService => new NotificationManager(),
                    JobSchedulerService => new Android.App.Job.JobScheduler(),
                    InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                    ClipboardService => new ClipboardManager(),
                    ConnectivityService => new Android.Net.ConnectivityManager(),
                    _ => null
                };
                if (s != null) services[name] = s;
                return s;
            }
        }


        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public Java.Lang.ICharSequence GetText(int resId) => Resources.GetTextFormatted(resId);
        public Drawable GetDrawable(int id) => Resources.GetDrawable(id);
        public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id, Theme);
        public Android.Content.Res.ColorStateList GetColorStateList(int id) => Resources.GetColorStateList(id, Theme);

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);
        /// <summary>
        /// The style resource id is ignored in this stub, unlike Android, which reads the
        /// attributes from that style.
        /// </summary>
        public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray(null, attrs);
        /// <summary>
        /// The default style attribute and resource are ignored here, unlike Android, which falls
        /// back to them.
        /// </summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        public virtual void StartActivity(Intent intent) => ActivityHost.Start(this, intent, -1, null, null);
        public virtual void StartActivity(Intent intent, Bundle options) => ActivityHost.Start(this, intent, -1, null, options);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual void StartActivities(Intent[] intents) { foreach (var i in intents) StartActivity(i); }

        public virtual ComponentName StartService(Intent service) => ServiceHost.Start(this, service);
        /// <summary>
        /// Same as StartService in this stub; Android also requires the service to call
        /// StartForeground soon after.
        /// </summary>
        public virtual ComponentName StartForegroundService(Intent service) => ServiceHost.Start(this, service);
        public virtual bool StopService(Intent service) => ServiceHost.Stop(service);

        /// <summary>
        /// Always gives null in this stub, unlike Android, which returns a matching sticky
        /// broadcast if one exists.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { BroadcastHost.Register(receiver, filter); return null; }
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, ActivityFlags flags) => RegisterReceiver(receiver, filter);
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => BroadcastHost.Unregister(receiver);
        public virtual void SendBroadcast(Intent intent) => BroadcastHost.Send(this, intent);

        public virtual Permission CheckSelfPermission(string permission) => PackageManager.CheckPermission(permission, PackageName);
        /// <summary>
        /// Checks only this package here, unlike Android, which also considers the calling process
        /// during IPC.
        /// </summary>
        public virtual Permission CheckCallingOrSelfPermission(string permission) => CheckSelfPermission(permission);
        /// <summary>
        /// Empty in this stub, unlike Android, which changes the context's theme.
        /// </summary>
        public virtual void SetTheme(int resid) { }
        public virtual bool DeleteFile(string name) { var f = Path.Combine(FilesDir.AbsolutePath, name); if (!File.Exists(f)) return false; File.Delete(f); return true; }
        public virtual Stream OpenFileInput(string name) => File.OpenRead(Path.Combine(FilesDir.AbsolutePath, name));
        public virtual Stream OpenFileOutput(string name, FileCreationMode mode) => new FileStream(Path.Combine(FilesDir.AbsolutePath, name), mode == FileCreationMode.Append ? FileMode.Append : FileMode.Create);
    }

    public class ContextWrapper : Context
    {
        Context baseContext;
        public ContextWrapper(Context @base) { baseContext = @base; }
        protected ContextWrapper() { }
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override Context BaseContext => baseContext ?? this;
        protected virtual void AttachBaseContext(Context @base) { baseContext = @base; }
        internal void Attach(Context @base) => AttachBaseContext(@base);
    }

    /// <summary>In-process broadcasts: registered receivers and manifest receivers get what SendBroadcast sends.</summary>
    public static class BroadcastHost
    {
        static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> registered = new List<(BroadcastReceiver, IntentFilter)>();
        public static IReadOnlyList<BroadcastReceiver> Registered { get { lock (registered) return registered.Select(r => r.receiver).ToList(); } }
        internal static void ResetState() { lock (registered) registered.Clear(); }
        internal static void Register(BroadcastReceiver r, IntentFilter f) { if (r == null) return; lock (registered) registered.Add((r, f)); }
        internal static void Unregister(BroadcastReceiver r)
        {
            lock (registered)
            {
                if (!registered.Any(x => x.receiver == r)) throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + r);
                registered.RemoveAll(x => x.receiver == r);
            }
        }

        /// <summary>Delivers on the UI thread: to the component the intent names, else to every receiver whose filter has its action.</summary>
        public static void Send(Context context, Intent intent)
        {
            var ctx = (Context)Application.Context ?? context;
            Looper.MainLooper.Post(() =>
            {
                if (intent.ComponentType != null)
                {
                    var r = (BroadcastReceiver)ActivityHost.Create(intent.ComponentType);
                    r.OnReceive(ctx, intent);
                    return;
                }
                List<BroadcastReceiver> targets;
                lock (registered) targets = registered.Where(x => x.filter != null && x.filter.Matches(intent)).Select(x => x.receiver).ToList();
                foreach (var r in targets) r.OnReceive(ctx, intent);
            });
        }

        /// <summary>Sends the intent to the registered receivers (the device uses it for system broadcasts such as connectivity changes).</summary>
        public static void SendSystem(Intent intent) => Send(Application.Context, intent);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
        /// <summary>
        /// Fixed to false in this stub, since no sticky broadcasts are kept.
        /// </summary>
        public bool IsInitialStickyBroadcast => false;
        /// <summary>
        /// Does nothing here, unlike Android, which stops an ordered broadcast from going further.
        /// </summary>
        public void AbortBroadcast() { }
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { actions.Add(action); }
        /// <summary>
        /// The data type is ignored in this stub, unlike Android, where it is also matched.
        /// </summary>
        public IntentFilter(string action, string dataType) { actions.Add(action); }
        public void AddAction(string action) => actions.Add(action);
        /// <summary>
        /// Categories are dropped here, unlike Android, where they take part in matching.
        /// </summary>
        public void AddCategory(string category) { }
        public bool HasAction(string action) => actions.Contains(action);
        public int CountActions() => actions.Count;
        internal bool Matches(Intent i) => i.Action != null && actions.Contains(i.Action);
    }

    public class ComponentName : Java.Lang.Object, IParcelable
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context pkg, string cls) { PackageName = pkg?.PackageName; ClassName = cls; }
        public ComponentName(Context pkg, Type cls) { PackageName = pkg?.PackageName; ClassName = cls?.FullName; Type = cls; }
        public ComponentName(Context pkg, Java.Lang.Class cls) { PackageName = pkg?.PackageName; Type = cls?.ManagedType; ClassName = Type?.FullName ?? cls?.Name; }
        public string PackageName { get; }
        public string ClassName { get; }
        public string ShortClassName => ClassName?.Substring(ClassName.LastIndexOf('.') + 1);
        internal Type Type { get; }
        public string FlattenToString() => PackageName + "/" + ClassName;
        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
        public int DescribeContents() => 0;
        /// <summary>
        /// Writes nothing in this stub, unlike Android, which writes the package and class names.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { }
    }

    public interface IServiceConnection : IJavaObject, IDisposable
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class ClipData : Java.Lang.Object
    {
        readonly List<Item> items = new List<Item>();
        /// <summary>
        /// The MIME types are not kept in this stub, unlike Android, which holds them in the clip
        /// description.
        /// </summary>
        public ClipData(Java.Lang.ICharSequence label, string[] mimeTypes, Item item) { Label = label?.ToString(); items.Add(item); }
        public ClipData(string label, string[] mimeTypes, Item item) { Label = label; items.Add(item); }
        public string Label { get; }
        public int ItemCount => items.Count;
        public Item GetItemAt(int index) => items[index];
        public void AddItem(Item item) => items.Add(item);
        public static ClipData NewPlainText(string label, string text) => new ClipData(label, new[] { "text/plain" }, new Item(text));
        public static ClipData NewPlainText(Java.Lang.ICharSequence label, Java.Lang.ICharSequence text) => NewPlainText(label?.ToString(), text?.ToString());
        public static ClipData NewRawUri(string label, Android.Net.Uri uri) => new ClipData(label, new string[0], new Item(uri));

        public class Item : Java.Lang.Object
        {
            public Item(string text) { Text = text; }
            public Item(Java.Lang.ICharSequence text) { Text = text?.ToString(); }
            public Item(Android.Net.Uri uri) { Uri = uri; }
            public Item(Intent intent) { Intent = intent; }
            public string Text { get; }
            public Java.Lang.ICharSequence TextFormatted => Text == null ? null : new Java.Lang.String(Text);
            public Android.Net.Uri Uri { get; }
            public Intent Intent { get; }
            public string CoerceToText(Context context) => Text ?? Uri?.ToString() ?? "";
        }
    }

    public class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }
        public bool HasPrimaryClip => PrimaryClip != null;
        public string Text { get => PrimaryClip?.GetItemAt(0)?.Text; set => PrimaryClip = ClipData.NewPlainText("", value); }
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        static string LocalPath(Android.Net.Uri uri) => uri.Scheme == "file" || uri.Scheme == null ? uri.Path : uri.Scheme == "content" ? AndroidX.Core.Content.FileProvider.PathOf(uri) : null;
        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            var p = LocalPath(uri) ?? throw new Java.IO.FileNotFoundException("No content provider: " + uri);
            return File.OpenRead(p);
        }
        public Stream OpenOutputStream(Android.Net.Uri uri) => OpenOutputStream(uri, "w");
        public Stream OpenOutputStream(Android.Net.Uri uri, string mode)
        {
            var p = LocalPath(uri) ?? throw new Java.IO.FileNotFoundException("No content provider: " + uri);
            return new FileStream(p, mode.Contains('a') ? FileMode.Append : FileMode.Create);
        }
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
            => uri.Scheme == "content" ? ContentStore.Query(uri, projection, selection, selectionArgs, sortOrder) : LocalPath(uri) is string p && File.Exists(p) ? new Android.Database.FileCursor(p) : null;
        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values) => ContentStore.Insert(url, values);
        public int Update(Android.Net.Uri uri, ContentValues values, string where, string[] selectionArgs) => ContentStore.Update(uri, values, where, selectionArgs);
        public int Delete(Android.Net.Uri url, string where, string[] selectionArgs) => ContentStore.Delete(url, where, selectionArgs);
        public string GetType(Android.Net.Uri uri) => uri == null ? null : Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(uri.ToString()));
        /// <summary>
        /// Empty here, unlike Android, which persists the grant across restarts.
        /// </summary>
        public void TakePersistableUriPermission(Android.Net.Uri uri, ActivityFlags modeFlags) { }
    }

    // Dialogs
    public interface IDialogInterface : IJavaObject, IDisposable
    {
        void Cancel();
        void Dismiss();
    }
    public interface IDialogInterfaceOnClickListener : IJavaObject, IDisposable { void OnClick(IDialogInterface dialog, int which); }
    public interface IDialogInterfaceOnCancelListener : IJavaObject, IDisposable { void OnCancel(IDialogInterface dialog); }
    public interface IDialogInterfaceOnDismissListener : IJavaObject, IDisposable { void OnDismiss(IDialogInterface dialog); }

    public enum DialogButtonType { Negative = -2, Neutral = -3, Positive = -1 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public enum IntentUriType { None = 0, Scheme = 1, AndroidAppScheme = 2 }
}
