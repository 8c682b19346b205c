/*
 * Itinerary tags keyed by ItineraryTagKeyNativeApiModel; the generic form adds a typed Value and
 * an IsValueSpecified flag.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
	public class ItineraryTag : KeyedTag<ItineraryTagKeyNativeApiModel>
	{
	}

	public class ItineraryTag<T> : ItineraryTag
	{
		public virtual bool IsValueSpecified { get; set; }

		public virtual T Value { get; set; }
	}
}
