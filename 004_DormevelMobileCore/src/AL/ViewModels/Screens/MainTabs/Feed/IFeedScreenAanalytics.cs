/*
 * Analytics hooks for the feed screen: opening it, selecting a FeedItemViewModel, deleting an
 * item, and switching tracking on or off.
 */
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed
{
    public interface IFeedScreenAanalytics
    {
        void OnScreenOpened();
        void OnItemSelected(FeedItemViewModel model);
        void OnDeleteItem();
        void OnTrackItem(bool tracked);
    }
}
