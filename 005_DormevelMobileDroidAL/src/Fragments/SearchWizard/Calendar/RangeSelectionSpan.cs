/*
 * Paints a rectangle behind a calendar day's text, extended 20 pixels above and below the line.
 * Its colour is resolved from a resource id on each draw. The mode decides whether the rectangle
 * spans the full width or only one part of it. The paint's previous colour is restored afterwards,
 * because later drawing uses the same Paint.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text.Style;
using Dormevel.Mobile.Droid.AL.Utils;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    class RangeSelectionSpan : Java.Lang.Object, ILineBackgroundSpan
    {
        private Context _context;
        private RangeSelectionMode _mode;
        private int _colorId;

        public RangeSelectionSpan(Context context, int colorId, RangeSelectionMode mode = RangeSelectionMode.BothDirections)
        {
            _context = context;
            _mode = mode;
            _colorId = colorId;
        }

        public void DrawBackground(Canvas c, Paint p, int left, int right, int top, int baseline, int bottom, ICharSequence text, int start, int end, int lnum)
        {
            var oldColor = p.Color;
            p.Color = ColorUtils.GetColorFromResources(_context, _colorId);
            // With left 0 and right 100, RightOnly draws from 50 to 100, LeftOnly from 0 to 50,
            // and BothDirections from 0 to 100.
            var rectStart = _mode == RangeSelectionMode.RightOnly ? (right - left) / 2 : left;
            var rectEnd = _mode == RangeSelectionMode.LeftOnly ? (right - left) / 2 : right;
            c.DrawRect(new Rect(rectStart, top - 20, rectEnd, bottom + 20), p);
            p.Color = oldColor;
        }
    }
}
