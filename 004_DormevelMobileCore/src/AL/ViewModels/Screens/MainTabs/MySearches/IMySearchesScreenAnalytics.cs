/*
 * The same four analytics hooks as the feed screen, for the my-searches list. Here selection
 * reports a MySearchItemViewModel.
 */
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches
{
    public interface IMySearchesScreenAnalytics
    {
        void OnScreenOpened();
        void OnItemSelected(MySearchItemViewModel model);
        void OnDeleteItem();
        void OnTrackItem(bool tracked);
    }
}
