/*
 * Contract for analytics across search results: starting a search, opening results, tutorial
 * notify-me prompts, group and item selection, leg switching, editing the search, and the
 * alternative dates button. Several methods are generic over the list's navigation parameter type
 * T and its item type TResults, constrained to SearchResultsNavigationParameter and
 * BaseItineraryViewModel. One tracker can therefore serve any BaseSearchResultsListViewModel
 * specialization. GetAltDatesButtonType is the only member that returns a value. All the others
 * are void.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public interface ISearchResultAnalytics
    {
        void OnStartSearch(ISearchWizard searchWizard, SearchResultsNavigationParameter navigationParameters);

        /// <summary>
        /// Receives the whole list view model, not extracted values, so the implementation reads
        /// what it needs from that model together with the wizard.
        /// </summary>
        void OnResultOpened<T, TResults>(BaseSearchResultsListViewModel<T, TResults> baseSearchResultsListViewModel, ISearchWizard searchWizard)
            where T : SearchResultsNavigationParameter
            where TResults : BaseItineraryViewModel;

        void NotifyTutorial<T, TResults>(BaseSearchResultsListViewModel<T, TResults> viewModel)
            where T : SearchResultsNavigationParameter
            where TResults : BaseItineraryViewModel;

        void OnSetResultAsTrackable(bool tracked, SearchResultsType resultsType);

        /// <summary>
        /// Group events pass the group's position index and the number of itineraries it contains.
        /// </summary>
        void OnOpenGroup(
            SearchResultsType resultsType,
            int groupPositionIndex,
            int itniesInGroup,
            FlowType inputFlow);

        /// <summary>
        /// Selection reports both the item's index in the full list and its position inside its
        /// group.
        /// </summary>
        void OnItinerarySelected(
            SearchResultsType resultsType,
            PackageItineraryViewModel itinerary,
            int indexInList,
            int positionInGroup,
            FlowType inputFlow);

        void OnSwitchLeg(Direction newDirection, FlowType inputFlow);

        void OnEditSearch(
            SearchResultsType resultsType,
            FlowType inputFlow);

        void OnTutorialNotifyMeDismiss<T, TResults>(
            BaseSearchResultsListViewModel<T, TResults> viewModel)
            where T : SearchResultsNavigationParameter
            where TResults : BaseItineraryViewModel;

        void OnTutorialNotifyMeSubmit<T, TResults>(
            BaseSearchResultsListViewModel<T, TResults> viewModel)
            where T : SearchResultsNavigationParameter
            where TResults : BaseItineraryViewModel;

        /// <summary>
        /// Per-leg counterpart of OnItinerarySelected. It takes a PerLegItineraryViewModel in place
        /// of a package itinerary.
        /// </summary>
        void OnPerLegTap(
            PerLegItineraryViewModel itinerary, 
            int indexInList, 
            int positionInGroup, 
            FlowType flowType);

        /// <summary>
        /// Returns the alt_dates value for this list's alternative dates button, based on the view
        /// model and on whether the search was flexible.
        /// </summary>
        GlobalConstants.AnalyticsEvents.FullResults.alt_dates GetAltDatesButtonType<T, TResults>(
            BaseSearchResultsListViewModel<T, TResults> viewModel, 
            bool flexSearch)
            where T : SearchResultsNavigationParameter
            where TResults : BaseItineraryViewModel;
    }
}
