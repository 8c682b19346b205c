/*
 * Start response of an exchange search, adding a state and a list of dates to the inherited
 * CacheKey.
 */
using System;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public class AirItineraryExchangeSearchStartNativeApiResponse : BaseAirItinerarySearchStartNativeApiResponse
	{
		public AirItineraryExchangeSearchStartState State { get; set; }
		public DateTime[] NewTravelCompleteBy { get; set; }
	}
}
