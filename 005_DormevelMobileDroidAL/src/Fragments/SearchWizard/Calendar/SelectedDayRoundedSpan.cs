/*
 * Draws a filled circle of fixed radius centred in a day's line box, behind its text. The Paint's
 * previous colour is then restored, because later drawing uses the same Paint.
 */
using System;
using Android.Graphics;
using Android.Text.Style;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    class SelectedDayRoundedSpan : Java.Lang.Object, ILineBackgroundSpan
    {
        private Color _color;
        private float _radius;

        public SelectedDayRoundedSpan(Color color, float radius)
        {
            _color = color;
            _radius = radius;
        }

        public void DrawBackground(Canvas c, Paint p, int left, int right, int top, int baseline, int bottom, ICharSequence text, int start, int end, int lnum)
        {
            var oldColor = p.Color;
            p.Color = _color;
            c.DrawCircle((left + right) / 2, (top + bottom) / 2, _radius, p);
            p.Color = oldColor;
        }
    }
}
