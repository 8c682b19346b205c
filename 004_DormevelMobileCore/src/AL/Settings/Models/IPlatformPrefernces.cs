/*
 * Holds four on/off platform preferences: push notifications, reviews, flight calendar sync and
 * package search results.
 */
namespace Dormevel.Mobile.Core.AL.Settings.Models
{
    public interface IPlatformPrefernces
    {
        bool IsPushNotification { get; set; }

        bool IsReview { get; set; }

        bool IsCalendarSyncFlight { get; set; }

        bool IsPackageSearchResults { get; set; }
    }
}
