/*
 * Sorts itinerary lists in place with List.Sort, using chained comparisons in which each key falls
 * through to tie-breakers. Lowest price falls through to value and then total duration. Duration
 * falls through to passenger price. Best total falls through to the whole lowest-price chain. The
 * signature sort groups itineraries by first-leg signature and orders each group by that same
 * lowest-price chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal static class ResultsSorting
    {
        /// <summary>
        /// A SortKind not handled here leaves the list in its current order.
        /// </summary>
        public static void SortBy<T>(this List<T> viewModels, SortKind kind) where T : BaseItineraryViewModel
        {
            switch(kind)
            {
                case SortKind.LowestPrice:
                    viewModels.Sort(LowestPriceComparison);
                    break;
                case SortKind.BestValue:
                    viewModels.Sort(BestValueComparison);
                    break;
                case SortKind.Duration:
                    viewModels.Sort(DurationComparison);
                    break;
                case SortKind.BestTotal:
                    viewModels.Sort(BestTotalComparison);
                    break;
            }
        }
        /// <summary>
        /// Itineraries are grouped case-insensitively by their first leg's signature, cheapest
        /// first within each group; an itinerary without legs has a null signature, which
        /// string.Compare places before any other.
        /// </summary>
        internal static void SortBySignaturePopBest<T>(this List<T> viewModels) where T : BaseItineraryViewModel
        {
            viewModels.Sort(SignatureAndPriceComparison);
        }

        /// <summary>
        /// E.g. two passenger prices of 100 with values 3 and 5 tie on price, then x sorts first
        /// because its value is lower.
        /// </summary>
        private static int LowestPriceComparison(BaseItineraryViewModel x, BaseItineraryViewModel y)
        {
            if (x.PassengerPrice.AmountValue < y.PassengerPrice.AmountValue)
            {
                return -1;
            }
            if (x.PassengerPrice.AmountValue == y.PassengerPrice.AmountValue)
            {
                return BestValueComparison(x, y);
            }
            return 1;
        }
        private static int BestValueComparison(BaseItineraryViewModel x, BaseItineraryViewModel y)
        {
            if (x.Value < y.Value)
            {
                return -1;
            }
            if (x.Value == y.Value)
            {
                // The last tie-breaker is total travel hours; equal durations return 0, leaving
                // the order to List.Sort.
                return x.TravelDurationHrsTotal.CompareTo(y.TravelDurationHrsTotal);
            }
            return 1;
        }
        private static int DurationComparison(BaseItineraryViewModel x, BaseItineraryViewModel y)
        {
            if (x.TravelDurationHrsTotal < y.TravelDurationHrsTotal)
            {
                return -1;
            }
            // When x is not shorter, durations within 0.001 hours count as equal and are ordered
            // by passenger price; otherwise x sorts after y.
            if (Math.Abs(x.TravelDurationHrsTotal - y.TravelDurationHrsTotal) < 0.001f)
            {
                return x.PassengerPrice.AmountValue.CompareTo(y.PassengerPrice.AmountValue);
            }
            return 1;
        }
        private static int SignatureAndPriceComparison(BaseItineraryViewModel x, BaseItineraryViewModel y)
        {
            var comparison = string.Compare(x.Legs.FirstOrDefault()?.Signature, y.Legs.FirstOrDefault()?.Signature, StringComparison.OrdinalIgnoreCase);
            if (comparison == 0)
            {
                return LowestPriceComparison(x, y);
            }
            return comparison;
        }
        /// <summary>
        /// Ties on total price go through the full lowest-price chain: passenger price, then value,
        /// then duration.
        /// </summary>
        private static int BestTotalComparison(BaseItineraryViewModel x, BaseItineraryViewModel y)
        {
            if (x.TotalPriceAmount < y.TotalPriceAmount)
            {
                return -1;
            }
            if (x.TotalPriceAmount == y.TotalPriceAmount)
            {
                return LowestPriceComparison(x, y);
            }
            return 1;
        }
    }
}
