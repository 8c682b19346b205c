/*
 * Main filters screen that lists each filter type as one row. It requests all filters, turns each
 * AirSearchFilterModel into a FiltersListItemViewModel, and routes a tap to the matching
 * single-filter screen with the same search type. Reset-all and the per-row cross both reset
 * through the filter manager and request again, so the rows are rebuilt from the reply. Leaving
 * through Done or back navigation first applies filters to the search results and logs them. When
 * a step holder is present, the header names the leg being filtered.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.FiltersList
{
	public class FiltersListViewModel : BaseFiltersScreenViewModel<FiltersListItemViewModel, AirSearchFilterModel[],
		FiltersListNavigationParameter>
	{
		private readonly ISearchResultsManager _searchResultsManager;
		/// <summary>
		/// Resolved from the IoC container on first use through SearchWizard rather than injected.
		/// </summary>
		private ISearchWizard _searchWizard;

		public override string HeaderTitle => GetHeaderTitle();
		public override string ResetButtonTitle => AppStrings.SearchResultsFilter_ResetAll;

		protected ISearchWizard SearchWizard => _searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());

		public FiltersListViewModel(ISearchResultsFiltersManager filterManager, ISearchResultsManager searchResultsManager,
			IEventAggregator eventHub) : base(filterManager, eventHub)
		{
			_searchResultsManager = searchResultsManager;
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			FiltersAnalytics.OnOpenFiltersListScreen(_searchResultsManager.CurrentSearchResultsType, NavigationParameter.SearchType);
		}

		public override void OnFilterSelected(FiltersListItemViewModel model)
		{
			// Null rows, and rows disabled because they have no variants, open no screen.
			if (model == null || model.IsDisabled)
				return;

			var navParam = new SingleFilterNavParam()
			{
				SearchType = NavigationParameter.SearchType
			};

			switch (model.FilterType)
			{
				case AirSearchFilterType.Airline:
					Navigator.NavigateTo(new SingleScreen(typeof(AirlinesFilterScreenViewModel), navParam));
					break;

				case AirSearchFilterType.Airport:
					Navigator.NavigateTo(new SingleScreen(typeof(AirportsFilterScreenViewModel), navParam));
					break;

				case AirSearchFilterType.Stop:
					Navigator.NavigateTo(new SingleScreen(typeof(StopsFilterScreenViewModel), navParam));
					break;

				case AirSearchFilterType.Connection:
					Navigator.NavigateTo(new SingleScreen(typeof(ConnectionsFilterScreenViewModel), navParam));
					break;

				case AirSearchFilterType.Time:
					Navigator.NavigateTo(new SingleScreen(typeof(TimesFilterScreenViewModel), navParam));
					break;

				case AirSearchFilterType.ComfortsAndValue:
					Navigator.NavigateTo(new SingleScreen(typeof(ComfortsAndValueFilterScreenViewModel), navParam));
					break;

				// Other filter types have no screen, so taps on them are ignored.
				default:
					return;
			}
		}

		public override void OnResetClick()
		{
			_filterManager.ResetAllFilters();
			// The new request brings a fresh list message, and its RefreshRows rebuilds every row.
			RequestFilters();
			FiltersAnalytics.OnResetAllFilters(_searchResultsManager.CurrentSearchResultsType,
				GlobalConstants.AnalyticsEvents.Filters.FiltersMainScreenSource, NavigationParameter.SearchType);
		}

		protected override void RequestFilters()
		{
			_filterManager.RequestFilters();
		}

		protected override void RefreshRows()
		{
			// Builds a single section with one row per filter model, in payload order. NoVariants
			// marks a row disabled, and ClearFilter is passed so each row's cross calls back into
			// this screen.
			var listItems = new List<FiltersListItemViewModel>(_filterData.Length);
			for (int i = 0; i < _filterData.Length; i++)
			{
				var filter = _filterData[i];
				var viewModel = new FiltersListItemViewModel()
				{
					Title = filter.FilterType.GetTitle().ToUpperInvariant(),
					Description = filter.GetAppliedFilterDescription(),
					IsActive = filter.IsFilterActive,
					IsDisabled = filter.NoVariants,
					FilterType = filter.FilterType,
					ClearFilter = ClearFilter
				};
				listItems.Add(viewModel);
			}

			// Filters is replaced rather than added to, so repeated messages do not stack
			// sections.
			Filters.Clear();
			Filters.Add(listItems);
			base.RefreshRows();
		}

		public override void OnDoneClick()
		{
			NavigateBack();
		}

		public override void NavigateBack()
		{
			// Applying before the base navigation lets the results use the new filters; Done and
			// the base class's error path both pass through this override.
			ApplyFilters();
			base.NavigateBack();
		}

		public void ApplyFilters()
		{
			_searchResultsManager.ApplyFilters();
			FiltersAnalytics.OnApplyFilters(_filterData, NavigationParameter.SearchType);
		}

		private string GetHeaderTitle()
		{
			// Without a step holder the generic filters title is shown.
			if (NavigationParameter?.StepHolder == null)
				return AppStrings.SearchResultsFilter_MainScreenTitle.ToUpper();

			if (NavigationParameter.TripType == TripType.MultiCity)
			{
				// For multi-city trips the title adds the current leg's origin and destination ids
				// joined by a dash, or nothing after the filter word when either id is missing.
				string directions = GetLocationIds();
				return $"{AppStrings.Filter.ToUpperInvariant()} {directions}";
			}

            var direction = NavigationParameter.StepHolder.SelectionDirection;
            var stepStepIndex = NavigationParameter.StepHolder.StepIndex;

            // Forward at step 0 or backward at step 1 gets the outbound title; any other pair,
            // such as forward at step 1, gets the inbound title.
            var isOutbound = direction == Direction.Forward && stepStepIndex == 0;
            var isReturn = direction == Direction.Backward && stepStepIndex == 1;

			return isOutbound || isReturn ? AppStrings.Filters_PerLeg_OutboundTitle : AppStrings.Filters_PerLeg_InboundTitle;
		}

		void ClearFilter(FiltersListItemViewModel item)
		{
			// Same flow as reset-all but for one type, logged with the main screen as the source.
			_filterManager.ResetFilter(item.FilterType);
			RequestFilters();
			FiltersAnalytics.OnResetFilter(item.FilterType, GlobalConstants.AnalyticsEvents.Filters.FiltersMainScreenSource, NavigationParameter.SearchType);
		}

		private string GetLocationIds()
		{
			// Both ids come from the wizard for the step index held in the navigation parameter.
			string departure = SearchWizard.GetOrigin(NavigationParameter.StepHolder.StepIndex).GetLocationId();
			string destination = SearchWizard.GetDestination(NavigationParameter.StepHolder.StepIndex).GetLocationId();

			if (departure is null || destination is null)
				return string.Empty;

			return $"{departure} - {destination}";
		}
	}
}
