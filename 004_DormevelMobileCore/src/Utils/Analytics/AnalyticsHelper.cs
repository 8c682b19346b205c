/*
 * Builds analytics event parameter dictionaries and sends the app-open event through a tracker
 * resolved from the IoC container. Each Get_*_Params method takes an optional dictionary, gets one
 * from CheckParams, adds its own keys and returns that same instance. A caller can therefore chain
 * several helpers to fill one dictionary before passing it to the tracker. The open-survey helper
 * also works out a flight-phase bucket from an itinerary sector's actual statuses.
 */
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.Utils.Analytics
{
    public static class AnalyticsHelper
    {
        public static void TrackApplicationOpen()
        {
            // Failures while resolving the tracker or sending the event are caught and written to
            // the logger, if one resolves. The event carries no parameters.
            try
            {
                var tracker = App.IoCContainer.Resolve<IAnalyticsTracker>();
                tracker?.TrackEvent(GlobalConstants.AnalyticsEvents.OpenApplication, null);
            }
            catch (System.Exception ex)
            {
                App.IoCContainer.Resolve<ILogger>()?.Error(nameof(TrackApplicationOpen), ex.Message, ex);
            }
        }
        #region AR events

        #region AR Params helpers

        /// <summary>
        /// Only the Push, Alert, Modal and Bell types add a type entry, written as the enum member
        /// name. Any other type returns valuePairs untouched, which is null when none was passed.
        /// </summary>
        public static Dictionary<string, string> Get_ARInviteNotificationDisplay_Params(LocalNotificationTypeEnum localNotificationType, Dictionary<string, string> valuePairs = null)
        {
            var localNotificationTypeString = string.Empty;

            switch (localNotificationType)
            {
                case LocalNotificationTypeEnum.Push:
                case LocalNotificationTypeEnum.Alert:
                case LocalNotificationTypeEnum.Modal:
                case LocalNotificationTypeEnum.Bell:
                    localNotificationTypeString = localNotificationType.ToString();
                    break;
            }

            if (string.IsNullOrEmpty(localNotificationTypeString))
            {
                return valuePairs;
            }

            // Dictionary.Add throws ArgumentException when the caller's dictionary already holds
            // the key, so each helper can be applied only once per dictionary.
            valuePairs = CheckParams(valuePairs);
            valuePairs.Add(GlobalConstants.AnalyticsEvents.AR_NotificationDisplay_TypeKey, localNotificationTypeString);

            return valuePairs;
        }

        public static Dictionary<string, string> Get_ARFinishSurvey_Params(bool isPostFlight, Dictionary<string, string> valuePairs = null)
        {
            valuePairs = CheckParams(valuePairs);
            // The portion value is an enum member name: post_flight when isPostFlight is true,
            // otherwise main_portion_only.
            valuePairs.Add(GlobalConstants.AnalyticsEvents.ARSurvey_FinishSurvey_PortionKey, isPostFlight ?
                                            GlobalConstants.AnalyticsEvents.ar_portion.post_flight.ToString() :
                                            GlobalConstants.AnalyticsEvents.ar_portion.main_portion_only.ToString());
            return valuePairs;
        }

        public static Dictionary<string, string> Get_ARAnswerQuestion_Params(int questionNumber, Dictionary<string, string> valuePairs = null)
        {
            valuePairs = CheckParams(valuePairs);
            valuePairs.Add(GlobalConstants.AnalyticsEvents.ARSurvey_AnswerQuestion_NumberKey, questionNumber.ToString());
            return valuePairs;
        }

        /// <summary>
        /// Adds three entries: the start source name, the flight-phase bucket from
        /// GetStartTimeValue and the question number. A null sector gives "undefined" for the time
        /// entry.
        /// </summary>
        public static Dictionary<string, string> Get_AROpenSurvey_Params(GlobalConstants.AnalyticsEvents.ar_start_source source, OrderAirItinerarySectorViewModel sector, int questionNumber, Dictionary<string, string> valuePairs = null)
        {
            valuePairs = CheckParams(valuePairs);

            valuePairs.Add(GlobalConstants.AnalyticsEvents.ARSurvey_OpenSurvey_SourceKey, source.ToString());
            valuePairs.Add(GlobalConstants.AnalyticsEvents.ARSurvey_OpenSurvey_TimeKey, GetStartTimeValue(sector).ToString());
            valuePairs.Add(GlobalConstants.AnalyticsEvents.ARSurvey_OpenSurvey_QuestionKey, questionNumber.ToString());

            return valuePairs;
        }

        /// <summary>
        /// A null input gets a new empty dictionary. A supplied dictionary is returned as is, and
        /// the calling helper then adds to it.
        /// </summary>
        private static Dictionary<string, string> CheckParams(Dictionary<string, string> valuePairs)
        {
            if (valuePairs == null)
            {
                valuePairs = new Dictionary<string, string>();
            }

            return valuePairs;
        }

        /// <summary>
        /// The checks run in order, so a sector whose statuses match both landed and en-route is
        /// reported as after_flight. A sector that matches neither is before_flight.
        /// </summary>
        private static GlobalConstants.AnalyticsEvents.ar_start_time GetStartTimeValue(OrderAirItinerarySectorViewModel sector)
        {
            if (sector == null)
            {
                return GlobalConstants.AnalyticsEvents.ar_start_time.undefined;
            }

            if (sector.ActualStatuses.IsOneOf(FlightStatusTypeEnum.FlightLanded))
            {
                return GlobalConstants.AnalyticsEvents.ar_start_time.after_flight;
            }

            if (sector.ActualStatuses.IsOneOf(FlightStatusTypeEnum.EnRoute | FlightStatusTypeEnum.EnRouteEst))
            {
                return GlobalConstants.AnalyticsEvents.ar_start_time.in_flight;
            }

            return GlobalConstants.AnalyticsEvents.ar_start_time.before_flight;
        }

        #endregion
        #endregion
    }
}
