/*
 * Shared logic for a screen that edits the one filter type named by the subclass's FilterType. It
 * requests only that type's data, builds the header from it, resets just that filter and forwards
 * row taps to the row itself. Opening and resetting are reported to analytics with the search type
 * from the navigation parameter.
 */
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common
{
	public abstract class BaseSingleFilterScreenViewModel<TItem, TFilterModel, TNavParam> : BaseFiltersScreenViewModel<TItem, TFilterModel, TNavParam>
		where TItem : FilterRowViewModel where TFilterModel : class where TNavParam : BaseFilterNavigationParameter
	{
		protected abstract AirSearchFilterType FilterType { get; }
		public override string ResetButtonTitle => AppStrings.SearchResultsFilter_Reset;
		public override string HeaderTitle => FilterType.GetTitle().ToUpperInvariant();

		protected BaseSingleFilterScreenViewModel(ISearchResultsFiltersManager filterManager, IEventAggregator eventHub) : base(filterManager, eventHub)
		{

		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// Runs after the base class has subscribed and requested filters.
			FiltersAnalytics.OnOpenFilter(FilterType, NavigationParameter.SearchType);
		}

		public override void OnResetClick()
		{
			_filterManager.ResetFilter(FilterType);
			// Requesting again after the reset brings a fresh FiltersListPrepared message, which
			// redraws the rows with the cleared values.
			RequestFilters();
			FiltersAnalytics.OnResetFilter(FilterType, GlobalConstants.AnalyticsEvents.Filters.FiterScreenSource, NavigationParameter.SearchType);
		}

		protected override void RequestFilters()
		{
			_filterManager.RequestFilters(FilterType);
		}

		public override void OnFilterSelected(TItem model)
		{
			if (!(model is FilterRowViewModel flightsSearchFilterViewModel))
				return;

			// The row updates its own checked state.
			flightsSearchFilterViewModel.RowChecked();
		}
	}
}
