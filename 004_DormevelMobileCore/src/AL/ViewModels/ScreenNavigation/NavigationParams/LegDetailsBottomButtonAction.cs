/*
 * Action of the leg details bottom button; Continue is zero.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
	public enum LegDetailsBottomButtonAction
	{
		Continue = 0,

		Close = 1,
	}
}
