/*
 * Marks the start day of the selected range with coloured text and a filled circle. When the range
 * ends on a different day, it also draws a range bar on the right side only. All colours are
 * resource ids taken from SelectedDayDecorationParams and resolved at draw time.
 */
using Android.Content;
using Android.Text.Style;
using Dormevel.Mobile.Droid.AL.Utils;
using MaterialCalendarLibrary;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    class RangeFirstSelectedDayDecorator : RangeCalendarDecorator
    {
        private SelectedDayDecorationParams _decorationParams;

        public RangeFirstSelectedDayDecorator(Context context, SelectedDayDecorationParams decorationParams)
            : base(context)
        {

            _decorationParams = decorationParams;
        }

        public override bool ShouldDecorate(CalendarDay day)
        {
            return base.ShouldDecorate(day) && _dayFrom?.Date != null && _dayFrom.Date.Equals(day.Date);
        }

        public override void Decorate(DayViewFacade view)
        {
            view.AddSpan(new ForegroundColorSpan(ColorUtils.GetColorFromResources(_context, _decorationParams.TextColor)));
            // For a one-day range, where start and end are the same date, no bar is drawn and only
            // the circle shows.
            if (_dayTo != null && _dayFrom != null && !_dayFrom.Date.Equals(_dayTo.Date))
                view.AddSpan(new RangeSelectionSpan(_context, _decorationParams.RangeLineColor, RangeSelectionMode.RightOnly));

            view.AddSpan(new SelectedDayRoundedSpan(ColorUtils.GetColorFromResources(_context, _decorationParams.CircleBackgroundColor), _decorationParams.SelectorCircleRadius));
        }
    }
}
