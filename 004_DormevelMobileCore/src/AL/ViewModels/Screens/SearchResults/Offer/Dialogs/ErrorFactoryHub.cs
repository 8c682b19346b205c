/*
 * Picks the error factory that matches an error state and builds its dialog. GetDialogViewModel
 * switches on creationParams.State, which honours any override; for sold-out, price-drop and
 * price-rise states the offer type then decides between the favorites variant and the standard
 * one. A new factory is created on each call, so factory state is never shared between dialogs.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs
{
	public class ErrorFactoryHub
	{
		public BaseDialogViewModel GetDialogViewModel(ErrorCreationParams creationParams)
		{
			ErrorFactory errorFactory = null;

			switch (creationParams.State)
			{
				case AirItineraryState.CacheKeyExpired:
					errorFactory = new ItineraryExpiredErrorFactory();
					break;

				case AirItineraryState.FareRulesNotAvailable:
					errorFactory = new FareRulesUnavailableErrorFactory();
					break;

				// An unavailable itinerary is shown with the same sold-out dialog.
				case AirItineraryState.ItnyNotAvailable:
				case AirItineraryState.SoldOut:
					errorFactory = GetSoldOutFactory(creationParams.OfferType);
					break;

				case AirItineraryState.PriceDrop:
					errorFactory = GetPriceDropFactory(creationParams.OfferType);
					break;

				case AirItineraryState.PriceRise:
					errorFactory = GetPriceRiseFactory(creationParams.OfferType);
					break;

				case AirItineraryState.SamePriceAlternative:
					errorFactory = new SamePriceAltErrorFactory();
					break;

				case AirItineraryState.LowerPriceAlternative:
					errorFactory = new LowerPriceAltErrorFactory();
					break;

				case AirItineraryState.HigherPriceAlternative:
					errorFactory = new HigherPriceAltErrorFactory();
					break;
			}

			// States with no case here get no dialog, and callers receive null.
			if (errorFactory == null)
				return null;

			return errorFactory.GetDialogViewModel(creationParams);
		}

		private static ErrorFactory GetPriceRiseFactory(OfferType offerType)
		{
			// Only OfferType.Favorites gets the favorites variant; every other offer type falls to
			// the default branch.
			switch (offerType)
			{
				case OfferType.Favorites:
					return new FavoriteItineraryPriceRiseErrorFactory();

				default:
					return new PriceRiseErrorFactory();
			}
		}

		private static ErrorFactory GetPriceDropFactory(OfferType offerType)
		{
			switch (offerType)
			{
				case OfferType.Favorites:
					return new FavoriteItineraryPriceDropErrorFactory();

				default:
					return new PriceDropErrorFactory();
			}
		}

		private static ErrorFactory GetSoldOutFactory(OfferType offerType)
		{
			switch (offerType)
			{
				case OfferType.Favorites:
					return new FavoriteItinerarySoldOutErrorFactory();

				default:
					return new ItinerarySoldOutErrorFactory();
			}
		}
	}
}
