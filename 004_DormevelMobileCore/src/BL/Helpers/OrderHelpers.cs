/*
 * Derives whole-trip dates from an air itinerary's legs: the departure comes from the first leg's
 * best departure date and the arrival from the last leg's best arrival date. A null or empty Legs
 * gives default(DateTime), which is DateTime.MinValue, so callers must treat that value as meaning
 * no date. The airItinerary argument itself must not be null.
 */
using System;
using System.Linq;
using BRIRIBEX.Web.ApiMessaging.Models;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Helpers
{
    public class OrderHelpers
    {
        public static DateTime GetDepartureDateForWholeTrip(OrderAirItineraryViewModel airItinerary)
        {
            if (airItinerary.Legs == null)
            {
                return default;
            }

            var firstLeg = airItinerary.Legs.FirstOrDefault();
            if (firstLeg == null)
            {
                return default;
            }

            var result = firstLeg.DepartureDateBest;
            return result;
        }

        public static DateTime GetArrivalDateForWholeTrip(OrderAirItineraryViewModel airItinerary)
        {
            if (airItinerary.Legs == null)
            {
                return default;
            }

            // LastOrDefault means that for a three-leg trip the third leg's arrival is used.
            var firstLeg = airItinerary.Legs.LastOrDefault();
            if (firstLeg == null)
            {
                return default;
            }

            var result = firstLeg.ArrivalDateBest;
            return result;
        }
    }
}
