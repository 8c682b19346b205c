/*
 * Where to go after a failed search; the values are implicit, so BackToRoot is zero.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
	public enum FailedSearchNavigation
	{
		BackToRoot,

		BackToCalendar,

		Summary
	}
}
