/*
 * Reads change-penalty data for an order from the first passenger of its best air itinerary and
 * captures it once, at construction. Any missing link in that chain, including a null order,
 * leaves the penalty null. In that case IsChangeable returns false and both getters return null.
 */
using BRIRIBEX.Web.Models.Deals;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Models.Waiver
{
    public class OrderConfidenceChangePenaltyResolver : IOrderConfidenceChangePenaltyResolver
    {
        private readonly PenaltyModel _penalty;

        public OrderConfidenceChangePenaltyResolver(OrderViewModel order)
        {
            _penalty = order?.Air?.AirItineraryBest?.Passengers?.FirstOrDefault()?.Penalty;
        }

        public bool IsChangeable()
        {
            AmountModel changeAmountPerPerson = _penalty?.ChangeAmountPerPerson;
            // Only a positive amount counts; a per-person change amount that is zero, negative or
            // absent means the order is not changeable.
            return changeAmountPerPerson != null && changeAmountPerPerson.AmountValue > decimal.Zero;
        }

        public AmountModel GetChangeAmountPerPerson()
        {
            return _penalty?.ChangeAmountPerPerson;
        }

        public AccountingLineNativeApiModel[] GetChangeFees()
        {
            return _penalty?.ChangeFees;
        }
    }
}
