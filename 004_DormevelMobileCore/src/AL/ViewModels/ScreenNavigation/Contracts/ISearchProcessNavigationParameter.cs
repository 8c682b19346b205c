/*
 * Search flow navigation parameters: whether the open event was tracked, where to go after a
 * failed search, the input flow, and the analytics source.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts
{
	public interface ISearchProcessNavigationParameter : IAnalyticsScreenSourceContainer
	{
		bool OpenEventTracked { get; set; }

		FailedSearchNavigation FailedSearchNavigation { get; set; }

		FlowType InputFlow { get; set; }
	}
}
