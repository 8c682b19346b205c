/*
 * String extensions that build spannable text. They either bold every digit, or style the first
 * case-insensitive match of a substring with a colour or bold span.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using System;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public static class StringUtils
    {
        public static SpannableStringBuilder ColorText(this string str, string strToColor, Color color)
        {
            return SetSpan(str, strToColor, new ForegroundColorSpan(color));
        }

        public static SpannableStringBuilder SetPartOfTextBold(this string This, string boldPart)
        {
            return SetSpan(This, boldPart, new StyleSpan(TypefaceStyle.Bold));
        }

        public static SpannableStringBuilder SetDigitsBold(this string This)
        {
            // Each digit gets its own bold span, so "A12b3" receives spans at 1–2, 2–3 and 4–5.
            if (string.IsNullOrEmpty(This)) return null;

            SpannableStringBuilder spannable = new SpannableStringBuilder(This);
            for (int i = 0; i < This.Length; i++)
            {
                if (Char.IsDigit(This[i]))
                {
                    spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), i, i + 1, SpanTypes.ExclusiveExclusive);
                }
            }

            return spannable;
        }

        private static SpannableStringBuilder SetSpan(string This, string part, Java.Lang.Object span)
        {
            // Null or empty input returns null rather than an empty builder, so callers must
            // handle null.
            if (string.IsNullOrEmpty(This)) return null;

            SpannableStringBuilder spannable = new SpannableStringBuilder(This);
            // Both strings are lowercased so the match ignores case, and only the first occurrence
            // is styled. For "Hello World" and "world" the span covers 6 to 11. A null or absent
            // part returns the text unstyled.
            string input = This.ToLowerInvariant();
            string value = part?.ToLowerInvariant();
            if (value != null && input.Contains(value))
            {
                int index = input.IndexOf(value);
                spannable.SetSpan(span, index, index + value.Length, SpanTypes.ExclusiveExclusive);
            }

            return spannable;
        }
    }
}
