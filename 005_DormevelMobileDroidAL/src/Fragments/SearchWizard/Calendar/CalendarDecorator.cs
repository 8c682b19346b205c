/*
 * Base for calendar day decorators. It keeps the context for resource lookups and decorates a day
 * only while AllowDecoration is true. That flag starts false, so a new decorator draws nothing
 * until a caller sets it.
 */
using System;
using Android.Content;
using MaterialCalendarLibrary;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
	public abstract class CalendarDecorator : Java.Lang.Object, IDayViewDecorator
	{
		protected Context _context;

        public bool AllowDecoration { get; set; }

        protected CalendarDecorator(Context context)
        {
            _context = context ?? throw new ArgumentException("You should pass context!");
        }

        public virtual bool ShouldDecorate(CalendarDay p0)
        {
            return AllowDecoration;
        }

        public abstract void Decorate(DayViewFacade p0);
    }
}
