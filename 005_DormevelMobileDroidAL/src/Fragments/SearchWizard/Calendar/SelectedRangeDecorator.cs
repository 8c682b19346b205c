/*
 * Draws a full-width range bar behind each day strictly between the start and end of the selected
 * range. The end days themselves are left to the first-day and last-day decorators. Both ends must
 * be set, otherwise no day matches. The bar colour is a resource id that RangeSelectionSpan
 * resolves when drawing.
 */
using System;
using Android.Content;
using Android.Text.Style;
using Dormevel.Mobile.Droid.AL.Utils;
using MaterialCalendarLibrary;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    class SelectedRangeDecorator : RangeCalendarDecorator
    {
        private int _highlightColor;

        public SelectedRangeDecorator(Context context, int highlightColor)
            : base(context)
        {
            _context = context ?? throw new ArgumentException("You should pass context!");
            _highlightColor = highlightColor;
        }

        public override bool ShouldDecorate(CalendarDay day)
        {
            return base.ShouldDecorate(day) && _dayFrom?.Date != null && _dayTo?.Date != null && day.IsAfter(_dayFrom) && day.IsBefore(_dayTo);
        }

        public override void Decorate(DayViewFacade view)
        {
            view.AddSpan(new RangeSelectionSpan(_context, _highlightColor, RangeSelectionMode.BothDirections));
        }
    }
}
