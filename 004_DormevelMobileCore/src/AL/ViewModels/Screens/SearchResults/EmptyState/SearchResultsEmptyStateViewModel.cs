/*
 * Builds the view model for an empty search-results screen. The factory picks the filtered or the
 * no-results variant from a flag. It binds the action button to the results list's clear-filters
 * or edit-search handler. Title, details and button text are computed on each read from the stored
 * type and flow, and the title and button text are upper-cased.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.EmptyState
{
	public class SearchResultsEmptyStateViewModel
	{
		private Action _actionButtonClick;
		private FlowType _flowType;

		public EmptyStateType ScreenType { get; private set; }
		public string ScreenTitle => AppStrings.SearchResults_ErrorDialogEmptyStateText.ToUpper();
		public string ScreenDetails => ScreenType.GetEmptyStateDescription(_flowType);
		public string ActionButtonText => ScreenType.GetEmptyStateActionButtonText().ToUpper();
		/// <summary>
		/// Only the filtered variant shows the result-screen buttons.
		/// </summary>
		public bool IsResultScreenButtonsVisible => ScreenType == EmptyStateType.NoResultsByFilters;

		public static SearchResultsEmptyStateViewModel CreateEmptyStateScreen<T, TResults>(
			BaseSearchResultsListViewModel<T, TResults> searchResultsViewModel, bool isFilteredEmptyState)
			where T : SearchResultsNavigationParameter
			where TResults : BaseItineraryViewModel
		{
			var inputFlow = searchResultsViewModel.NavigationParameter.InputFlow;
			if (isFilteredEmptyState)
			{
				return new SearchResultsEmptyStateViewModel(EmptyStateType.NoResultsByFilters,
					searchResultsViewModel.OnClickClearFiltersButton, inputFlow);
			}
			else
			{
				return new SearchResultsEmptyStateViewModel(EmptyStateType.NoSearchResults,
					searchResultsViewModel.OnHeaderBarEditSearchClicked, inputFlow);
			}
		}

		/// <summary>
		/// Private, so instances come only from the factory, which pairs each screen type with its
		/// matching handler.
		/// </summary>
		private SearchResultsEmptyStateViewModel(EmptyStateType screenType, Action onActionButtonClick, FlowType flowType)
		{
			_flowType = flowType;
			ScreenType = screenType;
			_actionButtonClick = onActionButtonClick;
		}

		public void OnActionButtonClick()
		{
			_actionButtonClick?.Invoke();
		}
	}
}
