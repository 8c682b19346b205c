/*
 * Shared base of search start responses, holding only the cache key.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public class BaseAirItinerarySearchStartNativeApiResponse
	{
		public string CacheKey { get; set; }
	}
}
