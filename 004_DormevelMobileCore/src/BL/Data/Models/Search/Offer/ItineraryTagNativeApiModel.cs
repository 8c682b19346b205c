
/*
 * API-side itinerary tags keyed by ItineraryTagKeyNativeApiModel; the generic form adds a typed
 * Value and an IsValueSpecified flag.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public class ItineraryTagNativeApiModel : KeyedTagNativeApiModel<ItineraryTagKeyNativeApiModel>
	{
	}

	public class ItineraryTagNativeApiModel<T> : ItineraryTagNativeApiModel
	{
		public T Value { get; set; }

		public bool IsValueSpecified { get; set; }
	}
}
