// Stand-in of the Android host (application object, settings the device sets, services) for running the app without a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        /// <summary>Folder of the app's resources (layout/, values/, menu/...); default: Resources beside the app's assembly.</summary>
        public static string ResourcesDirectory { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The app's data folder (shared_prefs/, files/, cache/, databases/).</summary>
        public static string DataDirectory
        {
            get { Directory.CreateDirectory(dataDirectory); return dataDirectory; }
            set => dataDirectory = value;
        }
        static string dataDirectory = Path.Combine(Path.GetTempPath(), "android-standin-data");

        /// <summary>The app's generated Resource class (with nested Id, Layout, String...); found by scanning when not set.</summary>
        public static Type ResourceClass { get; set; }

        /// <summary>The app's package name: the package of Properties/AndroidManifest.xml beside the Resources folder, else the Resource class's namespace.</summary>
        public static string Package { get => package ??= ManifestValue("package") ?? (ResourceClass ?? Android.Content.Res.ResourceTable.AppResourceClass)?.Namespace?.ToLowerInvariant() ?? "app"; set => package = value; }
        static string package;

        /// <summary>An attribute of the manifest element of Properties/AndroidManifest.xml (beside the Resources folder), or null.</summary>
        internal static string ManifestValue(string attribute)
        {
            var path = Path.Combine(Path.GetDirectoryName(ResourcesDirectory.TrimEnd('/', '\\')) ?? "", "Properties", "AndroidManifest.xml");
            if (!File.Exists(path)) return null;
            var root = System.Xml.Linq.XDocument.Load(path).Root;
            return (string)root?.Attribute(attribute) ?? (string)root?.Attribute(Android.Content.Res.ResourceTable.AndroidNs + attribute);
        }

        static Application current;
        public static Context Context => current;
        internal static Application Current => current;
        internal static void ResetState() => current = null;

        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { current = this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { current = this; }

        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (callbacks) callbacks.Add(callback); }
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (callbacks) callbacks.Remove(callback); }
        internal void Dispatch(Action<IActivityLifecycleCallbacks> a) { IActivityLifecycleCallbacks[] cs; lock (callbacks) cs = callbacks.ToArray(); foreach (var c in cs) a(c); }

        public interface IActivityLifecycleCallbacks : IJavaObject, IDisposable
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }
    [Flags] public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public abstract class Service : ContextWrapper
    {
        protected Service() { Attach(Application.Context); }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Attach(Application.Context); }
        public Application Application => Application.Current;
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public abstract IBinder OnBind(Intent intent);
        public virtual bool OnUnbind(Intent intent) => false;
        public void StopSelf() => ServiceHost.StopInstance(this);
        /// <summary>
        /// The startId is ignored here, so the service stops on any call. On Android,
        /// StopSelf(startId) stops the service only when startId is the most recent start.
        /// </summary>
        public void StopSelf(int startId) => ServiceHost.StopInstance(this);
        /// <summary>
        /// This always returns true. Android returns false, and keeps the service running, when
        /// startId is not the most recent start.
        /// </summary>
        public bool StopSelfResult(int startId) { ServiceHost.StopInstance(this); return true; }
        /// <summary>
        /// StartForeground and StopForeground do nothing in this stub. On Android they put the
        /// service in the foreground with its notification shown, or take it out and optionally
        /// remove that notification.
        /// </summary>
        public void StartForeground(int id, Notification notification) { }
        public void StopForeground(bool removeNotification) { }
    }

    /// <summary>Services started in-process: one instance per service class, OnCreate once, OnStartCommand per start, on the UI thread.</summary>
    public static class ServiceHost
    {
        static readonly Dictionary<Type, Service> running = new Dictionary<Type, Service>();
        static int startId;
        public static IReadOnlyCollection<Service> Running { get { lock (running) return running.Values.ToList(); } }
        internal static void ResetState() { lock (running) running.Clear(); }

        static Service Ensure(Type t)
        {
            lock (running) if (running.TryGetValue(t, out var s)) return s;
            var svc = (Service)ActivityHost.Create(t);
            lock (running) running[t] = svc;
            svc.OnCreate();
            return svc;
        }

        internal static ComponentName Start(Context from, Intent intent)
        {
            var t = intent.ComponentType;
            if (t == null) return null;
            Looper.MainLooper.Post(() => Ensure(t).OnStartCommand(intent, 0, ++startId));
            return intent.Component;
        }

        internal static bool Stop(Intent intent)
        {
            var t = intent.ComponentType;
            Service s;
            lock (running) { if (t == null || !running.TryGetValue(t, out s)) return false; running.Remove(t); }
            Looper.MainLooper.Post(s.OnDestroy);
            return true;
        }

        internal static void StopInstance(Service s)
        {
            lock (running) { if (!running.TryGetValue(s.GetType(), out var r) || r != s) return; running.Remove(s.GetType()); }
            Looper.MainLooper.Post(s.OnDestroy);
        }


    }
}
