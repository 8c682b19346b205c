/*
 * Search results: itinerary headers, legs grouped as a list of lists, itinerary groups, and a flag
 * for showing a COVID restrictions banner.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public class AirItinerarySearchResultNativeApiModel
	{
		public AirItineraryHeaderNativeApiModel[] Itineraries { get; set; }
		public IList<IList<AirFlightLegHeaderNativeApiModel>> Legs { get; set; }

		public IList<AirItineraryGroupSearchNativeApiModel> ItnyGroups { get; set; }

		public bool ShowCovidRestrictionsBanner { get; set; }
	}
}
