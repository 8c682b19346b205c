/*
 * Full itinerary search response: cache keys, the flight sectors and itineraries, an itinerary
 * count, and price prediction data with its cache. Every member is a public field.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Core.BL.Data.Models.PricePredict;
using Core.BL.Data.Models.PricePredict.DTO;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class AirItinerarySearchNativeApiResponse
	{
		public string GenuineCacheKey;
		public string CacheKey;
		public IList<FlightSectorNativeApiResponse> FlightSectors;
		public IList<AirItineraryNativeApiResponse> Itineraries;
		public int ItinerariesCount;
		public PricePredictionNativeApiResponse PricePrediction;
		public PricePredictionCache PricePredictionCache;
	}
}
