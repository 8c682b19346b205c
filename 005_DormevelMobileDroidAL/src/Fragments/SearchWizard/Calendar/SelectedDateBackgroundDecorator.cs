/*
 * Applies a solid-colour selection background to every day, since ShouldDecorate always returns
 * true. The drawable is built once and shared by all days.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using MaterialCalendarLibrary;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
	public class SelectedDateBackgroundDecorator : Java.Lang.Object, IDayViewDecorator
	{
		private readonly Drawable _background;

		public SelectedDateBackgroundDecorator(Color backgroundColor)
		{
			_background = new ColorDrawable(backgroundColor);
		}

		public bool ShouldDecorate(CalendarDay p0)
		{
			return true;
		}

		public void Decorate(DayViewFacade p0)
		{
			p0.SetSelectionDrawable(_background);
		}
	}
}
