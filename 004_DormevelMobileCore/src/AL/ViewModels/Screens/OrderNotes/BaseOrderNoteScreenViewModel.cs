/*
 * Base for order note screens. It gives a default title and builds the subtitle once, on view
 * creation, by formatting the navigation parameter's order id into a resource string; subclasses
 * may override either one.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes
{
	public abstract class BaseOrderNoteScreenViewModel<TNav> : BaseScreenViewModel<TNav>
		where TNav : BaseNotesNavigationParameters
	{
		public virtual string ScreenTitle => AppStrings.OrderNotes_TripAssistanceScreenTitle;

		public string ScreenSubtitle { get; private set; }

		public override void ViewCreated()
		{
			base.ViewCreated();

			ScreenSubtitle = GetScreenSubtitle();
		}

		protected virtual string GetScreenSubtitle() =>
			string.Format(AppStrings.OrderNotes_TripAssistanceScreenSubtitle, NavigationParameter.OrderId);
	}
}
