// Stand-in of the Android host (windows, inflaters, menus, input events, gravity) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Imitates the Android view host so the app can run without a device. A window builds its
    /// decor view on first access, and that decor view wraps the android:id/content frame. Layout
    /// inflation goes to the layout builder, and menu inflation goes to the menu builder. Menus
    /// keep their items in a list and route taps to each item's listener, then to the menu's owner.
    /// Input events, animators, insets and the soft keyboard keep only minimal state.
    /// </summary>
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        public ContextThemeWrapper(Context @base, int themeResId) : base(@base) { }
        public ContextThemeWrapper(Context @base, Resources.Theme theme) : base(@base) { }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void ApplyOverrideConfiguration(Configuration overrideConfiguration) { }
    }

    public enum WindowFeatures { NoTitle = 1, ActionBar = 8, ActionBarOverlay = 9, ContentTransitions = 12, ActivityTransitions = 13 }
    [Flags] public enum SoftInput { StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }
    [Flags] public enum WindowManagerFlags { None = 0, DimBehind = 2, NotFocusable = 8, NotTouchable = 16, KeepScreenOn = 128, LayoutNoLimits = 512, Fullscreen = 1024, Secure = 8192, TranslucentStatus = 67108864, TranslucentNavigation = 134217728, DrawsSystemBarBackgrounds = int.MinValue }

    /// <summary>An activity's or dialog's window: a decor view holding the content frame (android:id/content).</summary>
    public class Window : Java.Lang.Object
    {
        readonly Context context;
        FrameLayoutDecor decor;
        internal Window(Context context) { this.context = context; }
        public Context Context => context;
        public View DecorView => Decor;
        internal FrameLayoutDecor Decor { get { if (decor == null) { decor = new FrameLayoutDecor(context); decor.OwnerWindow = this; decor.DispatchAttached(true); } return decor; } }
        internal ViewGroup ContentParent => Decor.Content;
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public SoftInput SoftInputMode { get; private set; }
        public Color StatusBarColor { get; set; }
        public Color NavigationBarColor { get; set; }
        public Android.Transitions.Transition SharedElementEnterTransition { get; set; }
        public Android.Transitions.Transition SharedElementExitTransition { get; set; }
        public Android.Transitions.Transition SharedElementReturnTransition { get; set; }
        public Android.Transitions.Transition EnterTransition { get; set; }
        public Android.Transitions.Transition ExitTransition { get; set; }
        public View CurrentFocus => Decor.FindFocus();
        public T FindViewById<T>(int id) where T : View => Decor.FindViewById<T>(id);
        public View FindViewById(int id) => Decor.FindViewById(id);
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
        /// <summary>
        /// Background, dim amount, window animations, system-window fitting and feature requests
        /// are all ignored here, while Android applies each of them to the real window.
        /// </summary>
        public void SetBackgroundDrawable(Drawable drawable) { }
        public void SetBackgroundDrawableResource(int resId) { }
        public void SetDimAmount(float amount) { }
        public void SetWindowAnimations(int resId) { }
        public void SetDecorFitsSystemWindows(bool decorFitsSystemWindows) { }
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
        public void RequestFeature(WindowFeatures featureId) { }
        public bool AllowEnterTransitionOverlap { get; set; }
        public bool AllowReturnTransitionOverlap { get; set; }
    }

    internal sealed class FrameLayoutDecor : ViewGroup
    {
        internal readonly ViewGroup Content;
        public FrameLayoutDecor(Context c) : base(c)
        {
            Content = new Android.Widget.FrameLayout(c) { Id = Android.Resource.Id.Content };
            AddView(Content);
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public new const int WrapContent = -2, MatchParent = -1;
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
        public GravityFlags Gravity { get; set; }
        public float DimAmount { get; set; }
        public float Alpha { get; set; } = 1f;
        public int X { get; set; }
        public int Y { get; set; }
        public int WindowAnimations { get; set; }
        public SoftInput SoftInputMode { get; set; }
    }

    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
        WindowMetrics CurrentWindowMetrics { get; }
        WindowMetrics MaximumWindowMetrics { get; }
    }
    public sealed class WindowMetrics : Java.Lang.Object
    {
        public Rect Bounds { get { var m = Resources.Instance.DisplayMetrics; return new Rect(0, 0, m.WidthPixels, m.HeightPixels); } }
        public WindowInsets WindowInsets => new WindowInsets();
    }
    public interface IViewManager : IJavaObject, IDisposable
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
        void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
    }
    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay => new Display();
        public WindowMetrics CurrentWindowMetrics => new WindowMetrics();
        public WindowMetrics MaximumWindowMetrics => new WindowMetrics();
        /// <summary>
        /// Adding, removing or updating a view does nothing here, whereas Android's window manager
        /// shows, removes or lays out again a separate window for that view.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params) { }
        public void RemoveView(View view) { }
        public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params) { }
    }

    public class WindowInsets : Java.Lang.Object
    {
        public WindowInsets() { }
        public WindowInsets(WindowInsets src) { }
        /// <summary>
        /// Every inset reads zero and nothing is ever consumed here, while on a device these report
        /// the sizes of the status bar, navigation bar and keyboard.
        /// </summary>
        public int SystemWindowInsetTop => 0;
        public int SystemWindowInsetBottom => 0;
        public int SystemWindowInsetLeft => 0;
        public int SystemWindowInsetRight => 0;
        public int StableInsetTop => 0;
        public int StableInsetBottom => 0;
        public bool IsConsumed => false;
        public bool HasSystemWindowInsets => false;
        public WindowInsets ConsumeSystemWindowInsets() => this;
        public WindowInsets ReplaceSystemWindowInsets(int left, int top, int right, int bottom) => this;
        public Insets GetInsets(int typeMask) => Insets.None;
        public Insets SystemWindowInsets => Insets.None;
        public static class Type
        {
            public static int StatusBars() => 1;
            public static int NavigationBars() => 2;
            public static int SystemBars() => 7;
            public static int Ime() => 8;
            public static int DisplayCutout() => 128;
        }
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17,
        FillVertical = 112, FillHorizontal = 7, Fill = 119, Start = 8388611, End = 8388613, ClipVertical = 128, ClipHorizontal = 8,
        AxisClip = 8, AxisPullAfter = 4, AxisPullBefore = 2, AxisSpecified = 1, AxisXShift = 0, AxisYShift = 4,
        DisplayClipHorizontal = 16777216, DisplayClipVertical = 268435456, HorizontalGravityMask = 7, VerticalGravityMask = 112,
        RelativeHorizontalGravityMask = 8388615, RelativeLayoutDirection = 8388608
    }

    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context) { Context = context; }
        protected LayoutInflater(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context ?? Android.App.Application.Context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var prev = LayoutBuilder.OwnerFragment;
            if (OwnerFragment != null) LayoutBuilder.OwnerFragment = OwnerFragment;
            try { return LayoutBuilder.Inflate(Context, resource, root, attachToRoot); }
            finally { LayoutBuilder.OwnerFragment = prev; }
        }
        /// <summary>The fragment whose OnCreateView got this inflater (its child manager takes &lt;fragment&gt; tags).</summary>
        internal AndroidX.Fragment.App.Fragment OwnerFragment;
        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext);
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        public void Inflate(int menuRes, IMenu menu) => MenuBuilder.Inflate(menuRes, menu);
    }

    public interface IMenu : IJavaObject, IDisposable
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(string title);
        IMenuItem Add(Java.Lang.ICharSequence title);
        IMenuItem Add(int titleRes);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title);
        IMenuItem Add(int groupId, int itemId, int order, int titleRes);
        void RemoveItem(int id);
        void RemoveGroup(int groupId);
        void Clear();
        void SetGroupEnabled(int group, bool enabled);
        void SetGroupVisible(int group, bool visible);
        void SetGroupCheckable(int group, bool checkable, bool exclusive);
        bool HasVisibleItems { get; }
        void Close();
    }

    public interface ISubMenu : IMenu { }

    public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }

    public interface IMenuItem : IJavaObject, IDisposable
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        Drawable Icon { get; }
        View ActionView { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        bool IsCheckable { get; }
        bool HasSubMenu { get; }
        ISubMenu SubMenu { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetTitle(int title);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetActionView(View view);
        IMenuItem SetActionView(int resId);
        void SetShowAsAction([GeneratedEnum] ShowAsAction actionEnum);
        IMenuItem SetShowAsActionFlags([GeneratedEnum] ShowAsAction actionEnum);
        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);
    }
    public interface IMenuItemOnMenuItemClickListener : IJavaObject, IDisposable { bool OnMenuItemClick(IMenuItem item); }


    /// <summary>A menu made from a menu XML resource or by Add.</summary>
    public class Menu : Java.Lang.Object, ISubMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
        readonly Context context;
        public Menu(Context context) { this.context = context; }
        /// <summary>Called when an item is tapped with PerformIdentifierAction (set by the menu's owner).</summary>
        internal Func<IMenuItem, bool> OnSelected;
        public int Size() => Items.Count;
        public IMenuItem GetItem(int index) => Items[index];
        public IMenuItem FindItem(int id) { foreach (var i in Items) { if (i.ItemId == id) return i; var s = i.SubMenu?.FindItem(id); if (s != null) return s; } return null; }
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public IMenuItem Add(Java.Lang.ICharSequence title) => Add(0, 0, 0, title?.ToString());
        public IMenuItem Add(int titleRes) => Add(0, 0, 0, Resources.Instance.GetString(titleRes));
        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title) => Add(groupId, itemId, order, title?.ToString());
        public IMenuItem Add(int groupId, int itemId, int order, int titleRes) => Add(groupId, itemId, order, Resources.Instance.GetString(titleRes));
        /// <summary>
        /// Items are appended in call order here, while Android inserts them sorted by the order
        /// argument, so an item added later with a lower order comes first there but last here.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var m = new MenuItem(this, groupId, itemId, order, title); Items.Add(m); return m; }
        public ISubMenu AddSubMenu(string title) => ((MenuItem)Add(title)).EnsureSub();
        public void RemoveItem(int id) => Items.RemoveAll(i => i.ItemId == id);
        public void RemoveGroup(int groupId) => Items.RemoveAll(i => i.GroupId == groupId);
        public void Clear() => Items.Clear();
        public void SetGroupEnabled(int group, bool enabled) { foreach (var i in Items.Where(i => i.GroupId == group)) i.SetEnabled(enabled); }
        public void SetGroupVisible(int group, bool visible) { foreach (var i in Items.Where(i => i.GroupId == group)) i.SetVisible(visible); }
        /// <summary>
        /// The exclusive argument is ignored here, while Android makes an exclusive checkable group
        /// act like radio buttons, where checking one item unchecks the others.
        /// </summary>
        public void SetGroupCheckable(int group, bool checkable, bool exclusive) { foreach (var i in Items.Where(i => i.GroupId == group)) i.SetCheckable(checkable); }
        public bool HasVisibleItems => Items.Any(i => i.IsVisible);
        public void Close() { }
        /// <summary>Taps the item with this id (the item's own listener, then the owner's handler).</summary>
        public bool PerformIdentifierAction(int id, int flags = 0)
        {
            var item = (MenuItem)FindItem(id);
            if (item == null || !item.IsEnabled) return false;
            if (item.Listener != null && item.Listener.OnMenuItemClick(item)) return true;
            return OnSelected?.Invoke(item) ?? false;
        }
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal IMenuItemOnMenuItemClickListener Listener;
        Menu sub;
        internal MenuItem(Menu owner, int groupId, int itemId, int order, string title) { GroupId = groupId; ItemId = itemId; Order = order; Title = title; }
        public int ItemId { get; }
        public int GroupId { get; internal set; }
        public int Order { get; }
        public string Title { get; private set; }
        public Java.Lang.ICharSequence TitleFormatted => Title == null ? null : new Java.Lang.String(Title);
        public Drawable Icon { get; private set; }
        public View ActionView { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; private set; }
        public bool HasSubMenu => sub != null;
        public ISubMenu SubMenu => sub;
        internal Menu EnsureSub() => sub ??= new Menu(null);
        public ShowAsAction ShowAsAction { get; private set; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetTitle(Java.Lang.ICharSequence title) { Title = title?.ToString(); return this; }
        public IMenuItem SetTitle(int title) { Title = Resources.Instance.GetString(title); return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = iconRes == 0 ? null : Resources.Instance.GetDrawable(iconRes); return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public IMenuItem SetActionView(int resId) { ActionView = LayoutInflater.From(null).Inflate(resId, null); return this; }
        public void SetShowAsAction(ShowAsAction actionEnum) => ShowAsAction = actionEnum;
        public IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum) { ShowAsAction = actionEnum; return this; }
        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener l) { Listener = l; return this; }
        public override string ToString() => Title ?? "";
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, HoverMove = 7, Scroll = 8, Mask = 255 }

    public sealed class MotionEvent : InputEvent
    {
        float x, y;
        public MotionEventActions Action { get; set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public int ActionIndex => 0;
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public int PointerCount => 1;
        /// <summary>
        /// Raw coordinates move with OffsetLocation here, while Android keeps raw coordinates at
        /// the original screen position and shifts only GetX and GetY. Every event also has exactly
        /// one pointer with id 0.
        /// </summary>
        public float RawX => x;
        public float RawY => y;
        public float GetX() => x;
        public float GetY() => y;
        public float GetX(int pointerIndex) => x;
        public float GetY(int pointerIndex) => y;
        public int GetPointerId(int pointerIndex) => 0;
        public void OffsetLocation(float deltaX, float deltaY) { x += deltaX; y += deltaY; }
        public void SetLocation(float x, float y) { this.x = x; this.y = y; }
        public void Recycle() { }
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
            => new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y };
        public static MotionEvent Obtain(MotionEvent other) => Obtain(other.DownTime, other.EventTime, other.Action, other.x, other.y, 0);
    }

    public abstract class InputEvent : Java.Lang.Object { }

    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }
    public enum Keycode { Unknown = 0, Back = 4, Del = 67, Enter = 66, Tab = 61, Space = 62, Search = 84, Menu = 82, Escape = 111, NumpadEnter = 160 }

    public class KeyEvent : InputEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public int RepeatCount => 0;
    }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        readonly List<Action> changes = new List<Action>();
        Action start, end;
        Android.Animation.Animator.IAnimatorListener listener;
        long startDelay;
        /// <summary>
        /// All queued changes apply at once, either on the next main-looper turn or on Start.
        /// Duration, interpolator and start delay have no effect here, while Android animates each
        /// property over time, 300 ms by default.
        /// </summary>
        internal ViewPropertyAnimator(View v) { view = v; Looper_Post(); }
        void Looper_Post() => Android.OS.Looper.MainLooper.Post(Run);
        bool ran;
        void Run()
        {
            if (ran) return; ran = true;
            start?.Invoke();
            listener?.OnAnimationStart(null);
            foreach (var c in changes) c();
            end?.Invoke();
            listener?.OnAnimationEnd(null);
        }
        ViewPropertyAnimator Set(Action a) { changes.Add(a); return this; }
        public ViewPropertyAnimator Alpha(float value) => Set(() => view.Alpha = value);
        public ViewPropertyAnimator AlphaBy(float value) => Set(() => view.Alpha += value);
        public ViewPropertyAnimator TranslationX(float value) => Set(() => view.TranslationX = value);
        public ViewPropertyAnimator TranslationY(float value) => Set(() => view.TranslationY = value);
        public ViewPropertyAnimator TranslationYBy(float value) => Set(() => view.TranslationY += value);
        public ViewPropertyAnimator X(float value) => Set(() => view.X = value);
        public ViewPropertyAnimator Y(float value) => Set(() => view.Y = value);
        public ViewPropertyAnimator Rotation(float value) => Set(() => view.Rotation = value);
        public ViewPropertyAnimator RotationBy(float value) => Set(() => view.Rotation += value);
        public ViewPropertyAnimator ScaleX(float value) => Set(() => view.ScaleX = value);
        public ViewPropertyAnimator ScaleY(float value) => Set(() => view.ScaleY = value);
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetStartDelay(long delay) { startDelay = delay; return this; }
        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;
        public ViewPropertyAnimator SetListener(Android.Animation.Animator.IAnimatorListener l) { listener = l; return this; }
        public ViewPropertyAnimator WithStartAction(Action runnable) { start = runnable; return this; }
        public ViewPropertyAnimator WithStartAction(Java.Lang.IRunnable runnable) { start = runnable.Run; return this; }
        public ViewPropertyAnimator WithEndAction(Action runnable) { end = runnable; return this; }
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable) { end = runnable.Run; return this; }
        public ViewPropertyAnimator WithLayer() => this;
        public void Start() => Run();
        public void Cancel() { ran = true; }
    }

    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;
        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }
        public GestureDetector(IOnGestureListener listener) { this.listener = listener; }
        /// <summary>
        /// Only down and up are recognized here. On up, the tap is reported and confirmed as a
        /// single tap at once. Android also detects scrolls, flings, long presses and double taps,
        /// and it confirms a single tap only after the double-tap timeout passes.
        /// </summary>
        public bool OnTouchEvent(MotionEvent ev)
        {
            if (ev.ActionMasked == MotionEventActions.Down) return listener.OnDown(ev);
            if (ev.ActionMasked == MotionEventActions.Up) { var r = listener.OnSingleTapUp(ev); if (listener is IOnDoubleTapListener d) r |= d.OnSingleTapConfirmed(ev); return r; }
            return false;
        }
        public interface IOnGestureListener : IJavaObject, IDisposable
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
        public interface IOnDoubleTapListener : IJavaObject, IDisposable
        {
            bool OnDoubleTap(MotionEvent e);
            bool OnDoubleTapEvent(MotionEvent e);
            bool OnSingleTapConfirmed(MotionEvent e);
        }
        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public SimpleOnGestureListener() { }
            protected SimpleOnGestureListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual void OnLongPress(MotionEvent e) { }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
            public virtual void OnShowPress(MotionEvent e) { }
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual bool OnDoubleTap(MotionEvent e) => false;
            public virtual bool OnDoubleTapEvent(MotionEvent e) => false;
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
        }
    }
}

namespace Android.Views.InputMethods
{
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    public enum ImeAction { ImeNull = 0, Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

    /// <summary>The soft keyboard: only whether it is shown.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Keyboard visibility here is one static flag shared by every instance and view, changed
        /// only by these calls. On a device, it reflects whether the input method window is
        /// actually showing.
        /// </summary>
        public static bool KeyboardShown { get; private set; }
        internal static void ResetState() => KeyboardShown = false;
        public bool IsAcceptingText => KeyboardShown;
        public bool IsActive => KeyboardShown;
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { var was = KeyboardShown; KeyboardShown = false; return was; }
        public bool ShowSoftInput(View view, ShowFlags flags) { KeyboardShown = true; return true; }
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => KeyboardShown = !KeyboardShown;
        public void RestartInput(View view) { }
    }
}

namespace Android.Views.Accessibility
{
    /// <summary>
    /// Both flags always read false here, while Android reports whether accessibility and touch
    /// exploration are turned on in the system settings.
    /// </summary>
    public class AccessibilityManager : Java.Lang.Object { public bool IsEnabled => false; public bool IsTouchExplorationEnabled => false; }
}
