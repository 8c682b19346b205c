/*
 * Implements IAnalyticsTracker by forwarding each event to its own AnalyticsManager, which sends
 * it to Amplitude and Firebase. Every tracker that is built sets up Firebase again.
 */
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Analytics;
using System.Collections.Generic;

namespace Dormevel.Mobile.Droid.AL.Analytics
{
    public class AnalyticsTracker : IAnalyticsTracker
    {
        private AnalyticsManager _analyticsManager;

        public AnalyticsTracker()
        {
            _analyticsManager = new AnalyticsManager();
        }

        public void TrackEvent(string eventType, Dictionary<string, string> eventParams)
        {
            _analyticsManager.PushEvent(eventType, eventParams);
        }
    }
}
