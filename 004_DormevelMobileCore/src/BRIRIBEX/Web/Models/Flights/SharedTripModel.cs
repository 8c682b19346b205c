/*
 * Bundles what a shared trip carries: a key, the order id and order, contact summaries and one
 * sector of the trip.
 */
using BRIRIBEX.Web.Models.Users;
using System.Collections.Generic;
using BRIRIBEX.Web.Models.Orders;

namespace BRIRIBEX.Web.Models.Flights
{
    public class SharedTripModel
    {
        public string Key { get; set; }

        public string OrderId { get; set; }

        public IEnumerable<ContactInfoSummary> ContactInfo { get; set; }

        public OrderModel Order { get; set; }

        public ItineraryDetailsInnerSectorModel Sector { get; set; }

    }
}
