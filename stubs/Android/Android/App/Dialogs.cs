// Stand-in of the Android host (dialogs recorded so the device can show and answer them) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>Open dialogs (bottom to top). The device reads Current and answers it (PerformButton, Cancel, its views).</summary>
    public static class DialogHost
    {
        static readonly List<Dialog> open = new List<Dialog>();
        public static IReadOnlyList<Dialog> Open { get { lock (open) return open.ToList(); } }
        public static Dialog Current { get { lock (open) return open.LastOrDefault(); } }
        internal static void Add(Dialog d) { lock (open) { open.Remove(d); open.Add(d); } }
        internal static void Remove(Dialog d) { lock (open) open.Remove(d); }
        internal static void ResetState() { lock (open) open.Clear(); }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        readonly Context context;
        Window window;
        bool created;
        IDialogInterfaceOnCancelListener cancelListener;
        IDialogInterfaceOnDismissListener dismissListener;

        public Dialog(Context context) { this.context = context; }
        /// <summary>
        /// The theme resource id is ignored in this stub.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context) { }
        protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : this(context) { Cancelable = cancelable; this.cancelListener = cancelListener; }
        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context => context;
        public Window Window => window ??= new Window(context);
        public LayoutInflater LayoutInflater => new LayoutInflater(context);
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool CanceledOnTouchOutside { get; private set; } = true;
        public string Title { get; private set; }
        public Activity OwnerActivity { get; set; }
        public View CurrentFocus => Window.CurrentFocus;

        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;
        public event EventHandler ShowEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }

        internal void EnsureCreated() { if (created) return; created = true; OnCreate(null); }
        public void Create() => EnsureCreated();

        public virtual void Show()
        {
            if (IsShowing) return;
            EnsureCreated();
            OnStart();
            IsShowing = true;
            DialogHost.Add(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Hide does nothing here, and IsShowing stays true. On Android it hides the dialog's
        /// window without dismissing it.
        /// </summary>
        public virtual void Hide() { }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            DialogHost.Remove(this);
            OnStop();
            dismissListener?.OnDismiss(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Cancel()
        {
            cancelListener?.OnCancel(this);
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        public virtual void SetContentView(int layoutResID) { var c = Window.ContentParent; c.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, c, true); }
        public virtual void SetContentView(View view) { var c = Window.ContentParent; c.RemoveAllViews(); if (view.Parent is ViewGroup p) p.RemoveView(view); c.AddView(view); }
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => SetContentView(view);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
        public View FindViewById(int id) => Window.FindViewById(id);
        public virtual void SetTitle(Java.Lang.ICharSequence title) => Title = title?.ToString();
        public void SetTitle(string title) => SetTitle(title == null ? null : new Java.Lang.String(title));
        public virtual void SetTitle(int titleId) => SetTitle(context.Resources.GetString(titleId));
        public virtual void SetCancelable(bool flag) => Cancelable = flag;
        public virtual void SetCanceledOnTouchOutside(bool cancel) { CanceledOnTouchOutside = cancel; if (cancel) Cancelable = true; }
        public virtual void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => cancelListener = listener;
        public virtual void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;
        /// <summary>
        /// Both overloads always return true. On Android the result depends on whether the feature
        /// is supported, and the call must come before content is set.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;
        public bool RequestWindowFeature(WindowFeatures featureId) => true;
        /// <summary>A tap outside the dialog (cancels it when allowed).</summary>
        public void TouchOutside() { if (CanceledOnTouchOutside && Cancelable) Cancel(); }

        // alert content (AlertDialog): message, buttons, list items, custom view
        internal string alertMessage;
        internal View alertView;
        internal readonly Dictionary<DialogButtonType, (string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener)> alertButtons = new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>, IDialogInterfaceOnClickListener)>();
        readonly Dictionary<DialogButtonType, Button> buttonViews = new Dictionary<DialogButtonType, Button>();
        internal string[] alertItems;
        internal int alertChecked = -1;
        internal EventHandler<DialogClickEventArgs> itemsHandler;
        internal IDialogInterfaceOnClickListener itemsListener;
        /// <summary>The message text (alert dialogs).</summary>
        public string Message => alertMessage;
        /// <summary>Buttons that are set: type and text (alert dialogs).</summary>
        public IReadOnlyDictionary<DialogButtonType, string> ButtonTexts => alertButtons.ToDictionary(b => b.Key, b => b.Value.text);
        /// <summary>List items (SetItems / SetSingleChoiceItems), or null.</summary>
        public IReadOnlyList<string> Items => alertItems;
        public int CheckedItem => alertChecked;
        public View CustomView => alertView;

        internal void BuildAlertContent()
        {
            var root = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (alertView != null) { if (alertView.Parent is ViewGroup p) p.RemoveView(alertView); root.AddView(alertView); }
            foreach (var kv in alertButtons.OrderBy(b => b.Key == DialogButtonType.Positive ? 2 : b.Key == DialogButtonType.Negative ? 1 : 0))
            {
                var type = kv.Key;
                var b = new Button(Context) { Text = kv.Value.text, Id = type == DialogButtonType.Positive ? Android.Resource.Id.Button1 : type == DialogButtonType.Negative ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3 };
                b.Click += (s, e) => PerformButton(type);
                buttonViews[type] = b;
                root.AddView(b);
            }
            SetContentView(root);
        }
        internal Button AlertButton(DialogButtonType which) { EnsureCreated(); return buttonViews.TryGetValue(which, out var b) ? b : null; }

        /// <summary>Taps a button (Positive/Negative/Neutral): its handler is called and the dialog dismissed.</summary>
        public virtual bool PerformButton(DialogButtonType which)
        {
            if (!alertButtons.TryGetValue(which, out var b)) return false;
            b.handler?.Invoke(this, new DialogClickEventArgs((int)which));
            b.listener?.OnClick(this, (int)which);
            Dismiss();
            return true;
        }

        /// <summary>Taps list item N (SetItems / SetSingleChoiceItems).</summary>
        public bool PerformItem(int index)
        {
            if (alertItems == null || index < 0 || index >= alertItems.Length) return false;
            alertChecked = index;
            itemsHandler?.Invoke(this, new DialogClickEventArgs(index));
            itemsListener?.OnClick(this, index);
            if (alertButtons.Count == 0) Dismiss();
            return true;
        }
    }

    public enum PopBackStackFlags { None = 0, Inclusive = 1 }


    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }
        protected AlertDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener) { }
        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// This is always null here, even when items are set. On Android, a list dialog returns the
        /// ListView that shows its items.
        /// </summary>
        public ListView ListView => null;
        public virtual void SetMessage(Java.Lang.ICharSequence message) => alertMessage = message?.ToString();
        public void SetMessage(string message) => SetMessage(message == null ? null : new Java.Lang.String(message));
        public void SetView(View view) => alertView = view;
        public void SetView(View view, int l, int t, int r, int b) => SetView(view);
        /// <summary>
        /// Both SetIcon overloads ignore the icon.
        /// </summary>
        public void SetIcon(int resId) { }
        public void SetIcon(Android.Graphics.Drawables.Drawable icon) { }
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => alertButtons[(DialogButtonType)whichButton] = (text, handler, null);
        public void SetButton(DialogButtonType whichButton, string text, EventHandler<DialogClickEventArgs> handler) => alertButtons[whichButton] = (text, handler, null);
        public void SetButton(int whichButton, Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => alertButtons[(DialogButtonType)whichButton] = (text?.ToString(), null, listener);
        protected override void OnCreate(Bundle savedInstanceState) => BuildAlertContent();
        public Button GetButton(int whichButton) => AlertButton((DialogButtonType)whichButton);
        public Button GetButton(DialogButtonType whichButton) => AlertButton(whichButton);

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly int theme;
            string title, message;
            View view;
            bool cancelable = true;
            IDialogInterfaceOnCancelListener cancel;
            IDialogInterfaceOnDismissListener dismiss;
            readonly Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>, IDialogInterfaceOnClickListener)> buttons = new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>, IDialogInterfaceOnClickListener)>();
            string[] items; int checkedItem = -1; EventHandler<DialogClickEventArgs> itemsHandler; IDialogInterfaceOnClickListener itemsListener;

            public Builder(Context context) { this.context = context; }
            /// <summary>
            /// The stored theme is never used: Create builds the dialog with the context alone.
            /// </summary>
            public Builder(Context context, int themeResId) { this.context = context; theme = themeResId; }
            public Context Context => context;
            string S(int id) => context.Resources.GetString(id);
            public Builder SetTitle(string t) { title = t; return this; }
            public Builder SetTitle(Java.Lang.ICharSequence t) { title = t?.ToString(); return this; }
            public Builder SetTitle(int t) { title = S(t); return this; }
            public Builder SetMessage(string m) { message = m; return this; }
            public Builder SetMessage(Java.Lang.ICharSequence m) { message = m?.ToString(); return this; }
            public Builder SetMessage(int m) { message = S(m); return this; }
            public Builder SetView(View v) { view = v; return this; }
            public Builder SetView(int layoutResId) { view = LayoutInflater.From(context).Inflate(layoutResId, null); return this; }
            /// <summary>
            /// SetIcon and SetCustomTitle return the builder without keeping anything, so no icon
            /// or custom title view reaches the dialog.
            /// </summary>
            public Builder SetIcon(int iconId) => this;
            public Builder SetIcon(Android.Graphics.Drawables.Drawable icon) => this;
            public Builder SetCustomTitle(View customTitleView) => this;
            public Builder SetCancelable(bool c) { cancelable = c; return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener l) { cancel = l; return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { dismiss = l; return this; }
            Builder B(DialogButtonType t, string text, EventHandler<DialogClickEventArgs> h, IDialogInterfaceOnClickListener l) { buttons[t] = (text, h, l); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => B(DialogButtonType.Positive, text, handler, null);
            public Builder SetPositiveButton(int text, EventHandler<DialogClickEventArgs> handler) => B(DialogButtonType.Positive, S(text), handler, null);
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => B(DialogButtonType.Positive, text, null, listener);
            public Builder SetPositiveButton(Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => B(DialogButtonType.Positive, text?.ToString(), null, listener);
            public Builder SetPositiveButton(int text, IDialogInterfaceOnClickListener listener) => B(DialogButtonType.Positive, S(text), null, listener);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => B(DialogButtonType.Negative, text, handler, null);
            public Builder SetNegativeButton(int text, EventHandler<DialogClickEventArgs> handler) => B(DialogButtonType.Negative, S(text), handler, null);
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => B(DialogButtonType.Negative, text, null, listener);
            public Builder SetNegativeButton(Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => B(DialogButtonType.Negative, text?.ToString(), null, listener);
            public Builder SetNegativeButton(int text, IDialogInterfaceOnClickListener listener) => B(DialogButtonType.Negative, S(text), null, listener);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => B(DialogButtonType.Neutral, text, handler, null);
            public Builder SetNeutralButton(int text, EventHandler<DialogClickEventArgs> handler) => B(DialogButtonType.Neutral, S(text), handler, null);
            public Builder SetNeutralButton(string text, IDialogInterfaceOnClickListener listener) => B(DialogButtonType.Neutral, text, null, listener);
            public Builder SetNeutralButton(Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => B(DialogButtonType.Neutral, text?.ToString(), null, listener);
            public Builder SetItems(string[] its, EventHandler<DialogClickEventArgs> handler) { items = its; itemsHandler = handler; return this; }
            public Builder SetItems(Java.Lang.ICharSequence[] its, IDialogInterfaceOnClickListener listener) { items = its?.Select(i => i?.ToString()).ToArray(); itemsListener = listener; return this; }
            public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler) { items = context.Resources.GetStringArray(itemsId); itemsHandler = handler; return this; }
            public Builder SetSingleChoiceItems(string[] its, int chk, EventHandler<DialogClickEventArgs> handler) { items = its; checkedItem = chk; itemsHandler = handler; return this; }
            public Builder SetSingleChoiceItems(Java.Lang.ICharSequence[] its, int chk, IDialogInterfaceOnClickListener listener) { items = its?.Select(i => i?.ToString()).ToArray(); checkedItem = chk; itemsListener = listener; return this; }
            public Builder SetSingleChoiceItems(int itemsId, int chk, EventHandler<DialogClickEventArgs> handler) { items = context.Resources.GetStringArray(itemsId); checkedItem = chk; itemsHandler = handler; return this; }
            public Builder SetSingleChoiceItems(IListAdapter adapter, int chk, EventHandler<DialogClickEventArgs> handler) { items = Enumerable.Range(0, adapter.Count).Select(i => adapter.GetItem(i)?.ToString()).ToArray(); checkedItem = chk; itemsHandler = handler; return this; }

            public virtual AlertDialog Create()
            {
                var d = new BuiltAlertDialog(context);
                d.SetTitle(title);
                d.SetMessage(message);
                if (view != null) d.SetView(view);
                d.SetCancelable(cancelable);
                if (cancel != null) d.SetOnCancelListener(cancel);
                if (dismiss != null) d.SetOnDismissListener(dismiss);
                foreach (var b in buttons) d.alertButtons[b.Key] = b.Value;
                d.alertItems = items; d.alertChecked = checkedItem; d.itemsHandler = itemsHandler; d.itemsListener = itemsListener;
                return d;
            }
            public virtual AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }

        sealed class BuiltAlertDialog : AlertDialog { public BuiltAlertDialog(Context c) : base(c) { } }
    }

}
