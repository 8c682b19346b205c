/*
 * Sends the feed screen's analytics events (screen opened, card tapped, card deleted and tracking
 * toggled) through an analytics tracker that is resolved from the IoC container on first use and
 * then cached.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed
{
    public class FeedScreenAanalytics : IFeedScreenAanalytics
    {
        private IAnalyticsTracker _analyticsTracker;
        private IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());
        
        public void OnScreenOpened()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Feed.OpenFeedScreen);
        }

        /// <summary>
        /// A null model sends nothing; otherwise the card builds its own parameter dictionary for
        /// the tap event.
        /// </summary>
        public void OnItemSelected(FeedItemViewModel model)
        {
            if (model == null)
                return;

            var analyticsParams = model.TapAnalyticsParams();
            
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Feed.FeedTapCard, analyticsParams);
        }

        public void OnDeleteItem()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Feed.FeedDelete);
        }

        /// <summary>
        /// true sends the track-search event and false sends the untrack event, both tagged with
        /// the my_feed screen source.
        /// </summary>
        public void OnTrackItem(bool _trackable)
        {
            var eventName = _trackable ? GlobalConstants.AnalyticsEvents.TrackSearch : GlobalConstants.AnalyticsEvents.UntrackSearch;
            var parameters = new Dictionary<string, string>();
            parameters.Add(GlobalConstants.AnalyticsEvents.ScreenParam, GlobalConstants.AnalyticsEvents.source.my_feed.ToString());

            AnalyticsTracker.TrackEvent(eventName, parameters);
        }
    }
}
