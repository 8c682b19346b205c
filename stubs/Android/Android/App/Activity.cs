// Stand-in of the Android host (activities, their lifecycle and back stack) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    public class Activity : ContextThemeWrapper
    {
        internal enum State { None, Created, Started, Resumed, Paused, Stopped, Destroyed }
        internal State state;
        internal Activity resultTo;
        internal int requestCode = -1;
        internal object requester;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;
        Window window;
        Menu optionsMenu;
        bool menuInvalid = true;

        public Activity() { Attach(Application.Context); }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Attach(Application.Context); }

        public Intent Intent { get; set; }
        public Application Application => Application.Current;
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => state == State.Destroyed;
        /// <summary>
        /// Always false in this stub, unlike Android, which returns true while the activity is
        /// being destroyed to be recreated for a configuration change.
        /// </summary>
        public bool IsChangingConfigurations => false;
        /// <summary>
        /// True whenever the activity is resumed in this stub, whereas on Android a shown dialog or
        /// popup takes the window focus from a resumed activity.
        /// </summary>
        public bool HasWindowFocus => state == State.Resumed;
        public virtual Window Window => window ??= new Window(this);
        public IWindowManager WindowManager => new WindowManagerImpl();
        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public View CurrentFocus => Window.DecorView.FindFocus();
        public Activity Parent => null;
        public ComponentName CallingActivity => resultTo == null ? null : new ComponentName(this, resultTo.GetType());
        public string Title { get; set; }
        public Java.Lang.ICharSequence TitleFormatted { get => Title == null ? null : new Java.Lang.String(Title); set => Title = value?.ToString(); }
        /// <summary>
        /// Fixed at 1 in this stub, which keeps every activity in one task; Android gives each task
        /// its own system-assigned id.
        /// </summary>
        public int TaskId => 1;
        public ScreenOrientation RequestedOrientation { get; set; }
        /// <summary>The options menu (made on first resume and after InvalidateOptionsMenu); the device reads and taps it.</summary>
        public IMenu OptionsMenu { get { EnsureMenu(); return optionsMenu; } }

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public virtual void SetContentView(int layoutResID)
        {
            var content = Window.ContentParent;
            content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, content, true);
            OnContentChanged();
        }
        public virtual void SetContentView(View view)
        {
            var content = Window.ContentParent;
            content.RemoveAllViews();
            content.AddView(view);
            OnContentChanged();
        }
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => SetContentView(view);
        public virtual void OnContentChanged() { }
        public void AddContentView(View view, ViewGroup.LayoutParams @params) => Window.ContentParent.AddView(view, @params);

        protected virtual void OnCreate(Bundle savedInstanceState) => Application?.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() => Application?.Dispatch(c => c.OnActivityStarted(this));
        protected virtual void OnRestart() { }
        protected virtual void OnResume() => Application?.Dispatch(c => c.OnActivityResumed(this));
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() => Application?.Dispatch(c => c.OnActivityPaused(this));
        protected virtual void OnStop() => Application?.Dispatch(c => c.OnActivityStopped(this));
        protected virtual void OnDestroy() => Application?.Dispatch(c => c.OnActivityDestroyed(this));
        protected virtual void OnSaveInstanceState(Bundle outState) => Application?.Dispatch(c => c.OnActivitySaveInstanceState(this, outState));
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnUserLeaveHint() { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => OnOptionsItemSelected(item);
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        /// <summary>
        /// Returns false without passing the event to the window or to OnTouchEvent, unlike
        /// Android, whose default dispatches to the window and then calls OnTouchEvent.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev) => false;
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual void OnEnterAnimationComplete() { }
        /// <summary>
        /// Finishes and returns true in this stub, while Android's default navigates to the
        /// declared parent activity and returns false when none is declared.
        /// </summary>
        public virtual bool OnNavigateUp() { Finish(); return true; }

        public virtual void OnBackPressed() => Finish();

        public virtual void Finish() => ActivityHost.Finish(this);
        public virtual void FinishAfterTransition() => Finish();
        /// <summary>
        /// Finishes every activity on the one stack, including those above this one; Android
        /// finishes only this one and those below it in the task with the same affinity.
        /// </summary>
        public virtual void FinishAffinity() { foreach (var a in ActivityHost.Stack.ToList()) a.Finish(); }
        public virtual void FinishAndRemoveTask() => FinishAffinity();
        /// <summary>
        /// Does nothing and returns true here, whereas Android moves the task behind other tasks
        /// and returns false when nonRoot is false and this is not the root activity.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot) => true;
        public void SetResult([GeneratedEnum] Result resultCode) { this.resultCode = resultCode; resultData = null; }
        public void SetResult([GeneratedEnum] Result resultCode, Intent data) { this.resultCode = resultCode; resultData = data; }

        public override void StartActivity(Intent intent) => ActivityHost.Start(this, intent, -1, null, null);
        public override void StartActivity(Intent intent, Bundle options) => ActivityHost.Start(this, intent, -1, null, options);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.Start(this, intent, requestCode, null, null);
        public virtual void StartActivityForResult(Intent intent, int requestCode, Bundle options) => ActivityHost.Start(this, intent, requestCode, null, options);
        public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread) action(); else Looper.MainLooper.Post(action);
        }
        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        /// <summary>
        /// Always true here, unlike Android, which returns whether the feature is supported and
        /// throws if content was already set.
        /// </summary>
        public bool RequestWindowFeature([GeneratedEnum] WindowFeatures featureId) => true;
        /// <summary>
        /// This and the next three do nothing in this stub; on Android they run or postpone
        /// transition animations and make touches outside a dialog-themed activity finish it.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public void PostponeEnterTransition() { }
        public void StartPostponedEnterTransition() { }
        public void SetFinishOnTouchOutside(bool finish) { }
        /// <summary>
        /// No permission dialog is shown here; each permission's current grant state is reported
        /// back through a post to the main looper, whereas Android asks the user.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => PackageManager.CheckPermission(p, PackageName)).ToArray();
            Looper.MainLooper.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }
        /// <summary>
        /// Always false here, while Android returns true after the user has denied the permission
        /// once without asking not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
        public virtual void InvalidateOptionsMenu() { menuInvalid = true; if (state == State.Resumed) Looper.MainLooper.Post(EnsureMenu); }
        public void SetTitle(int titleId) => Title = Resources.GetString(titleId);

        internal void EnsureMenu()
        {
            if (!menuInvalid) return;
            menuInvalid = false;
            var m = new Menu(this);
            optionsMenu = m;
            if (OnCreatePanelMenu(m)) OnPreparePanel(m);
        }
        internal virtual bool OnCreatePanelMenu(IMenu m) => OnCreateOptionsMenu(m);
        internal virtual void OnPreparePanel(IMenu m) => OnPrepareOptionsMenu(m);

        /// <summary>What tapping a menu item does: OnOptionsItemSelected of the activity, then of its fragments.</summary>
        public virtual bool PerformOptionsItemSelected(IMenuItem item) => OnOptionsItemSelected(item);

        // lifecycle driving (ActivityHost)
        internal void PerformCreate(Bundle saved) { state = State.Created; OnCreate(saved); OnPostCreate(saved); AfterCreate(); }
        internal virtual void AfterCreate() { }
        internal void PerformStart(bool restart) { if (restart) OnRestart(); OnStart(); state = State.Started; AfterStart(); }
        internal virtual void AfterStart() { }
        internal void PerformResume() { OnResume(); state = State.Resumed; AfterResume(); OnPostResume(); EnsureMenu(); }
        internal virtual void AfterResume() { }
        internal void PerformPause() { BeforePause(); OnPause(); state = State.Paused; }
        internal virtual void BeforePause() { }
        internal void PerformStop() { BeforeStop(); OnStop(); state = State.Stopped; }
        internal virtual void BeforeStop() { }
        internal void PerformDestroy() { BeforeDestroy(); OnDestroy(); state = State.Destroyed; }
        internal virtual void BeforeDestroy() { }
        internal void DeliverResult(int code, Result result, Intent data, object to) { if (!DeliverResultTo(to, code, result, data)) OnActivityResult(code, result, data); }
        internal virtual bool DeliverResultTo(object to, int code, Result result, Intent data) => false;
        internal void DeliverNewIntent(Intent i) { Intent = i; OnNewIntent(i); }
        internal void DeliverPermissions(int code, string[] p, Permission[] r) => OnRequestPermissionsResult(code, p, r);
    }

    /// <summary>The task: activities started in-process, their lifecycle and the back stack. The device reads Stack/Current.</summary>
    public static class ActivityHost
    {
        static readonly List<Activity> stack = new List<Activity>();
        static int queuedStarts; // starts posted and not yet run
        static readonly List<Intent> external = new List<Intent>();
        static readonly List<(Activity from, object requester, int code, Intent intent)> externalForResult = new List<(Activity, object, int, Intent)>();

        /// <summary>Activities from bottom to top (finished ones are removed).</summary>
        public static IReadOnlyList<Activity> Stack { get { lock (stack) return stack.ToList(); } }
        /// <summary>The top activity.</summary>
        public static Activity Current { get { lock (stack) return stack.LastOrDefault(); } }
        /// <summary>Intents for other apps (browser, dialer, share, pickers...) that StartActivity was given.</summary>
        public static IReadOnlyList<Intent> ExternalIntents { get { lock (external) return external.ToList(); } }
        /// <summary>Raised (on the UI thread) after each lifecycle change of the stack.</summary>
        public static event Action Changed;

        /// <summary>Creates the app's [Application] class (found in the given assembly), calls OnCreate, then starts its MainLauncher activity. Call on the UI thread.</summary>
        public static Application Launch(Assembly appAssembly)
        {
            var appType = appAssembly.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null)
                ?? appAssembly.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract);
            var app = appType != null ? (Application)Create(appType) : new Application();
            app.OnCreate();
            if (LauncherIntent(app, appAssembly) is Intent i) app.StartActivity(i);
            return app;
        }

        /// <summary>The intent the launcher starts the app with: its MainLauncher activity in a new task (null: the app has none).</summary>
        public static Intent LauncherIntent(Context context, Assembly appAssembly)
        {
            var main = appAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return main == null ? null : new Intent(context, main).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).AddFlags(ActivityFlags.NewTask);
        }

        internal static object Create(Type t)
        {
            var c = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (c != null) return c.Invoke(null);
            c = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            if (c != null) return c.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer });
            throw new MissingMethodException("No usable constructor on " + t.FullName);
        }

        /// <summary>A loaded type by full name (also case-insensitively, as manifests and layouts write app classes in lower case).</summary>
        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var a in asms)
            {
                var t = a.GetType(name, false);
                if (t != null) return t;
            }
            foreach (var a in asms)
            {
                if (a.IsDynamic) continue;
                Type[] ts; try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                var t = ts.FirstOrDefault(x => string.Equals(x.FullName, name, StringComparison.OrdinalIgnoreCase));
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>The latest activity-for-result that went to another app (picker, camera...) and waits for its answer, or null.</summary>
        public static Intent PendingExternal { get { lock (external) { externalForResult.RemoveAll(e => e.from.IsDestroyed); return externalForResult.Count == 0 ? null : externalForResult[^1].intent; } } }

        /// <summary>Answers the latest activity-for-result that went to another app (picker, camera...): delivers the result to the requester.</summary>
        public static bool AnswerExternal(Result result, Intent data = null)
        {
            (Activity from, object requester, int code, Intent intent) e;
            lock (external) { if (PendingExternal == null) return false; e = externalForResult[^1]; externalForResult.RemoveAt(externalForResult.Count - 1); }
            Looper.MainLooper.Post(() => e.from.DeliverResult(e.code, result, data, e.requester));
            return true;
        }

        internal static void Start(Context from, Intent intent, int requestCode, object requester, Bundle options)
        {
            if (intent == null) throw new ArgumentNullException(nameof(intent));
            var type = intent.ComponentType;
            var caller = from as Activity;
            if (type == null)
            {
                // An intent with no component is only recorded here and is never resolved against
                // intent filters, while Android would start a matching activity or throw
                // ActivityNotFoundException when none matches.
                lock (external)
                {
                    external.Add(intent);
                    if (requestCode >= 0 && caller != null) externalForResult.Add((caller, requester, requestCode, intent));
                }
                return;
            }
            if (!typeof(Activity).IsAssignableFrom(type)) throw new ActivityNotFoundException("Unable to find explicit activity class " + type.FullName);
            var copy = new Intent(intent);
            System.Threading.Interlocked.Increment(ref queuedStarts);
            Looper.MainLooper.Post(() => { System.Threading.Interlocked.Decrement(ref queuedStarts); DoStart(caller, copy, type, requestCode, requester); });
        }

        static void DoStart(Activity caller, Intent intent, Type type, int requestCode, object requester)
        {
            var attr = type.GetCustomAttribute<ActivityAttribute>(true);
            var flags = intent.Flags;
            Activity top;
            lock (stack) top = stack.LastOrDefault();

            // NewTask together with ClearTask marks every activity on the single stack as
            // finishing, since this stub keeps just one task and never creates a separate one.
            if ((flags & ActivityFlags.NewTask) != 0 && (flags & ActivityFlags.ClearTask) != 0)
            {
                foreach (var a in Stack) if (!a.IsFinishing) a.IsFinishing = true;
            }
            else if ((flags & ActivityFlags.ClearTop) != 0 || attr?.LaunchMode == LaunchMode.SingleTask)
            {
                var existing = Stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
                if (existing != null)
                {
                    foreach (var a in Stack.SkipWhile(a => a != existing).Skip(1)) a.IsFinishing = true;
                    bool singleTop = (flags & ActivityFlags.SingleTop) != 0 || attr?.LaunchMode == LaunchMode.SingleTop || attr?.LaunchMode == LaunchMode.SingleTask;
                    if (singleTop) { BringBack(existing, intent); return; }
                    existing.IsFinishing = true;
                }
            }
            if (top != null && !top.IsFinishing && top.GetType() == type && ((flags & ActivityFlags.SingleTop) != 0 || attr?.LaunchMode == LaunchMode.SingleTop))
            {
                top.DeliverNewIntent(intent);
                return;
            }

            var act = (Activity)Create(type);
            act.Intent = intent;
            act.resultTo = requestCode >= 0 ? caller : null;
            act.requestCode = requestCode;
            act.requester = requester;
            if (top != null && top.state == Activity.State.Resumed) top.PerformPause();
            lock (stack) stack.Add(act);
            act.PerformCreate(null);
            if (!act.IsFinishing) { act.PerformStart(false); act.PerformResume(); }
            foreach (var a in Stack.Where(a => a != act && a.state == Activity.State.Paused)) a.PerformStop();
            // activities marked as finishing (ClearTop, NoHistory) go now
            foreach (var a in Stack.Where(a => a != act && a.IsFinishing)) Destroy(a);
            var noHistory = Stack.Where(a => a != act && ((a.GetType().GetCustomAttribute<ActivityAttribute>(true)?.NoHistory ?? false) || (a.Intent?.Flags & ActivityFlags.NoHistory) != 0)).ToList();
            foreach (var a in noHistory) { a.IsFinishing = true; Destroy(a); }
            if (act.IsFinishing) Finish(act);
            Changed?.Invoke();
        }

        static void BringBack(Activity existing, Intent intent)
        {
            foreach (var a in Stack.SkipWhile(a => a != existing).Skip(1).Reverse()) { if (a.state == Activity.State.Resumed) a.PerformPause(); }
            bool top = queuedStarts == 0; // a start queued behind this one takes the top: as on Android, only the top comes back to the screen
            if (top && existing.state == Activity.State.Stopped) existing.PerformStart(true);
            existing.DeliverNewIntent(intent);
            if (top && existing.state != Activity.State.Resumed) existing.PerformResume();
            foreach (var a in Stack.Where(a => a.IsFinishing).Reverse()) Destroy(a);
            Changed?.Invoke();
        }

        static void Destroy(Activity a)
        {
            if (a.state == Activity.State.Resumed) a.PerformPause();
            if (a.state == Activity.State.Paused || a.state == Activity.State.Started) a.PerformStop();
            lock (stack) stack.Remove(a);
            if (a.state != Activity.State.Destroyed && a.state != Activity.State.None) a.PerformDestroy();
            a.state = Activity.State.Destroyed;
        }

        internal static void Finish(Activity a)
        {
            if (a.IsFinishing && a.state == Activity.State.Destroyed) return;
            a.IsFinishing = true;
            Looper.MainLooper.Post(() =>
            {
                if (a.state == Activity.State.Destroyed) return;
                bool wasTop = Current == a;
                if (a.state == Activity.State.Resumed) a.PerformPause();
                Activity below;
                lock (stack) { stack.Remove(a); below = stack.LastOrDefault(); }
                if (a.resultTo != null && !a.resultTo.IsDestroyed) a.resultTo.DeliverResult(a.requestCode, a.resultCode, a.resultData, a.requester);
                if (wasTop && below != null && !below.IsFinishing)
                {
                    if (below.state == Activity.State.Stopped) below.PerformStart(true);
                    if (below.state != Activity.State.Resumed) below.PerformResume();
                }
                if (a.state == Activity.State.Paused || a.state == Activity.State.Started) a.PerformStop(); // one finished in OnCreate was never started: no stop
                if (a.state != Activity.State.None) a.PerformDestroy();
                a.state = Activity.State.Destroyed;
                Changed?.Invoke();
            });
        }

        /// <summary>The home key (on the UI thread): the top activity is paused and stopped; the app's activities stay, behind the launcher.</summary>
        public static void Home()
        {
            var a = Current;
            if (a == null) return;
            if (a.state == Activity.State.Resumed) a.PerformPause();
            if (a.state == Activity.State.Paused) a.PerformStop();
            Changed?.Invoke();
        }

        /// <summary>Back to the app from the launcher or recent apps (on the UI thread): its top activity is started again and resumed.</summary>
        public static void ReturnToApp()
        {
            var a = Current;
            if (a == null) return;
            if (a.state == Activity.State.Stopped) a.PerformStart(true);
            if (a.state != Activity.State.Resumed) a.PerformResume();
            Changed?.Invoke();
        }

        /// <summary>Forgets everything the stand-in device recorded or runs (activities, dialogs, toasts, snackbars, popups, notifications,
        /// alarms, jobs, receivers, services, content, cached preferences, network, web views, the application), for a fresh start in the same process.</summary>
        public static void Reset()
        {
            Looper.MainLooper.ClearQueue();
            lock (stack) stack.Clear();
            lock (external) { external.Clear(); externalForResult.Clear(); }
            DialogHost.ResetState();
            Android.Widget.Toast.ResetState();
            Google.Android.Material.Snackbar.Snackbar.ResetState();
            AndroidX.AppCompat.Widget.PopupMenu.ResetState();
            Android.Widget.PopupWindow.ResetState();
            NotificationManager.ResetState();
            AlarmManager.ResetState();
            PendingIntent.ResetState();
            Android.App.Job.JobScheduler.ResetState();
            BroadcastHost.ResetState();
            ServiceHost.ResetState();
            ContentStore.ResetState();
            SharedPreferences.Reset();
            Android.Net.ConnectivityManager.ResetState();
            Android.Webkit.WebView.ResetState();
            Context.ResetServices();
            Application.ResetState();
        }

        /// <summary>The back key (on the UI thread): closes an open popup or dialog first, else OnBackPressed of the top activity.</summary>
        public static void Back()
        {
            Looper.MainLooper.Invoke(() =>
            {
                if (AndroidX.AppCompat.Widget.PopupMenu.Current is AndroidX.AppCompat.Widget.PopupMenu pm) { pm.Dismiss(); return; }
                if (Android.Widget.PopupWindow.Current is Android.Widget.PopupWindow pw) { pw.Dismiss(); return; }
                if (DialogHost.Current is Dialog d) { d.OnBackPressed(); return; }
                Current?.OnBackPressed();
            });
        }
    }
}
