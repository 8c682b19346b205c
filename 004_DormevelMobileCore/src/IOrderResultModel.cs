/*
 * Pairs an order of any type with an itinerary sector and a sector diff.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;

namespace Dormevel.Mobile.Core
{
    public interface IOrderResultModel<T>
    {
        T Order { get; set; }

        OrderAirItineraryViewModel Sector { get; set; }

        OrderAirItineraryViewModel SectorDiff { get; set; }
    }
}
