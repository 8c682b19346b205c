/*
 * Compares old and new order or shared-trip view models to produce notifications. For orders, a
 * flag says whether the old entity exists.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;


namespace Dormevel.Mobile.Core.BL.Notifications.Contracts
{
    public interface INotificationManager
    {
        void ProcessOrderNotifications(OrderViewModel oldOrder, OrderViewModel newOrder, bool isOldEntityExist = false);
        void ProcessSharedTripsNotifications(SharedTripViewModel oldOrder, SharedTripViewModel newOrder);
    }
}
