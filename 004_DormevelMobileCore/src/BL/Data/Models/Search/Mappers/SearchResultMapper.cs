/*
 * Copies a search itinerary leg, field by field, into a new instance of a chosen subtype.
 */
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers
{
	public static class SearchResultMapper
	{
		/// <summary>
		/// A null entity gives default(TVm), which is null for these class types. Only the listed
		/// fields are copied, so any other fields of TVm keep the values a new instance starts
		/// with.
		/// </summary>
		public static TVm ToViewModel<TVm, TEnt>(this SearchItineraryLeg entity)
												 where TVm : SearchItineraryLeg, new()
												 where TEnt : SearchItineraryLeg
		{
			if (entity == null)
			{
				return default(TVm);
			}

			var result = new TVm
			{
				Id = entity.Id,
				UserId = entity.UserId,
				AirRecommendationId = entity.AirRecommendationId,
				NumberOfStops = entity.NumberOfStops,
				DepartureLocationId = entity.DepartureLocationId,
				ArrivalLocationId = entity.ArrivalLocationId,
				DepartureDateTime = entity.DepartureDateTime,
				ArrivalDateTime = entity.ArrivalDateTime,
				TravelDurationHours = entity.TravelDurationHours,
				PrimaryCarrierId = entity.PrimaryCarrierId
			};
			return result;
		}
	}
}
