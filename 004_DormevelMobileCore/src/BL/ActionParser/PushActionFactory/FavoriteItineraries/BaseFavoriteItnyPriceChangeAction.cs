/*
 * Shared confirmation flow for favourite-itinerary price-change pushes. Action surrounds the base
 * alert with "received" and "displayed" analytics events. When the user confirms,
 * ProcessPushAction finds the itinerary named by the payload signature and opens its details
 * screen. The lookup falls back in stages: with no signature it refreshes the favourites and opens
 * the Favorites tab; a missing itinerary triggers one refresh and a second lookup; an itinerary
 * still missing after that opens the tab. Before the details screen opens, the cached details
 * entry for the signature is removed, and a download for that signature is requested after
 * navigation.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Offer = Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.FavoriteItineraries
{
    public abstract class BaseFavoriteItnyPriceChangeAction : AlertUpdaterAction
    {
        /// <summary>
        /// Payload keys that subclasses pass to ParseAndFormat to build the body text.
        /// </summary>
        protected const string RouteKey = "route";
        protected const string DatesKey = "dates";

        private IItineraryFavoritesManager _itineraryFavoritesManager;
        private readonly ICacheRepository<FavoriteItineraryDetailsCacheEntity, Offer.FavoriteAirItineraryResponseBase> _cacheRepository;
        private readonly IItineraryFavoritesManager _favoritesManager;

        protected IItineraryFavoritesManager ItineraryFavoritesManager =>
            _itineraryFavoritesManager ?? (_itineraryFavoritesManager = App.IoCContainer.Resolve<IItineraryFavoritesManager>());

        protected BaseFavoriteItnyPriceChangeAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
        {
            _cacheRepository = App.IoCContainer.Resolve<ICacheRepository
                <FavoriteItineraryDetailsCacheEntity, Offer.FavoriteAirItineraryResponseBase>>();
            _favoritesManager = App.IoCContainer.Resolve<IItineraryFavoritesManager>();
        }

        /// <summary>
        /// The displayed event is tracked after base.Action returns, which is once the dialog has
        /// been requested. The user's choice is handled later through ProcessPushAction.
        /// </summary>
        protected override async Task Action()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FavoriteItinerariesPushRecieved);
            await base.Action();
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FavoriteItinerariesPushDisplayed);
        }

        /// <summary>
        /// The work runs in a background task that is not awaited, so the dialog callback returns
        /// at once. Any exception inside is logged under the runtime type name rather than Caller.
        /// </summary>
        protected override void ProcessPushAction()
        {
            Task.Run(async () =>
            {
                try
                {
                    var signature = GetSignature();
                    if (string.IsNullOrEmpty(signature))
                    {
                        _logger.Warning(Caller, "Itinerary signature is invalid. Udpating & navigating to the list");

                        await UpdateWithLoader().ConfigureAwait(continueOnCapturedContext: false);
                        await Navigator.NavigateTo(new NestedTab(NestedNavigationTab.Favorites, null));
                        return;
                    }

                    // A null result triggers one forced favourites update with the loader and one
                    // more lookup before the method gives up and opens the tab.
                    var itinerary = ItineraryFavoritesManager.GetItinerary(signature);
                    if (itinerary == null)
                    {
                        await LogNotFoundAndUpdate().ConfigureAwait(continueOnCapturedContext: false);
                        itinerary = ItineraryFavoritesManager.GetItinerary(signature);
                    }

                    if (itinerary == null)
                    {
                        await LogNotFoundAndNavigateToTab().ConfigureAwait(continueOnCapturedContext: false);
                        return;
                    }

                    await RefreshAndOpenDetails(itinerary).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    _logger.Error(GetType().Name, ex.Message, ex);
                }
            });
        }

        private Task OpenDetailsScreen(ItineraryFavoriteViewModel itinerary)
        {
            var navNewPrice = new FavoriteItineraryDetailsNavigationParameter()
            {
                ItineraryType = Dormevel.Mobile.Core.BL.Data.Models.Search.Result.Extensions.Convert(itinerary.ItineraryType),
                ItinerarySignature = itinerary.Signature,
                SearchSignature = itinerary.SearchSignature
            };

            return Navigator.NavigateTo(new SingleScreen(typeof(FavoriteItineraryDetailsViewModel), navNewPrice));
        }

        private Task LogNotFoundAndUpdate()
        {
            _logger.Warning(Caller, "Itinerary not found. Updating the list");

            return UpdateWithLoader();
        }

        private Task LogNotFoundAndNavigateToTab()
        {
            _logger.Warning(Caller, "Itinerary not found. Navigating to the tab");

            return Navigator.NavigateTo(new NestedTab(NestedNavigationTab.Favorites, null));
        }

        /// <summary>
        /// The loader is hidden in finally, so it is dismissed whether the update succeeds or
        /// throws. Update errors are logged and not rethrown, so callers go on to their next lookup
        /// or navigation either way.
        /// </summary>
        private async Task UpdateWithLoader()
        {
            try
            {
                AlertHelper.Loader.Show();
                await ForceUpdate(UpdateType.ItineraryFavorites).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch(Exception ex)
            {
                _logger.Error(Caller, ex.Message, ex);
            }
            finally
            {
                AlertHelper.Loader.Hide();
            }
        }

        /// <summary>
        /// Returns an empty string when itinerarySignature is absent. A key that is present but
        /// empty also comes back empty, and the caller treats both cases the same.
        /// </summary>
        private string GetSignature()
        {
            var hasSignature = _pushPayloadModel.Payload.TryGetValue("itinerarySignature", out string signature);

            return hasSignature ? signature : string.Empty;
        }

        /// <summary>
        /// The order of steps is: remove the cached details entry for the signature, open the
        /// details screen and await it, then request a download of just that one signature.
        /// </summary>
        private async Task RefreshAndOpenDetails(ItineraryFavoriteViewModel itinerary)
        {
            _cacheRepository.RemoveByCacheId(itinerary.Signature);
            await OpenDetailsScreen(itinerary).ConfigureAwait(continueOnCapturedContext: false);
            _favoritesManager.DownloadFavorites(new List<string> { itinerary.Signature });
        }
    }
}
