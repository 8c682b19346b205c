/*
 * Base for decorators that depend on the selected range. SetSelectedRange stores both ends, and
 * subclasses read them in ShouldDecorate and Decorate.
 */
using Android.Content;
using MaterialCalendarLibrary;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    public abstract class RangeCalendarDecorator : CalendarDecorator
    {
        protected CalendarDay _dayFrom;
        protected CalendarDay _dayTo;

        protected RangeCalendarDecorator(Context context)
            : base(context)
        {

        }

        public void SetSelectedRange(CalendarDay dayFrom, CalendarDay dayTo)
        {
            _dayFrom = dayFrom;
            _dayTo = dayTo;
        }
    }
}
