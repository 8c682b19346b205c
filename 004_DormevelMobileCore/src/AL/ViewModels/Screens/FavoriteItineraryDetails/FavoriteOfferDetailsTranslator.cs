/*
 * Extends the regular offer details translator with the date a saved itinerary was last updated,
 * which the favorite details screen shows as the "price from" date. The date is read both at
 * construction and on each later retranslation, so a repriced response can replace it.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails
{
	/// <summary>
	/// Транслятор с дополнительными полями, которых нет в обычном транслировании
	/// Используется для экрана <see cref="FavoriteItineraryDetailsViewModel"/>
	/// </summary>
	/// <seealso cref="Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.OfferDetailsTranslator" />
	public class FavoriteOfferDetailsTranslator : OfferDetailsTranslator
	{
		internal DateTime DateUpdated { get; private set; }

		public FavoriteOfferDetailsTranslator(
			AirItineraryResponseBase offerDetailsDTO,
			bool isRepriced,
			FlowType flowType,
			GlobalConstants.AnalyticsEvents.ItineraryDetailsType detailsType)
			: base(offerDetailsDTO, isRepriced, flowType, detailsType)
		{
			ExtractDateUpdated(offerDetailsDTO);
		}

		public override void TranslateFromDto(AirItineraryResponseBase itinerary, FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType detailsType)
		{
			base.TranslateFromDto(itinerary, flowType, detailsType);
			ExtractDateUpdated(itinerary);
		}

		private void ExtractDateUpdated(AirItineraryResponseBase offerDetailsDTO)
		{
			// Only responses that implement IDateUpdatedHolder carry a date; for any other
			// response, the previous value stays, or the default DateTime if none was ever read.
			if (offerDetailsDTO is IDateUpdatedHolder dateUpdatedHolder)
			{
				DateUpdated = dateUpdatedHolder.DateUpdated;
			}
		}
	}
}
