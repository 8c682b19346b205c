// Stand-in of the Android host (AndroidX AppCompat: activity with support action bar, toolbar, popup menu, compat widgets) for running the app without a device.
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

namespace AndroidX.Core.App
{
    public class ComponentActivity : Android.App.Activity
    {
        public ComponentActivity() { }
        protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        ActionBar actionBar;
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ActionBar SupportActionBar => actionBar;
        public virtual void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            if (actionBar != null) actionBar.Toolbar.OwnerActivity = null;
            actionBar = toolbar == null ? null : new ActionBar(toolbar, this);
            if (toolbar != null) toolbar.OwnerActivity = this;
            InvalidateOptionsMenu();
        }
        public MenuInflater SupportMenuInflater => MenuInflater;
        public void SupportInvalidateOptionsMenu() => InvalidateOptionsMenu();
        /// <summary>
        /// Goes back and returns true. AppCompat instead navigates to the declared parent activity
        /// and returns false when there is none.
        /// </summary>
        public virtual bool OnSupportNavigateUp() { OnBackPressed(); return true; }
        /// <summary>
        /// Always true, and no feature is applied. Android returns false for a feature it cannot
        /// grant and applies the ones it grants to the window.
        /// </summary>
        public bool SupportRequestWindowFeature(int featureId) => true;
    }


    /// <summary>The support action bar: a view of the toolbar the activity set.</summary>
    public class ActionBar : Java.Lang.Object
    {
        internal readonly AndroidX.AppCompat.Widget.Toolbar Toolbar;
        readonly AppCompatActivity owner;
        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar, AppCompatActivity owner) { Toolbar = toolbar; this.owner = owner; if (toolbar.Title == null && owner.Title != null) toolbar.Title = owner.Title; }
        public string Title { get => Toolbar.Title; set => Toolbar.Title = value; }
        public Java.Lang.ICharSequence TitleFormatted { get => Toolbar.TitleFormatted; set => Toolbar.TitleFormatted = value; }
        public string Subtitle { get => Toolbar.Subtitle; set => Toolbar.Subtitle = value; }
        public bool IsShowing => Toolbar.Visibility == ViewStates.Visible;
        public bool DisplayHomeAsUp { get; private set; }
        public float Elevation { get; set; }
        public Context ThemedContext => owner;
        public View CustomView { get; private set; }
        public void SetTitle(int resId) => Title = owner.Resources.GetString(resId);
        // the up arrow becomes the toolbar's navigation icon (a blank placeholder)
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { DisplayHomeAsUp = showHomeAsUp; if (showHomeAsUp) Toolbar.NavigationIcon ??= new Android.Graphics.Drawables.ResourceDrawable(0, "abc_ic_ab_back_material"); }
        public void SetDisplayShowHomeEnabled(bool showHome) { }
        public void SetDisplayShowTitleEnabled(bool showTitle) => Toolbar.ShowTitle = showTitle;
        public void SetDisplayShowCustomEnabled(bool showCustom) { }
        public void SetHomeButtonEnabled(bool enabled) { }
        /// <summary>
        /// Up indicators are ignored, so the navigation icon stays the placeholder; Android
        /// replaces it.
        /// </summary>
        public void SetHomeAsUpIndicator(int resId) { }
        public void SetHomeAsUpIndicator(Drawable indicator) { }
        public void SetBackgroundDrawable(Drawable d) { }
        public void SetCustomView(View view) => CustomView = view;
        public void SetCustomView(int resId) => CustomView = LayoutInflater.From(owner).Inflate(resId, null);
        public void Show() => Toolbar.Visibility = ViewStates.Visible;
        public void Hide() => Toolbar.Visibility = ViewStates.Gone;
    }

    public class AppCompatDialog : Android.App.Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
        public AppCompatDialog(Context context, int theme) : base(context, theme) { }
        protected AppCompatDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool SupportRequestWindowFeature(int featureId) => true;
    }

    public class AlertDialog : AppCompatDialog
    {
        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }
        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Always null; Android gives the list of a dialog built with items.
        /// </summary>
        public ListView ListView => null;
        public virtual void SetMessage(Java.Lang.ICharSequence message) => alertMessage = message?.ToString();
        public void SetMessage(string message) => SetMessage(message == null ? null : new Java.Lang.String(message));
        public void SetView(View view) => alertView = view;
        public void SetIcon(int resId) { }
        public void SetButton(int whichButton, string text, EventHandler<Android.Content.DialogClickEventArgs> handler) => alertButtons[(Android.Content.DialogButtonType)whichButton] = (text, handler, null);
        protected override void OnCreate(Bundle savedInstanceState) => BuildAlertContent();
        public Button GetButton(int whichButton) => AlertButton((Android.Content.DialogButtonType)whichButton);
    }

    public class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public AppCompatDialogFragment() { }
        protected AppCompatDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(RequireContext(), Theme);
    }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>A toolbar: title, navigation button and a menu (the activity's options menu when it is the support action bar).</summary>
    public class Toolbar : ViewGroup
    {
        Java.Lang.ICharSequence title;
        Menu ownMenu;
        IOnMenuItemClickListener menuListener;
        View.IOnClickListener navListener;
        internal AndroidX.AppCompat.App.AppCompatActivity OwnerActivity;
        public Toolbar(Context context) : base(context) { }
        /// <summary>
        /// Only the title attribute is read. Android also reads subtitle, navigation icon, logo and
        /// the other toolbar attributes, and the three-argument form here drops its style.
        /// </summary>
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { var t = attrs?.GetAttributeValue(Android.Content.Res.ResourceTable.AppNs.NamespaceName, "title"); if (t != null) Title = Android.Content.Res.ResourceTable.Resolve(t); }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Title { get => title?.ToString(); set => title = value == null ? null : new Java.Lang.String(value); }
        public Java.Lang.ICharSequence TitleFormatted { get => title; set => title = value; }
        public string Subtitle { get; set; }
        internal bool ShowTitle = true;
        public Drawable NavigationIcon { get; set; }
        public Drawable OverflowIcon { get; set; } = new Android.Graphics.Drawables.ResourceDrawable(0, "abc_ic_menu_overflow_material"); // the platform's default, a blank placeholder
        public Drawable Logo { get; set; }
        public string NavigationContentDescription { get; set; }
        public int ContentInsetStart { get; set; }
        public int ContentInsetStartWithNavigation { get; set; }
        public void SetTitle(int resId) => Title = Resources.GetString(resId);
        public void SetTitleTextColor(Android.Graphics.Color color) { }
        public void SetTitleTextAppearance(Context context, int resId) { }
        public void SetSubtitleTextColor(Android.Graphics.Color color) { }
        public void SetNavigationIcon(int resId) => NavigationIcon = resId == 0 ? null : Resources.GetDrawable(resId);
        public void SetNavigationIcon(Drawable icon) => NavigationIcon = icon;
        public void SetContentInsetsAbsolute(int contentInsetLeft, int contentInsetRight) { }
        public void SetContentInsetsRelative(int contentInsetStart, int contentInsetEnd) { }
        /// <summary>
        /// The logo is discarded and Logo stays unset; Android shows it.
        /// </summary>
        public void SetLogo(int resId) { }

        /// <summary>The menu: the activity's options menu when this is its support action bar, else the toolbar's own.</summary>
        public IMenu Menu => OwnerActivity != null && OwnerActivity.SupportActionBar?.Toolbar == this ? OwnerActivity.OptionsMenu : OwnMenu;
        Menu OwnMenu { get { if (ownMenu == null) { ownMenu = new Menu(Context); ownMenu.OnSelected = Select; } return ownMenu; } }
        bool Select(IMenuItem item)
        {
            if (menuListener != null && menuListener.OnMenuItemClick(item)) return true;
            if (MenuItemClick != null) { var e = new MenuItemClickEventArgs(true, item); MenuItemClick(this, e); return e.Handled; }
            return false;
        }
        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, OwnMenu);
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener listener) => menuListener = listener;
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        /// <summary>
        /// Nothing is shown or hidden. Android returns whether the overflow menu actually opened or
        /// closed.
        /// </summary>
        public bool ShowOverflowMenu() => true;
        public bool HideOverflowMenu() => true;
        /// <summary>Taps a menu item of this toolbar by id.</summary>
        public bool PerformMenuItem(int id)
        {
            var item = Menu.FindItem(id);
            if (item == null || !item.IsEnabled || !item.IsVisible) return false;
            if (item.ActionView != null) return item.ActionView.PerformClick(); // an item shown as its own view takes the tap there
            if (Menu == ownMenu) return ownMenu.PerformIdentifierAction(id);
            return OwnerActivity.PerformOptionsItemSelected(item);
        }

        public event EventHandler<NavigationClickEventArgs> NavigationClick { add => navList.Add(value); remove => navList.Remove(value); }
        public void SetNavigationOnClickListener(View.IOnClickListener listener) => navListener = listener;
        /// <summary>Taps the navigation (up/back) button: its handlers, or the activity's home item when this is the action bar.</summary>
        public void PerformNavigationClick()
        {
            if (navListener != null) { navListener.OnClick(this); return; }
            if (navList.Count > 0) { foreach (var h in navList.ToArray()) h(this, new NavigationClickEventArgs(this)); return; }
            if (OwnerActivity != null && OwnerActivity.SupportActionBar?.Toolbar == this)
                OwnerActivity.PerformOptionsItemSelected(new Android.Views.Menu(Context).Add(0, Android.Resource.Id.Home, 0, "home"));
        }
        readonly List<EventHandler<NavigationClickEventArgs>> navList = new List<EventHandler<NavigationClickEventArgs>>();

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            /// <summary>
            /// Gravity starts at zero here. Android's Toolbar.LayoutParams start aligned to start
            /// and centered vertically.
            /// </summary>
            public GravityFlags Gravity { get; set; }
        }
        public interface IOnMenuItemClickListener : IJavaObject, IDisposable { bool OnMenuItemClick(IMenuItem item); }
        public class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; } public bool Handled { get; set; } public IMenuItem Item { get; } }
        public class NavigationClickEventArgs : EventArgs { public NavigationClickEventArgs(View v) { View = v; } public View View { get; } }
    }

    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class AppCompatImageButton : ImageButton
    {
        public AppCompatImageButton(Context context) : base(context) { }
        public AppCompatImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AppCompatImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class AppCompatSpinner : Spinner
    {
        public AppCompatSpinner(Context context) : base(context) { }
        public AppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>A popup menu; the one showing is PopupMenu.Current (the device taps an item with PerformItem).</summary>
    public class PopupMenu : Java.Lang.Object
    {
        public static PopupMenu Current { get; private set; }
        internal static void ResetState() => Current = null;
        readonly Context context;
        readonly Menu menu;
        IOnMenuItemClickListener listener;
        public PopupMenu(Context context, View anchor) : this(context, anchor, 0) { }
        public PopupMenu(Context context, View anchor, int gravity) { this.context = context; Anchor = anchor; Gravity = gravity; menu = new Menu(context); menu.OnSelected = Select; }
        public View Anchor { get; }
        public int Gravity { get; set; }
        public IMenu Menu => menu;
        public MenuInflater MenuInflater => new MenuInflater(context);
        public bool IsShowing { get; private set; }
        public void Inflate(int menuRes) => MenuInflater.Inflate(menuRes, menu);
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener l) => listener = l;
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;
        /// <summary>
        /// Only records the popup as showing and nothing is drawn, while Android displays it at the
        /// anchor.
        /// </summary>
        public void Show() { IsShowing = true; Current = this; }
        public void Dismiss() { if (!IsShowing) return; IsShowing = false; if (Current == this) Current = null; DismissEvent?.Invoke(this, new DismissEventArgs(this)); }
        bool Select(IMenuItem item)
        {
            if (listener != null && listener.OnMenuItemClick(item)) return true;
            if (MenuItemClick != null) { var e = new MenuItemClickEventArgs(true, item); MenuItemClick(this, e); return e.Handled; }
            return false;
        }
        /// <summary>Taps the item with this id, then dismisses.</summary>
        public bool PerformItem(int itemId) { var r = menu.PerformIdentifierAction(itemId); Dismiss(); return r; }
        public interface IOnMenuItemClickListener : IJavaObject, IDisposable { bool OnMenuItemClick(IMenuItem item); }
        public class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; } public bool Handled { get; set; } public IMenuItem Item { get; } }
        public class DismissEventArgs : EventArgs { public DismissEventArgs(PopupMenu m) { Menu = m; } public PopupMenu Menu { get; } }
    }
}
