/*
 * Records push-permission analytics. A request sends one event. A result sends either an allowed
 * or a declined event, plus a push status user property. The tracker and publisher are resolved
 * from the IoC container on first use and cached in static fields, and a public static flag can
 * suppress a single settings-sourced state report.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.Utils.Analytics
{
    public static class PushAnalytics
    {
        private static IAnalyticsTracker _tracker;
        private static IUserPropertiesPublisher _propertyPublisher;

        private static IAnalyticsTracker Tracker => _tracker ?? (_tracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

        private static IUserPropertiesPublisher PropertyPublisher => _propertyPublisher ?? (_propertyPublisher = App.IoCContainer.Resolve<IUserPropertiesPublisher>());
        /// <summary>
        /// A one-shot switch read by TrackState. Nothing in this class sets it to true, and the
        /// first settings-sourced report it suppresses clears it.
        /// </summary>
        public static bool DontTrackStateOnceIos;

        public static void TrackRequest(GlobalConstants.AnalyticsEvents.Pushes.PushSource source)
        {
            Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.Pushes.PushPermissionRequested, GetEventParams(source));
            
        }

        public static void TrackState(bool state, GlobalConstants.AnalyticsEvents.Pushes.PushSource source)
        {
            // When a report is skipped, neither the event nor the user property is sent, and the
            // next settings report is tracked normally.
            if (source == GlobalConstants.AnalyticsEvents.Pushes.PushSource.settings && DontTrackStateOnceIos)
            {
                DontTrackStateOnceIos = false;
                return;
            }

            if (state)
            {
                Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.Pushes.PushPermissionAllowed, GetEventParams(source));
            }
            else
            {
                Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.Pushes.PushPermissionDeclined, GetEventParams(source));
            }
            PropertyPublisher.PublishUserProperty(GlobalConstants.AnalyticsUserProperties.PushStatusParam, state ? GlobalConstants.AnalyticsUserProperties.PushStatus.allowed.ToString() : GlobalConstants.AnalyticsUserProperties.PushStatus.not_allowed.ToString());
        }

        /// <summary>
        /// Each call builds a new dictionary holding the source enum member name under the common
        /// source key.
        /// </summary>
        private static Dictionary<string, string> GetEventParams(GlobalConstants.AnalyticsEvents.Pushes.PushSource source)
        {
            return new Dictionary<string, string>
            {
                [GlobalConstants.AnalyticsCommonValues.SourceParamKey] = source.ToString()
            };
        }
    }
}
