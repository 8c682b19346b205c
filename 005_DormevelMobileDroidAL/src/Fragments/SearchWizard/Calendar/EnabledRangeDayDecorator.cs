/*
 * Colours the text of days outside the selected range, meaning strictly before _dayFrom or
 * strictly after _dayTo, while AllowDecoration is set. The two bounds come from SetSelectedRange.
 */
using Android.Content;
using Android.Graphics;
using Android.Text.Style;
using MaterialCalendarLibrary;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
	public class EnabledRangeDayDecorator : RangeCalendarDecorator
	{
        private readonly Color _foregroundColor;
        
        public EnabledRangeDayDecorator(Context context, Color foregroundColor) : base(context)
		{
			_foregroundColor = foregroundColor;
		}

		public override bool ShouldDecorate(CalendarDay p0)
		{
			var result = base.ShouldDecorate(p0);
			result &= p0.IsBefore(_dayFrom) || p0.IsAfter(_dayTo);
			return result;
		}

		public override void Decorate(DayViewFacade p0)
		{
			p0.AddSpan(new ForegroundColorSpan(_foregroundColor));
		}
	}
}
