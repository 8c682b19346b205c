/*
 * Carries one search result. The non-generic base holds the price prediction, the preselected
 * dates and the banner flag. The generic subclass adds the full itinerary list and two filtered
 * lists of the same itinerary type.
 */
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public abstract class FullResultModel
    {
        public global::Core.BL.Data.Models.PricePredict.DTO.PricePredictionNativeApiResponse PricePrediction;

        public IList<DateTime> PreselectedDates { get; internal set; }

        public bool ShowCovidRestrictionsBanner { get; set; }
    }

    public sealed class FullResultModel<T> : FullResultModel where T : BaseItineraryViewModel
    {
        public List<T> Itineraries;
        public List<T> FilteredByDate;
        public List<T> Filtered;
    }
}
