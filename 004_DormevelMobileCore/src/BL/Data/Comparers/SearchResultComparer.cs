/*
 * Orders search itineraries so that those whose outbound and last-leg dates match the requested
 * dates come first. Only itineraries of the same type and without alternative dates are ranked.
 * Every other pair compares equal, leaving its relative order to the sort that uses this comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.BL.Data.Comparers
{
    public class SearchResultComparer : IComparer<SearchItinerary>
    {
        private DateTime _departureDate;
        private DateTime? _returnDate;

        public SearchResultComparer(DateTime departureDate, DateTime? returnDate = null)
        {
            _departureDate = departureDate;
            // A default return date is stored as null, the same as passing none.
            _returnDate = returnDate == null || returnDate == default(DateTime) ? (DateTime?)null : returnDate;
        }

        public int Compare(SearchItinerary x, SearchItinerary y)
        {
            if(x.Type != y.Type || x.IsAlternativeDates || y.IsAlternativeDates)
            {
                return 0;
            }

            var xOut = x.Legs?.FirstOrDefault()?.DepartureDateTime.Date;
            var yOut = y.Legs?.FirstOrDefault()?.DepartureDateTime.Date;
            // An itinerary with no legs has no outbound date and compares equal to anything.
            if (!(xOut.HasValue && yOut.HasValue))
            {
                return 0;
            }

            // The last leg's departure date serves as the return date; for a single-leg itinerary
            // it equals the outbound date.
            var xReturnOrLast = x.Legs?.LastOrDefault()?.DepartureDateTime.Date;
            var yReturnOrLast = y.Legs?.LastOrDefault()?.DepartureDateTime.Date;

            // A default date is mapped to null so that it can match a missing requested return
            // date.
            xReturnOrLast = xReturnOrLast == default(DateTime) ? null : xReturnOrLast;
            yReturnOrLast = yReturnOrLast == default(DateTime) ? null : yReturnOrLast;

            // An itinerary matching the requested dates sorts before one that does not; when both
            // or neither match they compare equal. Returning 0 for mismatched types or alternative
            // dates leaves their order to the sort.
            if ( xOut == _departureDate && xReturnOrLast == _returnDate && !(yOut == _departureDate && yReturnOrLast == _returnDate))
            {
                // Example: for a request of D and R, x with legs on D and R and y with legs on D
                // and R+1 gives -1.
                return -1;
            }

            if (yOut ==_departureDate && yReturnOrLast == _returnDate && !(xOut == _departureDate && xReturnOrLast == _returnDate))
            {
                return 1;
            }

            return 0;
        }
    }
}
