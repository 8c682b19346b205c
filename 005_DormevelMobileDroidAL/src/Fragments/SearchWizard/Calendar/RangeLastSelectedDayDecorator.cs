/*
 * Marks the end day of the selected range with coloured text and a filled circle. When the range
 * starts on a different day, it also draws a range bar on the left side only. All colours are
 * resource ids from SelectedDayDecorationParams, resolved at draw time.
 */
using Android.Content;
using Android.Text.Style;
using Dormevel.Mobile.Droid.AL.Utils;
using MaterialCalendarLibrary;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    class RangeLastSelectedDayDecorator : RangeCalendarDecorator
    {
        private SelectedDayDecorationParams _decorationParams;

        public RangeLastSelectedDayDecorator(Context context, SelectedDayDecorationParams decorationParams)
            : base(context)
        {

            _decorationParams = decorationParams;
        }

        public override bool ShouldDecorate(CalendarDay day)
        {
            return base.ShouldDecorate(day) && _dayTo != null && _dayTo.Date.Equals(day.Date);
        }

        public override void Decorate(DayViewFacade view)
        {
            view.AddSpan(new ForegroundColorSpan(ColorUtils.GetColorFromResources(_context, _decorationParams.TextColor)));
            // When start and end fall on the same date, the bar is skipped, so a one-day range
            // shows just the circle.
            if (_dayFrom != null && _dayTo != null && !_dayFrom.Date.Equals(_dayTo.Date))
                view.AddSpan(new RangeSelectionSpan(_context, _decorationParams.RangeLineColor, RangeSelectionMode.LeftOnly));

            view.AddSpan(new SelectedDayRoundedSpan(ColorUtils.GetColorFromResources(_context, _decorationParams.CircleBackgroundColor), _decorationParams.SelectorCircleRadius));
        }
    }
}
