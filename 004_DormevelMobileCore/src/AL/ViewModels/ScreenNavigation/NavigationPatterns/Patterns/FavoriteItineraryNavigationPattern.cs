/*
 * Handles the user's choice after a favourite itinerary's offer fails. ExecutePattern only
 * subscribes to OfferErrorOptionSelected, and HandleEvent acts on the first event whose view model
 * state equals the stored state. For an expired cache key, an unavailable itinerary or a sold-out
 * itinerary it goes back to the root. If the chosen option index is 1, it then rebuilds the search
 * from the stored itinerary and opens the search summary screen. The static StartNewSearch takes
 * its wizard and navigation service as arguments, so it needs no instance.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using System;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns
{
    public class FavoriteItineraryNavigationPattern : BasePattern, ISubscriber<OfferErrorOptionSelected>
    {
        /// <summary>
        /// The itinerary state this pattern waits for; events carrying any other state are ignored.
        /// </summary>
        private readonly AirItineraryState _state;
        private IEventAggregator _eventAggregator;
        private IEventAggregator EventHub => _eventAggregator ?? (_eventAggregator = App.IoCContainer.Resolve<IEventAggregator>());
        private ISearchWizard _searchWizard;
        private ISearchWizard SearchWizard => _searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());
        private IAlertHelper _alertHelper;
        private IAlertHelper AlertHelper => _alertHelper ?? (_alertHelper = App.IoCContainer.Resolve<IAlertHelper>());
        private IFavoritesAnalytics _analyticsTracker;
        private IFavoritesAnalytics AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IFavoritesAnalytics>());
        private readonly AirItineraryResponseBase _itnyDto;

        public FavoriteItineraryNavigationPattern(AirItineraryState state, AirItineraryResponseBase itnyDto)
        {
            _state = state;
            _itnyDto = itnyDto;
        }

        public override void ExecutePattern()
        {
            // Nothing navigates here; the work waits until a matching event arrives.
            EventHub.Subscribe<OfferErrorOptionSelected>(this);
        }

        public void HandleEvent(OfferErrorOptionSelected message)
        {
            if (_state != message.ViewModel.ItitneraryState)
            {
                return;
            }

            // Unsubscribing before acting makes the reaction happen once.
            EventHub.Unsubscribe(this);

            if(IsItnyInvalid(_state))
            {
                // For example, SoldOut with option 1 goes back to the root and then starts a new
                // search, while SoldOut with option 0 only goes back to the root.
                NavService.BackToRoot();

                // go to new search
                if(message.OptionIndex == 1)
                {
                    StartNewSearch();
                }
            }
        }

        private bool IsItnyInvalid(AirItineraryState state)
        {
            return state == AirItineraryState.CacheKeyExpired || state == AirItineraryState.ItnyNotAvailable || state == AirItineraryState.SoldOut;
        }

        private void StartNewSearch()
        {
            var itny = _itnyDto;

            // Without the stored itinerary there is nothing to rebuild the search from, so the
            // user sees a generic error and no navigation happens.
            if (itny == null)
            {
                AlertHelper.SomethingWentWrong();
                return;
            }

            AnalyticsTracker.OnStartSearchFromFavorite();

            StartNewSearch(itny, SearchWizard, NavService);
        }

        public static void StartNewSearch(AirItineraryResponseBase itny, ISearchWizard searchWizard, Contracts.ICoreNavigationService navigationService)
        {
            // The wizard's search model is filled from the offer first, so the summary screen
            // opens with the favourite's search already set.
            searchWizard.SetSearchModelFromOffer(itny.AirItinerary);

            navigationService.NavigateTo(new SingleScreen(typeof(SearchSummaryViewModel), new SearchWizardNavigationParameter()
            {
                FailedSearchNavigation = FailedSearchNavigation.BackToRoot,
                AnalyticsScreenSource = GlobalConstants.AnalyticsEvents.source.favorite_itny.ToString(),
                OpenEventTracked = false,
                InputFlow = FlowType.Summary,
            }));
        }
    }
}
