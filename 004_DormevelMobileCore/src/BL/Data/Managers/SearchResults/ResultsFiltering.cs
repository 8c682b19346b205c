/*
 * LINQ extensions that filter itinerary lists, either by exact per-leg departure dates or by the
 * legs selected in earlier steps (leg signature plus minimum checked baggage). Each returns a new
 * list and leaves the input list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal static class ResultsFiltering
    {
        /// <summary>
        /// An itinerary is kept only if every leg departs on the date at the same index of
        /// DepartureDates.
        /// </summary>
        internal static List<TModel> FilterByDates<TModel>(this List<TModel> itineraries, SearchDates searchDates) where TModel : BaseItineraryViewModel
        {
            var filtered = itineraries.Where(dep => AllLegsDateEqual(dep.LegsData, searchDates.DepartureDates))
                                      .ToList();
            return filtered;
        }
        internal static List<PerLegItineraryViewModel> FilterByStep(this List<PerLegItineraryViewModel> perLegItineraries, StepHolder stepHolder)
        {
            if (stepHolder.SelectedInfo == null || stepHolder.SelectedInfo.Count == 0)
            {
                return perLegItineraries.ToList();
            }
            // Each selection narrows the query by baggage and signature, and ToArray evaluates it
            // within the same iteration, because the lambdas capture the shared loop variable
            // index, which would otherwise be read after the loop ends.
            IEnumerable<PerLegItineraryViewModel> resultsQuery = perLegItineraries.AsEnumerable();
            for (var index = 0; index < stepHolder.SelectedInfo.Count; index++)
            {
                // Backward selection always filters on leg 1; otherwise step i filters leg i.
                var legInd = stepHolder.SelectionDirection == Direction.Backward ? 1 : index;
                resultsQuery = resultsQuery.Where(b => b.LegsData[legInd].Amenities.CheckedBaggage.Pieces >= stepHolder.SelectedInfo[index].BaggageCnt)
                                           .Where(itn => string.Equals(stepHolder.SelectedInfo[index].LegId, itn.LegsData[legInd].Signature, StringComparison.OrdinalIgnoreCase)).ToArray();
            }
            return resultsQuery.ToList();
        }
        /// <summary>
        /// Compares only the date part of each leg with dates[j], so a dates entry carrying a time
        /// of day never matches; zero legs returns true, and dates needs at least as many entries
        /// as there are legs.
        /// </summary>
        internal static bool AllLegsDateEqual(List<ItineraryLegViewModel> legsData, DateTime[] dates)
        {
            for (int j = 0; j < legsData.Count; j++)
            {
                if (legsData[j].DepartureDateTime.Date != dates[j])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
