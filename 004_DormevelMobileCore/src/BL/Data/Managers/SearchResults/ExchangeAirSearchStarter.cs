/*
 * Starts an air itinerary exchange search from the wizard's exchange request and returns the cache
 * key under which the search can be read. If the service reports any state other than OK, warning
 * dialogs are shown through a DialogViewer and the start waits for the user's choice. A negative
 * choice aborts with AirSearchProgressCancelledException; any other choice returns the key as
 * usual.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal sealed class ExchangeAirSearchStarter : IAirSearchStarter
    {
        private readonly ISearchService _searchService;
        private readonly ISearchWizard _searchWizard;
        /// <summary>
        /// storage reference for garbage collectory debug
        /// </summary>
        private object _viewer;

        public ExchangeAirSearchStarter(ISearchService searchService, ISearchWizard searchWizard)
        {
            _searchService = searchService;
            _searchWizard = searchWizard;
        }

        public async Task<AirSearchStartedToken> StartSearch(CancellationToken token)
        {
            var exchangeStarted = await _searchService.StartAirItineraryExchangeSearch(
                _searchWizard.GetExchangeRequest(),
                RequestPriority.UserInitiated,
                token).ConfigureAwait(false);
            // Stops here if cancellation was requested while the start call was in flight, before
            // any dialog is shown.
            token.ThrowIfCancellationRequested();
            
            await HandleState(exchangeStarted).ConfigureAwait(false);

            return new AirSearchStartedToken
            {
                CacheKey = exchangeStarted.CacheKey
            };
        }

        private async Task HandleState(AirItineraryExchangeSearchStartNativeApiResponse exchangeStarted)
        {
            if (exchangeStarted.State == AirItineraryExchangeSearchStartState.OK)
            {
                return;
            }

            // SetResult is handed to the viewer as its completion callback, so the await below
            // resumes once the viewer reports the user's chosen option.
            var taskSource = new TaskCompletionSource<ExchangeStartSearchWarningOptionSelected>();
            var viewer = new DialogViewer<AirItineraryExchangeSearchStartState, ExchangeStartSearchWarningOptionSelected>(taskSource.SetResult);
            
            // temporary for garbage collection debug
            _viewer = viewer;
            
            viewer.ShowDialogs(exchangeStarted.State, stateFlag =>
            {
                // Each dialog's parameters combine the state value it is built for, the new
                // travel-complete-by value from the response and the primary fare owner of the
                // best itinerary's first leg, which is null if any link in that chain is missing.
                var creationParams = new ExchangeStartSearchWarningCreationParams(
                    stateFlag, 
                    exchangeStarted.NewTravelCompleteBy, 
                    _searchWizard.OrderModel
                        ?.Air
                        ?.AirItineraryBest
                        ?.Legs
                        ?.FirstOrDefault()
                        ?.PrimaryFareOwnerID);
                
                return new ExchangeStartSearchWarningFactoryHub
                    ()
                    .GetDialogViewModel(creationParams);
            });

            var result = await taskSource.Task.ConfigureAwait(false);
            if (result.OptionIndex == ExchangeWarningFactoryHub.NegativeOptionIndex)
            {
                throw new AirSearchProgressCancelledException();
            }
        }
    }
}
