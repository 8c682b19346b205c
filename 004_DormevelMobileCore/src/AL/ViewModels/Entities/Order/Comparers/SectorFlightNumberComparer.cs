using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Comparers
{
    /// <summary>
    /// Treats two sectors as equal when their flight numbers match, ignoring case.
    /// </summary>
    public class SectorFlightNumberComparer : IEqualityComparer<OrderAirItinerarySectorViewModel>
    {
        public bool Equals(OrderAirItinerarySectorViewModel x, OrderAirItinerarySectorViewModel y)
        {
            return x.FlightNumber.Equals(y.FlightNumber, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(OrderAirItinerarySectorViewModel obj)
        {
            // The hash comes from the flight number ignoring case, so values that differ only in
            // case fall into the same bucket.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.FlightNumber);
        }
    }
}
