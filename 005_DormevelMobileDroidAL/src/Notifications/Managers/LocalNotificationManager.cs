/*
 * Shows local notifications on Android and maps each notification type to the intent that should
 * open when it is tapped. AddLocalNotification packs the model into extras on an intent for
 * SplashActivity, both as separate fields and as the whole model in JSON, and passes it to the
 * notification utils together with the title, message, an id and the fire date. The static helpers
 * are used when a notification is opened: GetIntent picks the target activity by type, asking the
 * review feedback manager for the airline review types, and TrackOpenedFromNotifitacion sends an
 * analytics event named after the type. Both cancel overloads only write a debug log.
 */
using System;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.Notifications.Managers;
using Dormevel.Mobile.Core.AL.AirlineReview.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using System.Collections.Generic;
using System.Linq.Expressions;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Android.OS;
using Android.Content;
using System.Text;
using Application = Android.App.Application;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Droid.AL.Navigation;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Droid.AL.Screens.AirlineReview;
using ARAnalyticsScreenSourceEnum = Dormevel.Mobile.Droid.AL.AnalyticsConstants.Enums.ARScreenSourceEnum;

namespace Dormevel.Mobile.Droid.AL.Notifications.Managers
{
    public sealed class LocalNotificationManager : LocalNotificationManagerBase
    {
        private const string Caller = "LocalNotificationManager";
        private readonly INotificationUtils _notificationUtils;

        public LocalNotificationManager(INotificationUtils notificationUtils, IContentManager contentManager, IRepository<AirlineReviewEntity> surveyRepository, ILogger logger, IAppSettingsManager appsettingsManager, IAirlineReviewFeedbackManager feedbackManager) :
            base(surveyRepository, logger, appsettingsManager, contentManager, feedbackManager)
        {
            _notificationUtils = notificationUtils;
        }

        public override void AddLocalNotification(LocalNotificationModel notificationModel)
        {
            // Every notification opens through the splash screen, which can then read the extras
            // to decide where to go.
            var intent = new Intent(Application.Context, typeof(SplashActivity));

            var extras = new Bundle();
            extras.PutBoolean(AppConstants.ExtrasId.FromNotification, true);
            extras.PutString(AppConstants.ExtrasId.SectorId, notificationModel.SectorId);
            extras.PutInt(AppConstants.ExtrasId.NotificationType, (int)notificationModel.NotificationType);
            extras.PutString(AppConstants.ExtrasId.SectorVirtualId, notificationModel.SectorVirtualId);
            extras.PutInt(AppConstants.ExtrasId.OwnerType, (int)notificationModel.OwnerType);
            // Personal ownership passes the model's OrderId; every other owner type passes the
            // model's Id under the same key.
            extras.PutString(AppConstants.ExtrasId.OrderId, notificationModel.OwnerType == Core.BL.Data.Enums.OwnerTypeEnum.Personal ? notificationModel.OrderId : notificationModel.Id);
            // Only the post-flight review type is flagged as a post-flight review.
            extras.PutBoolean(AppConstants.ExtrasId.IsPostFlightReview, notificationModel.NotificationType == LocalNotificationTypeEnum.AirlineReviewPostFlight);
            // Tags later airline review analytics as having come from a notification.
            extras.PutInt(AppConstants.ExtrasId.ARAnalyticsScreenSource, (int)ARAnalyticsScreenSourceEnum.Notification);
            // The full model also goes in as JSON, so the receiver can rebuild it instead of
            // reading each field.
            extras.PutString(AppConstants.ExtrasId.NotificationData,
                    Newtonsoft.Json.JsonConvert.SerializeObject(notificationModel));
            intent.PutExtras(extras);

            Logger.Info(Caller, notificationModel.ToString());

            ShowNotification(notificationModel, intent);
        }

        public override void CancelScheduledNotifications()
        {
            Logger.Debug(Caller, "Method not implemented");
        }

        public override void CancelScheduledNotifications(Func<LocalNotificationModel, bool> predicate)
        {
            Logger.Debug(Caller, "Method not implemented");
        }

        private void ShowNotification(LocalNotificationModel notificationModel, Intent intent)
        {
            // The model's hash code serves as the notification id, so the id follows however
            // LocalNotificationModel computes its hash.
            _notificationUtils.ShowTextNotification(notificationModel.Title, notificationModel.Message, notificationModel.GetHashCode(), intent, notificationModel.FireDateUtc);
        }

        #region Static
        /// <summary>
        /// Returns null for any type not listed here, and also when the review feedback manager
        /// reports a review state with no screen. Only the review intents are returned without
        /// flags.
        /// </summary>
        public static Intent GetIntent(LocalNotificationModel notificationModel)
        {
            Intent intent = null;
            switch (notificationModel.NotificationType)
            {
                case LocalNotificationTypeEnum.AirlineReviewBeforeDeparture:
                case LocalNotificationTypeEnum.AirlineReviewAddPhotos:
                case LocalNotificationTypeEnum.PictureUploaded:
                case LocalNotificationTypeEnum.AirlineReviewPostFlight:
                    intent = GetAirlineReviewIntent(notificationModel);
                    break;
                case LocalNotificationTypeEnum.FlightLanded:
                case LocalNotificationTypeEnum.ArrivalGateChange:
                case LocalNotificationTypeEnum.Abort:
                case LocalNotificationTypeEnum.DepartureFlightDelay:
                case LocalNotificationTypeEnum.ArrivalFlightDelay:
                case LocalNotificationTypeEnum.Departure:
                case LocalNotificationTypeEnum.FlightDiverted:
                case LocalNotificationTypeEnum.DivertArrival:
                case LocalNotificationTypeEnum.DivertDelay:
                case LocalNotificationTypeEnum.Ramping:
                case LocalNotificationTypeEnum.DepatureGateChange:
                case LocalNotificationTypeEnum.AirlineStatus:
                case LocalNotificationTypeEnum.FlightCancelled:
                case LocalNotificationTypeEnum.DepartureDocuments:
                case LocalNotificationTypeEnum.FlightCheckInOpen:
                case LocalNotificationTypeEnum.TripCheckInOpen:
                case LocalNotificationTypeEnum.PostFlightCongratulation:
                    intent = new Intent(Application.Context, typeof(FlightDetailsActivity));
                    intent.SetFlags(ActivityFlags.NewTask);
                    break;
                // The only flight type that puts the sector id on the intent.
                case LocalNotificationTypeEnum.TripTransferAssistanceReminder:
                    intent = new Intent(Application.Context, typeof(FlightDetailsActivity));
                    intent.PutExtra(AppConstants.ExtrasId.SectorId, notificationModel.SectorId);
                    intent.SetFlags(ActivityFlags.NewTask);
                    break;
                case LocalNotificationTypeEnum.HotelAccommodation:
                case LocalNotificationTypeEnum.TripTransferReminder:
                case LocalNotificationTypeEnum.RoundTrip:
                case LocalNotificationTypeEnum.TripTransfer:
                case LocalNotificationTypeEnum.TourOperatorOutbound:
                case LocalNotificationTypeEnum.TourOperatorInbound:
                    intent = new Intent(Application.Context, typeof(TripDetailsActivity));
                    intent.SetFlags(ActivityFlags.NewTask);
                    break;
                // SingleTop with ClearTop brings an existing MainActivity to the front and clears
                // the activities above it, instead of starting a new instance.
                case LocalNotificationTypeEnum.Vaccination:
                case LocalNotificationTypeEnum.Vaccination7DaysBefore:
                    intent = new Intent(Application.Context, typeof(MainActivity));
                    intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTop);
                    break;
                case LocalNotificationTypeEnum.FreeCovidTest:
                    intent = new Intent(Application.Context, typeof(MainActivity));
                    intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTop);
                    // Also asks MainActivity to go back to its root and to open the nested
                    // Vaccination tab.
                    intent.PutExtra(AppConstants.NavigationExtras.IntentRequsetBackToRoot, true);
                    intent.PutTabNavigationToIntent(new NavigationTab(Core.AL.ViewModels.ScreenNavigation.Tabs.NestedNavigationTab.Vaccination));
                    break;
                case LocalNotificationTypeEnum.ShareFeatureEnabled:
                    intent = new Intent(Application.Context, typeof(ShareActivity));
                    // The share screen needs the order id; the other flight and trip intents here
                    // carry no extras.
                    intent.PutExtra(AppConstants.ExtrasId.OrderId, notificationModel.OrderId);
                    intent.SetFlags(ActivityFlags.NewTask);
                    break;
            }

            return intent;
        }

        /// <summary>
        /// Sends Open_notification with one parameter, the snake-case type name, for example
        /// flight_landed for FlightLanded.
        /// </summary>
        public static void TrackOpenedFromNotifitacion(LocalNotificationTypeEnum notificationType)
        {
            var notificationAnalyticsType = GetAnalyticsNameFromNotifType(notificationType);
            var analytics = App.IoCContainer.Resolve<IAnalyticsTracker>();
            var eventName = GlobalConstants.AnalyticsEvents.Notification.Open_notification;
            var keyValuePair = new Dictionary<string, string>();

            keyValuePair.Add(GlobalConstants.AnalyticsEvents.Notification.NotificationTypeParam, notificationAnalyticsType);

            analytics.TrackEvent(eventName, keyValuePair);
        }

        private static Intent GetAirlineReviewIntent(LocalNotificationModel notificationModel)
        {
            var feedbackManger = App.IoCContainer.Resolve<IAirlineReviewFeedbackManager>();
            // The screen depends on the review state of this notification's Id and SectorId, not
            // only on the notification type.
            ReviewActionEnum survayState = feedbackManger.GetReviewAction(notificationModel.Id, notificationModel.SectorId);

            switch (survayState)
            {
                case ReviewActionEnum.GoToIntro:
                    return new Intent(Application.Context, typeof(AirlineReivewIntroActivity));
                // An update of a review opens the same intro screen as a new one.
                case ReviewActionEnum.UpdateSurvay:
                    return new Intent(Application.Context, typeof(AirlineReivewIntroActivity));
                case ReviewActionEnum.GoToExperience:
                    return new Intent(Application.Context, typeof(AirlineReviewExperienceActivity));
                case ReviewActionEnum.GoToUploadPhotoScreen:
                    return new Intent(Application.Context, typeof(AirlineReviewUploadPhotoInviteActivity));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Puts an underscore and the lowercase letter in place of each capital letter, then drops
        /// the first character. Vaccination7DaysBefore becomes "_vaccination7_days_before" and then
        /// "vaccination7_days_before"; digits and lowercase letters are copied unchanged.
        /// </summary>
        private static string GetAnalyticsNameFromNotifType(LocalNotificationTypeEnum notificationType)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string notificationTypeString = notificationType.ToString();

            for (int i = 0; i < notificationTypeString.Length; i++)
            {
                char currentChar = notificationTypeString[i];
                if (char.IsUpper(currentChar))
                {
                    stringBuilder.Append(string.Format("_{0}", char.ToLower(currentChar)));
                }
                else
                    stringBuilder.Append(currentChar);
            }

            // For a name that starts with a capital, the character removed is the underscore added
            // for that capital; an empty name is left empty.
            if (stringBuilder.Length > 0)
                stringBuilder.Remove(0, 1);

            return stringBuilder.ToString();
        }
        #endregion
    }
}
