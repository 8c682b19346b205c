// Stand-in of the Android host (adapter views: list views and spinners make their item views from the adapter) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject, IDisposable
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }
    public interface IListAdapter : IAdapter { bool AreAllItemsEnabled(); bool IsEnabled(int position); }
    public interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }
    public interface IFilterable : IJavaObject, IDisposable { Filter Filter { get; } }
    public abstract class Filter : Java.Lang.Object { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in observers.ToArray()) o.OnInvalidated(); }
    }


    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        protected readonly List<object> items = new List<object>();
        readonly Context context;
        readonly int resource, textViewId;
        int dropDownResource;
        public ArrayAdapter(Context context, int textViewResourceId) { this.context = context; resource = textViewResourceId; }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) { this.context = context; this.resource = resource; textViewId = textViewResourceId; }
        public ArrayAdapter(Context context, int textViewResourceId, System.Collections.IList objects) : this(context, textViewResourceId) { foreach (var o in objects) items.Add(o); }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, System.Collections.IList objects) : this(context, resource, textViewResourceId) { foreach (var o in objects) items.Add(o); }
        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context Context => context;
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.FromValue(items[position]);
        public override long GetItemId(int position) => position;
        /// <summary>
        /// Filter is always null here. Android gives a filter that narrows the items by their text.
        /// </summary>
        public Filter Filter => null;
        public void SetDropDownViewResource(int resource) => dropDownResource = resource;
        /// <summary>
        /// The setting is ignored here: Add, Insert, Remove, Clear and Sort always notify
        /// observers. After SetNotifyOnChange(false), Android skips those notices until
        /// NotifyDataSetChanged is called.
        /// </summary>
        public void SetNotifyOnChange(bool notifyOnChange) { }
        protected void AddItem(object o) { items.Add(o); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
        public void Sort(System.Collections.IComparer comparer) { items.Sort((a, b) => comparer.Compare(a, b)); NotifyDataSetChanged(); }
        public override View GetView(int position, View convertView, ViewGroup parent) => Make(position, convertView, parent, resource);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Make(position, convertView, parent, dropDownResource != 0 ? dropDownResource : resource);
        View Make(int position, View convertView, ViewGroup parent, int res)
        {
            var v = convertView;
            if (v == null)
            {
                // Built-in item layouts, and a resource of 0, are not inflated here: a bare
                // TextView with id Text1 is made instead. Android inflates the layout resource.
                if (res == Android.Resource.Layout.SimpleListItem1 || res == Android.Resource.Layout.SimpleSpinnerItem || res == Android.Resource.Layout.SimpleSpinnerDropDownItem || res == Android.Resource.Layout.SimpleListItemSingleChoice || res == Android.Resource.Layout.SimpleDropDownItem1Line || res == 0)
                    v = new TextView(context ?? parent?.Context) { Id = Android.Resource.Id.Text1 };
                else v = LayoutInflater.From(context ?? parent?.Context).Inflate(res, parent, false);
            }
            var tv = textViewId != 0 ? v.FindViewById<TextView>(textViewId) : v as TextView ?? v.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (tv != null) tv.Text = items[position]?.ToString();
            return v;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : base(context, resource, textViewResourceId) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, (System.Collections.IList)objects.ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, (System.Collections.IList)objects.ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, (System.Collections.IList)objects.ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId, (System.Collections.IList)objects.ToList()) { }
        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public new T GetItem(int position) => (T)items[position];
        public int GetPosition(T item) => items.IndexOf(item);
        public void Add(T item) => AddItem(item);
        public void AddAll(ICollection<T> collection) { foreach (var i in collection) items.Add(i); NotifyDataSetChanged(); }
        public void AddAll(params T[] collection) { items.AddRange(collection.Cast<object>()); NotifyDataSetChanged(); }
        public void Insert(T item, int index) { items.Insert(index, item); NotifyDataSetChanged(); }
        public void Remove(T item) { items.Remove(item); NotifyDataSetChanged(); }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int InvalidPosition = -1;
        IOnItemClickListener clickListener;
        IOnItemSelectedListener selectListener;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        /// <summary>
        /// ItemLongClick is never raised in this stub. Android raises it when an item is
        /// long-pressed.
        /// </summary>
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public IOnItemClickListener OnItemClickListener { get => clickListener; set => clickListener = value; }
        public IOnItemSelectedListener OnItemSelectedListener { get => selectListener; set => selectListener = value; }
        public abstract IAdapter RawAdapter { get; }
        public int Count => RawAdapter?.Count ?? 0;
        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItem(SelectedItemPosition) : null;
        public long SelectedItemId => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItemId(SelectedItemPosition) : long.MinValue;
        public View EmptyView { get; set; }
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);
        public long GetItemIdAtPosition(int position) => RawAdapter?.GetItemId(position) ?? long.MinValue;
        public virtual int GetPositionForView(View view) { for (View v = view; v != null; v = v.Parent as View) if (v.Parent == this) return IndexOfChild(v); return InvalidPosition; }

        /// <summary>Taps item N: the item-click listener and ItemClick handlers.</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (clickListener != null) { clickListener.OnItemClick(this, view, position, id); handled = true; }
            if (ItemClick != null) { ItemClick(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
            return handled;
        }
        protected void RaiseSelected(View view, int position)
        {
            if (position < 0) { selectListener?.OnNothingSelected(this); NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this)); return; }
            selectListener?.OnItemSelected(this, view, position, RawAdapter.GetItemId(position));
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, RawAdapter.GetItemId(position)));
        }

        public interface IOnItemClickListener : IJavaObject, IDisposable { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemSelectedListener : IJavaObject, IDisposable { void OnItemSelected(AdapterView parent, View view, int position, long id); void OnNothingSelected(AdapterView parent); }
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public class ItemLongClickEventArgs : ItemClickEventArgs { public ItemLongClickEventArgs(AdapterView p, View v, int pos, long id) : base(p, v, pos, id) { } public bool Handled { get; set; } }
        public class ItemSelectedEventArgs : ItemClickEventArgs { public ItemSelectedEventArgs(AdapterView p, View v, int pos, long id) : base(p, v, pos, id) { } }
        public class NothingSelectedEventArgs : EventArgs { public NothingSelectedEventArgs(AdapterView p) { Parent = p; } public AdapterView Parent { get; } }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;
        readonly Observer observer;
        protected AdapterView(Context context) : base(context) { observer = new Observer(this); }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new Observer(this); }
        public virtual T Adapter
        {
            get => adapter;
            set { adapter?.UnregisterDataSetObserver(observer); adapter = value; adapter?.RegisterDataSetObserver(observer); Populate(); }
        }
        public override IAdapter RawAdapter => adapter;
        /// <summary>Makes the item views from the adapter (as children).</summary>
        protected abstract void Populate();
        sealed class Observer : DataSetObserver
        {
            readonly AdapterView<T> owner;
            public Observer(AdapterView<T> o) { owner = o; }
            public override void OnChanged() => owner.Populate();
            public override void OnInvalidated() => owner.Populate();
        }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool FastScrollEnabled { get; set; }
        public bool SmoothScrollbarEnabled { get; set; }
        public void SmoothScrollToPosition(int position) { }
        public void SetSelection(int position) => SelectedItemPosition = position;
        /// <summary>
        /// SmoothScrollToPosition and SetItemChecked do nothing here, and CheckedItemPosition just
        /// reports the selected position. Android keeps the checked state apart from the selection.
        /// </summary>
        public void SetItemChecked(int position, bool value) { }
        public int CheckedItemPosition => SelectedItemPosition;
        /// <summary>
        /// FirstVisiblePosition is always 0 and LastVisiblePosition is the last child, as if every
        /// item were on screen.
        /// </summary>
        public int FirstVisiblePosition => 0;
        public int LastVisiblePosition => ChildCount - 1;
        /// <summary>
        /// A view is made for every item at once, and convertView is always null, so nothing is
        /// recycled. Android makes views only for visible rows and reuses the ones scrolled off
        /// screen.
        /// </summary>
        protected override void Populate()
        {
            RemoveAllViews();
            var a = Adapter;
            if (a == null) return;
            for (int i = 0; i < a.Count; i++)
            {
                int pos = i;
                var v = a.GetView(i, null, this);
                if (v == null) continue;
                AddView(v);
            }
        }
        /// <summary>Taps item N.</summary>
        public bool TapItem(int position) => position >= 0 && position < ChildCount && PerformItemClick(GetChildAt(position), position, Adapter.GetItemId(position));
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public Android.Graphics.Drawables.Drawable Divider { get; set; }
        public int DividerHeight { get; set; }
        /// <summary>
        /// Header and footer views become ordinary children here, so they take item positions, and
        /// Populate's RemoveAllViews drops them. Android keeps them apart from the adapter's items.
        /// </summary>
        public void AddHeaderView(View v) => AddView(v, 0);
        public void AddFooterView(View v) => AddView(v);
    }


    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>Shows the selected item's view; selecting raises ItemSelected on the next UI-loop turn.</summary>
        public virtual void SetSelection(int position) => SetSelection(position, false);
        public virtual void SetSelection(int position, bool animate)
        {
            if (position == SelectedItemPosition) return;
            SelectedItemPosition = position;
            Populate();
            var view = GetChildAt(0);
            Looper.MainLooper.Post(() => RaiseSelected(view, position));
        }
        protected override void Populate()
        {
            RemoveAllViews();
            var a = Adapter;
            if (a == null || a.Count == 0) { SelectedItemPosition = InvalidPosition; return; }
            if (SelectedItemPosition < 0 || SelectedItemPosition >= a.Count)
            {
                SelectedItemPosition = 0;
                Looper.MainLooper.Post(() => RaiseSelected(GetChildAt(0), SelectedItemPosition));
            }
            var v = a.GetView(SelectedItemPosition, null, this);
            if (v != null) AddView(v);
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Prompt { get; set; }
        public int DropDownWidth { get; set; }
        public GravityFlags Gravity { get; set; }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        protected DataSetObserver() { }
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
