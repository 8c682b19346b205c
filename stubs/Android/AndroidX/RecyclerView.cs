// Stand-in of the Android host (AndroidX RecyclerView: one view holder per item, made and bound from the adapter) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>
    /// Lays out every item: on SetAdapter and on any data change (on the next UI-loop turn) it makes a view holder
    /// per position with OnCreateViewHolder(this, GetItemViewType(pos)) (reusing holders of the last pass by type)
    /// and binds it with OnBindViewHolder; the item views are its children, in order, so item N can be tapped.
    /// </summary>
    public class RecyclerView : ViewGroup, AndroidX.Core.View.INestedScrollingChild
    {
        public const int NoPosition = -1, ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2, Horizontal = 0, Vertical = 1;
        Adapter adapter;
        LayoutManager layoutManager;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly List<IOnItemTouchListener> touchListeners = new List<IOnItemTouchListener>();
        bool layoutPosted;
        int scrollY;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }
        public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;
        public int ScrollState { get; private set; }
        /// <summary>
        /// Always null, and the setter does nothing. AndroidX starts with a DefaultItemAnimator and
        /// animates changes with it.
        /// </summary>
        public ItemAnimator GetItemAnimator() => null;
        public void SetItemAnimator(ItemAnimator animator) { }
        public void SetItemViewCacheSize(int size) { }
        public void SetRecycledViewPool(RecycledViewPool pool) { }
        /// <summary>
        /// Always false, even while LayoutItems runs. AndroidX returns true during layout.
        /// </summary>
        public bool IsComputingLayout => false;
        /// <summary>Bound holders in adapter order.</summary>
        public IReadOnlyList<ViewHolder> ViewHolders => holders;

        public Adapter GetAdapter() => adapter;
        public virtual void SetAdapter(Adapter a)
        {
            adapter?.Observers.Remove(this);
            adapter?.OnDetachedFromRecyclerView(this);
            adapter = a;
            RemoveAllViews(); holders.Clear();
            if (a != null) { a.Observers.Add(this); a.OnAttachedToRecyclerView(this); }
            RequestItemsLayout();
        }
        /// <summary>
        /// The flag is ignored and old holders are always dropped, as in SetAdapter. AndroidX with
        /// false keeps the old views for reuse by the new adapter.
        /// </summary>
        public void SwapAdapter(Adapter a, bool removeAndRecycleExistingViews) => SetAdapter(a);
        public LayoutManager GetLayoutManager() => layoutManager;
        public void SetLayoutManager(LayoutManager layout) { layoutManager = layout; if (layout != null) layout.Recycler = this; RequestItemsLayout(); }

        internal void RequestItemsLayout()
        {
            if (layoutPosted) return;
            layoutPosted = true;
            Looper.MainLooper.Post(() => { layoutPosted = false; LayoutItems(); });
        }

        /// <summary>Makes and binds a holder for every item now.</summary>
        public void LayoutItems()
        {
            var old = holders.ToList();
            RemoveAllViews();
            holders.Clear();
            if (adapter == null || layoutManager == null) return;
            var pool = old.GroupBy(h => h.ItemViewType).ToDictionary(g => g.Key, g => new Queue<ViewHolder>(g));
            int count = adapter.ItemCount;
            for (int pos = 0; pos < count; pos++)
            {
                int type = adapter.GetItemViewType(pos);
                ViewHolder h;
                // Holders are reused only from the last pass, matched by view type. AndroidX keeps
                // a shared RecycledViewPool, which SetRecycledViewPool ignores here.
                if (pool.TryGetValue(type, out var q) && q.Count > 0) h = q.Dequeue();
                else
                {
                    h = adapter.OnCreateViewHolder(this, type);
                    if (h == null) throw new Java.Lang.IllegalStateException("OnCreateViewHolder returned null");
                    h.ItemViewType = type;
                }
                h.Owner = this;
                h.position = pos;
                h.ItemId = adapter.HasStableIds ? adapter.GetItemId(pos) : NoPosition;
                holders.Add(h);
                if (h.ItemView.Parent is ViewGroup p) p.RemoveView(h.ItemView);
                AddView(h.ItemView);
                adapter.OnBindViewHolder(h, pos, new List<Java.Lang.Object>());
            }
            foreach (var q in pool.Values) foreach (var h in q) { h.position = NoPosition; adapter.OnViewRecycled(h); }
            foreach (var l in scrollListeners.ToArray()) l.OnScrolled(this, 0, 0);
        }
        internal void Rebind(int start, int count, Java.Lang.Object payload)
        {
            if (layoutPosted) return;
            Looper.MainLooper.Post(() =>
            {
                if (layoutPosted || adapter == null) return;
                for (int i = Math.Max(0, start); i < start + count && i < holders.Count; i++)
                    adapter.OnBindViewHolder(holders[i], i, payload == null ? new List<Java.Lang.Object>() : new List<Java.Lang.Object> { payload });
            });
        }

        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < holders.Count ? holders[position] : null;
        public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);
        public ViewHolder FindViewHolderForItemId(long id) => holders.FirstOrDefault(h => h.ItemId == id);
        public ViewHolder GetChildViewHolder(View child) => holders.FirstOrDefault(h => h.ItemView == child);
        public ViewHolder FindContainingViewHolder(View view) { for (View v = view; v != null; v = v.Parent as View) { var h = GetChildViewHolder(v); if (h != null) return h; } return null; }
        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.position ?? NoPosition;
        public int GetChildLayoutPosition(View child) => GetChildAdapterPosition(child);
        /// <summary>
        /// Always null here. AndroidX returns the topmost child whose bounds contain the point.
        /// </summary>
        public View FindChildViewUnder(float x, float y) => null;

        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);
        public void RemoveOnScrollListener(OnScrollListener listener) => scrollListeners.Remove(listener);
        public void ClearOnScrollListeners() => scrollListeners.Clear();
        /// <summary>
        /// Decorations are only stored. This stub never calls their OnDraw, OnDrawOver or
        /// GetItemOffsets, which AndroidX calls on each draw and layout.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) => decorations.Add(decor);
        public void AddItemDecoration(ItemDecoration decor, int index) => decorations.Insert(index, decor);
        public void RemoveItemDecoration(ItemDecoration decor) => decorations.Remove(decor);
        public int ItemDecorationCount => decorations.Count;
        public ItemDecoration GetItemDecorationAt(int index) => decorations[index];
        /// <summary>
        /// Touch listeners are only stored and never see a touch here. AndroidX offers each touch
        /// event to them first.
        /// </summary>
        public void AddOnItemTouchListener(IOnItemTouchListener listener) => touchListeners.Add(listener);
        public void RemoveOnItemTouchListener(IOnItemTouchListener listener) => touchListeners.Remove(listener);

        /// <summary>Scrolling moves no views; it reports the scroll to the scroll listeners (100 px per item).</summary>
        public void ScrollToPosition(int position) => ScrollByPx(0, position * 100 - scrollY);
        public void SmoothScrollToPosition(int position) => ScrollToPosition(position);
        public void SmoothScrollBy(int dx, int dy) => ScrollByPx(dx, dy);
        public override void ScrollBy(int x, int y) => ScrollByPx(x, y);
        void ScrollByPx(int dx, int dy)
        {
            scrollY = Math.Max(0, scrollY + dy);
            Looper.MainLooper.Post(() =>
            {
                foreach (var l in scrollListeners.ToArray()) l.OnScrollStateChanged(this, ScrollStateSettling);
                foreach (var l in scrollListeners.ToArray()) l.OnScrolled(this, dx, dy);
                foreach (var l in scrollListeners.ToArray()) l.OnScrollStateChanged(this, ScrollStateIdle);
            });
        }
        public void StopScroll() { }
        public int ComputeVerticalScrollOffset() => scrollY;
        public int ComputeVerticalScrollRange() => (adapter?.ItemCount ?? 0) * 100;
        public int ComputeVerticalScrollExtent() => Height;
        public int ComputeHorizontalScrollOffset() => 0;
        public override bool CanScrollVertically(int direction) => direction < 0 ? scrollY > 0 : scrollY < ComputeVerticalScrollRange() - 100;
        /// <summary>
        /// Nested scrolling always reports nothing consumed and nothing dispatched here. AndroidX
        /// passes these calls to a nested-scrolling parent when enabled.
        /// </summary>
        public bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;
        public bool DispatchNestedPreFling(float velocityX, float velocityY) => false;
        public bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow) => false;
        public bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow) => false;
        public bool HasNestedScrollingParent => false;
        public bool StartNestedScroll(ScrollAxis axes) => false;
        public void StopNestedScroll() { }
        public bool IsNestedScrollingEnabled => NestedScrollingEnabled;

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Observers = new List<RecyclerView>();
            readonly List<AdapterDataObserver> dataObservers = new List<AdapterDataObserver>();
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public abstract int ItemCount { get; }
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoPosition;
            public bool HasStableIds { get; set; }
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public void RegisterAdapterDataObserver(AdapterDataObserver observer) => dataObservers.Add(observer);
            public void UnregisterAdapterDataObserver(AdapterDataObserver observer) => dataObservers.Remove(observer);
            void Changed(Action<AdapterDataObserver> o) { foreach (var r in Observers.ToArray()) r.RequestItemsLayout(); foreach (var d in dataObservers.ToArray()) o(d); }
            public void NotifyDataSetChanged() => Changed(d => d.OnChanged());
            public void NotifyItemChanged(int position) => NotifyItemRangeChanged(position, 1, null);
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemRangeChanged(position, 1, payload);
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => NotifyItemRangeChanged(positionStart, itemCount, null);
            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload)
            {
                foreach (var r in Observers.ToArray()) r.Rebind(positionStart, itemCount, payload);
                foreach (var d in dataObservers.ToArray()) d.OnItemRangeChanged(positionStart, itemCount);
            }
            public void NotifyItemInserted(int position) => NotifyItemRangeInserted(position, 1);
            /// <summary>
            /// Insertions and removals lay out every item again here, instead of the animated
            /// partial update AndroidX does. Data observers still get the range.
            /// </summary>
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed(d => d.OnItemRangeInserted(positionStart, itemCount));
            public void NotifyItemRemoved(int position) => NotifyItemRangeRemoved(position, 1);
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed(d => d.OnItemRangeRemoved(positionStart, itemCount));
            /// <summary>
            /// Data observers get OnChanged here, whereas AndroidX reports OnItemRangeMoved with
            /// both positions.
            /// </summary>
            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed(d => d.OnChanged());
        }

        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal int position = NoPosition;
            internal RecyclerView Owner;
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null"); }
            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public View ItemView { get; set; }
            public int AdapterPosition => position;
            public int BindingAdapterPosition => position;
            public int AbsoluteAdapterPosition => position;
            public int LayoutPosition => position;
            public int OldPosition => NoPosition;
            public int ItemViewType { get; internal set; }
            public long ItemId { get; internal set; } = NoPosition;
            public Adapter BindingAdapter => Owner?.adapter;
            /// <summary>
            /// LayoutItems reuses a holder whatever this flag says. AndroidX keeps holders marked
            /// not recyclable out of its pool.
            /// </summary>
            public bool IsRecyclable { get; private set; } = true;
            public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
            public override string ToString() => GetType().Name + "{position=" + position + "}";
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView Recycler;
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public int ItemCount => Recycler?.adapter?.ItemCount ?? 0;
            public int ChildCount => Recycler?.ChildCount ?? 0;
            public View GetChildAt(int index) => Recycler?.GetChildAt(index);
            public virtual View FindViewByPosition(int position) => Recycler?.FindViewHolderForAdapterPosition(position)?.ItemView;
            public int GetPosition(View view) => Recycler?.GetChildAdapterPosition(view) ?? NoPosition;
            public virtual bool CanScrollVertically() => true;
            public virtual bool CanScrollHorizontally() => false;
            public virtual void ScrollToPosition(int position) => Recycler?.ScrollToPosition(position);
            public virtual void SmoothScrollToPosition(RecyclerView recyclerView, State state, int position) => recyclerView.ScrollToPosition(position);
            public virtual void StartSmoothScroll(SmoothScroller smoothScroller) { if (smoothScroller != null) Recycler?.ScrollToPosition(smoothScroller.TargetPosition); }
            public virtual bool SupportsPredictiveItemAnimations() => false;
            public bool IsAutoMeasureEnabled { get; set; } = true;
            public virtual Parcelable OnSaveInstanceState() => null;
            public class Parcelable : Java.Lang.Object, IParcelable { public int DescribeContents() => 0; public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { } }
        }

        public class State : Java.Lang.Object { public int ItemCount { get; internal set; } }
        public abstract class ItemAnimator : Java.Lang.Object { }
        public class RecycledViewPool : Java.Lang.Object { public void SetMaxRecycledViews(int viewType, int max) { } }

        public abstract class SmoothScroller : Java.Lang.Object
        {
            public int TargetPosition { get; set; } = NoPosition;
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            protected OnScrollListener() { }
            protected OnScrollListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
        }

        public interface IOnItemTouchListener : IJavaObject, IDisposable
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);
            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
            void OnTouchEvent(RecyclerView rv, MotionEvent e);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(MarginLayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1, InvalidOffset = int.MinValue;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        /// <summary>
        /// The attribute set is ignored. AndroidX reads orientation, reverse layout and
        /// stack-from-end from it.
        /// </summary>
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int Orientation { get; set; }
        /// <summary>
        /// ReverseLayout and StackFromEnd are only stored, and items are always laid out in adapter
        /// order. AndroidX lays them out from the end when these are set.
        /// </summary>
        public bool ReverseLayout { get; set; }
        public bool StackFromEnd { get; set; }
        public int InitialPrefetchItemCount { get; set; }
        public override bool CanScrollVertically() => Orientation == Vertical;
        public override bool CanScrollHorizontally() => Orientation == Horizontal;
        /// <summary>All items are laid out, so every item counts as visible.</summary>
        public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : RecyclerView.NoPosition;
        public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
        public int FindLastVisibleItemPosition() => ItemCount - 1;
        public int FindLastCompletelyVisibleItemPosition() => ItemCount - 1;
        public void ScrollToPositionWithOffset(int position, int offset) => ScrollToPosition(position);
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }
        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// SpanCount and the span size lookup are only stored, and this stub lays items out one per
        /// row. AndroidX places them across SpanCount columns.
        /// </summary>
        public int SpanCount { get; set; }
        public SpanSizeLookup GetSpanSizeLookup() => lookup;
        public void SetSpanSizeLookup(SpanSizeLookup l) => lookup = l;
        SpanSizeLookup lookup;
        public abstract class SpanSizeLookup : Java.Lang.Object { public abstract int GetSpanSize(int position); }
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;
        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; Orientation = orientation; }
        public int SpanCount { get; set; }
        public int Orientation { get; set; }
        public int[] FindLastVisibleItemPositions(int[] into) { var r = into ?? new int[SpanCount]; for (int i = 0; i < r.Length; i++) r[i] = ItemCount - 1; return r; }
        public int[] FindFirstVisibleItemPositions(int[] into) { var r = into ?? new int[SpanCount]; for (int i = 0; i < r.Length; i++) r[i] = ItemCount > 0 ? 0 : -1; return r; }
        public override bool CanScrollVertically() => Orientation == Vertical;
        public override bool CanScrollHorizontally() => Orientation == Horizontal;
    }

    public class LinearSmoothScroller : RecyclerView.SmoothScroller
    {
        public const int SnapToStart = -1, SnapToEnd = 1, SnapToAny = 0;
        public LinearSmoothScroller(Context context) { }
        protected LinearSmoothScroller(IntPtr javaReference, JniHandleOwnership transfer) { }
        protected virtual int VerticalSnapPreference => SnapToAny;
        protected virtual int HorizontalSnapPreference => SnapToAny;
        protected virtual float CalculateSpeedPerPixel(DisplayMetrics displayMetrics) => 25f / displayMetrics.Density;
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0, Vertical = 1;
        public DividerItemDecoration(Context context, int orientation) { Orientation = orientation; }
        public int Orientation { get; set; }
        public Drawable Drawable { get; set; }
        public void SetDrawable(Drawable drawable) => Drawable = drawable;
    }

    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32, ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;
        readonly Callback callback;
        RecyclerView attached;
        public ItemTouchHelper(Callback callback) { this.callback = callback; }
        public void AttachToRecyclerView(RecyclerView recyclerView) { attached = recyclerView; recyclerView?.AddItemDecoration(this); }
        /// <summary>
        /// Both do nothing here, whereas AndroidX begins a swipe or drag of the holder. Swipe below
        /// acts out a swipe instead.
        /// </summary>
        public void StartSwipe(RecyclerView.ViewHolder viewHolder) { }
        public void StartDrag(RecyclerView.ViewHolder viewHolder) { }
        /// <summary>What the callback drew under the row while it was swiped (texts of its actions at their points).</summary>
        public Canvas SwipedCanvas { get; private set; }
        /// <summary>A swipe of item N in a direction (Left/Right): the row (laid out in 1080x200 px rows when it has no frame) is drawn across its width, then the callback's OnSwiped.</summary>
        public bool Swipe(int position, int direction)
        {
            var h = attached?.FindViewHolderForAdapterPosition(position);
            if (h == null || (callback.GetMovementFlags(attached, h) >> 8 & direction) == 0) return false;
            var v = h.ItemView;
            if (v.Width <= 0 || v.Height <= 0) { v.Left = 0; v.Right = 1080; v.Top = position * 200; v.Bottom = v.Top + 200; }
            SwipedCanvas = new Canvas();
            callback.OnChildDraw(SwipedCanvas, attached, h, direction == Left || direction == Start ? -v.Width : v.Width, 0, ActionStateSwipe, true);
            callback.OnSwiped(h, direction);
            return true;
        }
        /// <summary>A tap at the point where the swiped row's action with this text was drawn (a touch down and up on the list).</summary>
        public bool TapSwipedAction(string text)
        {
            if (SwipedCanvas == null) return false;
            var t = SwipedCanvas.Texts.FirstOrDefault(x => string.Equals(x.Text?.Trim(), text?.Trim(), StringComparison.OrdinalIgnoreCase));
            if (t.Text == null) return false;
            foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
                attached.DispatchTouchEvent(MotionEvent.Obtain(0, 0, action, t.X + 1, t.Y - 1, 0));
            SwipedCanvas = null;
            return true;
        }

        public abstract class Callback : Java.Lang.Object
        {
            protected Callback() { }
            protected Callback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder) => 0.5f;
            public virtual float GetSwipeEscapeVelocity(float defaultValue) => defaultValue;
            public virtual float GetSwipeVelocityThreshold(float defaultValue) => defaultValue;
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
            public virtual bool IsItemViewSwipeEnabled => true;
            public virtual bool IsLongPressDragEnabled => true;
            /// <summary>
            /// AndroidX puts swipe and drag together in bits 0 to 7, swipe in bits 8 to 15 and drag
            /// in bits 16 to 23. This stub puts drag in bits 0 to 7 and swipe in bits 8 to 15,
            /// which is all that Swipe reads.
            /// </summary>
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => (swipeFlags << 8) | dragFlags;
        }

        public abstract class SimpleCallback : Callback
        {
            int drag, swipe;
            protected SimpleCallback(int dragDirs, int swipeDirs) { drag = dragDirs; swipe = swipeDirs; }
            protected SimpleCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => swipe;
            public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => drag;
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder));
            public void SetDefaultSwipeDirs(int defaultSwipeDirs) => swipe = defaultSwipeDirs;
        }
    }

    public class DiffUtil : Java.Lang.Object
    {
        public static DiffResult CalculateDiff(Callback cb) => new DiffResult(cb);
        /// <summary>
        /// detectMoves is ignored and the callback is never queried. AndroidX computes the
        /// differences from the callback and dispatches item-level inserts, removes, moves and
        /// changes.
        /// </summary>
        public static DiffResult CalculateDiff(Callback cb, bool detectMoves) => new DiffResult(cb);
        public abstract class Callback : Java.Lang.Object
        {
            public abstract int OldListSize { get; }
            public abstract int NewListSize { get; }
            public abstract bool AreItemsTheSame(int oldItemPosition, int newItemPosition);
            public abstract bool AreContentsTheSame(int oldItemPosition, int newItemPosition);
            public virtual Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition) => null;
        }
        /// <summary>Dispatches as one data-set change (all items are rebound).</summary>
        public class DiffResult : Java.Lang.Object
        {
            readonly Callback cb;
            internal DiffResult(Callback cb) { this.cb = cb; }
            public void DispatchUpdatesTo(RecyclerView.Adapter adapter) => adapter.NotifyDataSetChanged();
        }
    }

}

namespace Android.Widget
{
    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }
}
