/*
 * Small extension helpers used when showing flight sectors. The date helpers treat
 * default(DateTime) as unset. The delay and advance amounts build on that rule, so if either time
 * is unset the result is zero and no delay or advance is reported. The string helpers turn absent
 * or out-of-range values into empty strings. The sector helpers build a route title from the first
 * and last sectors, and a flight number that prefers operating data over marketing data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions
{
    public static class SectorExtensions
    {
        /// <summary>
        /// Domestic only when both ends are known and their CountryIDs match, ignoring case through
        /// ToUpper; a null CountryID on either end throws.
        /// </summary>
        public static bool IsDomestic(this ItineraryDetailsInnerSectorModel sector)
        {
            return sector.DepartureLocation != null && sector.ArrivalLocation != null &&
                   (sector.DepartureLocation.CountryID.ToUpper() == sector.ArrivalLocation.CountryID.ToUpper());
        }

        public static bool IsNotDefaultDate(this DateTime dateTime)
        {
            return dateTime != default(DateTime);
        }
        
        public static bool IsNotNullOrDefaultDate(this DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.IsNotDefaultDate() : false;
        }

        /// <summary>
        /// Example: initial 10:00, best 10:20 and span 15 minutes gives a 20-minute delay, which is
        /// above 15, so the result is true. A difference exactly equal to the span does not count.
        /// </summary>
        public static bool IsDelay(this DateTime bestTime, DateTime initialTime, TimeSpan delaySpan)
        {
            return DelayedFor(bestTime, initialTime) > delaySpan;            
        }

        public static bool IsAdvanced(this DateTime bestTime, DateTime initialTime, TimeSpan advanceSpan)
        {
            return AdvancedFor(bestTime, initialTime) > advanceSpan;
        }

        public static TimeSpan DelayedFor(this DateTime bestTime, DateTime initialTime)
        {
            return bestTime.IsNotDefaultDate() && initialTime.IsNotDefaultDate()
                ? bestTime - initialTime
                : TimeSpan.Zero;
        }

        /// <summary>
        /// Positive when the best time is earlier than the initial one. Example: initial 10:00 and
        /// best 09:50 gives 10 minutes; a later best time gives a negative span.
        /// </summary>
        public static TimeSpan AdvancedFor(this DateTime bestTime, DateTime initialTime)
        {
            return bestTime.IsNotDefaultDate() && initialTime.IsNotDefaultDate()
                ? initialTime - bestTime
                : TimeSpan.Zero;
        }

        public static string GetSectorsTitle(this IEnumerable<OrderAirItinerarySectorViewModel> sectors)
        {
            // An array is reused as is, and any other sequence is enumerated once. An empty
            // sequence gives AppStrings.DefaultEmptyValue; otherwise the title runs from the first
            // sector's departure to the last sector's arrival.
            var sectorsArr = (sectors as OrderAirItinerarySectorViewModel[]) ?? sectors.ToArray();
            return !sectorsArr.Any() ? AppStrings.DefaultEmptyValue : $"{sectorsArr.First().DepartureLocation.ShortName} - {sectorsArr.Last().ArrivalLocation.ShortName}";
        }

        public static string GetRealFlightNumber(this OrderAirItinerarySectorViewModel sector)
        {
            // Carrier and number are chosen separately. A sector with an operating number but no
            // operating carrier shows the marketing carrier with the operating number.
            return $"{sector.OperatingCarrierId ?? sector.MarketingCarrierId} {sector.OperatingFlightNumber ?? sector.MarketingFlightNumber}";
        }
        
        public static string EmptyIfNull(this string toCheck)
        {
            return !string.IsNullOrEmpty(toCheck) ? toCheck : string.Empty;
        }
        
        public static string EmptyIfNull(this DateTime toCheck)
        {
            // MinValue and MaxValue count as unset, so default(DateTime) gives an empty string;
            // other dates use the current culture's format.
            return toCheck != DateTime.MinValue && toCheck != DateTime.MaxValue ? toCheck.ToString() : string.Empty;
        }

        public static string EmptyIfNull(this DateTime? toCheck)
        {
            // Null, MinValue and MaxValue all give an empty string.
            return toCheck != DateTime.MinValue && toCheck != DateTime.MaxValue && toCheck != null ? toCheck.ToString() : string.Empty;
        }
        
        public static string EmptyIfNull(this double toCheck)
        {
            // Infinity and NaN give an empty string; other numbers are formatted with the current
            // culture.
            return !double.IsInfinity(toCheck) && !double.IsNaN(toCheck) ? toCheck.ToString() : string.Empty;
        }
    }
}
