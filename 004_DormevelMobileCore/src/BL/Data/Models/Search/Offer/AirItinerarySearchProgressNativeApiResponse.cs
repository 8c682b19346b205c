/*
 * Progress snapshot of an itinerary search: its state, an integer progress value, the results so
 * far, a price prediction and any preselected dates.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using System;
using System.Collections.Generic;
using Core.BL.Data.Models.PricePredict.DTO;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public class AirItinerarySearchProgressNativeApiResponse
	{
		public AirItinerarySearchState State { get; set; }
		
		public int Progress { get; set; }
		
		public AirItinerarySearchResultNativeApiModel Result { get; set; }

		public PricePredictionNativeApiResponse PricePrediction { get; set; }

		public IList<DateTime> PreselectedDates { get; set; }
	}
}
