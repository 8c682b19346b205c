// Stand-in of the Android host (text views, edit texts, buttons, compound buttons) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        Java.Lang.ICharSequence formatted;
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        IOnEditorActionListener editorListener;
        TextPaint paint;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The text; setting it raises the text-changed events.</summary>
        public virtual string Text { get => text; set => SetTextCore(value ?? "", null); }
        public Java.Lang.ICharSequence TextFormatted { get => formatted ?? new Java.Lang.String(text); set => SetTextCore(value?.ToString() ?? "", value); }
        public IEditable EditableText => new Editable(this);
        public virtual int Length() => text.Length;

        /// <summary>
        /// Returns the text unchanged, so filters set on a plain TextView never run. Android's
        /// TextView applies its filters on every SetText; here only EditText overrides this.
        /// </summary>
        internal virtual string FilterText(string value) => value;
        void SetTextCore(string value, Java.Lang.ICharSequence spanned)
        {
            value = FilterText(value);
            var old = text;
            var before = new TextChangedEventArgs(new TextSeq(old), 0, old.Length, value.Length);
            foreach (var w in watchers.ToArray()) w.BeforeTextChanged(new TextSeq(old), 0, old.Length, value.Length);
            BeforeTextChanged?.Invoke(this, before);
            text = value;
            formatted = spanned;
            var changed = new TextChangedEventArgs(new TextSeq(value), 0, old.Length, value.Length);
            OnTextChanged(new TextSeq(value), 0, old.Length, value.Length);
            foreach (var w in watchers.ToArray()) w.OnTextChanged(new TextSeq(value), 0, old.Length, value.Length);
            TextChanged?.Invoke(this, changed);
            var ed = new Editable(this);
            foreach (var w in watchers.ToArray()) w.AfterTextChanged(ed);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(ed));
        }
        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        public void SetText(string value) => Text = value;
        public void SetText(Java.Lang.ICharSequence value) => TextFormatted = value;
        public void SetText(int resid) => Text = Resources.GetString(resid);
        /// <summary>
        /// The buffer type is ignored and the text stays a plain string. Android keeps a spannable
        /// or editable buffer when one is asked for.
        /// </summary>
        public void SetText(string value, BufferType type) => Text = value;
        public virtual void SetText(Java.Lang.ICharSequence value, BufferType type) => TextFormatted = value;
        public void SetText(char[] value, int start, int len) => Text = new string(value, start, len);
        /// <summary>
        /// Appending replaces the whole text, so watchers get start 0 and the full old and new
        /// lengths. Android reports only the appended range, starting at the old length.
        /// </summary>
        public void Append(string value) => Text = text + value;
        public void Append(Java.Lang.ICharSequence value) => Text = text + value;

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);
        public void SetOnEditorActionListener(IOnEditorActionListener l) => editorListener = l;

        /// <summary>The keyboard's action key (Done, Next, Search...): the editor-action listener and EditorAction handlers.</summary>
        public virtual void OnEditorAction([GeneratedEnum] ImeAction actionCode)
        {
            // When the listener declines, only EditorAction runs. Android's own default, such as
            // moving focus for Next or closing the keyboard for Done, is not done here.
            if (editorListener != null && editorListener.OnEditorAction(this, actionCode, null)) return;
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
        }

        public string Hint { get => HintFormatted?.ToString(); set => HintFormatted = value == null ? null : new Java.Lang.String(value); }
        public Java.Lang.ICharSequence HintFormatted { get; set; }
        public void SetHint(int resid) => Hint = Resources.GetString(resid);
        public string Error { get; set; }
        public void SetError(string error, Drawable icon) => Error = error;

        public Color CurrentTextColor { get; private set; } = Color.Black;
        public ColorStateList TextColors => ColorStateList.ValueOf(CurrentTextColor);
        public virtual void SetTextColor(Color color) => CurrentTextColor = color;
        public virtual void SetTextColor(ColorStateList colors) => CurrentTextColor = new Color(colors?.DefaultColor ?? 0);
        /// <summary>
        /// Hint, link and highlight colors are discarded, while Android keeps and draws them.
        /// </summary>
        public void SetHintTextColor(Color color) { }
        public void SetHintTextColor(ColorStateList colors) { }
        public void SetLinkTextColor(Color color) { }
        public void SetHighlightColor(Color color) { }
        public float TextSize { get; set; } = 14 * 3f;
        public void SetTextSize(float size) => TextSize = size * Resources.DisplayMetrics.ScaledDensity;
        public virtual void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
        public Typeface Typeface { get; set; }
        public virtual void SetTypeface(Typeface tf) => Typeface = tf;
        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
        /// <summary>
        /// Text appearance styles are ignored; Android applies their color, size and typeface.
        /// </summary>
        public void SetTextAppearance(int resId) { }
        public void SetTextAppearance(Context context, int resId) { }
        public GravityFlags Gravity { get; set; }
        public PaintFlags PaintFlags { get => Paint.Flags; set => Paint.Flags = value; }
        public TextPaint Paint => paint ??= new TextPaint();
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Android.Text.Method.IKeyListener KeyListener { get; set; }
        public InputTypes InputType { get; set; }
        public ImeAction ImeOptions { get; set; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public void SetEllipsize(TextUtils.TruncateAt where) => Ellipsize = where;
        public int MaxLines { get; private set; } = int.MaxValue;
        public virtual void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public void SetMinLines(int minLines) { }
        /// <summary>
        /// Only the maximum is set. Android also fixes the minimum, so the view is exactly that
        /// many lines tall.
        /// </summary>
        public void SetLines(int lines) => MaxLines = lines;
        public void SetSingleLine() => MaxLines = 1;
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
        public void SetMaxWidth(int maxPixels) { }
        public void SetMinWidth(int minPixels) { }
        public void SetMaxEms(int maxEms) { }
        public void SetEms(int ems) { }
        public void SetAllCaps(bool allCaps) { }
        public void SetLineSpacing(float add, float mult) { }
        public void SetIncludeFontPadding(bool includePad) { }
        public void SetHorizontallyScrolling(bool whether) { }
        public void SetTextIsSelectable(bool selectable) { }
        public void SetCursorVisible(bool visible) { }
        public bool LinksClickable { get; set; }
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        public virtual IInputFilter[] GetFilters() => filters;
        public virtual void SetFilters(IInputFilter[] value) => filters = value ?? new IInputFilter[0];
        internal IInputFilter[] filters = new IInputFilter[0];
        public int SelectionStart { get; protected set; }
        public int SelectionEnd { get; protected set; }
        /// <summary>A layout of the text: one line per 40 characters or line break.</summary>
        public Layout Layout => new Layout(text, MaxLines);
        public int LineCount => Layout.LineCount;
        /// <summary>
        /// A fixed 1.2 times the text size, so 42 gives 50. Android takes it from the font metrics
        /// and line spacing.
        /// </summary>
        public int LineHeight => (int)(TextSize * 1.2f);
        /// <summary>
        /// Compound drawables and CompoundDrawablePadding are not added here. In Android, the
        /// padding on a side includes that side's drawable.
        /// </summary>
        public int CompoundPaddingLeft => PaddingLeft;
        public int CompoundPaddingRight => PaddingRight;
        public int CompoundPaddingTop => PaddingTop;
        public int CompoundPaddingBottom => PaddingBottom;
        public int TotalPaddingLeft => PaddingLeft;
        public int TotalPaddingRight => PaddingRight;
        public Drawable[] GetCompoundDrawables() => compound;
        public Drawable[] GetCompoundDrawablesRelative() => compound;
        Drawable[] compound = new Drawable[4];
        Drawable D(int id) => id == 0 ? null : Resources.GetDrawable(id);
        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom) => compound = new[] { left, top, right, bottom };
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) => SetCompoundDrawables(left, top, right, bottom);
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) => SetCompoundDrawables(D(left), D(top), D(right), D(bottom));
        /// <summary>
        /// Start and end are always stored as left and right; Android swaps them in right-to-left
        /// layouts.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) => SetCompoundDrawables(start, top, end, bottom);
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom) => SetCompoundDrawables(D(start), D(top), D(end), D(bottom));
        public void SetCompoundDrawablesRelative(Drawable start, Drawable top, Drawable end, Drawable bottom) => SetCompoundDrawables(start, top, end, bottom);
        public int CompoundDrawablePadding { get; set; }
        public ColorStateList CompoundDrawableTintList { get; set; }
        public override string ToString() => base.ToString() + " \"" + text + "\"";

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
        public interface IOnEditorActionListener : IJavaObject, IDisposable { bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e); }
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        /// <summary>The editable text of a TextView: edits write back to the view.</summary>
        sealed class Editable : Java.Lang.Object, IEditable
        {
            readonly TextView owner;
            public Editable(TextView t) { owner = t; }
            string S => owner.text;
            public char CharAt(int index) => S[index];
            public int Length() => S.Length;
            public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end) => new TextSeq(S.Substring(start, end - start));
            public override string ToString() => S;
            public IEditable Append(Java.Lang.ICharSequence t) { owner.Text = S + t; return this; }
            public IEditable Append(string t) { owner.Text = S + t; return this; }
            public IEditable Append(char c) { owner.Text = S + c; return this; }
            /// <summary>
            /// Each edit rewrites the whole text through Text. Watchers see start 0 and full
            /// lengths instead of the edited range, and filters see the whole result instead of
            /// only the inserted part.
            /// </summary>
            public IEditable Delete(int st, int en) { owner.Text = S.Remove(st, en - st); return this; }
            public IEditable Insert(int where, Java.Lang.ICharSequence t) { owner.Text = S.Insert(where, t?.ToString() ?? ""); return this; }
            public IEditable Replace(int st, int en, Java.Lang.ICharSequence t) { owner.Text = S.Remove(st, en - st).Insert(st, t?.ToString() ?? ""); return this; }
            public void Clear() => owner.Text = "";
            public void ClearSpans() { }
            public IInputFilter[] GetFilters() => owner.filters;
            public void SetFilters(IInputFilter[] f) => owner.filters = f;
            public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; Clickable = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; Clickable = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Focusable = true; Clickable = true; }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        internal override string FilterText(string value)
        {
            foreach (var f in filters)
            {
                var r = f.FilterFormatted(new TextSeq(value), 0, value.Length, new SpannedString(""), 0, 0);
                if (r != null) value = r.ToString();
            }
            return value;
        }
        /// <summary>
        /// An index past the end is clamped to the length here, where Android throws
        /// IndexOutOfBoundsException. The two-argument overload does no check.
        /// </summary>
        public void SetSelection(int index) { SelectionStart = SelectionEnd = Math.Min(index, Length()); }
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
        public void SelectAll() { SelectionStart = 0; SelectionEnd = Length(); }
        public void ExtendSelection(int index) => SelectionEnd = index;
    }


    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public interface ICheckable : IJavaObject, IDisposable
    {
        bool Checked { get; set; }
        void Toggle();
    }

    public abstract class CompoundButton : Button, ICheckable
    {
        bool isChecked;
        bool broadcasting;
        IOnCheckedChangeListener listener;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (broadcasting) return;
                broadcasting = true;
                try
                {
                    listener?.OnCheckedChanged(this, value);
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    OnCheckedChanged(value);
                }
                finally { broadcasting = false; }
            }
        }
        internal virtual void OnCheckedChanged(bool value) { }
        public virtual void Toggle() => Checked = !Checked;
        /// <summary>A tap toggles, then the click handlers run.</summary>
        public override bool PerformClick() { Toggle(); return base.PerformClick() || true; }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => listener = l;
        /// <summary>
        /// The drawable is discarded and ButtonDrawable stays null, unlike Android.
        /// </summary>
        public virtual void SetButtonDrawable(Drawable drawable) { }
        public virtual void SetButtonDrawable(int resId) { }
        public Drawable ButtonDrawable => null;
        public ColorStateList ButtonTintList { get; set; }

        public interface IOnCheckedChangeListener : IJavaObject, IDisposable { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>A radio button is only checked by a tap, never unchecked.</summary>
        public override void Toggle() { if (!Checked) base.Toggle(); }
        internal override void OnCheckedChanged(bool value) => (Parent as RadioGroup)?.ChildChecked(this, value);
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string TextOn { get; set; }
        public string TextOff { get; set; }
        public bool ShowText { get; set; }
        public Drawable ThumbDrawable { get; set; }
        public Drawable TrackDrawable { get; set; }
        public ColorStateList ThumbTintList { get; set; }
        public ColorStateList TrackTintList { get; set; }
    }


    /// <summary>A char sequence over a string that is also a sequence of chars.</summary>
    public sealed class TextSeq : Java.Lang.Object, Java.Lang.ICharSequence, IEnumerable<char>
    {
        readonly string s;
        public TextSeq(string s) { this.s = s ?? ""; }
        public char CharAt(int index) => s[index];
        public int Length() => s.Length;
        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end) => new TextSeq(s.Substring(start, end - start));
        public override string ToString() => s;
        public IEnumerator<char> GetEnumerator() => s.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => s.GetEnumerator();
    }
}
