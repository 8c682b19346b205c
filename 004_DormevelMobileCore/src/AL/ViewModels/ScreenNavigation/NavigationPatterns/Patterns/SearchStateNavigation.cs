/*
 * Handles the user's choice after an offer error during a search. It subscribes in ExecutePattern
 * and acts once, on the first option-selected event whose state matches the stored state. An
 * expired cache key goes back to the loading screen with a new parameter and publishes
 * RestartSearchMessage. An unavailable or sold-out itinerary returns to the matching results
 * screen, which the static BackToSearchResults picks from the results type, the flow and whether
 * the trip is multi-city.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns
{
    public class SearchStateNavigation : BasePattern, ISubscriber<OfferErrorOptionSelected>
    {
        private readonly ISearchWizard _searchWizard;
        private readonly FlowType _flowType;
        private readonly AirItineraryState _state;
        private readonly SearchResultsType _searchResultsType;
        private IEventAggregator _eventAggregator;
        private IEventAggregator EventHub => _eventAggregator ?? (_eventAggregator = App.IoCContainer.Resolve<IEventAggregator>());

        public SearchStateNavigation(FlowType flowType, AirItineraryState state, SearchResultsType searchResultsType, ISearchWizard searchWizard)
        {
            _flowType = flowType;
            _state = state;
            _searchResultsType = searchResultsType;
            _searchWizard = searchWizard;
        }

        public override void ExecutePattern()
        {
            EventHub.Subscribe<OfferErrorOptionSelected>(this);
        }

        public void HandleEvent(OfferErrorOptionSelected message)
        {
            // Events with another state are ignored, and the subscription stays active for a later
            // match.
            if(_state != message.ViewModel.ItitneraryState)
            {
                return;
            }

            // Unsubscribing here makes the reaction happen once. A stored state that is neither
            // expired nor unavailable or sold out just ends the subscription.
            EventHub.Unsubscribe(this);

            // The new loading parameter keeps the stored flow, marks the open event as already
            // tracked and sends a failed search back to the root.
            if(SearchExpired(_state))
            {
                // we are doing new search
                NavService.BackTo(new SingleScreen(typeof(SearchResultsLoadingViewModel), new SearchResultsLoadingNavigationParameter()
                {
                    FailedSearchNavigation = FailedSearchNavigation.BackToRoot,
                    InputFlow = _flowType,
                    AnalyticsScreenSource = GlobalConstants.AnalyticsEvents.source.full_results.ToString(),
                    OpenEventTracked = true,
                }));

                // Published after the BackTo call, which is not awaited here.
                EventHub.Publish(new RestartSearchMessage());
            }
            else if(BackToResults(_state))
            {
                // we are going back
                BackToSearchResults(_flowType, _searchResultsType, _searchWizard, NavService);
            }
        }

        public static void BackToSearchResults(FlowType flowType, SearchResultsType searchResultsType, ISearchWizard searchWizard, ICoreNavigationService navService)
        {
            // go to search results
            if (searchResultsType == SearchResultsType.Package)
            {
                // Package results choose the exchange screen for ChangeDates and the regular
                // package results screen otherwise; the wizard is not read.
                if(flowType == FlowType.ChangeDates)
                {
                    navService.BackTo(new SingleScreen(typeof(PackageExchangeResultsViewModel)));
                }
                else
                {
                    navService.BackTo(new SingleScreen(typeof(PackageSearchResultsViewModel)));
                }
            }
            else
            {
                // For per-leg results, the screen depends on the trip type in the wizard's current
                // search model.
                var isMultiCity = searchWizard.GetSearchModel().Flights.TripType == TripType.MultiCity;

                if (isMultiCity)
                {
                    if (flowType == FlowType.ChangeDates)
                    {
                        // The second argument is the last leg index: three legs give 2. All four
                        // per-leg branches pass the same value.
                        navService.BackTo(new SingleScreen(typeof(PerLegMcExchangeResutsViewModel)), searchWizard.GetSearchModel().Flights.Legs.Count - 1);
                    }
                    else
                    {
                        navService.BackTo(new SingleScreen(typeof(PerLegMcSearchResutsViewModel)), searchWizard.GetSearchModel().Flights.Legs.Count - 1);
                    }
                }
                else
                {
                    // Every trip type other than MultiCity goes to a PerLegRt screen, the exchange
                    // one or the search one depending on the flow.
                    if (flowType == FlowType.ChangeDates)
                    {
                        navService.BackTo(new SingleScreen(typeof(PerLegRtExchangeResutsViewModel)), searchWizard.GetSearchModel().Flights.Legs.Count - 1);
                    }
                    else
                    {
                        navService.BackTo(new SingleScreen(typeof(PerLegRtSearchResutsViewModel)), searchWizard.GetSearchModel().Flights.Legs.Count - 1);
                    }
                }
            }
        }

        private bool SearchExpired(AirItineraryState state)
        {
            // Only CacheKeyExpired counts as expired. It does not overlap the states that
            // BackToResults accepts, so at most one branch in HandleEvent runs.
            return state == AirItineraryState.CacheKeyExpired;
        }

        private bool BackToResults(AirItineraryState state)
        {
            // These are the same two states the reserved-itinerary pattern treats as invalid, but
            // here they lead back to the results instead of the root.
            return state == AirItineraryState.ItnyNotAvailable || state == AirItineraryState.SoldOut;
        }
    }
}
