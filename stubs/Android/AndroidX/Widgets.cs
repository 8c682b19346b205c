// Stand-in of the Android host (AndroidX layouts and core helpers: constraint/coordinator layouts, swipe refresh, card, nested scroll, compat helpers, custom tabs) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.ConstraintLayout.Widget
{
    /// <summary>
    /// Imitates AndroidX layout containers, compat helpers and custom tabs for running without a
    /// device. Most setters either store a value or do nothing, and most helpers forward to the
    /// plain Android view or context call. Of the constraint features, only visibility reaches the
    /// views, through ConstraintSet.ApplyTo and Group. FileProvider maps the content URIs it
    /// generates back to file paths, and SwipeRefreshLayout.Pull acts out the refresh gesture.
    /// </summary>
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void SetConstraintSet(ConstraintSet set) => set?.ApplyTo(this);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        /// <summary>Groups show and hide the views they list.</summary>
        public override void OnViewAdded(View child) { base.OnViewAdded(child); }

        public new class LayoutParams : MarginLayoutParams
        {
            public const int Parent = 0, Unset = -1, MatchConstraint = 0;
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public float VerticalBias { get; set; } = 0.5f;
            public float HorizontalBias { get; set; } = 0.5f;
            public string DimensionRatio { get; set; }
            public int TopToTop { get; set; } = Unset;
            public int TopToBottom { get; set; } = Unset;
            public int BottomToBottom { get; set; } = Unset;
            public int BottomToTop { get; set; } = Unset;
            public int StartToStart { get; set; } = Unset;
            public int StartToEnd { get; set; } = Unset;
            public int EndToEnd { get; set; } = Unset;
            public int EndToStart { get; set; } = Unset;
            public int MatchConstraintMaxHeight { get; set; }
            public int MatchConstraintMaxWidth { get; set; }
            public float GuidePercent { get; set; } = -1;
            public int GuideBegin { get; set; } = -1;
            public int GuideEnd { get; set; } = -1;
        }
    }

    public class ConstraintSet : Java.Lang.Object
    {
        public const int Parent = 0, Left = 1, Right = 2, Top = 3, Bottom = 4, Baseline = 5, Start = 6, End = 7, Unset = -1, MatchConstraint = 0, WrapContent = -2, Horizontal = 0, Vertical = 1;
        readonly Dictionary<int, List<(int side, int end, int endSide, int margin)>> connections = new Dictionary<int, List<(int, int, int, int)>>();
        /// <summary>
        /// Both overloads are empty, so a set cloned from a layout or a layout resource starts with
        /// no constraints. AndroidX ConstraintSet copies them from the layout.
        /// </summary>
        public void Clone(ConstraintLayout constraintLayout) { }
        public void Clone(Context context, int constraintLayoutId) { }
        public void Clone(ConstraintSet set) { foreach (var kv in set.connections) connections[kv.Key] = kv.Value.ToList(); }
        public void Connect(int startId, int startSide, int endId, int endSide) => Connect(startId, startSide, endId, endSide, 0);
        public void Connect(int startId, int startSide, int endId, int endSide, int margin) { if (!connections.TryGetValue(startId, out var l)) connections[startId] = l = new List<(int, int, int, int)>(); l.RemoveAll(c => c.side == startSide); l.Add((startSide, endId, endSide, margin)); }
        public void Clear(int viewId) => connections.Remove(viewId);
        public void Clear(int viewId, int anchor) { if (connections.TryGetValue(viewId, out var l)) l.RemoveAll(c => c.side == anchor); }
        public void SetVisibility(int viewId, int visibility) => vis[viewId] = (ViewStates)visibility;
        readonly Dictionary<int, ViewStates> vis = new Dictionary<int, ViewStates>();
        /// <summary>
        /// These sizing, margin, bias and guideline calls are ignored. In AndroidX, ApplyTo carries
        /// them to the views.
        /// </summary>
        public void ConstrainHeight(int viewId, int height) { }
        public void ConstrainWidth(int viewId, int width) { }
        public void SetMargin(int viewId, int anchor, int value) { }
        public void SetVerticalBias(int viewId, float bias) { }
        public void SetHorizontalBias(int viewId, float bias) { }
        public void SetGuidelinePercent(int guidelineID, float ratio) { }
        /// <summary>Applies the visibilities it was given; positions are not computed.</summary>
        public void ApplyTo(ConstraintLayout constraintLayout) { foreach (var kv in vis) { var v = constraintLayout.FindViewById(kv.Key); if (v != null) v.Visibility = kv.Value; } }
    }

    public abstract class ConstraintHelper : View
    {
        protected ConstraintHelper(Context context) : base(context) { }
        protected ConstraintHelper(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var ids = attrs?.GetAttributeValue(Android.Content.Res.ResourceTable.AppNs.NamespaceName, "constraint_referenced_ids");
            if (ids != null) ReferencedNames = ids.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }
        internal string[] ReferencedNames = new string[0];
        int[] referenced;
        public int[] GetReferencedIds() => referenced ??= ReferencedNames.Select(n => Android.Content.Res.ResourceTable.ViewId("@id/" + n)).ToArray();
        public void SetReferencedIds(int[] ids) => referenced = ids;
    }

    /// <summary>A group: its visibility is given to the views it lists (constraint_referenced_ids).</summary>
    public class Group : ConstraintHelper
    {
        public Group(Context context) : base(context) { }
        public Group(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override ViewStates Visibility
        {
            get => base.Visibility;
            set { base.Visibility = value; Apply(); }
        }
        protected override void OnAttachedToWindow() { base.OnAttachedToWindow(); Apply(); }
        void Apply()
        {
            if (!(Parent is ViewGroup p)) return;
            foreach (var id in GetReferencedIds()) { var v = p.FindViewById(id); if (v != null && v != this) v.Visibility = base.Visibility; }
        }
    }

    public class Guideline : View
    {
        public Guideline(Context context) : base(context) { }
        public Guideline(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Guideline positions are ignored. In AndroidX these setters move the guideline and the
        /// views constrained to it.
        /// </summary>
        public void SetGuidelinePercent(float ratio) { }
        public void SetGuidelineBegin(int margin) { }
        public void SetGuidelineEnd(int margin) { }
    }

}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior() { }
            protected Behavior(Context context, IAttributeSet attrs) { }
            protected Behavior(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            /// <summary>
            /// This CoordinatorLayout never invokes these callbacks. AndroidX consults them for
            /// dependent layout and nested scrolling.
            /// </summary>
            public virtual bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int axes, int type) => false;
            public virtual void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int type, int[] consumed) { }
            public virtual bool LayoutDependsOn(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
            public virtual bool OnDependentViewChanged(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
            public virtual bool OnLayoutChild(CoordinatorLayout parent, Java.Lang.Object child, int layoutDirection) => false;
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public Behavior Behavior { get; set; }
            public GravityFlags Gravity { get; set; }
            public int AnchorId { get; set; } = -1;
        }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    /// <summary>Pull-to-refresh: Pull() (the device's gesture) sets Refreshing and raises Refresh.</summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        IOnRefreshListener listener;
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        public void SetOnRefreshListener(IOnRefreshListener l) => listener = l;
        /// <summary>
        /// Always false, so Pull never waits for the child to reach its top. AndroidX checks
        /// whether the target child can still scroll up.
        /// </summary>
        public virtual bool CanChildScrollUp() => false;
        /// <summary>
        /// Colors, offsets, trigger distance and size are ignored, because no spinner is drawn.
        /// </summary>
        public void SetColorSchemeColors(params int[] colors) { }
        public void SetColorSchemeResources(params int[] colorResIds) { }
        public void SetProgressBackgroundColorSchemeColor(int color) { }
        public void SetProgressViewOffset(bool scale, int start, int end) { }
        public void SetDistanceToTriggerSync(int distance) { }
        public void SetSize(int size) { }
        public void Pull()
        {
            if (!Enabled || Refreshing || CanChildScrollUp()) return;
            Refreshing = true;
            listener?.OnRefresh();
            Refresh?.Invoke(this, EventArgs.Empty);
        }
        public interface IOnRefreshListener : IJavaObject, IDisposable { void OnRefresh(); }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CardView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public float Radius { get; set; }
        public float CardElevation { get; set; }
        public float MaxCardElevation { get; set; }
        public bool UseCompatPadding { get; set; }
        public bool PreventCornerOverlap { get; set; }
        public Android.Content.Res.ColorStateList CardBackgroundColor { get; private set; }
        public void SetCardBackgroundColor(Color color) => CardBackgroundColor = Android.Content.Res.ColorStateList.ValueOf(color);
        public void SetCardBackgroundColor(Android.Content.Res.ColorStateList color) => CardBackgroundColor = color;
        /// <summary>
        /// Content padding is ignored. Radius, elevation and background color are only stored and
        /// never drawn, unlike AndroidX CardView.
        /// </summary>
        public void SetContentPadding(int left, int top, int right, int bottom) { }
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : FrameLayout, AndroidX.Core.View.INestedScrollingChild
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool SmoothScrollingEnabled { get; set; } = true;
        public bool FillViewport { get; set; }
        public new event EventHandler<ScrollChangeEventArgs> ScrollChange;
        public void SetOnScrollChangeListener(IOnScrollChangeListener listener) => scrollListener = listener;
        IOnScrollChangeListener scrollListener;
        public override void ScrollTo(int x, int y)
        {
            int ox = ScrollX, oy = ScrollY;
            base.ScrollTo(x, y);
            // The listener and the event get the requested x and y on every call, even when the
            // position does not change. AndroidX reports only actual scroll changes.
            scrollListener?.OnScrollChange(this, x, y, ox, oy);
            ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, x, y, ox, oy));
        }
        /// <summary>
        /// Jumps at once instead of animating as AndroidX does.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public void SmoothScrollBy(int dx, int dy) => ScrollTo(ScrollX + dx, ScrollY + dy);
        /// <summary>
        /// Scrolls to the view's own Height rather than to the end of its content, and always
        /// returns true. AndroidX scrolls to the bottom of the content.
        /// </summary>
        public bool FullScroll(int direction) { ScrollTo(0, direction == (int)FocusSearchDirection.Up ? 0 : Math.Max(0, Height)); return true; }
        /// <summary>
        /// Flinging does nothing, and the nested-scrolling calls below always report that there is
        /// no parent and that nothing was dispatched.
        /// </summary>
        public void Fling(int velocityY) { }
        public bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;
        public bool DispatchNestedPreFling(float velocityX, float velocityY) => false;
        public bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow) => false;
        public bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow) => false;
        public bool HasNestedScrollingParent => false;
        public bool StartNestedScroll(ScrollAxis axes) => false;
        public void StopNestedScroll() { }
        public bool IsNestedScrollingEnabled => NestedScrollingEnabled;
        public interface IOnScrollChangeListener : IJavaObject, IDisposable { void OnScrollChange(NestedScrollView v, int scrollX, int scrollY, int oldScrollX, int oldScrollY); }
        public new class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(NestedScrollView v, int x, int y, int ox, int oy) { V = v; ScrollX = x; ScrollY = y; OldScrollX = ox; OldScrollY = oy; }
            public NestedScrollView V { get; } public int ScrollX { get; } public int ScrollY { get; } public int OldScrollX { get; } public int OldScrollY { get; }
        }
    }

    public static class TextViewCompat
    {
        public const int AutoSizeTextTypeNone = 0, AutoSizeTextTypeUniform = 1;
        /// <summary>
        /// Auto-sizing is ignored, so text keeps the size it was given.
        /// </summary>
        public static void SetAutoSizeTextTypeWithDefaults(TextView textView, int autoSizeTextType) { }
        public static void SetAutoSizeTextTypeUniformWithConfiguration(TextView textView, int autoSizeMinTextSize, int autoSizeMaxTextSize, int autoSizeStepGranularity, int unit) { }
        public static void SetAutoSizeTextTypeUniformWithPresetSizes(TextView textView, int[] presetSizes, int unit) { }
        public static void SetTextAppearance(TextView textView, int resId) => textView.SetTextAppearance(resId);
        public static void SetCompoundDrawableTintList(TextView textView, Android.Content.Res.ColorStateList tint) => textView.CompoundDrawableTintList = tint;
    }

}

namespace AndroidX.Core.View
{
    public interface INestedScrollingChild : IJavaObject, IDisposable
    {
        bool DispatchNestedFling(float velocityX, float velocityY, bool consumed);
        bool DispatchNestedPreFling(float velocityX, float velocityY);
        bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow);
        bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow);
        bool HasNestedScrollingParent { get; }
        bool StartNestedScroll(ScrollAxis axes);
        void StopNestedScroll();
    }

    public interface IOnApplyWindowInsetsListener : IJavaObject, IDisposable { WindowInsetsCompat OnApplyWindowInsets(Android.Views.View v, WindowInsetsCompat insets); }

    public class WindowInsetsCompat : Java.Lang.Object
    {
        internal WindowInsetsCompat(WindowInsets insets) { Insets = insets ?? new WindowInsets(); }
        internal readonly WindowInsets Insets;
        public static WindowInsetsCompat ToWindowInsetsCompat(WindowInsets insets) => new WindowInsetsCompat(insets);
        public WindowInsets ToWindowInsets() => Insets;
        /// <summary>
        /// Insets are always zero and never consumed, and consuming returns the same object.
        /// AndroidX reports the real system bar and keyboard insets.
        /// </summary>
        public bool IsConsumed => false;
        public int SystemWindowInsetTop => 0;
        public int SystemWindowInsetBottom => 0;
        public WindowInsetsCompat ConsumeSystemWindowInsets() => this;
        public AndroidX.Core.Graphics.Insets GetInsets(int typeMask) => AndroidX.Core.Graphics.Insets.None;
        public static class Type { public static int SystemBars() => 7; public static int Ime() => 8; public static int StatusBars() => 1; public static int NavigationBars() => 2; }
    }

    public class NestedScrollingChildHelper : Java.Lang.Object
    {
        public NestedScrollingChildHelper(Android.Views.View view) { }
        public bool NestedScrollingEnabled { get; set; }
        public bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;
        public bool DispatchNestedPreFling(float velocityX, float velocityY) => false;
        public bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow) => false;
        public bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow) => false;
        public bool HasNestedScrollingParent => false;
        public bool StartNestedScroll(int axes) => false;
        public void StopNestedScroll() { }
        public void OnDetachedFromWindow() { }
    }

    public class GestureDetectorCompat : Java.Lang.Object
    {
        readonly GestureDetector detector;
        public GestureDetectorCompat(Context context, GestureDetector.IOnGestureListener listener) { detector = new GestureDetector(context, listener); }
        public bool OnTouchEvent(MotionEvent e) => detector.OnTouchEvent(e);
        /// <summary>
        /// Only stored. Unlike AndroidX, the value is not passed on to the wrapped detector.
        /// </summary>
        public bool IsLongpressEnabled { get; set; }
    }

    public static class ViewCompat
    {
        public const int LayoutDirectionLtr = 0, LayoutDirectionRtl = 1, ScrollAxisNone = 0, ScrollAxisHorizontal = 1, ScrollAxisVertical = 2, ImportantForAccessibilityNo = 2, ImportantForAccessibilityYes = 1;
        public static int GetLayoutDirection(Android.Views.View view) => (int)view.LayoutDirection;
        public static string GetTransitionName(Android.Views.View view) => view.TransitionName;
        public static void SetTransitionName(Android.Views.View view, string transitionName) => view.TransitionName = transitionName;
        public static void PostInvalidateOnAnimation(Android.Views.View view) { }
        public static void PostOnAnimation(Android.Views.View view, Action action) => view.Post(action);
        public static void SetNestedScrollingEnabled(Android.Views.View view, bool enabled) => view.NestedScrollingEnabled = enabled;
        public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
        public static float GetElevation(Android.Views.View view) => view.Elevation;
        public static void SetBackgroundTintList(Android.Views.View view, Android.Content.Res.ColorStateList tintList) => view.BackgroundTintList = tintList;
        public static bool IsAttachedToWindow(Android.Views.View view) => view.IsAttachedToWindow;
        public static bool IsLaidOut(Android.Views.View view) => view.IsLaidOut;
        public static void SetOnApplyWindowInsetsListener(Android.Views.View v, IOnApplyWindowInsetsListener listener)
            => v.SetOnApplyWindowInsetsListener(listener == null ? null : new InsetsAdapter(listener));
        public static WindowInsetsCompat OnApplyWindowInsets(Android.Views.View view, WindowInsetsCompat insets) => new WindowInsetsCompat(view.OnApplyWindowInsets(insets.Insets));
        public static WindowInsetsCompat DispatchApplyWindowInsets(Android.Views.View view, WindowInsetsCompat insets) => new WindowInsetsCompat(view.DispatchApplyWindowInsets(insets.Insets));
        public static void RequestApplyInsets(Android.Views.View view) => view.RequestApplyInsets();
        public static void SetImportantForAccessibility(Android.Views.View view, int mode) { }
        public static void SetAccessibilityDelegate(Android.Views.View v, Java.Lang.Object @delegate) { }
        sealed class InsetsAdapter : Java.Lang.Object, Android.Views.View.IOnApplyWindowInsetsListener
        {
            readonly IOnApplyWindowInsetsListener l;
            public InsetsAdapter(IOnApplyWindowInsetsListener l) { this.l = l; }
            public WindowInsets OnApplyWindowInsets(Android.Views.View v, WindowInsets insets) => l.OnApplyWindowInsets(v, new WindowInsetsCompat(insets))?.Insets ?? insets;
        }
    }

}

namespace AndroidX.Core.View.Animation
{
    public static class PathInterpolatorCompat
    {
        /// <summary>
        /// Control points are ignored and the motion is linear, unlike the curved path that
        /// AndroidX builds.
        /// </summary>
        public static Android.Views.Animations.IInterpolator Create(float controlX1, float controlY1, float controlX2, float controlY2) => new Android.Views.Animations.LinearInterpolator();
        public static Android.Views.Animations.IInterpolator Create(float controlX, float controlY) => new Android.Views.Animations.LinearInterpolator();
    }
}

namespace AndroidX.Core.Graphics
{
    public sealed class Insets : Java.Lang.Object
    {
        public static readonly Insets None = new Insets();
        public int Left => 0; public int Top => 0; public int Right => 0; public int Bottom => 0;
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) => drawable;
        public static Android.Graphics.Drawables.Drawable Unwrap(Android.Graphics.Drawables.Drawable drawable) => drawable;
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) => drawable.SetTint(tint);
        public static void SetTintList(Android.Graphics.Drawables.Drawable drawable, Android.Content.Res.ColorStateList tint) => drawable.SetTintList(tint);
        public static void SetTintMode(Android.Graphics.Drawables.Drawable drawable, PorterDuff.Mode mode) => drawable.SetTintMode(mode);
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id, context.Theme).ToArgb();
        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
        public static Java.IO.File[] GetExternalFilesDirs(Context context, string type) => context.GetExternalFilesDirs(type);
        public static Java.IO.File[] GetExternalCacheDirs(Context context) => new[] { context.ExternalCacheDir };
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
        public static void StartActivity(Context context, Intent intent, Bundle options) => context.StartActivity(intent, options);
        public static void StartForegroundService(Context context, Intent intent) => context.StartForegroundService(intent);
        /// <summary>
        /// Always null, whereas AndroidX returns the service of that class.
        /// </summary>
        public static Java.Lang.Object GetSystemService(Context context, Java.Lang.Class serviceClass) => null;
    }

    /// <summary>Content URIs for app files: content://AUTHORITY/files/PATH (ContentResolver opens them as the file).</summary>
    public class FileProvider : Java.Lang.Object
    {
        static readonly Dictionary<string, string> paths = new Dictionary<string, string>();
        /// <summary>
        /// Each call registers a new random key, so the same file gets a different URI every time.
        /// Only URIs made by this class in the running process resolve through PathOf. AndroidX
        /// derives the URI from the paths configured for the provider.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var key = Guid.NewGuid().ToString("N");
            lock (paths) paths[key] = file.AbsolutePath;
            return Android.Net.Uri.Parse("content://" + authority + "/files/" + key + "/" + Android.Net.Uri.Encode(file.Name));
        }
        internal static string PathOf(Android.Net.Uri uri)
        {
            var segs = uri.PathSegments;
            if (segs.Count < 2 || segs[0] != "files") return null;
            lock (paths) return paths.TryGetValue(segs[1], out var p) ? p : null;
        }
    }

}

namespace AndroidX.Core.Content.PM
{
    public static class PackageInfoCompat
    {
        public static long GetLongVersionCode(PackageInfo info) => info.LongVersionCode;
    }
}


namespace AndroidX.Core.Text
{
    public static class HtmlCompat
    {
        public const int FromHtmlModeLegacy = 0, FromHtmlModeCompact = 63;
        public static Android.Text.ISpanned FromHtml(string source, int flags) => Android.Text.Html.FromHtml(source, flags);
        /// <summary>
        /// Returns only the HTML-escaped plain text and drops the spans and paragraph markup that
        /// AndroidX writes.
        /// </summary>
        public static string ToHtml(Android.Text.ISpanned text, int options) => System.Net.WebUtility.HtmlEncode(text?.ToString());
    }
}

namespace AndroidX.Core.Util
{
    public class Pair : Java.Lang.Object
    {
        public Pair(Java.Lang.Object first, Java.Lang.Object second) { First = first; Second = second; }
        public Java.Lang.Object First { get; }
        public Java.Lang.Object Second { get; }
        public static Pair Create(Java.Lang.Object a, Java.Lang.Object b) => new Pair(a, b);
    }
}

namespace AndroidX.Core.App
{
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        public static void FinishAfterTransition(Android.App.Activity activity) => activity.FinishAfterTransition();
        public static void FinishAffinity(Android.App.Activity activity) => activity.FinishAffinity();
        public static void PostponeEnterTransition(Android.App.Activity activity) => activity.PostponeEnterTransition();
        public static void StartPostponedEnterTransition(Android.App.Activity activity) => activity.StartPostponedEnterTransition();
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        /// <summary>
        /// Always false, whereas AndroidX answers according to the permission's state.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
        public static void StartActivityForResult(Android.App.Activity activity, Intent intent, int requestCode, Bundle options) => activity.StartActivityForResult(intent, requestCode, options);
    }

    public class ActivityOptionsCompat : Java.Lang.Object
    {
        /// <summary>
        /// Scene transitions and custom animations are ignored: each factory gives options whose
        /// bundle is empty.
        /// </summary>
        public static ActivityOptionsCompat MakeSceneTransitionAnimation(Android.App.Activity activity, params AndroidX.Core.Util.Pair[] sharedElements) => new ActivityOptionsCompat();
        public static ActivityOptionsCompat MakeSceneTransitionAnimation(Android.App.Activity activity, Android.Views.View sharedElement, string sharedElementName) => new ActivityOptionsCompat();
        public static ActivityOptionsCompat MakeCustomAnimation(Context context, int enterResId, int exitResId) => new ActivityOptionsCompat();
        public Bundle ToBundle() => new Bundle();
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();
        public bool AreNotificationsEnabled() => NotificationManager.Enabled;
        public void Notify(int id, Notification notification) => new NotificationManager().Notify(id, notification);
        public void Cancel(int id) => new NotificationManager().Cancel(id);
    }
}

namespace AndroidX.Browser.CustomTabs
{
    public sealed class CustomTabColorSchemeParams : Java.Lang.Object
    {
        public int? ToolbarColor { get; private set; }
        public sealed class Builder : Java.Lang.Object
        {
            readonly CustomTabColorSchemeParams p = new CustomTabColorSchemeParams();
            public Builder SetToolbarColor(int color) { p.ToolbarColor = color; return this; }
            public Builder SetNavigationBarColor(int color) => this;
            public CustomTabColorSchemeParams Build() => p;
        }
    }

    /// <summary>A browser tab: LaunchUrl starts a VIEW intent (recorded as an external intent).</summary>
    public sealed class CustomTabsIntent : Java.Lang.Object
    {
        public const int ColorSchemeSystem = 0, ColorSchemeLight = 1, ColorSchemeDark = 2;
        public Intent Intent { get; } = new Intent(Intent.ActionView);
        public void LaunchUrl(Context context, Android.Net.Uri url) { Intent.SetData(url); context.StartActivity(Intent); }
        public sealed class Builder : Java.Lang.Object
        {
            public Builder() { }
            /// <summary>
            /// These builder options are ignored, as is SetNavigationBarColor above. Build gives a
            /// plain VIEW intent without the color and title extras that AndroidX adds.
            /// </summary>
            public Builder SetColorSchemeParams(int colorScheme, CustomTabColorSchemeParams @params) => this;
            public Builder SetDefaultColorSchemeParams(CustomTabColorSchemeParams @params) => this;
            public Builder SetShowTitle(bool showTitle) => this;
            public Builder SetToolbarColor(int color) => this;
            public CustomTabsIntent Build() => new CustomTabsIntent();
        }
    }
}
