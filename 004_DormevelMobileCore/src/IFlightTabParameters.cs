/*
 * Identifies a flight tab by owner type, order, leg and sector, plus the notification type that
 * led to the navigation.
 */
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core
{
    public interface IFlightTabParameters
    {
        OwnerTypeEnum OwnerType { get; set; }

        string OrderId { get; set; }

        int LegNumber { get; set; }

        int SectorIndex { get; set; }

        LocalNotificationTypeEnum NavigationNotifType { get; set; }
    }
}
