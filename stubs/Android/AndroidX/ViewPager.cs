// Stand-in of the Android host (AndroidX ViewPager and PagerAdapter: pages around the current one are made, the current one is on screen) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    /// <summary>
    /// Keeps a set of pages around the current index. Populate asks the adapter for the pages
    /// within OffscreenPageLimit of the current item, destroys pages outside that range and marks
    /// the current page primary, with StartUpdate and FinishUpdate around those calls. Setting an
    /// adapter destroys the old pages and queues one populate on the main looper. When the data
    /// changes, the adapter gives each page's new position before the pager populates again.
    /// </summary>
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();
        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.RuntimeException("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new Java.Lang.RuntimeException("Required method destroyItem was not overridden");
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();
        public virtual float GetPageWidth(int position) => 1f;
        public virtual IParcelable SaveState() => null;
        public virtual void RestoreState(IParcelable state, Java.Lang.ClassLoader loader) { }
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
    }

    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int current, limit = 1;
        readonly List<(int pos, Java.Lang.Object obj)> items = new List<(int, Java.Lang.Object)>();
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        readonly Observer observer;
        bool posted;

        public ViewPager(Context context) : base(context) { observer = new Observer(this); }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new Observer(this); }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.UnregisterDataSetObserver(observer);
                    adapter.StartUpdate(this);
                    foreach (var it in items) adapter.DestroyItem(this, it.pos, it.obj);
                    adapter.FinishUpdate(this);
                    items.Clear();
                    RemoveAllViews();
                }
                var old = adapter;
                adapter = value;
                current = 0;
                if (adapter != null) { adapter.RegisterDataSetObserver(observer); PostPopulate(); }
                AdapterChanged?.Invoke(this, new AdapterChangeEventArgs(old, value));
                foreach (var l in adapterListeners.ToArray()) l.OnAdapterChanged(this, old, value);
            }
        }
        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }
        public int OffscreenPageLimit { get => limit; set { limit = Math.Max(1, value); PostPopulate(); } }
        public int PageMargin { get; set; }
        /// <summary>
        /// The transformer is discarded, so pages are never transformed. AndroidX ViewPager calls
        /// it for each page while scrolling.
        /// </summary>
        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer) { }
        /// <summary>
        /// smoothScroll is ignored: the page changes at once, OnPageScrolled and PageScrolled are
        /// never raised, and only the idle scroll state is reported. AndroidX animates a smooth
        /// change and reports the settling state first.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count == 0) { current = Math.Max(0, item); return; }
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            bool changed = item != current;
            current = item;
            Populate();
            if (!changed) return;
            foreach (var l in listeners.ToArray()) l.OnPageSelected(item);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            foreach (var l in listeners.ToArray()) l.OnPageScrollStateChanged(ScrollStateIdle);
        }
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;
        public event EventHandler<AdapterChangeEventArgs> AdapterChanged;
        readonly List<IOnAdapterChangeListener> adapterListeners = new List<IOnAdapterChangeListener>();
        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);
        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => listeners.Remove(listener);
        public void ClearOnPageChangeListeners() => listeners.Clear();
        public void AddOnAdapterChangeListener(IOnAdapterChangeListener listener) => adapterListeners.Add(listener);
        public void RemoveOnAdapterChangeListener(IOnAdapterChangeListener listener) => adapterListeners.Remove(listener);

        void PostPopulate()
        {
            if (posted) return;
            posted = true;
            Looper.MainLooper.Post(() => { posted = false; Populate(); });
        }

        /// <summary>Makes the pages within the offscreen limit of the current one and destroys the others.</summary>
        public void Populate()
        {
            if (adapter == null) return;
            int count = adapter.Count;
            if (count == 0) { return; }
            if (current >= count) current = count - 1;
            adapter.StartUpdate(this);
            int from = Math.Max(0, current - limit), to = Math.Min(count - 1, current + limit);
            foreach (var it in items.Where(i => i.pos < from || i.pos > to).ToList()) { items.Remove(it); adapter.DestroyItem(this, it.pos, it.obj); }
            for (int p = from; p <= to; p++)
                if (!items.Any(i => i.pos == p)) items.Add((p, adapter.InstantiateItem(this, p)));
            items.Sort((a, b) => a.pos.CompareTo(b.pos));
            var cur = items.FirstOrDefault(i => i.pos == current);
            if (cur.obj != null) adapter.SetPrimaryItem(this, current, cur.obj);
            adapter.FinishUpdate(this);
        }

        void DataSetChanged()
        {
            if (adapter == null) return;
            adapter.StartUpdate(this);
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var it = items[i];
                int np = adapter.GetItemPosition(it.obj);
                if (np == PagerAdapter.PositionUnchanged) continue;
                items.RemoveAt(i);
                if (np == PagerAdapter.PositionNone) adapter.DestroyItem(this, it.pos, it.obj);
                else items.Add((np, it.obj));
            }
            adapter.FinishUpdate(this);
            if (current >= adapter.Count) current = Math.Max(0, adapter.Count - 1);
            Populate();
        }

        /// <summary>The page object on screen.</summary>
        public Java.Lang.Object CurrentPageObject => items.FirstOrDefault(i => i.pos == current).obj;
        internal override bool IsChildOnScreen(View child)
        {
            var cur = CurrentPageObject;
            if (adapter == null || cur == null) return true;
            return adapter.IsViewFromObject(child, cur) || !items.Any(i => adapter.IsViewFromObject(child, i.obj));
        }

        /// <summary>
        /// Swipes, arrow keys and fake drags do nothing here, so pages change only through
        /// CurrentItem or SetCurrentItem. AndroidX turns these inputs into page scrolls.
        /// </summary>
        public virtual bool ArrowScroll(FocusSearchDirection direction) => false;
        public override bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public override bool OnTouchEvent(MotionEvent e) => false;
        public bool BeginFakeDrag() => false;
        public void EndFakeDrag() { }

        sealed class Observer : DataSetObserver
        {
            readonly ViewPager p;
            public Observer(ViewPager p) { this.p = p; }
            public override void OnChanged() => p.DataSetChanged();
            public override void OnInvalidated() => p.DataSetChanged();
        }

        public interface IOnPageChangeListener : IJavaObject, IDisposable
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
        public interface IOnAdapterChangeListener : IJavaObject, IDisposable { void OnAdapterChanged(ViewPager viewPager, PagerAdapter oldAdapter, PagerAdapter newAdapter); }
        public interface IPageTransformer : IJavaObject, IDisposable { void TransformPage(View page, float position); }
        public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageScrollStateChanged(int state) { }
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
            public virtual void OnPageSelected(int position) { }
        }
        public class PageSelectedEventArgs : EventArgs { public PageSelectedEventArgs(int position) { Position = position; } public int Position { get; } }
        public class PageScrolledEventArgs : EventArgs { public PageScrolledEventArgs(int p, float o, int px) { Position = p; PositionOffset = o; PositionOffsetPixels = px; } public int Position { get; } public float PositionOffset { get; } public int PositionOffsetPixels { get; } }
        public class PageScrollStateChangedEventArgs : EventArgs { public PageScrollStateChangedEventArgs(int s) { State = s; } public int State { get; } }
        public class AdapterChangeEventArgs : EventArgs { public AdapterChangeEventArgs(PagerAdapter o, PagerAdapter n) { OldAdapter = o; NewAdapter = n; } public PagerAdapter OldAdapter { get; } public PagerAdapter NewAdapter { get; } }
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams() : base(MatchParent, MatchParent) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public bool IsDecor { get; set; }
            public GravityFlags Gravity { get; set; }
        }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams();
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
    }
}
