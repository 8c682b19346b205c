/*
 * Defines badge records as entities tagged with a BadgeType and a count, alongside the badge kinds
 * and the delegate for badge events.
 */
using Dormevel.Mobile.Core.DAL.Entities.Contracts;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public delegate void BadgeEventHandler(object sender, BadgeEventArgs e);

    /// <summary>
    /// Members take implicit values 0 through 5 in declaration order, so reordering them changes
    /// their numbers.
    /// </summary>
    public enum BadgeType
    {
        ScheduleChange,
        SharedTrip,
        AirDeal,
        FeedUpdate,
        AirPastSearch,
        ItineraryFavorites
    }

    public interface IBadgeEntity : IEntity
    {
        BadgeType BadgeType { get; set; }
        int BadgeCount { get; set; }
    }
}
