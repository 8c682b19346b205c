/*
 * Shared itinerary header data: per-leg headers, prices, and tags whose values are nullable
 * integers.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public class BaseAirItnyHeaderModel
	{
		public IList<AirItineraryLegHeaderNativeApiModel> Legs { get; set; }

		public IList<PriceNativeApiModel> Prices { get; set; }

		public IList<ItineraryTagNativeApiModel<int?>> Tags { get; set; }
	}
}
