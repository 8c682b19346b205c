/*
 * Sends my-searches screen analytics through a tracker resolved from the IoC container on first
 * use and then cached. The events are: screen opened, item deleted, card tapped with the item's
 * own tap parameters, and search tracked or untracked.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches
{
    public class MySearchesScreenAnalytics : IMySearchesScreenAnalytics
    {
        IAnalyticsTracker _analyticsTracker;
        IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

        public void OnScreenOpened()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.MySearches.OpenMySearchesScreen);
        }

        public void OnDeleteItem()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.MySearches.MySearchesDelete);
        }

        public void OnItemSelected(MySearchItemViewModel model)
        {
            // A null item sends no event.
            if (model == null) return;

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.MySearches.MySearchTapCard, model.TapAnalyticsParams());
        }

        /// <summary>
        /// The flag picks the track or untrack event. The screen parameter is always the
        /// my-searches source, whatever screen calls it.
        /// </summary>
        public void OnTrackItem(bool _trackable)
        {
            string analyticsEvent = _trackable
                ? GlobalConstants.AnalyticsEvents.TrackSearch
                : GlobalConstants.AnalyticsEvents.UntrackSearch;

            var eventParams = new Dictionary<string, string> {
                    { GlobalConstants.AnalyticsEvents.ScreenParam, GlobalConstants.AnalyticsEvents.source.my_searches.ToString() }
                };

            AnalyticsTracker.TrackEvent(analyticsEvent, eventParams);
        }
    }
}
