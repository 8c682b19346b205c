/*
 * Sends leg-details analytics. The open event goes out at most once per instance and is tagged
 * "return" for Backward and "outbound" for any other direction. The second-leg event is sent on
 * every call, with no parameters.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Utils;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics
{
    public sealed class LegDetailsAnalytics : ILegDetailsAnalytics
    {
        private bool _screenOpenTracked;
        private IAnalyticsTracker _analyticsTracker;
        
        private IAnalyticsTracker AnalyticsTracker
        {
            get => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());
        }

        public void TrackScreenOpenIfNeeded(Direction direction)
        {
            if (_screenOpenTracked)
            {
                return;
            }

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OpenLegDetails, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.LegTypeKey, direction == Direction.Backward ? "return" : "outbound"}
            });
            // Marked as tracked only after the event has been sent, so a failed send is retried on
            // the next call.
            _screenOpenTracked = true;
        }

        public void OnSecondLegOpen()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.SecongLegOpen, null);
        }
    }
}
