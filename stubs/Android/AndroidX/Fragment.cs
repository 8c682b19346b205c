// Stand-in of the Android host (AndroidX fragments: managers, transactions, back stack, lifecycle, dialogs, pager adapters) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Lifecycle;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        FragmentManager fm;
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public FragmentManager SupportFragmentManager => fm ??= new FragmentManager(this, null);

        internal int FragmentHostState => state switch
        {
            State.Created => Fragment.CREATED,
            State.Started or State.Paused => Fragment.STARTED,
            State.Resumed => Fragment.RESUMED,
            State.Stopped => Fragment.ACTIVITY_CREATED,
            _ => Fragment.INITIALIZING
        };
        void SyncFragments() => fm?.MoveToHostState();
        internal override void AfterCreate() { base.AfterCreate(); SyncFragments(); }
        internal override void AfterStart() { base.AfterStart(); SyncFragments(); }
        internal override void AfterResume() { base.AfterResume(); SyncFragments(); }
        internal override void BeforePause() { base.BeforePause(); state = State.Paused; SyncFragments(); state = State.Resumed; }
        internal override void BeforeStop() { base.BeforeStop(); state = State.Stopped; SyncFragments(); state = State.Paused; }
        internal override void BeforeDestroy() { base.BeforeDestroy(); state = State.Destroyed; SyncFragments(); state = State.Stopped; }

        public override void OnBackPressed()
        {
            // Fragment back-stack pops run here before any OnBackPressedDispatcher callback gets a
            // turn. AndroidX instead registers the fragment manager as a callback on the
            // dispatcher, so callbacks added later take precedence over the pop.
            if (fm != null && fm.HandleBack()) return;
            base.OnBackPressed();
        }

        internal override bool OnCreatePanelMenu(IMenu m)
        {
            bool show = OnCreateOptionsMenu(m);
            fm?.DispatchCreateOptionsMenu(m, MenuInflater);
            return show;
        }
        internal override void OnPreparePanel(IMenu m) { OnPrepareOptionsMenu(m); fm?.DispatchPrepareOptionsMenu(m); }
        public override bool PerformOptionsItemSelected(IMenuItem item) => OnOptionsItemSelected(item) || (fm?.DispatchOptionsItemSelected(item) ?? false);

        internal override bool DeliverResultTo(object to, int code, Result result, Intent data)
        {
            switch (to)
            {
                case Fragment f: f.OnActivityResult(code, (int)result, data); return true;
                case AndroidX.Activity.Result.ActivityResultLauncher l: l.Deliver((int)result, data); return true;
            }
            return false;
        }

        public virtual void OnAttachFragment(Fragment fragment) { }
        public void SupportFinishAfterTransition() => Finish();
        /// <summary>
        /// Postponing does nothing here, in this method and in the next one: the enter transition
        /// is never held back. AndroidX delays it until the start call.
        /// </summary>
        public void SupportPostponeEnterTransition() { }
        public void SupportStartPostponedEnterTransition() { }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        /// <summary>
        /// Never called by this stub. AndroidX FragmentActivity calls it after the activity
        /// resumes.
        /// </summary>
        protected virtual void OnResumeFragments() { }
    }

    public class Fragment : Java.Lang.Object, ILifecycleOwner
    {
        public class InstantiationException : Java.Lang.RuntimeException { public InstantiationException(string m) : base(m) { } }
        public class SavedState : Java.Lang.Object, IParcelable { public int DescribeContents() => 0; public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { } }
        internal const int INITIALIZING = 0, ATTACHED = 1, CREATED = 2, VIEW_CREATED = 3, ACTIVITY_CREATED = 4, STARTED = 5, RESUMED = 6;
        internal int state;
        internal int maxState = RESUMED;
        internal FragmentManager manager;
        internal ViewGroup container;
        internal bool added, removing, hidden, detached, inBackStack, fromLayout;
        FragmentManager child;
        internal View view;
        readonly LifecycleRegistry lifecycle;

        public Fragment() { lifecycle = new LifecycleRegistry(this); }
        public Fragment(int contentLayoutId) : this() { ContentLayoutId = contentLayoutId; }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { lifecycle = new LifecycleRegistry(this); }
        int ContentLayoutId;

        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public View View => view;
        public FragmentActivity Activity => manager?.HostActivity;
        public Context Context => Activity;
        public Android.Content.Res.Resources Resources => (Context ?? Android.App.Application.Context).Resources;
        public Fragment ParentFragment => manager?.ParentFragment;
        public FragmentManager ParentFragmentManager => manager ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not associated with a fragment manager.");
        public FragmentManager FragmentManager => manager;
        public FragmentManager ChildFragmentManager => child ??= new FragmentManager(null, this);
        public Fragment TargetFragment { get; private set; }
        public int TargetRequestCode { get; private set; }
        public bool IsAdded => added && manager != null;
        public bool IsDetached => detached;
        public bool IsRemoving => removing;
        public bool IsHidden => hidden;
        public bool IsInLayout => fromLayout;
        public bool IsResumed => state >= RESUMED;
        public bool IsVisible => IsAdded && !hidden && view != null && view.IsAttachedToWindow && view.Visibility == ViewStates.Visible;
        /// <summary>
        /// Always false here, because this stub never saves fragment state and never invokes
        /// OnSaveInstanceState. AndroidX reports true once the host has saved state.
        /// </summary>
        public bool IsStateSaved => false;
        public bool HasOptionsMenu { get => hasMenu; set { hasMenu = value; Activity?.InvalidateOptionsMenu(); } }
        bool hasMenu;
        public bool IsMenuVisible { get; private set; } = true;
        public virtual bool UserVisibleHint { get; set; } = true;
        public bool RetainInstance { get; set; }
        public AndroidX.Lifecycle.Lifecycle Lifecycle => lifecycle;
        /// <summary>
        /// Returns the fragment itself, so the view owner shares the fragment's lifecycle. AndroidX
        /// gives a separate owner that follows the view and throws when no view exists.
        /// </summary>
        public ILifecycleOwner ViewLifecycleOwner => this;
        public LayoutInflater LayoutInflater => new LayoutInflater(Context) { OwnerFragment = this };
        public Java.Lang.Object SharedElementEnterTransition { get; set; }
        public Java.Lang.Object SharedElementReturnTransition { get; set; }
        public Java.Lang.Object EnterTransition { get; set; }
        public Java.Lang.Object ExitTransition { get; set; }
        public Java.Lang.Object ReenterTransition { get; set; }
        public Java.Lang.Object ReturnTransition { get; set; }
        public bool AllowEnterTransitionOverlap { get; set; }
        public bool AllowReturnTransitionOverlap { get; set; }

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to an activity.");
        public Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to a context.");
        public View RequireView() => view ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " did not return a View from onCreateView().");
        public Bundle RequireArguments() => Arguments ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " does not have any arguments.");
        public Fragment RequireParentFragment() => ParentFragment ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " is not a child Fragment.");
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public Java.Lang.ICharSequence GetText(int resId) => Resources.GetTextFormatted(resId);
        public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;
        public virtual void SetMenuVisibility(bool menuVisible) => IsMenuVisible = menuVisible;
        public void SetTargetFragment(Fragment fragment, int requestCode) { TargetFragment = fragment; TargetRequestCode = requestCode; }

        public void StartActivity(Intent intent) => ActivityHost.Start(RequireActivity(), intent, -1, null, null);
        public void StartActivity(Intent intent, Bundle options) => ActivityHost.Start(RequireActivity(), intent, -1, null, options);
        public void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.Start(RequireActivity(), intent, requestCode, this, null);
        public void StartActivityForResult(Intent intent, int requestCode, Bundle options) => ActivityHost.Start(RequireActivity(), intent, requestCode, this, options);
        /// <summary>
        /// Always false here. AndroidX asks the host activity.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // No prompt is shown. The current states are read from PackageManager.PermissionState
            // at once, and the result is posted to a later loop turn. AndroidX asks the user
            // first.
            var r = permissions.Select(p => PackageManager.PermissionState(p)).ToArray();
            Looper.MainLooper.Post(() => OnRequestPermissionsResult(requestCode, permissions, r));
        }
        public AndroidX.Activity.Result.ActivityResultLauncher RegisterForActivityResult(AndroidX.Activity.Result.Contract.ActivityResultContract contract, AndroidX.Activity.Result.IActivityResultCallback callback)
            => new AndroidX.Activity.Result.ActivityResultLauncher(contract, callback, () => RequireActivity(), this);
        public void PostponeEnterTransition() { }
        public void StartPostponedEnterTransition() { }
        public void SetEnterSharedElementCallback(Java.Lang.Object callback) { }

        public virtual void OnAttach(Context context) { }
        [Obsolete] public virtual void OnAttach(Android.App.Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            => ContentLayoutId != 0 ? inflater.Inflate(ContentLayoutId, container, false) : null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        [Obsolete] public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnLowMemory() { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnDestroyOptionsMenu() { }
        public virtual Android.Views.Animations.Animation OnCreateAnimation(int transit, bool enter, int nextAnim) => null;
        public virtual Android.Animation.Animator OnCreateAnimator(int transit, bool enter, int nextAnim) => null;
        public virtual void OnAttachFragment(Fragment childFragment) { }
        public virtual void OnPrimaryNavigationFragmentChanged(bool isPrimaryNavigationFragment) { }

        public override string ToString() => GetType().Name + "{" + (Tag != null ? "tag=" + Tag : "") + (Id != 0 ? " id=" + (Android.Content.Res.ResourceTable.IdName(Id) ?? Id.ToString()) : "") + "}";

        /// <summary>Moves this fragment through its lifecycle up or down to the target state.</summary>
        internal void MoveToState(int target)
        {
            if (detached && target > CREATED) target = CREATED;
            if (!added && !inBackStack && state == INITIALIZING && target > INITIALIZING) return;
            while (state < target)
            {
                switch (state)
                {
                    case INITIALIZING:
                        state = ATTACHED;
                        OnAttach((Context)Activity);
                        OnAttach((Android.App.Activity)Activity);
                        Activity?.OnAttachFragment(this);
                        manager.ParentFragment?.OnAttachFragment(this);
                        break;
                    case ATTACHED:
                        state = CREATED;
                        OnCreate(null);
                        lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Created);
                        child?.MoveToHostState();
                        break;
                    case CREATED:
                        state = VIEW_CREATED;
                        CreateView();
                        break;
                    case VIEW_CREATED:
                        state = ACTIVITY_CREATED;
                        OnActivityCreated(null);
                        RestorePages();
                        OnViewStateRestored(null);
                        AfterActivityCreated();
                        child?.MoveToHostState();
                        break;
                    case ACTIVITY_CREATED:
                        state = STARTED;
                        OnStart();
                        lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Started);
                        AfterStart();
                        child?.MoveToHostState();
                        break;
                    case STARTED:
                        state = RESUMED;
                        OnResume();
                        lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Resumed);
                        child?.MoveToHostState();
                        break;
                }
            }
            while (state > target)
            {
                switch (state)
                {
                    case RESUMED: state = STARTED; child?.MoveToHostState(); OnPause(); lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Started); break;
                    case STARTED: state = ACTIVITY_CREATED; child?.MoveToHostState(); OnStop(); lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Created); BeforeViewDestroyed(); break;
                    case ACTIVITY_CREATED: state = VIEW_CREATED; break;
                    case VIEW_CREATED:
                        state = CREATED;
                        child?.MoveToHostState();
                        SavePages();
                        OnDestroyView();
                        if (view != null) { (view.Parent as ViewGroup)?.RemoveView(view); view = null; }
                        break;
                    case CREATED: state = ATTACHED; child?.MoveToHostState(); OnDestroy(); lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Destroyed); break;
                    case ATTACHED: state = INITIALIZING; OnDetach(); break;
                }
            }
        }

        internal virtual void CreateView()
        {
            var c = container ?? manager.FindContainer(Id);
            if (Id != 0 && c == null) throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + Id.ToString("x") + " (" + Android.Content.Res.ResourceTable.IdName(Id) + ") for fragment " + this);
            container = c;
            view = OnCreateView(new LayoutInflater(Context) { OwnerFragment = this }, c, null);
            if (view != null)
            {
                if (c != null) { if (view.Parent is ViewGroup p) p.RemoveView(view); c.AddView(view); }
                if (hidden) view.Visibility = ViewStates.Gone;
                OnViewCreated(view, null);
            }
        }
        // The view state the platform keeps for views with ids while the fragment waits on the back stack without its view: a pager's page.
        Dictionary<int, int> savedPages;
        static IEnumerable<View> ViewTree(View v) => v is ViewGroup g ? new[] { v }.Concat(g.Children.SelectMany(ViewTree)) : new[] { v };
        /// <summary>
        /// Only the current item of each pager with an id survives. Any other widget state, such as
        /// text or scroll position, is rebuilt from scratch. AndroidX saves the state of every view
        /// with an id.
        /// </summary>
        void SavePages() => savedPages = view == null ? null : ViewTree(view).OfType<AndroidX.ViewPager.Widget.ViewPager>().Where(p => p.Id != View.NoId).GroupBy(p => p.Id).ToDictionary(g => g.Key, g => g.First().CurrentItem);
        void RestorePages()
        {
            if (view == null || savedPages == null) return;
            foreach (var p in ViewTree(view).OfType<AndroidX.ViewPager.Widget.ViewPager>().ToList())
                if (savedPages.TryGetValue(p.Id, out var page)) p.SetCurrentItem(page, false);
            savedPages = null;
        }
        internal virtual void AfterActivityCreated() { }
        internal virtual void AfterStart() { }
        internal virtual void BeforeViewDestroyed() { }
        internal FragmentManager ChildManagerIfAny => child;
    }

    public interface IBackStackEntry : IJavaObject, IDisposable
    {
        int Id { get; }
        string Name { get; }
    }

    public class FragmentFactory : Java.Lang.Object
    {
        public virtual Fragment Instantiate(Java.Lang.ClassLoader classLoader, string className)
        {
            // Exceptions from Activator.CreateInstance, for example when a type has no public
            // parameterless constructor, pass through unwrapped. AndroidX wraps such failures in
            // Fragment.InstantiationException.
            var t = ActivityHost.FindType(className) ?? throw new Fragment.InstantiationException("Unable to instantiate fragment " + className + ": make sure class name exists");
            return (Fragment)Activator.CreateInstance(t);
        }
    }


    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;
        readonly FragmentActivity activity;
        internal readonly Fragment ParentFragment;
        internal readonly List<Fragment> added = new List<Fragment>();
        internal readonly List<Fragment> active = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        readonly List<IOnBackStackChangedListener> backListeners = new List<IOnBackStackChangedListener>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        bool executing, destroyed;

        internal FragmentManager(FragmentActivity activity, Fragment parent) { this.activity = activity; ParentFragment = parent; }
        internal FragmentActivity HostActivity => activity ?? ParentFragment?.Activity;
        int HostState => ParentFragment != null ? ParentFragment.state : activity.FragmentHostState;

        public FragmentFactory FragmentFactory { get; set; } = new FragmentFactory();
        public IList<Fragment> Fragments => added.ToList();
        public int BackStackEntryCount => backStack.Count;
        public bool IsDestroyed => destroyed;
        /// <summary>
        /// Always false, since nothing in this stub ever saves state. AndroidX reports true after
        /// the host has saved state.
        /// </summary>
        public bool IsStateSaved => false;
        public Fragment PrimaryNavigationFragment { get; internal set; }
        public event EventHandler BackStackChanged;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public IBackStackEntry GetBackStackEntryAt(int index) => backStack[index];
        public Fragment FindFragmentById(int id)
        {
            for (int i = added.Count - 1; i >= 0; i--) if (added[i].Id == id) return added[i];
            for (int i = active.Count - 1; i >= 0; i--) if (active[i].Id == id) return active[i];
            return null;
        }
        public Fragment FindFragmentByTag(string tag)
        {
            if (tag == null) return null;
            for (int i = added.Count - 1; i >= 0; i--) if (added[i].Tag == tag) return added[i];
            for (int i = active.Count - 1; i >= 0; i--) if (active[i].Tag == tag) return active[i];
            return null;
        }
        public void AddOnBackStackChangedListener(IOnBackStackChangedListener l) => backListeners.Add(l);
        public void RemoveOnBackStackChangedListener(IOnBackStackChangedListener l) => backListeners.Remove(l);
        /// <summary>
        /// Stores the fragment's index in the active list as an int. That index shifts when an
        /// earlier fragment leaves, so GetFragment can return a different fragment. A fragment not
        /// in this manager stores -1, which makes GetFragment return null. AndroidX stores a string
        /// key unique to the fragment and throws for a fragment it does not manage.
        /// </summary>
        public void PutFragment(Bundle bundle, string key, Fragment fragment) => bundle.PutInt(key, active.IndexOf(fragment));
        public Fragment GetFragment(Bundle bundle, string key) { var i = bundle.GetInt(key, -1); return i >= 0 && i < active.Count ? active[i] : null; }
        /// <summary>
        /// Returns an empty state that restores nothing. AndroidX captures the fragment's saved
        /// state.
        /// </summary>
        public Fragment.SavedState SaveFragmentInstanceState(Fragment f) => new Fragment.SavedState();

        public void PopBackStack() => Post(() => Pop(null, 0));
        public void PopBackStack(string name, int flags) => Post(() => Pop(name, flags));
        /// <summary>
        /// Pops by the entry's name, not by its id. With flags 0, an entry whose name is null pops
        /// only the top entry, and an id not on the stack also pops the top. AndroidX pops back to
        /// exactly that entry and pops nothing when no entry matches.
        /// </summary>
        public void PopBackStack(int id, int flags) => Post(() => Pop(backStack.FirstOrDefault(b => b.Id == id)?.Name, flags));
        public bool PopBackStackImmediate() { ExecutePendingTransactions(); return Pop(null, 0); }
        public bool PopBackStackImmediate(string name, int flags) { ExecutePendingTransactions(); return Pop(name, flags); }
        public bool ExecutePendingTransactions()
        {
            bool any = false;
            while (true)
            {
                FragmentTransaction t;
                lock (pending) { if (pending.Count == 0) break; t = pending[0]; pending.RemoveAt(0); }
                Execute(t); any = true;
            }
            return any;
        }

        void Post(Action a) => Looper.MainLooper.Post(a);
        internal int Enqueue(FragmentTransaction t)
        {
            lock (pending) pending.Add(t);
            Post(() => { bool mine; lock (pending) mine = pending.Remove(t); if (mine) Execute(t); });
            return t.Id;
        }

        internal void Execute(FragmentTransaction t)
        {
            if (destroyed) return;
            executing = true;
            try
            {
                foreach (var op in t.Ops) Apply(op, t.AddedToBackStack);
                if (t.AddedToBackStack) { backStack.Add(t); BackStackChangedNow(); }
                MoveToHostState();
            }
            finally { executing = false; }
        }

        void Apply(FragmentTransaction.Op op, bool backStacked)
        {
            var f = op.Fragment;
            switch (op.Cmd)
            {
                case FragmentTransaction.Cmd.Add:
                    AddFragment(f, op.ContainerId, op.Tag, op.Container);
                    break;
                case FragmentTransaction.Cmd.Replace:
                    op.Removed = added.Where(x => x.Id == op.ContainerId && x != f).ToList();
                    foreach (var r in op.Removed) RemoveFragment(r, backStacked);
                    AddFragment(f, op.ContainerId, op.Tag, op.Container);
                    break;
                case FragmentTransaction.Cmd.Remove: RemoveFragment(f, backStacked); break;
                case FragmentTransaction.Cmd.Hide: SetHidden(f, true); break;
                case FragmentTransaction.Cmd.Show: SetHidden(f, false); break;
                case FragmentTransaction.Cmd.Detach: f.detached = true; f.added = false; added.Remove(f); f.MoveToState(Math.Min(f.state, Fragment.CREATED)); break;
                case FragmentTransaction.Cmd.Attach: f.detached = false; f.added = true; if (!added.Contains(f)) added.Add(f); break;
                case FragmentTransaction.Cmd.MaxLifecycle: f.maxState = op.MaxState; break;
            }
        }

        void AddFragment(Fragment f, int containerId, string tag, ViewGroup container)
        {
            if (f.manager != null && f.manager != this) throw new Java.Lang.IllegalStateException("Fragment already added to another FragmentManager: " + f);
            f.manager = this;
            // The container id and tag are overwritten here without any check. AndroidX throws
            // when a fragment is added again with a different container id or tag.
            if (containerId != 0) f.Id = containerId;
            if (tag != null) f.Tag = tag;
            if (container != null) f.container = container;
            f.removing = false; f.inBackStack = false; f.added = true;
            // A fragment already in the added list is silently skipped. AndroidX throws
            // IllegalStateException when a fragment is added twice.
            if (!added.Contains(f)) added.Add(f);
            if (!active.Contains(f)) active.Add(f);
        }

        void RemoveFragment(Fragment f, bool keep)
        {
            added.Remove(f);
            f.added = false;
            f.removing = true;
            if (keep) { f.inBackStack = true; f.MoveToState(Math.Min(f.state, Fragment.CREATED)); }
            else { f.MoveToState(Fragment.INITIALIZING); active.Remove(f); f.manager = null; f.container = null; }
        }

        void SetHidden(Fragment f, bool hide)
        {
            if (f.hidden == hide) return;
            f.hidden = hide;
            if (f.View != null) f.View.Visibility = hide ? ViewStates.Gone : ViewStates.Visible;
            f.OnHiddenChanged(hide);
        }

        bool Pop(string name, int flags)
        {
            if (backStack.Count == 0) return false;
            int idx;
            if (name == null && (flags & PopBackStackInclusive) == 0) idx = backStack.Count - 1;
            else if (name == null) idx = 0;
            else
            {
                idx = backStack.FindLastIndex(b => b.Name == name);
                if (idx < 0) return false;
                if ((flags & PopBackStackInclusive) != 0) { while (idx > 0 && backStack[idx - 1].Name == name) idx--; }
                else idx++;
                if (idx >= backStack.Count) return false;
            }
            for (int i = backStack.Count - 1; i >= idx; i--)
            {
                var t = backStack[i];
                backStack.RemoveAt(i);
                for (int o = t.Ops.Count - 1; o >= 0; o--)
                {
                    var op = t.Ops[o];
                    var f = op.Fragment;
                    switch (op.Cmd)
                    {
                        case FragmentTransaction.Cmd.Add: RemoveFragment(f, false); break;
                        case FragmentTransaction.Cmd.Replace:
                            RemoveFragment(f, false);
                            foreach (var r in op.Removed ?? new List<Fragment>()) AddFragment(r, r.Id, r.Tag, null);
                            break;
                        case FragmentTransaction.Cmd.Remove: AddFragment(f, f.Id, f.Tag, null); break;
                        case FragmentTransaction.Cmd.Hide: SetHidden(f, false); break;
                        case FragmentTransaction.Cmd.Show: SetHidden(f, true); break;
                        case FragmentTransaction.Cmd.Detach: f.detached = false; f.added = true; if (!added.Contains(f)) added.Add(f); break;
                        case FragmentTransaction.Cmd.Attach: f.detached = true; f.added = false; added.Remove(f); f.MoveToState(Math.Min(f.state, Fragment.CREATED)); break;
                    }
                }
            }
            MoveToHostState();
            BackStackChangedNow();
            return true;
        }

        void BackStackChangedNow()
        {
            foreach (var l in backListeners.ToArray()) l.OnBackStackChanged();
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            HostActivity?.InvalidateOptionsMenu();
        }

        /// <summary>Back pressed: a child manager with a back stack pops first, then this one.</summary>
        internal bool HandleBack()
        {
            ExecutePendingTransactions();
            foreach (var f in added.ToArray().Reverse())
                if (f.IsVisible && f.ChildManagerIfAny != null && f.ChildManagerIfAny.HandleBack()) return true;
            return Pop(null, 0);
        }

        internal void MoveToHostState()
        {
            int host = HostState;
            if (host == Fragment.INITIALIZING && activity != null) destroyed = true;
            foreach (var f in active.ToArray())
            {
                if (f.manager != this) continue;
                int target = f.added ? Math.Min(host, f.maxState) : (f.inBackStack ? Math.Min(host, Fragment.CREATED) : Fragment.INITIALIZING);
                f.MoveToState(target);
            }
        }

        internal ViewGroup FindContainer(int id)
        {
            if (id == 0) return null;
            if (ParentFragment != null) return ParentFragment.View?.FindViewById(id) as ViewGroup;
            return activity?.FindViewById(id) as ViewGroup;
        }

        internal void AddFromLayout(Fragment f, ViewGroup container, string tag)
        {
            f.fromLayout = true;
            AddFragment(f, container.Id, tag, container);
            f.MoveToState(HostState);
        }

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (var f in added.ToArray())
            {
                if (f.hidden || !f.IsMenuVisible) continue;
                if (f.HasOptionsMenu) f.OnCreateOptionsMenu(menu, inflater);
                f.ChildManagerIfAny?.DispatchCreateOptionsMenu(menu, inflater);
            }
        }
        internal void DispatchPrepareOptionsMenu(IMenu menu)
        {
            foreach (var f in added.ToArray())
            {
                if (f.hidden || !f.IsMenuVisible) continue;
                if (f.HasOptionsMenu) f.OnPrepareOptionsMenu(menu);
                f.ChildManagerIfAny?.DispatchPrepareOptionsMenu(menu);
            }
        }
        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            foreach (var f in added.ToArray())
            {
                if (f.hidden || !f.IsMenuVisible) continue;
                if (f.HasOptionsMenu && f.OnOptionsItemSelected(item)) return true;
                if (f.ChildManagerIfAny?.DispatchOptionsItemSelected(item) == true) return true;
            }
            return false;
        }

        public interface IOnBackStackChangedListener : IJavaObject, IDisposable { void OnBackStackChanged(); }

        /// <summary>A &lt;fragment android:name=…&gt; in a layout: made and added to the activity's manager into the frame.</summary>
        internal static void InflateTag(Context context, Fragment owner, ViewGroup container, string className, string tag)
        {
            var fm = owner?.ChildFragmentManager ?? (context as FragmentActivity ?? ActivityHost.Current as FragmentActivity)?.SupportFragmentManager;
            if (fm == null) return;
            var f = fm.FragmentFactory.Instantiate(null, className);
            fm.AddFromLayout(f, container, tag);
        }
    }

    public class FragmentTransaction : Java.Lang.Object, IBackStackEntry
    {
        internal enum Cmd { Add, Replace, Remove, Hide, Show, Detach, Attach, MaxLifecycle }
        internal sealed class Op { public Cmd Cmd; public Fragment Fragment; public int ContainerId; public string Tag; public ViewGroup Container; public List<Fragment> Removed; public int MaxState; }
        static int nextId;
        readonly FragmentManager fm;
        internal readonly List<Op> Ops = new List<Op>();
        internal bool AddedToBackStack;
        bool committed;
        internal FragmentTransaction(FragmentManager fm) { this.fm = fm; }
        public int Id { get; private set; } = -1;
        public string Name { get; private set; }
        public bool IsEmpty => Ops.Count == 0;
        FragmentTransaction Do(Cmd c, Fragment f, int id = 0, string tag = null, ViewGroup container = null)
        {
            if (f == null) throw new Java.Lang.NullPointerException("fragment");
            Ops.Add(new Op { Cmd = c, Fragment = f, ContainerId = id, Tag = tag, Container = container });
            return this;
        }
        public FragmentTransaction Add(Fragment fragment, string tag) => Do(Cmd.Add, fragment, 0, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(Cmd.Add, fragment, containerViewId);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(Cmd.Add, fragment, containerViewId, tag);
        public FragmentTransaction Add(ViewGroup container, Fragment fragment, string tag) => Do(Cmd.Add, fragment, container.Id, tag, container);
        /// <summary>Adds a fragment whose view goes into this container (pager adapters).</summary>
        internal FragmentTransaction AddTo(ViewGroup container, Fragment fragment, string tag) => Do(Cmd.Add, fragment, container.Id, tag, container);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(Cmd.Replace, fragment, containerViewId);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do(Cmd.Replace, fragment, containerViewId, tag);
        public FragmentTransaction Remove(Fragment fragment) => Do(Cmd.Remove, fragment);
        public FragmentTransaction Hide(Fragment fragment) => Do(Cmd.Hide, fragment);
        public FragmentTransaction Show(Fragment fragment) => Do(Cmd.Show, fragment);
        public FragmentTransaction Detach(Fragment fragment) => Do(Cmd.Detach, fragment);
        public FragmentTransaction Attach(Fragment fragment) => Do(Cmd.Attach, fragment);
        public FragmentTransaction AddToBackStack(string name) { AddedToBackStack = true; Name = name; return this; }
        /// <summary>
        /// Has no effect here. In AndroidX, a later AddToBackStack on this transaction would throw.
        /// </summary>
        public FragmentTransaction DisallowAddToBackStack() => this;
        /// <summary>
        /// Custom animations are dropped here, as are the transit, reordering and shared-element
        /// settings in the next four calls. Views are swapped at once with no animation.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public FragmentTransaction SetTransition(int transit) => this;
        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;
        public FragmentTransaction AddSharedElement(View sharedElement, string name) => this;
        /// <summary>
        /// Takes effect immediately, even if the transaction is never committed, and
        /// OnPrimaryNavigationFragmentChanged is never called. In AndroidX this is an operation
        /// applied when the transaction executes.
        /// </summary>
        public FragmentTransaction SetPrimaryNavigationFragment(Fragment fragment) { fm.PrimaryNavigationFragment = fragment; return this; }
        public FragmentTransaction SetMaxLifecycle(Fragment fragment, AndroidX.Lifecycle.Lifecycle.State state)
        {
            Do(Cmd.MaxLifecycle, fragment);
            // Initialized and Destroyed both map to CREATED here without an error. AndroidX
            // rejects Destroyed, and rejects Initialized once the fragment has moved past
            // initializing.
            Ops[^1].MaxState = state.IsAtLeast(AndroidX.Lifecycle.Lifecycle.State.Resumed) ? Fragment.RESUMED : state.IsAtLeast(AndroidX.Lifecycle.Lifecycle.State.Started) ? Fragment.STARTED : Fragment.CREATED;
            return this;
        }
        /// <summary>
        /// The action is posted right away, so it may run before a transaction committed later with
        /// Commit, or even if the transaction is never committed. AndroidX runs it after the
        /// transaction executes and throws for transactions added to the back stack.
        /// </summary>
        public FragmentTransaction RunOnCommit(Action runnable) { Looper.MainLooper.Post(runnable); return this; }
        void Check() { if (committed) throw new Java.Lang.IllegalStateException("commit already called"); committed = true; if (AddedToBackStack) Id = System.Threading.Interlocked.Increment(ref nextId); }
        /// <summary>Runs on the next UI-loop turn (as on Android).</summary>
        public int Commit() { Check(); return fm.Enqueue(this); }
        public int CommitAllowingStateLoss() => Commit();
        /// <summary>
        /// No back-stack check is made here: a transaction added to the back stack is executed and
        /// pushed. AndroidX's CommitNow throws for such a transaction.
        /// </summary>
        public void CommitNow() { Check(); fm.Execute(this); }
        public void CommitNowAllowingStateLoss() => CommitNow();
        public const int TransitFragmentOpen = 4097, TransitFragmentClose = 8194, TransitFragmentFade = 4099, TransitNone = 0;
    }

    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
        Dialog dialog;
        bool dismissed = true;
        public DialogFragment() { }
        public DialogFragment(int contentLayoutId) : base(contentLayoutId) { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Dialog Dialog => dialog;
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;
        public int Theme { get; private set; }
        /// <summary>
        /// The style argument is ignored, so no-title and no-frame styles never apply. Only the
        /// theme reaches OnCreateDialog.
        /// </summary>
        public void SetStyle(int style, int theme) { Theme = theme; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);
        public Dialog RequireDialog() => dialog ?? throw new Java.Lang.IllegalStateException("DialogFragment " + this + " does not have a Dialog.");
        public virtual void Show(FragmentManager manager, string tag) { dismissed = false; manager.BeginTransaction().Add(this, tag).Commit(); }
        public virtual int Show(FragmentTransaction transaction, string tag) { dismissed = false; return transaction.Add(this, tag).Commit(); }
        public virtual void ShowNow(FragmentManager manager, string tag) { dismissed = false; manager.BeginTransaction().Add(this, tag).CommitNow(); }
        /// <summary>
        /// Removal is always committed synchronously through CommitNow, so Dismiss behaves exactly
        /// like DismissNow. AndroidX's Dismiss removes the fragment on a later loop turn.
        /// </summary>
        public virtual void Dismiss() => DismissInternal(false);
        public virtual void DismissAllowingStateLoss() => DismissInternal(true);
        public virtual void DismissNow() => DismissInternal(false);
        void DismissInternal(bool allowStateLoss)
        {
            if (dismissed) return;
            dismissed = true;
            if (dialog != null) { dialog.SetOnDismissListener(null); dialog.Dismiss(); }
            if (manager != null && IsAdded) manager.BeginTransaction().Remove(this).CommitNow();
        }
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { if (!dismissed) DismissInternal(true); }

        internal override void CreateView()
        {
            if (!ShowsDialog) { base.CreateView(); return; }
            dialog = OnCreateDialog(null);
            dialog.SetCancelable(Cancelable);
            dialog.SetOnCancelListener(this);
            dialog.SetOnDismissListener(this);
            dialog.OwnerActivity = Activity;
            var v = OnCreateView(new LayoutInflater(dialog.Context ?? Context) { OwnerFragment = this }, null, null);
            view = v;
            if (v != null) { dialog.SetContentView(v); OnViewCreated(v, null); }
        }
        internal override void AfterStart() { if (ShowsDialog && dialog != null && !dismissed) dialog.Show(); }
        internal override void BeforeViewDestroyed() { if (dialog != null && dialog.IsShowing) { dialog.SetOnDismissListener(null); dialog.Dismiss(); dialog.SetOnDismissListener(this); } }
        public override void OnDestroyView() { base.OnDestroyView(); if (dialog != null) { dialog.SetOnDismissListener(null); dialog.Dismiss(); dialog = null; } }
    }


    /// <summary>Pages are fragments added to the pager's container by the adapter's fragment manager.</summary>
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0, BehaviorResumeOnlyCurrentFragment = 1;
        readonly FragmentManager fm;
        readonly int behavior;
        FragmentTransaction cur;
        Fragment primary;
        protected FragmentPagerAdapter(FragmentManager fm) : this(fm, BehaviorSetUserVisibleHint) { }
        protected FragmentPagerAdapter(FragmentManager fm, int behavior) { this.fm = fm; this.behavior = behavior; }
        protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract Fragment GetItem(int position);
        public virtual long GetItemId(int position) => position;
        static string Name(int viewId, long id) => "android:switcher:" + viewId + ":" + id;
        public override void StartUpdate(ViewGroup container) { }
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            cur ??= fm.BeginTransaction();
            var name = Name(container.Id, GetItemId(position));
            var f = fm.FindFragmentByTag(name);
            if (f != null && f.manager == fm && !f.added) cur.Attach(f);
            else if (f == null) { f = GetItem(position); cur.AddTo(container, f, name); }
            if (f != primary) { f.SetMenuVisibility(false); if (behavior == BehaviorResumeOnlyCurrentFragment) cur.SetMaxLifecycle(f, AndroidX.Lifecycle.Lifecycle.State.Started); else f.UserVisibleHint = false; }
            return f;
        }
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            cur ??= fm.BeginTransaction();
            cur.Detach((Fragment)@object);
            if (@object == primary) primary = null;
        }
        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var f = @object as Fragment;
            if (f == primary) return;
            if (behavior == BehaviorResumeOnlyCurrentFragment) cur ??= fm.BeginTransaction();
            if (primary != null) { primary.SetMenuVisibility(false); if (behavior == BehaviorResumeOnlyCurrentFragment) cur.SetMaxLifecycle(primary, AndroidX.Lifecycle.Lifecycle.State.Started); else primary.UserVisibleHint = false; }
            f?.SetMenuVisibility(true);
            if (f != null) { if (behavior == BehaviorResumeOnlyCurrentFragment) cur.SetMaxLifecycle(f, AndroidX.Lifecycle.Lifecycle.State.Resumed); else f.UserVisibleHint = true; }
            primary = f;
        }
        public override void FinishUpdate(ViewGroup container) { if (cur != null) { var t = cur; cur = null; t.CommitNowAllowingStateLoss(); } }
        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
        public override IParcelable SaveState() => null;
        public override void RestoreState(IParcelable state, Java.Lang.ClassLoader loader) { }
    }

    public abstract class FragmentStatePagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0, BehaviorResumeOnlyCurrentFragment = 1;
        readonly FragmentManager fm;
        readonly int behavior;
        readonly Dictionary<int, Fragment> fragments = new Dictionary<int, Fragment>();
        FragmentTransaction cur;
        Fragment primary;
        protected FragmentStatePagerAdapter(FragmentManager fm) : this(fm, BehaviorSetUserVisibleHint) { }
        protected FragmentStatePagerAdapter(FragmentManager fm, int behavior) { this.fm = fm; this.behavior = behavior; }
        protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract Fragment GetItem(int position);
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (fragments.TryGetValue(position, out var existing)) return existing;
            cur ??= fm.BeginTransaction();
            var f = GetItem(position);
            f.SetMenuVisibility(false);
            if (behavior == BehaviorResumeOnlyCurrentFragment) cur.SetMaxLifecycle(f, AndroidX.Lifecycle.Lifecycle.State.Started); else f.UserVisibleHint = false;
            fragments[position] = f;
            cur.AddTo(container, f, null);
            return f;
        }
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            cur ??= fm.BeginTransaction();
            // The removed page's state is discarded. When that position is instantiated again,
            // GetItem builds a fresh fragment with nothing restored. AndroidX keeps saved state
            // for each position and hands it back.
            fragments.Remove(position);
            cur.Remove((Fragment)@object);
            if (@object == primary) primary = null;
        }
        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var f = @object as Fragment;
            if (f == primary) return;
            if (behavior == BehaviorResumeOnlyCurrentFragment) cur ??= fm.BeginTransaction();
            if (primary != null) { primary.SetMenuVisibility(false); if (behavior == BehaviorResumeOnlyCurrentFragment) cur.SetMaxLifecycle(primary, AndroidX.Lifecycle.Lifecycle.State.Started); else primary.UserVisibleHint = false; }
            f?.SetMenuVisibility(true);
            if (f != null) { if (behavior == BehaviorResumeOnlyCurrentFragment) cur.SetMaxLifecycle(f, AndroidX.Lifecycle.Lifecycle.State.Resumed); else f.UserVisibleHint = true; }
            primary = f;
        }
        public override void FinishUpdate(ViewGroup container) { if (cur != null) { var t = cur; cur = null; t.CommitNowAllowingStateLoss(); } }
        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
        /// <summary>
        /// Saves nothing, and RestoreState ignores its input. AndroidX's FragmentStatePagerAdapter
        /// saves the states of removed pages and of the live fragments.
        /// </summary>
        public override IParcelable SaveState() => null;
        public override void RestoreState(IParcelable state, Java.Lang.ClassLoader loader) { }
    }
}

namespace AndroidX.Lifecycle
{
    public interface ILifecycleOwner : IJavaObject, IDisposable { Lifecycle Lifecycle { get; } }
    public interface ILifecycleObserver : IJavaObject, IDisposable { }

    public abstract class Lifecycle : Java.Lang.Object
    {
        public abstract State CurrentState { get; }
        public abstract void AddObserver(ILifecycleObserver observer);
        public abstract void RemoveObserver(ILifecycleObserver observer);

        public sealed class State : Java.Lang.Object
        {
            readonly int order; readonly string name;
            State(int o, string n) { order = o; name = n; }
            public static readonly State Destroyed = new State(0, "DESTROYED"), Initialized = new State(1, "INITIALIZED"), Created = new State(2, "CREATED"), Started = new State(3, "STARTED"), Resumed = new State(4, "RESUMED");
            public bool IsAtLeast(State state) => order >= state.order;
            public override string ToString() => name;
        }
        public sealed class Event : Java.Lang.Object { Event() { } }
    }

    public class LifecycleRegistry : Lifecycle
    {
        State current = State.Initialized;
        readonly List<ILifecycleObserver> observers = new List<ILifecycleObserver>();
        /// <summary>
        /// The provider argument is ignored.
        /// </summary>
        public LifecycleRegistry(ILifecycleOwner provider) { }
        public override State CurrentState => current;
        /// <summary>
        /// Only stores the new state, here and in SetCurrentState: observers are never told. In
        /// AndroidX, a state change dispatches lifecycle events to every observer.
        /// </summary>
        public void Set(State s) => current = s;
        public void SetCurrentState(State s) => current = s;
        /// <summary>
        /// The observer is only stored. AndroidX immediately brings a new observer up to the
        /// current state.
        /// </summary>
        public override void AddObserver(ILifecycleObserver observer) => observers.Add(observer);
        public override void RemoveObserver(ILifecycleObserver observer) => observers.Remove(observer);
    }
}

namespace AndroidX.Activity
{
    public class ComponentActivity : AndroidX.Core.App.ComponentActivity, AndroidX.Lifecycle.ILifecycleOwner
    {
        readonly AndroidX.Lifecycle.LifecycleRegistry lifecycle;
        public ComponentActivity() { lifecycle = new AndroidX.Lifecycle.LifecycleRegistry(this); }
        protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { lifecycle = new AndroidX.Lifecycle.LifecycleRegistry(this); }
        public AndroidX.Lifecycle.Lifecycle Lifecycle => lifecycle;
        public OnBackPressedDispatcher OnBackPressedDispatcher => dispatcher ??= new OnBackPressedDispatcher(() => base.OnBackPressed());
        OnBackPressedDispatcher dispatcher;
        internal override void AfterCreate() { lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Created); base.AfterCreate(); }
        internal override void AfterStart() { lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Started); base.AfterStart(); }
        internal override void AfterResume() { lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Resumed); base.AfterResume(); }
        internal override void BeforePause() { lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Started); base.BeforePause(); }
        internal override void BeforeStop() { lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Created); base.BeforeStop(); }
        internal override void BeforeDestroy() { lifecycle.Set(AndroidX.Lifecycle.Lifecycle.State.Destroyed); base.BeforeDestroy(); }
        public override void OnBackPressed()
        {
            if (dispatcher != null && dispatcher.HasEnabledCallbacks) { dispatcher.OnBackPressed(); return; }
            base.OnBackPressed();
        }
        public AndroidX.Activity.Result.ActivityResultLauncher RegisterForActivityResult(AndroidX.Activity.Result.Contract.ActivityResultContract contract, AndroidX.Activity.Result.IActivityResultCallback callback)
            => new AndroidX.Activity.Result.ActivityResultLauncher(contract, callback, () => this, null);
    }

    public class OnBackPressedDispatcher : Java.Lang.Object
    {
        readonly List<OnBackPressedCallback> callbacks = new List<OnBackPressedCallback>();
        readonly Action fallback;
        internal OnBackPressedDispatcher(Action fallback) { this.fallback = fallback; }
        public bool HasEnabledCallbacks => callbacks.Any(c => c.Enabled);
        public void AddCallback(OnBackPressedCallback callback) => callbacks.Add(callback);
        /// <summary>
        /// The owner is ignored, so the callback stays active regardless of the owner's state and
        /// is kept after the owner is destroyed. AndroidX enables it only while the owner is
        /// started and removes it on destruction.
        /// </summary>
        public void AddCallback(AndroidX.Lifecycle.ILifecycleOwner owner, OnBackPressedCallback callback) => callbacks.Add(callback);
        public void OnBackPressed() { var c = callbacks.LastOrDefault(x => x.Enabled); if (c != null) c.HandleOnBackPressed(); else fallback(); }
    }

    public abstract class OnBackPressedCallback : Java.Lang.Object
    {
        protected OnBackPressedCallback(bool enabled) { Enabled = enabled; }
        public bool Enabled { get; set; }
        public abstract void HandleOnBackPressed();
        /// <summary>
        /// Empty here, so the callback stays registered with the dispatcher. AndroidX removes it.
        /// </summary>
        public void Remove() { }
    }
}

namespace AndroidX.Activity.Result
{
    public interface IActivityResultCallback : IJavaObject, IDisposable { void OnActivityResult(Java.Lang.Object result); }

    public sealed class ActivityResult : Java.Lang.Object
    {
        public ActivityResult(int resultCode, Intent data) { ResultCode = resultCode; Data = data; }
        public int ResultCode { get; }
        public Intent Data { get; }
    }

    public class ActivityResultLauncher : Java.Lang.Object
    {
        static int nextCode = 0x10000;
        readonly Contract.ActivityResultContract contract;
        readonly IActivityResultCallback callback;
        readonly Func<Android.App.Activity> host;
        readonly int code = System.Threading.Interlocked.Increment(ref nextCode);
        internal ActivityResultLauncher(Contract.ActivityResultContract contract, IActivityResultCallback callback, Func<Android.App.Activity> host, object owner)
        { this.contract = contract; this.callback = callback; this.host = host; }
        public Contract.ActivityResultContract Contract => contract;
        public void Launch(Java.Lang.Object input) => Launch(input, null);
        public virtual void Launch(Java.Lang.Object input, AndroidX.Core.App.ActivityOptionsCompat options)
        {
            var immediate = contract.Immediate(input);
            if (immediate != null) { Looper.MainLooper.Post(() => callback.OnActivityResult(immediate)); return; }
            ActivityHost.Start(host(), contract.CreateIntent(host(), input), code, this, null);
        }
        internal void Deliver(int resultCode, Intent data) => callback.OnActivityResult(contract.ParseResult(resultCode, data));
        /// <summary>
        /// Empty here, so the launcher keeps working. AndroidX unregisters it from its registry.
        /// </summary>
        public void Unregister() { }
    }
}

namespace AndroidX.Activity.Result.Contract
{
    public abstract class ActivityResultContract : Java.Lang.Object
    {
        public abstract Intent CreateIntent(Context context, Java.Lang.Object input);
        public abstract Java.Lang.Object ParseResult(int resultCode, Intent intent);
        /// <summary>A result known without starting anything (permissions), or null.</summary>
        internal virtual Java.Lang.Object Immediate(Java.Lang.Object input) => null;
    }

    public static class ActivityResultContracts
    {
        public sealed class StartActivityForResult : ActivityResultContract
        {
            public override Intent CreateIntent(Context context, Java.Lang.Object input) => (Intent)input;
            public override Java.Lang.Object ParseResult(int resultCode, Intent intent) => new ActivityResult(resultCode, intent);
        }
        /// <summary>Answers from PackageManager.PermissionState without a prompt.</summary>
        public sealed class RequestMultiplePermissions : ActivityResultContract
        {
            public override Intent CreateIntent(Context context, Java.Lang.Object input) => new Intent("androidx.activity.result.contract.action.REQUEST_PERMISSIONS");
            public override Java.Lang.Object ParseResult(int resultCode, Intent intent) => new Java.Util.HashMap();
            /// <summary>
            /// Always answers at once with the current grant state, reporting false for denied
            /// permissions, and never shows a prompt. AndroidX answers synchronously only when the
            /// input is empty or every permission is already granted; otherwise it asks the user.
            /// </summary>
            internal override Java.Lang.Object Immediate(Java.Lang.Object input)
            {
                var map = new Java.Util.HashMap();
                var perms = (input as Android.Runtime.JavaObjectWrapper)?.Value as string[] ?? new string[0];
                foreach (var p in perms) map.Put(p, new Java.Lang.Boolean(PackageManager.PermissionState(p) == Permission.Granted));
                return map;
            }
        }
        public sealed class RequestPermission : ActivityResultContract
        {
            public override Intent CreateIntent(Context context, Java.Lang.Object input) => new Intent("androidx.activity.result.contract.action.REQUEST_PERMISSIONS");
            public override Java.Lang.Object ParseResult(int resultCode, Intent intent) => new Java.Lang.Boolean(false);
            /// <summary>
            /// Always answers at once, giving false when the permission is not granted. AndroidX
            /// answers synchronously only for an already granted permission and otherwise shows a
            /// prompt.
            /// </summary>
            internal override Java.Lang.Object Immediate(Java.Lang.Object input) => new Java.Lang.Boolean(PackageManager.PermissionState(input?.ToString()) == Permission.Granted);
        }
    }
}
