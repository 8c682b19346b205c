// Stand-in of the Android host (text: spannables keep their spans, layouts count lines, html becomes plain text) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Runtime;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount) { Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public interface ITextWatcher : IJavaObject, IDisposable
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public interface ISpanned : Java.Lang.ICharSequence { }
    public interface ISpannable : ISpanned { void SetSpan(Java.Lang.Object what, int start, int end, [GeneratedEnum] SpanTypes flags); }

    public interface IEditable : ISpannable
    {
        IEditable Append(Java.Lang.ICharSequence text);
        IEditable Append(string text);
        IEditable Append(char text);
        IEditable Delete(int st, int en);
        IEditable Insert(int where, Java.Lang.ICharSequence text);
        IEditable Replace(int st, int en, Java.Lang.ICharSequence text);
        void Clear();
        void ClearSpans();
        IInputFilter[] GetFilters();
        void SetFilters(IInputFilter[] filters);
    }

    public interface IInputFilter : IJavaObject, IDisposable
    {
        Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    /// <summary>Keeps at most Max characters.</summary>
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
        public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            int keep = Max - (dest.Length() - (dend - dstart));
            if (keep <= 0) return new SpannedString("");
            if (keep >= end - start) return null;
            // Unlike Android's LengthFilter, this stub does not step back when the cut would split
            // a surrogate pair.
            return source.SubSequenceFormatted(start, start + keep);
        }
    }

    /// <summary>
    /// PointMark is 18 and MarkPoint is 33 here, while on Android they are 33 and 18.
    /// </summary>
    [Flags]
    public enum SpanTypes { ExclusiveExclusive = 33, ExclusiveInclusive = 34, InclusiveExclusive = 17, InclusiveInclusive = 18, Paragraph = 51, Composing = 256, PointMark = 18, MarkPoint = 33 }

    /// <summary>A span set on a range of text.</summary>
    public sealed class Span
    {
        internal Span(Java.Lang.Object what, int start, int end, SpanTypes flags) { What = what; Start = start; End = end; Flags = flags; }
        public Java.Lang.Object What { get; }
        public int Start { get; }
        public int End { get; }
        public SpanTypes Flags { get; }
    }

    public abstract class SpannableBase : Java.Lang.Object, ISpannable, IEnumerable<char>
    {
        protected string text;
        protected readonly List<Span> spans = new List<Span>();
        protected SpannableBase(string s) { text = s ?? ""; }
        protected SpannableBase(Java.Lang.ICharSequence s) { text = s?.ToString() ?? ""; if (s is SpannableBase b) spans.AddRange(b.spans); }
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        /// <summary>
        /// This stub drops the spans, unlike Android's SubSequence on a spannable, which copies the
        /// spans that fall inside the range.
        /// </summary>
        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end) => new SpannedString(text.Substring(start, end - start));
        public override string ToString() => text;
        /// <summary>The spans set on the text (e.g. ClickableSpan the device can tap).</summary>
        public IReadOnlyList<Span> Spans => spans;
        public virtual void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > text.Length || start > end) throw new Java.Lang.IndexOutOfBoundsException($"setSpan ({start} ... {end}) ends beyond length {text.Length}");
            spans.RemoveAll(s => s.What == what);
            spans.Add(new Span(what, start, end, flags));
        }
        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => s.What == what);
        public int GetSpanStart(Java.Lang.Object tag) => spans.FirstOrDefault(s => s.What == tag)?.Start ?? -1;
        public int GetSpanEnd(Java.Lang.Object tag) => spans.FirstOrDefault(s => s.What == tag)?.End ?? -1;
        public Java.Lang.Object[] GetSpans(int start, int end, Type type) => spans.Where(s => s.Start < end && s.End > start && (type == null || type.IsInstanceOfType(s.What))).Select(s => s.What).ToArray();
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => text.GetEnumerator();
    }

    public class SpannedString : SpannableBase
    {
        public SpannedString(string source) : base(source) { }
        public SpannedString(Java.Lang.ICharSequence source) : base(source) { }
        public override void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => throw new Java.Lang.RuntimeException("SpannedString is immutable");
    }

    public class SpannableString : SpannableBase
    {
        public SpannableString(string source) : base(source) { }
        public SpannableString(Java.Lang.ICharSequence source) : base(source) { }
        public static SpannableString ValueOf(Java.Lang.ICharSequence source) => new SpannableString(source);
    }

    public class SpannableStringBuilder : SpannableBase, IEditable
    {
        IInputFilter[] filters = new IInputFilter[0];
        public SpannableStringBuilder() : base("") { }
        public SpannableStringBuilder(string text) : base(text) { }
        public SpannableStringBuilder(Java.Lang.ICharSequence text) : base(text) { }
        public SpannableStringBuilder Append(string t) { text += t; return this; }
        public SpannableStringBuilder Append(Java.Lang.ICharSequence t)
        {
            int at = text.Length;
            text += t?.ToString();
            if (t is SpannableBase b) foreach (var s in b.Spans) spans.Add(new Span(s.What, s.Start + at, s.End + at, s.Flags));
            return this;
        }
        public SpannableStringBuilder Append(char c) { text += c; return this; }
        public SpannableStringBuilder Append(Java.Lang.ICharSequence t, Java.Lang.Object what, SpanTypes flags) { int at = text.Length; Append(t); SetSpan(what, at, text.Length, flags); return this; }
        public SpannableStringBuilder Append(string t, Java.Lang.Object what, SpanTypes flags) { int at = text.Length; Append(t); SetSpan(what, at, text.Length, flags); return this; }
        IEditable IEditable.Append(Java.Lang.ICharSequence t) => Append(t);
        IEditable IEditable.Append(string t) => Append(t);
        IEditable IEditable.Append(char c) => Append(c);
        /// <summary>
        /// Delete, Insert and Replace leave the recorded span positions unchanged here, whereas
        /// Android shifts or trims them. Filters set through SetFilters are stored but never
        /// applied to edits, unlike Android.
        /// </summary>
        public IEditable Delete(int st, int en) { text = text.Remove(st, en - st); return this; }
        public IEditable Insert(int where, Java.Lang.ICharSequence t) { text = text.Insert(where, t?.ToString() ?? ""); return this; }
        public IEditable Insert(int where, string t) { text = text.Insert(where, t ?? ""); return this; }
        public IEditable Replace(int st, int en, Java.Lang.ICharSequence t) { text = text.Remove(st, en - st).Insert(st, t?.ToString() ?? ""); return this; }
        public IEditable Replace(int st, int en, string t) { text = text.Remove(st, en - st).Insert(st, t ?? ""); return this; }
        public void Clear() { text = ""; spans.Clear(); }
        public void ClearSpans() => spans.Clear();
        public IInputFilter[] GetFilters() => filters;
        public void SetFilters(IInputFilter[] f) => filters = f ?? new IInputFilter[0];
    }

    /// <summary>Line layout of a text: one line per line break or per 40 characters, up to maxLines.</summary>
    public class Layout : Java.Lang.Object
    {
        readonly List<string> lines = new List<string>();
        readonly int ellipsized;
        internal Layout(string text, int maxLines)
        {
            foreach (var para in (text ?? "").Split('\n'))
            {
                var p = para;
                do { lines.Add(p.Length > 40 ? p.Substring(0, 40) : p); p = p.Length > 40 ? p.Substring(40) : ""; } while (p.Length > 0);
            }
            if (lines.Count > maxLines) { ellipsized = lines.Skip(maxLines).Sum(l => l.Length); lines.RemoveRange(maxLines, lines.Count - maxLines); }
        }
        public int LineCount => lines.Count;
        public int GetEllipsisCount(int line) => line == lines.Count - 1 ? ellipsized : 0;
        public float GetLineWidth(int line) => line >= 0 && line < lines.Count ? lines[line].Length * 14 * 3f * 0.55f : 0;
        /// <summary>
        /// Line breaks are removed by the split in the constructor, so these offsets fall short of
        /// Android's by one for each earlier break.
        /// </summary>
        public int GetLineStart(int line) => lines.Take(line).Sum(l => l.Length);
        public int GetLineEnd(int line) => lines.Take(line + 1).Sum(l => l.Length);
        public int Width => (int)(lines.Count == 0 ? 0 : lines.Max(l => l.Length) * 14 * 3f * 0.55f);
        public int Height => lines.Count * 50;
        public int GetLineForOffset(int offset) { int n = 0; for (int i = 0; i < lines.Count; i++) { n += lines[i].Length; if (offset < n) return i; } return Math.Max(0, lines.Count - 1); }
    }

    public class TextPaint : Paint
    {
        public TextPaint() { }
        public TextPaint(PaintFlags flags) : base(flags) { }
        public TextPaint(Paint p) : base(p) { }
        public int LinkColor { get; set; }
        public int BgColor { get; set; }
        /// <summary>
        /// The default here is 3, while Android's TextPaint starts with a density of 1.
        /// </summary>
        public float Density { get; set; } = 3f;
        public new float Ascent() => base.Ascent();
        public new float Descent() => base.Descent();
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
        public static bool IsEmpty(Java.Lang.ICharSequence str) => str == null || str.Length() == 0;
        public static string Join(string delimiter, IEnumerable<object> tokens) => string.Join(delimiter, tokens);
        public static Java.Lang.ICharSequence ConcatFormatted(params Java.Lang.ICharSequence[] text)
        {
            var b = new SpannableStringBuilder();
            foreach (var t in text) b.Append(t);
            return text.Any(t => t is ISpanned) ? new SpannedString(b) : new Java.Lang.String(b.ToString()); // as on Android: spanned pieces give a SpannedString
        }
        /// <summary>
        /// This stub always cuts at the end, ignoring where. It sizes every character as the width
        /// of "x", unlike Android, which measures the actual text.
        /// </summary>
        public static Java.Lang.ICharSequence Ellipsize(Java.Lang.ICharSequence text, TextPaint p, float avail, TruncateAt where)
        {
            var s = text?.ToString() ?? "";
            int fit = (int)(avail / Math.Max(1f, p.MeasureText("x")));
            if (s.Length <= fit) return text;
            return new SpannedString(fit <= 1 ? "…" : s.Substring(0, fit - 1) + "…");
        }
        public static string Ellipsize(string text, TextPaint p, float avail, TruncateAt where) => Ellipsize(text == null ? null : new SpannedString(text), p, avail, where)?.ToString();
        public static string HtmlEncode(string s) => WebUtility.HtmlEncode(s);
        public sealed class TruncateAt : Java.Lang.Object
        {
            TruncateAt(string n) { name = n; }
            readonly string name;
            public static readonly TruncateAt End = new TruncateAt("END"), Start = new TruncateAt("START"), Middle = new TruncateAt("MIDDLE"), Marquee = new TruncateAt("MARQUEE");
            public override string ToString() => name;
        }
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, TextVariationEmailAddress = 32, TextVariationPassword = 128,
        TextVariationVisiblePassword = 144, TextVariationPersonName = 96, TextFlagCapSentences = 16384, TextFlagCapWords = 8192, TextFlagMultiLine = 131072,
        TextFlagNoSuggestions = 524288, NumberFlagDecimal = 8192, NumberVariationPassword = 16
    }

    public static class Html
    {
        public const int FromHtmlModeLegacy = 0, FromHtmlModeCompact = 63;
        /// <summary>Html as text: tags dropped (br and block ends become line breaks), entities decoded; links become URLSpans.</summary>
        public static ISpanned FromHtml(string source, int flags = 0)
        {
            var s = source ?? "";
            var b = new SpannableStringBuilder();
            var parts = Regex.Split(s, "(<[^>]+>)");
            string href = null; int hrefStart = 0;
            foreach (var part in parts)
            {
                if (part.StartsWith("<"))
                {
                    var tag = part.Trim('<', '>', '/', ' ').Split(' ')[0].ToLowerInvariant();
                    bool closing = part.StartsWith("</");
                    if (tag == "br" || (closing && (tag == "p" || tag == "div" || tag == "li" || tag.StartsWith("h")))) b.Append("\n");
                    if (tag == "li" && !closing) b.Append("• ");
                    if (tag == "a" && !closing) { var m = Regex.Match(part, "href\\s*=\\s*[\"']([^\"']*)"); href = m.Success ? m.Groups[1].Value : null; hrefStart = b.Length(); }
                    if (tag == "a" && closing && href != null) { b.SetSpan(new Android.Text.Style.URLSpan(href), hrefStart, b.Length(), SpanTypes.ExclusiveExclusive); href = null; }
                    continue;
                }
                b.Append(WebUtility.HtmlDecode(Regex.Replace(part, "\\s+", " ")));
            }
            var t = b.ToString().TrimEnd('\n');
            if (t.Length < b.Length()) b.Delete(t.Length, b.Length());
            return b;
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject, IDisposable { }
    public interface IKeyListener : IJavaObject, IDisposable { }
    /// <summary>
    /// This stub handles no touch events, unlike Android's, which turns taps on ClickableSpans into
    /// OnClick calls.
    /// </summary>
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        protected CharacterStyle() { }
        protected CharacterStyle(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void UpdateDrawState(TextPaint tp) { }
    }
    public abstract class MetricAffectingSpan : CharacterStyle { public virtual void UpdateMeasureState(TextPaint textPaint) { } }

    /// <summary>A tappable span; the device taps it by calling OnClick with the text view.</summary>
    public abstract class ClickableSpan : CharacterStyle
    {
        protected ClickableSpan() { }
        protected ClickableSpan(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract void OnClick(Android.Views.View widget);
        /// <summary>
        /// Android also sets the link color here; this stub only underlines.
        /// </summary>
        public override void UpdateDrawState(TextPaint ds) { ds.UnderlineText = true; }
    }
    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }
        /// <summary>
        /// Android catches ActivityNotFoundException here and logs it; this stub lets it propagate.
        /// </summary>
        public override void OnClick(Android.Views.View widget) => widget.Context.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(URL)));
    }
    public class ForegroundColorSpan : CharacterStyle { public ForegroundColorSpan(Color color) { ForegroundColor = color; } public ForegroundColorSpan(int color) { ForegroundColor = new Color(color); } public Color ForegroundColor { get; } }
    public class StrikethroughSpan : CharacterStyle { public StrikethroughSpan() { } }
    public class StyleSpan : MetricAffectingSpan { public StyleSpan(TypefaceStyle style) { Style = style; } public TypefaceStyle Style { get; } }

    public interface ILeadingMarginSpan : IJavaObject, IDisposable
    {
        void DrawLeadingMargin(Canvas c, Paint p, int x, int dir, int top, int baseline, int bottom, Java.Lang.ICharSequence text, int start, int end, bool first, Layout layout);
        int GetLeadingMargin(bool first);
    }
    public interface ILeadingMarginSpanLeadingMarginSpan2 : ILeadingMarginSpan { int LeadingMarginLineCount { get; } }
    public interface ILineBackgroundSpan : IJavaObject, IDisposable
    {
        void DrawBackground(Canvas c, Paint p, int left, int right, int top, int baseline, int bottom, Java.Lang.ICharSequence text, int start, int end, int lnum);
    }
}
