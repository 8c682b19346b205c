// Stand-in of the Android host (layouts, image views, progress bars, adapter views, toasts, popups) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Imitates Android layout containers, image views, switchers, progress and rating bars, toasts
    /// and popup windows, keeping state in plain properties rather than drawing anything; toasts
    /// and popups record what was shown in static members.
    /// </summary>
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool MeasureAllChildren { get; set; }
        public GravityFlags ForegroundGravity { get; set; }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = attrs?.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal; }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual Orientation Orientation { get; set; }
        public float WeightSum { get; set; }
        public GravityFlags Gravity { get; set; }
        public bool BaselineAligned { get; set; }
        public Drawable DividerDrawable { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        /// <summary>
        /// Replaces the whole Gravity value, while Android's setHorizontalGravity keeps the
        /// existing vertical gravity bits.
        /// </summary>
        public void SetHorizontalGravity(GravityFlags horizontalGravity) => Gravity = horizontalGravity;
        /// <summary>
        /// Replaces the whole Gravity value, while Android's setVerticalGravity keeps the existing
        /// horizontal gravity bits.
        /// </summary>
        public void SetVerticalGravity(GravityFlags verticalGravity) => Gravity = verticalGravity;
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => Orientation == Orientation.Horizontal ? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent) : new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { if (p is LayoutParams l) { Weight = l.Weight; Gravity = l.Gravity; } }
            public LayoutParams(MarginLayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                var w = attrs?.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "layout_weight");
                if (w != null && float.TryParse(w, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f)) Weight = f;
            }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }
        public void SetColumnStretchable(int columnIndex, bool isStretchable) { }
        public void SetColumnShrinkable(int columnIndex, bool isShrinkable) { }
        public bool StretchAllColumns { get; set; }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { Orientation = Orientation.Horizontal; }
        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Horizontal; }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams() : base(MatchParent, WrapContent) { }
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(int w, int h, float weight) : base(w, h, weight) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public int Column { get; set; } = -1;
            public int Span { get; set; } = 1;
        }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
    }

    /// <summary>Radio buttons among its children: checking one unchecks the others.</summary>
    public class RadioGroup : LinearLayout
    {
        int checkedId = -1;
        bool protect;
        IOnCheckedChangeListener listener;
        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = attrs?.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "orientation") == "horizontal" ? Orientation.Horizontal : Orientation.Vertical; }
        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int CheckedRadioButtonId => checkedId;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => listener = l;
        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            if (child is RadioButton r && r.Checked) { if (r.Id == NoId) r.Id = GenerateViewId(); ChildChecked(r, true); }
        }
        internal void ChildChecked(RadioButton r, bool isChecked)
        {
            if (protect) return;
            if (!isChecked) { if (checkedId == r.Id) SetChecked(-1); return; }
            if (r.Id == NoId) r.Id = GenerateViewId();
            protect = true;
            foreach (var other in Children.OfType<RadioButton>()) if (other != r) other.Checked = false;
            protect = false;
            SetChecked(r.Id);
        }
        void SetChecked(int id)
        {
            if (checkedId == id) return;
            checkedId = id;
            listener?.OnCheckedChanged(this, id);
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }
        public void Check(int id)
        {
            if (id != -1 && id == checkedId) return;
            protect = true;
            foreach (var r in Children.OfType<RadioButton>()) r.Checked = r.Id == id && id != -1;
            protect = false;
            SetChecked(id);
        }
        public void ClearCheck() => Check(-1);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public interface IOnCheckedChangeListener : IJavaObject, IDisposable { void OnCheckedChanged(RadioGroup group, int checkedId); }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; } public int CheckedId { get; } }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(int w, int h, float weight) : base(w, h, weight) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool SmoothScrollingEnabled { get; set; } = true;
        public bool FillViewport { get; set; }
        public int MaxScrollAmount => (int)(0.5f * Height);
        /// <summary>
        /// Jumps straight to the target in one step, unlike Android, which animates the scroll.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public void SmoothScrollBy(int dx, int dy) => ScrollBy(dx, dy);
        /// <summary>
        /// Scrolls to the fixed y of int.MaxValue / 2 for any direction other than Up, instead of
        /// to the bottom edge of the child as Android does.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) { ScrollTo(0, direction == FocusSearchDirection.Up ? 0 : int.MaxValue / 2); return true; }
        /// <summary>
        /// Does not scroll at all and always returns true, unlike Android, which moves by one page
        /// and reports whether it moved.
        /// </summary>
        public bool PageScroll(FocusSearchDirection direction) => true;
        /// <summary>
        /// Ignores the velocity and does not scroll, unlike Android, which starts a fling.
        /// </summary>
        public void Fling(int velocityY) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool SmoothScrollingEnabled { get; set; } = true;
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        /// <summary>
        /// Does not scroll at all and always returns true, unlike Android, which scrolls to the
        /// left or right edge.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Drawable { get; private set; }
        /// <summary>The image resource last set (0 when none or not from a resource).</summary>
        public int ImageResource { get; private set; }
        public ColorFilter ColorFilter { get; private set; }
        public ColorStateList ImageTintList { get; set; }
        public int ImageAlpha { get; set; } = 255;
        public Matrix ImageMatrix { get; set; } = new Matrix();
        public bool AdjustViewBounds { get; set; }
        public ScaleType GetScaleType() => scaleType;
        ScaleType scaleType = ScaleType.FitCenter;
        public virtual void SetImageResource(int resId) { ImageResource = resId; Drawable = resId == 0 ? null : Resources.GetDrawable(resId); }
        public virtual void SetImageDrawable(Drawable drawable) { ImageResource = (drawable as ResourceDrawable)?.ResourceId ?? 0; Drawable = drawable; }
        public virtual void SetImageBitmap(Bitmap bm) { ImageResource = 0; Drawable = bm == null ? null : new BitmapDrawable(bm); }
        /// <summary>
        /// Leaves the view with no drawable and does not load the URI, unlike Android, which loads
        /// the image from it.
        /// </summary>
        public virtual void SetImageURI(Android.Net.Uri uri) { ImageResource = 0; Drawable = null; }
        public void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType;
        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public void SetColorFilter(int color, PorterDuff.Mode mode) => SetColorFilter(new Color(color), mode);
        public void SetColorFilter(ColorFilter cf) => ColorFilter = cf;
        public void ClearColorFilter() => ColorFilter = null;
        public void SetAdjustViewBounds(bool adjustViewBounds) => AdjustViewBounds = adjustViewBounds;
        /// <summary>
        /// Ignores the value, while Android caps the measured height when AdjustViewBounds is set.
        /// </summary>
        public void SetMaxHeight(int maxHeight) { }
        /// <summary>
        /// Ignores the value, while Android caps the measured width when AdjustViewBounds is set.
        /// </summary>
        public void SetMaxWidth(int maxWidth) { }

        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string n) { name = n; }
            public static readonly ScaleType Center = new ScaleType("CENTER"), CenterCrop = new ScaleType("CENTER_CROP"), CenterInside = new ScaleType("CENTER_INSIDE"),
                FitCenter = new ScaleType("FIT_CENTER"), FitEnd = new ScaleType("FIT_END"), FitStart = new ScaleType("FIT_START"), FitXy = new ScaleType("FIT_XY"), Matrix = new ScaleType("MATRIX");
            public override string ToString() => name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ViewAnimator : FrameLayout
    {
        int displayed;
        public ViewAnimator(Context context) : base(context) { }
        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Android.Views.Animations.Animation InAnimation { get; set; }
        public Android.Views.Animations.Animation OutAnimation { get; set; }
        /// <summary>
        /// Wraps with a full modulo, so setting 5 with 3 children gives 2, and -4 gives 2. Android
        /// sends any index at or past the end to 0 and any negative index to the last child. No in
        /// or out animation plays here.
        /// </summary>
        public int DisplayedChild { get => displayed; set { displayed = ChildCount == 0 ? 0 : ((value % ChildCount) + ChildCount) % ChildCount; for (int i = 0; i < ChildCount; i++) GetChildAt(i).Visibility = i == displayed ? ViewStates.Visible : ViewStates.Gone; } }
        public View CurrentView => GetChildAt(displayed);
        public void ShowNext() => DisplayedChild = displayed + 1;
        public void ShowPrevious() => DisplayedChild = displayed - 1;
        public void SetInAnimation(Context context, int resourceID) => InAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(context, resourceID);
        public void SetOutAnimation(Context context, int resourceID) => OutAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(context, resourceID);
        internal override bool IsChildOnScreen(View child) => child == CurrentView;
    }

    public class ViewSwitcher : ViewAnimator
    {
        public ViewSwitcher(Context context) : base(context) { }
        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public View NextView => GetChildAt(DisplayedChild == 0 ? 1 : 0);
        public void SetFactory(IViewFactory factory) { AddView(factory.MakeView()); AddView(factory.MakeView()); DisplayedChild = 0; }
        /// <summary>
        /// Does nothing, unlike Android, which hides both children.
        /// </summary>
        public void Reset() { }
        public interface IViewFactory : IJavaObject, IDisposable { View MakeView(); }
    }

    public class ImageSwitcher : ViewSwitcher
    {
        public ImageSwitcher(Context context) : base(context) { }
        public ImageSwitcher(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void SetImageResource(int resid) { (NextView as ImageView)?.SetImageResource(resid); ShowNext(); }
        public void SetImageDrawable(Drawable drawable) { (NextView as ImageView)?.SetImageDrawable(drawable); ShowNext(); }
        public void SetImageURI(Android.Net.Uri uri) { (NextView as ImageView)?.SetImageURI(uri); ShowNext(); }
    }


    public class ProgressBar : View
    {
        int progress;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual int Progress { get => progress; set => progress = Math.Max(Min, Math.Min(Max, value)); }
        public int Max { get; set; } = 100;
        public int Min { get; set; }
        public int SecondaryProgress { get; set; }
        public bool Indeterminate { get; set; }
        public Drawable ProgressDrawable { get; set; } = new ColorDrawable(); // the style gives every bar one
        public Drawable IndeterminateDrawable { get; set; }
        public ColorStateList ProgressTintList { get; set; }
        public ColorStateList IndeterminateTintList { get; set; }
        public ColorStateList ProgressBackgroundTintList { get; set; }
        /// <summary>
        /// Ignores the animate flag and sets the value at once.
        /// </summary>
        public void SetProgress(int value, bool animate) => Progress = value;
        public void IncrementProgressBy(int diff) => Progress += diff;
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Thumb { get; set; }
    }


    public class RatingBar : AbsSeekBar
    {
        float rating;
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RatingBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected RatingBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int NumStars { get; set; } = 5;
        public float StepSize { get; set; } = 0.5f;
        public bool IsIndicator { get; set; }
        /// <summary>Setting the rating raises RatingBarChange (as a user's tap would).</summary>
        public float Rating
        {
            get => rating;
            // Android reports fromUser as false when Rating is set from code. This stub passes
            // true, and it neither snaps the value to StepSize nor limits it to NumStars.
            set { if (rating == value) return; rating = value; listener?.OnRatingChanged(this, value, true); RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, true)); }
        }
        IOnRatingBarChangeListener listener;
        public IOnRatingBarChangeListener OnRatingBarChangeListener { get => listener; set => listener = value; }
        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;
        public interface IOnRatingBarChangeListener : IJavaObject, IDisposable { void OnRatingChanged(RatingBar ratingBar, float rating, bool fromUser); }
        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar r, float rating, bool fromUser) { RatingBar = r; Rating = rating; FromUser = fromUser; }
            public RatingBar RatingBar { get; } public float Rating { get; } public bool FromUser { get; }
        }
    }


    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>A toast; shown toasts are recorded in Toast.Shown (newest last).</summary>
    public class Toast : Java.Lang.Object
    {
        static readonly List<string> shown = new List<string>();
        public static IReadOnlyList<string> Shown { get { lock (shown) return shown.ToList(); } }
        public static event Action<string> ToastShown;
        internal static void ResetState() { lock (shown) shown.Clear(); }
        public Toast(Context context) { }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.Resources.GetString(resId), duration);
        public void SetText(string s) => Text = s;
        public void SetText(int resId) => Text = Android.App.Application.Context.Resources.GetString(resId);
        /// <summary>
        /// Ignores the gravity and offsets, which Android uses to position the toast.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        public void Show() { var t = Text ?? (View as TextView)?.Text ?? ""; lock (shown) shown.Add(t); ToastShown?.Invoke(t); }
        /// <summary>
        /// Does nothing, so a toast that has been shown stays recorded in Shown.
        /// </summary>
        public void Cancel() { }
    }

    /// <summary>A popup window; the one showing is PopupWindow.Current.</summary>
    public class PopupWindow : Java.Lang.Object
    {
        public static PopupWindow Current { get; private set; }
        internal static void ResetState() => Current = null;
        public PopupWindow() { }
        public PopupWindow(Context context) { }
        public PopupWindow(View contentView, int width, int height) { ContentView = contentView; Width = width; Height = height; }
        public PopupWindow(View contentView, int width, int height, bool focusable) : this(contentView, width, height) { Focusable = focusable; }
        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool OutsideTouchable { get; set; }
        public bool Touchable { get; set; } = true;
        public int AnimationStyle { get; set; }
        public float Elevation { get; set; }
        public bool IsShowing { get; private set; }
        public event EventHandler DismissEvent;
        /// <summary>
        /// Ignores the drawable, which Android uses as the window background.
        /// </summary>
        public void SetBackgroundDrawable(Drawable background) { }
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) => Show();
        public void ShowAsDropDown(View anchor) => Show();
        public void ShowAsDropDown(View anchor, int xoff, int yoff) => Show();
        public void ShowAsDropDown(View anchor, int xoff, int yoff, GravityFlags gravity) => Show();
        /// <summary>
        /// Unlike Android, which ignores a show call on a popup that is already showing, this takes
        /// no anchor or position into account and sets Current on every call.
        /// </summary>
        void Show() { IsShowing = true; Current = this; }
        public void Update() { }
        /// <summary>
        /// Ignores the position and size, unlike Android, which moves and resizes a popup that is
        /// showing.
        /// </summary>
        public void Update(int x, int y, int width, int height) { }
        public void Dismiss() { if (!IsShowing) return; IsShowing = false; if (Current == this) Current = null; DismissEvent?.Invoke(this, EventArgs.Empty); }
    }
}
