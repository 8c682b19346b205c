/*
 * Handles the user's choice after a reserved itinerary's offer fails. ExecutePattern subscribes to
 * option-selected events. The first event whose view model state matches the stored state
 * unsubscribes the pattern, and for an unavailable or sold-out itinerary it goes back to the root.
 * Unlike the favourite pattern, the chosen option does not change the result, and an expired cache
 * key leads to no navigation.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using System;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns
{
    public class ReservedItineraryNavigationPattern : BasePattern, ISubscriber<OfferErrorOptionSelected>
    {
        private readonly AirItineraryState _state;
        private IEventAggregator _eventAggregator;
        private IEventAggregator EventHub => _eventAggregator ?? (_eventAggregator = App.IoCContainer.Resolve<IEventAggregator>());

        public ReservedItineraryNavigationPattern(AirItineraryState state)
        {
            _state = state;
        }

        public override void ExecutePattern()
        {
            EventHub.Subscribe<OfferErrorOptionSelected>(this);
        }

        public void HandleEvent(OfferErrorOptionSelected message)
        {
            if (_state != message.ViewModel.ItitneraryState)
            {
                return;
            }

            // If the stored state is CacheKeyExpired, the matching event only unsubscribes and
            // nothing navigates.
            EventHub.Unsubscribe(this);

            if (IsItnyInvalid(_state))
            {
                NavService.BackToRoot();
            }
        }

        private bool IsItnyInvalid(AirItineraryState state)
        {
            return  state == AirItineraryState.ItnyNotAvailable || state == AirItineraryState.SoldOut;
        }
    }
}
