// Stand-in of the Android host (Google Material components: tabs, bottom navigation, snackbar, bottom sheets, text fields, app bar) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Tabs
{
    /// <summary>Tabs are child views (one per tab) that select their tab when tapped; with a view pager the tabs follow its pages.</summary>
    public class TabLayout : global::Android.Widget.HorizontalScrollView
    {
        public const int ModeScrollable = 0, ModeFixed = 1, ModeAuto = 2, GravityFill = 0, GravityCenter = 1, GravityStart = 2;
        readonly List<Tab> tabs = new List<Tab>();
        readonly List<IOnTabSelectedListener> listeners = new List<IOnTabSelectedListener>();
        readonly LinearLayout strip;
        Tab selected;
        AndroidX.ViewPager.Widget.ViewPager pager;
        PagerListener pagerListener;
        ViewPagerOnTabSelectedListener pagerTabListener;

        public TabLayout(Context context) : base(context) { strip = new LinearLayout(context); AddView(strip); }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { strip = new LinearLayout(context); AddView(strip); }
        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { strip = new LinearLayout(Context); AddView(strip); }

        public int TabCount => tabs.Count;
        public int TabMode { get; set; } = ModeFixed;
        public int TabGravity { get; set; } = GravityFill;
        public int SelectedTabPosition => selected?.Position ?? -1;
        public bool TabIndicatorFullWidth { get; set; }
        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
        public Tab NewTab() => new Tab(this);
        public void AddTab(Tab tab) => AddTab(tab, tabs.Count == 0);
        public void AddTab(Tab tab, bool setSelected) => AddTab(tab, tabs.Count, setSelected);
        public void AddTab(Tab tab, int position, bool setSelected)
        {
            tabs.Insert(position, tab);
            strip.AddView(tab.View, position);
            Renumber();
            if (setSelected) SelectTab(tab);
        }
        public void RemoveTabAt(int position) { var t = tabs[position]; tabs.RemoveAt(position); strip.RemoveView(t.View); Renumber(); if (selected == t) selected = null; }
        public void RemoveAllTabs() { tabs.Clear(); strip.RemoveAllViews(); selected = null; }
        void Renumber() { for (int i = 0; i < tabs.Count; i++) tabs[i].Position = i; }
        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) { if (!listeners.Contains(listener)) listeners.Add(listener); }
        public void RemoveOnTabSelectedListener(IOnTabSelectedListener listener) => listeners.Remove(listener);
        public void ClearOnTabSelectedListeners() => listeners.Clear();
        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;
        public event EventHandler<TabReselectedEventArgs> TabReselected;
        /// <summary>
        /// Ripple, indicator color and height, text colors and scroll position are all ignored in
        /// this stub and change no view; in Material these setters restyle the tabs or move the
        /// indicator and scroll.
        /// </summary>
        public void SetTabRippleColorResource(int tabRippleColorResourceId) { }
        public void SetSelectedTabIndicatorColor(int color) { }
        public void SetSelectedTabIndicatorHeight(int height) { }
        public void SetTabTextColors(int normalColor, int selectedColor) { }
        public void SetScrollPosition(int position, float positionOffset, bool updateSelectedText) { }
        public void SelectTab(Tab tab)
        {
            var prev = selected;
            if (prev == tab)
            {
                if (tab != null) { foreach (var l in listeners.ToArray()) l.OnTabReselected(tab); TabReselected?.Invoke(this, new TabReselectedEventArgs(tab)); }
                return;
            }
            selected = tab;
            foreach (var t in tabs) t.View.Selected = t == tab;
            if (prev != null) { foreach (var l in listeners.ToArray()) l.OnTabUnselected(prev); TabUnselected?.Invoke(this, new TabUnselectedEventArgs(prev)); }
            if (tab != null) { foreach (var l in listeners.ToArray()) l.OnTabSelected(tab); TabSelected?.Invoke(this, new TabSelectedEventArgs(tab)); }
        }

        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager) => SetupWithViewPager(viewPager, true);
        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager, bool autoRefresh)
        {
            if (pager != null && pagerListener != null) pager.RemoveOnPageChangeListener(pagerListener);
            if (pagerTabListener != null) RemoveOnTabSelectedListener(pagerTabListener);
            if (pager != null) pager.AdapterChanged -= OnPagerAdapterChanged;
            pager = viewPager;
            if (viewPager == null) { RemoveAllTabs(); return; }
            if (autoRefresh) viewPager.AdapterChanged += OnPagerAdapterChanged; // a later adapter rebuilds the tabs too
            pagerListener = new PagerListener(this);
            viewPager.AddOnPageChangeListener(pagerListener);
            pagerTabListener = new ViewPagerOnTabSelectedListener(viewPager);
            AddOnTabSelectedListener(pagerTabListener);
            Populate();
            if (viewPager.Adapter != null) viewPager.Adapter.RegisterDataSetObserver(new Observer(this));
        }
        void OnPagerAdapterChanged(object sender, AndroidX.ViewPager.Widget.ViewPager.AdapterChangeEventArgs e)
        {
            if (e.NewAdapter != e.OldAdapter) e.NewAdapter?.RegisterDataSetObserver(new Observer(this));
            Populate();
        }
        void Populate()
        {
            RemoveAllTabs();
            var a = pager?.Adapter;
            if (a == null) return;
            for (int i = 0; i < a.Count; i++) AddTab(NewTab().SetText(a.GetPageTitleFormatted(i)), false);
            if (tabs.Count > 0) SelectTab(GetTabAt(Math.Min(pager.CurrentItem, tabs.Count - 1)));
        }
        sealed class Observer : global::Android.Database.DataSetObserver { readonly TabLayout t; public Observer(TabLayout t) { this.t = t; } public override void OnChanged() => t.Populate(); }
        sealed class PagerListener : AndroidX.ViewPager.Widget.ViewPager.SimpleOnPageChangeListener
        {
            readonly TabLayout t; public PagerListener(TabLayout t) { this.t = t; }
            public override void OnPageSelected(int position) { var tab = t.GetTabAt(position); if (tab != null && t.selected != tab) t.SelectTab(tab); }
        }

        public interface IOnTabSelectedListener : IJavaObject, IDisposable
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }

        public class ViewPagerOnTabSelectedListener : Java.Lang.Object, IOnTabSelectedListener
        {
            readonly AndroidX.ViewPager.Widget.ViewPager viewPager;
            public ViewPagerOnTabSelectedListener(AndroidX.ViewPager.Widget.ViewPager viewPager) { this.viewPager = viewPager; }
            protected ViewPagerOnTabSelectedListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual void OnTabSelected(Tab tab) => viewPager?.SetCurrentItem(tab.Position, true);
            public virtual void OnTabUnselected(Tab tab) { }
            public virtual void OnTabReselected(Tab tab) { }
        }

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;
            internal readonly TabView View;
            internal Tab(TabLayout parent) { this.parent = parent; View = new TabView(parent.Context, this); }
            public int Position { get; internal set; } = -1;
            public Java.Lang.ICharSequence TextFormatted { get; private set; }
            public string Text { get => TextFormatted?.ToString(); set => SetText(value); }
            public Drawable Icon { get; private set; }
            public global::Android.Views.View CustomView { get; private set; }
            public Java.Lang.Object Tag { get; set; }
            public bool IsSelected => parent.selected == this;
            public Tab SetText(Java.Lang.ICharSequence text) { TextFormatted = text; View.Refresh(); return this; }
            public Tab SetText(string text) => SetText(text == null ? null : new Java.Lang.String(text));
            public Tab SetText(int resId) => SetText(parent.Resources.GetString(resId));
            /// <summary>
            /// The icon is only stored in this stub and is never shown, because the tab view holds
            /// just text or a custom view; Material draws the icon in the tab.
            /// </summary>
            public Tab SetIcon(Drawable icon) { Icon = icon; return this; }
            public Tab SetIcon(int resId) { Icon = resId == 0 ? null : parent.Resources.GetDrawable(resId); return this; }
            public Tab SetCustomView(global::Android.Views.View view) { CustomView = view; View.Refresh(); return this; }
            public Tab SetCustomView(int layoutResId) => SetCustomView(LayoutInflater.From(parent.Context).Inflate(layoutResId, View, false));
            public Tab SetTag(Java.Lang.Object tag) { Tag = tag; return this; }
            /// <summary>
            /// The description is ignored and the tab is returned unchanged; Material sets it as
            /// the content description of the tab's view.
            /// </summary>
            public Tab SetContentDescription(string d) => this;
            public void Select() => parent.SelectTab(this);
        }

        /// <summary>The view of a tab: its custom view, or a text view with its text; a tap selects the tab.</summary>
        public class TabView : LinearLayout
        {
            readonly Tab tab;
            readonly TextView text;
            internal TabView(Context c, Tab tab) : base(c) { this.tab = tab; Clickable = true; text = new TextView(c); AddView(text); Click += (s, e) => tab.Select(); }
            internal void Refresh()
            {
                if (tab.CustomView != null) { RemoveAllViews(); if (tab.CustomView.Parent is ViewGroup p) p.RemoveView(tab.CustomView); AddView(tab.CustomView); }
                else text.Text = tab.Text ?? "";
            }
        }
        public class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs(Tab t) { Tab = t; } public Tab Tab { get; } }
        public class TabUnselectedEventArgs : EventArgs { public TabUnselectedEventArgs(Tab t) { Tab = t; } public Tab Tab { get; } }
        public class TabReselectedEventArgs : EventArgs { public TabReselectedEventArgs(Tab t) { Tab = t; } public Tab Tab { get; } }
    }
}

namespace Google.Android.Material.Navigation
{
    /// <summary>A bottom bar: its menu (app:menu) becomes item views (ids of the menu items) whose tap selects the item.</summary>
    public class NavigationBarView : FrameLayout
    {
        readonly global::Android.Views.Menu menu;
        IOnItemSelectedListener selectedListener;
        IOnItemReselectedListener reselectedListener;
        internal readonly global::Google.Android.Material.BottomNavigation.BottomNavigationMenuView MenuView;
        public NavigationBarView(Context context) : this(context, null) { }
        public NavigationBarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            menu = new global::Android.Views.Menu(context);
            MenuView = new global::Google.Android.Material.BottomNavigation.BottomNavigationMenuView(context);
            AddView(MenuView);
            var (k, n) = global::Android.Content.Res.ResourceTable.ParseRef(attrs?.GetAttributeValue(global::Android.Content.Res.ResourceTable.AppNs.NamespaceName, "menu"));
            if (k != null) { var id = global::Android.Content.Res.ResourceTable.GetId(k, n); if (id != 0) InflateMenu(id); }
        }
        protected NavigationBarView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public IMenu Menu => menu;
        public int SelectedItemId { get => selectedId; set { var item = menu.FindItem(value); if (item != null) Tap(item); } }
        int selectedId;
        public int LabelVisibilityMode { get; set; }
        public int MaxItemCount => 5;
        public global::Android.Content.Res.ColorStateList ItemIconTintList { get; set; }
        public global::Android.Content.Res.ColorStateList ItemTextColor { get; set; }
        public void InflateMenu(int resId)
        {
            new MenuInflater(Context).Inflate(resId, menu);
            MenuView.RemoveAllViews();
            for (int i = 0; i < menu.Size(); i++)
            {
                var item = menu.GetItem(i);
                var v = new global::Google.Android.Material.BottomNavigation.BottomNavigationItemView(Context) { Id = item.ItemId };
                v.Click += (s, e) => Tap(item);
                MenuView.AddView(v);
            }
            if (menu.Size() > 0) { selectedId = menu.GetItem(0).ItemId; menu.GetItem(0).SetChecked(true); }
        }
        void Tap(IMenuItem item)
        {
            if (item.ItemId == selectedId && reselectedListener != null) { reselectedListener.OnNavigationItemReselected(item); return; }
            if (selectedListener == null || selectedListener.OnNavigationItemSelected(item))
            {
                selectedId = item.ItemId;
                for (int i = 0; i < menu.Size(); i++) menu.GetItem(i).SetChecked(menu.GetItem(i) == item);
            }
        }
        public void SetOnItemSelectedListener(IOnItemSelectedListener listener) => selectedListener = listener;
        public void SetOnItemReselectedListener(IOnItemReselectedListener listener) => reselectedListener = listener;
        /// <summary>
        /// Each call makes a new badge that is not attached to the item, and RemoveBadge does
        /// nothing; Material returns the item's existing badge if there is one and shows it on the
        /// item.
        /// </summary>
        public BadgeDrawable GetOrCreateBadge(int menuItemId) => new BadgeDrawable();
        public void RemoveBadge(int menuItemId) { }
        public interface IOnItemSelectedListener : IJavaObject, IDisposable { bool OnNavigationItemSelected(IMenuItem item); }
        public interface IOnItemReselectedListener : IJavaObject, IDisposable { void OnNavigationItemReselected(IMenuItem item); }
    }
    public class BadgeDrawable : Drawable { public int Number { get; set; } public bool Visible { get; set; } public void ClearNumber() => Number = 0; }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : Google.Android.Material.Navigation.NavigationBarView
    {
        public BottomNavigationView(Context context) : base(context) { }
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public BottomNavigationView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected BottomNavigationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool ItemHorizontalTranslationEnabled { get; set; }
    }
    public class BottomNavigationMenuView : FrameLayout
    {
        public BottomNavigationMenuView(Context context) : base(context) { }
        public BottomNavigationMenuView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
    public class BottomNavigationItemView : FrameLayout
    {
        public BottomNavigationItemView(Context context) : base(context) { Clickable = true; }
        public BottomNavigationItemView(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
    }
    public static class LabelVisibilityMode
    {
        public const int LabelVisibilityAuto = -1, LabelVisibilitySelected = 0, LabelVisibilityLabeled = 1, LabelVisibilityUnlabeled = 2;
    }
}

namespace Google.Android.Material.Snackbar
{
    /// <summary>A snackbar; the one showing is Snackbar.Current and all shown ones are in Snackbar.Shown (the device taps the action with PerformAction).</summary>
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2, LengthShort = -1, LengthLong = 0;
        static readonly List<Snackbar> shown = new List<Snackbar>();
        public static IReadOnlyList<Snackbar> Shown { get { lock (shown) return shown.ToList(); } }
        public static Snackbar Current { get; private set; }
        internal static void ResetState() { lock (shown) shown.Clear(); Current = null; }
        Action<global::Android.Views.View> action;
        global::Android.Views.View.IOnClickListener actionListener;
        readonly global::Android.Views.View anchor;
        Snackbar(global::Android.Views.View view, string text, int duration) { anchor = view; Text = text; Duration = duration; }
        public string Text { get; private set; }
        public string ActionText { get; private set; }
        public int Duration { get; set; }
        public bool IsShown => Current == this;
        public global::Android.Views.View View => anchor;
        public static Snackbar Make(global::Android.Views.View view, string text, int duration)
        {
            if (view == null) throw new Java.Lang.IllegalArgumentException("No suitable parent found from the given view. Please provide a valid view.");
            return new Snackbar(view, text, duration);
        }
        public static Snackbar Make(global::Android.Views.View view, Java.Lang.ICharSequence text, int duration) => Make(view, text?.ToString(), duration);
        public static Snackbar Make(global::Android.Views.View view, int resId, int duration) => Make(view, view.Resources.GetString(resId), duration);
        public Snackbar SetText(string text) { Text = text; return this; }
        public Snackbar SetAction(string text, Action<global::Android.Views.View> clickHandler) { ActionText = text; action = clickHandler; return this; }
        public Snackbar SetAction(Java.Lang.ICharSequence text, global::Android.Views.View.IOnClickListener listener) { ActionText = text?.ToString(); actionListener = listener; return this; }
        public Snackbar SetAction(int resId, Action<global::Android.Views.View> clickHandler) => SetAction(anchor.Resources.GetString(resId), clickHandler);
        /// <summary>
        /// Colors, tint and anchor view are ignored in this stub; Material applies the colors to
        /// the snackbar's view and places the snackbar above the anchor view.
        /// </summary>
        public Snackbar SetActionTextColor(global::Android.Graphics.Color color) => this;
        public Snackbar SetTextColor(global::Android.Graphics.Color color) => this;
        public Snackbar SetBackgroundTint(int color) => this;
        public Snackbar SetAnchorView(global::Android.Views.View anchorView) => this;
        /// <summary>
        /// Show makes this snackbar current at once, and it stays until it is dismissed whatever
        /// Duration says; Material queues it behind any snackbar already showing and hides short
        /// and long ones when their time is up.
        /// </summary>
        public void Show() { lock (shown) shown.Add(this); Current = this; }
        public void Dismiss() { if (Current == this) Current = null; }
        /// <summary>Taps the action button: its handler, then the snackbar closes.</summary>
        public bool PerformAction()
        {
            if (action == null && actionListener == null) return false;
            Dismiss();
            action?.Invoke(anchor);
            actionListener?.OnClick(anchor);
            return true;
        }
    }
}

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialog : AndroidX.AppCompat.App.AppCompatDialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
        public BottomSheetDialog(Context context, int theme) : base(context, theme) { }
        public BottomSheetBehavior Behavior { get; } = new BottomSheetBehavior();
        public bool DismissWithAnimation { get; set; }
    }

    public class BottomSheetDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        public BottomSheetDialogFragment() { }
        protected BottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(RequireContext(), Theme);
    }

    public class BottomSheetBehavior : AndroidX.CoordinatorLayout.Widget.CoordinatorLayout.Behavior
    {
        public const int StateExpanded = 3, StateCollapsed = 4, StateHidden = 5, StateHalfExpanded = 6, StateDragging = 1, StateSettling = 2;
        /// <summary>
        /// In this stub any state can be set and nothing moves; Material animates the sheet to the
        /// new state and throws for the dragging or settling state.
        /// </summary>
        public int State { get; set; } = StateCollapsed;
        public int PeekHeight { get; set; }
        public bool Hideable { get; set; }
        public bool SkipCollapsed { get; set; }
        /// <summary>
        /// Returns a new behavior that is not linked to the view; Material returns the
        /// BottomSheetBehavior set in the view's CoordinatorLayout layout params and throws if
        /// there is none.
        /// </summary>
        public static BottomSheetBehavior From(global::Android.Views.View view) => new BottomSheetBehavior();
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { Orientation = global::Android.Widget.Orientation.Vertical; }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = global::Android.Widget.Orientation.Vertical; }
        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        string error;
        public string Error { get => error; set { error = value; if (!string.IsNullOrEmpty(value)) ErrorEnabled = true; } }
        public Java.Lang.ICharSequence ErrorFormatted { get => error == null ? null : new Java.Lang.String(error); set => Error = value?.ToString(); }
        public bool ErrorEnabled { get; set; }
        public string Hint { get; set; }
        public Java.Lang.ICharSequence HintFormatted { get => Hint == null ? null : new Java.Lang.String(Hint); set => Hint = value?.ToString(); }
        public bool HintEnabled { get; set; } = true;
        public bool HintAnimationEnabled { get; set; } = true;
        public string HelperText { get; set; }
        public bool HelperTextEnabled { get; set; }
        public bool CounterEnabled { get; set; }
        public int CounterMaxLength { get; set; }
        public bool PasswordVisibilityToggleEnabled { get; set; }
        public int EndIconMode { get; set; }
        public int BoxStrokeColor { get; set; }
        public EditText EditText => Find(this);
        static EditText Find(ViewGroup g) { foreach (var c in g.Children) { if (c is EditText e) return e; if (c is ViewGroup cg && Find(cg) is EditText f) return f; } return null; }
        /// <summary>
        /// The end icon listener and the error and hint text appearances are ignored in this stub;
        /// Material attaches the listener to the end icon and restyles those texts.
        /// </summary>
        public void SetEndIconOnClickListener(global::Android.Views.View.IOnClickListener listener) { }
        public void SetErrorTextAppearance(int resId) { }
        public void SetHintTextAppearance(int resId) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LinearLayout.LayoutParams(Context, attrs);
    }

    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Google.Android.Material.AppBar
{
    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { Orientation = global::Android.Widget.Orientation.Vertical; }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = global::Android.Widget.Orientation.Vertical; }
        protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool Expanded { get; private set; } = true;
        public void SetExpanded(bool expanded) => Expanded = expanded;
        public void SetExpanded(bool expanded, bool animate) => Expanded = expanded;
        /// <summary>
        /// The range is fixed at zero here, and offset listeners are never stored or called;
        /// Material sums the scroll ranges of the children that have scroll flags and calls the
        /// listeners as the bar moves.
        /// </summary>
        public int TotalScrollRange => 0;
        public void AddOnOffsetChangedListener(IOnOffsetChangedListener listener) { }
        public void RemoveOnOffsetChangedListener(IOnOffsetChangedListener listener) { }
        public interface IOnOffsetChangedListener : IJavaObject, IDisposable { void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset); }
    }
}

namespace Google.Android.Material.Internal
{
    public class CheckableImageButton : AndroidX.AppCompat.Widget.AppCompatImageButton, ICheckable
    {
        bool isChecked;
        public CheckableImageButton(Context context) : base(context) { }
        public CheckableImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CheckableImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool Checkable { get; set; } = true;
        public bool Checked { get => isChecked; set { if (Checkable) isChecked = value; } }
        public void Toggle() => Checked = !Checked;
        public void SetCheckable(bool checkable) => Checkable = checkable;
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }
    }
}



