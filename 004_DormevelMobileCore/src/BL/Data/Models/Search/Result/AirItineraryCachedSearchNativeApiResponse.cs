/*
 * Cached search response with its posting time, time-to-live and cache signature.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class AirItineraryCachedSearchNativeApiResponse
	{
		public AirItinerarySearchNativeApiResponse AirItinerarySearch { get; set; }

		public DateTime DatePosted;
		public TimeSpan Ttl;
		public string CacheSignature;
	}
}
