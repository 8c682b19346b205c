/*
 * Draws a translucent circle behind each day listed in otherDates. Decoration is enabled at
 * construction. The circle colour comes from a colour resource, with its alpha replaced by 76 out
 * of 255, about 30 percent opacity.
 */
using System.Linq;
using Android.Content;
using Android.Graphics;
using Dormevel.Mobile.Droid.AL.Utils;
using MaterialCalendarLibrary;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    class OtherDatesDecorator : CalendarDecorator
    {
        private const byte _circleAlpha = 76;

        private CalendarDay[] _otherDates;
        private Color _circleColor;
        private float _circleRadius;

        public OtherDatesDecorator(Context context, int colorRes, float circleRadius, CalendarDay[] otherDates)
            : base(context)
        {

            _otherDates = otherDates;
            _circleRadius = circleRadius;
            _circleColor = ColorUtils.GetColorFromResources(_context, colorRes);
            _circleColor.A = _circleAlpha;
            AllowDecoration = true;
        }

        public override bool ShouldDecorate(CalendarDay day)
        {
            // Days are matched by Date equality, so each ShouldDecorate call scans the whole
            // array.
            return base.ShouldDecorate(day) && _otherDates.Any(d => d.Date.Equals(day.Date));
        }

        public override void Decorate(DayViewFacade view)
        {
            view.AddSpan(new SelectedDayRoundedSpan(_circleColor, _circleRadius));
        }
    }
}
