/*
 * Itinerary header adding ID, value, alternative-date flag and signature to inherited legs, prices
 * and tags.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public class AirItineraryHeaderNativeApiModel : BaseAirItnyHeaderModel
	{
		public string Id { get; set; }

		public int Value { get; set; }

		public bool IsAlternativeDate { get; set; }

		public string ItinerarySignature { get; set; }
	}
}
