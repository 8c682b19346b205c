/*
 * Leading-margin span that indents a chosen number of opening lines of a paragraph and draws
 * nothing in the margin.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.Utils
{
	public class TextLeadingMarginSpan2 : Object, ILeadingMarginSpanLeadingMarginSpan2
	{
		private int margin;
		private int lines;

		public int LeadingMarginLineCount => lines;

		public int Lines { get => lines; set => lines = value; }

		public TextLeadingMarginSpan2(int lines, int margin)
		{
			this.margin = margin;
			this.lines = lines;
		}

		public void DrawLeadingMargin(Canvas c, Paint p, int x, int dir, int top, int baseline, int bottom, Java.Lang.ICharSequence text, int start, int end, bool first, Android.Text.Layout layout)
		{
			// do nothing
		}

		public int GetLeadingMargin(bool first)
		{
			// Android passes first as true for the first LeadingMarginLineCount lines, so those
			// lines get the margin and the rest start at zero.
			return first ? margin : 0;
		}
	}
}
