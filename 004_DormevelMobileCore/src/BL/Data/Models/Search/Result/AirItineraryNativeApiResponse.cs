/*
 * One itinerary: ID, legs, passengers with their prices, type, and tags mapping names to nullable
 * integers.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class AirItineraryNativeApiResponse
	{
		public string Id;
		public IList<LegNativeApiResponse> Legs;
		public IList<PassengerNativeApiResponse> Passengers;
		public AirItineraryTypeNativeApiResponse Type;
		public IDictionary<string, int?> Tags;
	}
}
