/*
 * Start response of an itinerary search, adding a cached light search result to the inherited
 * CacheKey.
 */
using Newtonsoft.Json;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public class AirItinerarySearchStartNativeApiResponse : BaseAirItinerarySearchStartNativeApiResponse
	{
		public AirItineraryCachedSearchNativeApiResponse CachedLightSearchResult { get; set; }
	}
}
