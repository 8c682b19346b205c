/*
 * Turns a tap on an itinerary's favorite control into an add or remove call on the favorites
 * manager, choosing the direction from the view model's current IsFavorite flag. Removing needs
 * only the itinerary signature, while adding also passes the cache key and itinerary id. Failures
 * are caught, logged and turned into an OK dialog whose title depends on the exception type.
 * LikeItinerary and DislikeItinerary only return the manager's task with no handling of their own,
 * so callers that use them directly see any exception themselves.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
	/// <summary>
	/// One instance serves all three interfaces, so code holding it as a like-only or dislike-only
	/// contract reaches the same manager.
	/// </summary>
	public sealed class AirItineraryFavoriteStateSwitcher : IAirItineraryFavoriteStateSwitcher, ILikeAirItinerary, IDislikeAirItinerary
    {
        private readonly ILogger _logger;
        private readonly IItineraryFavoritesManager _favoritesManager;
        private readonly IAlertHelper _alertHelper;

        public AirItineraryFavoriteStateSwitcher(ILogger logger, IItineraryFavoritesManager favoritesManager, IAlertHelper alertHelper)
        {
            _logger = logger;
            _favoritesManager = favoritesManager;
            _alertHelper = alertHelper;
        }

        /// <summary>
        /// Every exception thrown inside the try is caught, including one from a null itinerary, so
        /// the returned task completes normally after the dialog is requested. The view model's
        /// IsFavorite flag is only read here, never changed.
        /// </summary>
        public async Task SwitchFavoriteState(IItineraryViewModel itinerary, string cacheKey)
        {
            try
            {
                if (itinerary.IsFavorite)
                {
                    // ConfigureAwait(false) lets the catch blocks below resume on a thread-pool
                    // thread, so the alert helper may be called from there.
                    await DislikeItinerary(itinerary.Signature).ConfigureAwait(false);
                }
                else
                {
                    await LikeItinerary(cacheKey, itinerary.Id, itinerary.Signature).ConfigureAwait(false);
                }
            }
            catch (NetworkException exception)
            {
                _logger.Error(nameof(SwitchFavoriteState), exception.Message, exception);
                _alertHelper.ShowOkDialog(exception.Message, AppStrings.Error_Network_Issue_Title, AppStrings.Message_Ok);
            }
            catch (DormevelException exception)
            {
                _logger.Warning(nameof(SwitchFavoriteState), exception.Message, exception);
                _alertHelper.ShowOkDialog(exception.Message, AppStrings.AppName, AppStrings.Message_Ok);
            }
            catch (Exception ex)
            {
                _logger.Error(nameof(SwitchFavoriteState), ex.Message, ex);
                ShowSomethingWentWrong(ex);
            }
        }

        public Task LikeItinerary(string cacheKey, string currentItnyId, string itinerarySignature)
		{
			return _favoritesManager.MarkAsFavorite(cacheKey, currentItnyId, itinerarySignature);
		}

        public Task DislikeItinerary(string itinerarySignature)
		{
            return _favoritesManager.MarkAsUnfavorite(itinerarySignature);
		}

        /// <summary>
        /// The default null lets callers show the generic dialog without an exception.
        /// </summary>
        private void ShowSomethingWentWrong(Exception exception = null)
        {
            _alertHelper.SomethingWentWrong(exception: exception);
        }
    }
}
