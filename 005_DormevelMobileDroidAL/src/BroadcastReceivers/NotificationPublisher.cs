/*
 * Receives a scheduled broadcast that holds a built Notification plus the intent it should open,
 * and posts the notification only if it still applies. The user id stored with it must match the
 * signed-in user, the notification type must be known, and order-related types need a live order
 * or shared trip. Airline review types then face a further check against the saved review state,
 * and those that are shown also log an analytics event.
 */
using System;
using Android.App;
using Android.Content;
using Dormevel.Mobile.Core.AL.AirlineReview.Enums;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;

namespace Dormevel.Mobile.Droid.AL.BroadcastReceivers
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    public class NotificationPublisher : BroadcastReceiver
    {
        public override async void OnReceive(Context context, Intent intent)
        {
            var authenticationManager = App.IoCContainer.Resolve<Core.BL.Auth.Contracts.IAuthenticationManager>();
            // Loads the user first when onboarding has not started, so the user id comparison
            // below works on initialized state.
            if (authenticationManager.OnboardingStatus.IsNotInitiated()) await authenticationManager.InitUser();

            var notification = intent.GetParcelableExtra(AppConstants.Notifications.Notification) as Notification;
            var id = intent.GetIntExtra(AppConstants.Notifications.NotificationId, 0);
            var userId = intent.GetStringExtra(AppConstants.ExtrasId.UserId);
            var currentUserId = authenticationManager.GetUserId();

            var notificationIntent = intent.GetParcelableExtra(AppConstants.Notifications.NotificationIntent) as Intent;
            // A missing piece, or a notification scheduled for another user (compared
            // case-insensitively), is dropped silently.
            if (notificationIntent == null || notification == null || string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(currentUserId) || !currentUserId.Equals(userId, StringComparison.InvariantCultureIgnoreCase)) return;

            // The type is read from the inner notification intent, while the owner type below
            // comes from the outer broadcast intent.
            var notificationTypeInt = notificationIntent.GetIntExtra(AppConstants.ExtrasId.NotificationType, -1);
            // A missing extra gives -1, and any value the enum does not define ends processing
            // here.
            if (!Enum.IsDefined(typeof(LocalNotificationTypeEnum), notificationTypeInt)) return;

            var notificationType = (LocalNotificationTypeEnum) notificationTypeInt;
            var orderId = notificationIntent.GetStringExtra(AppConstants.ExtrasId.OrderId);
            var sectorId = notificationIntent.GetStringExtra(AppConstants.ExtrasId.SectorId);
            var ownerTypeInt = intent.GetIntExtra(AppConstants.ExtrasId.OwnerType, -1);

            var ownerType = OwnerTypeEnum.Undefined;
            // Unknown values fall back to Undefined, and Undefined skips the order lookups in IsValidOrder.
            if (Enum.IsDefined(typeof(OwnerTypeEnum), ownerTypeInt)) ownerType = (OwnerTypeEnum) ownerTypeInt;

            if (!IsValidNotification(notificationType, ownerType, orderId)) return;
            var notificationManager = (NotificationManager) context.GetSystemService(Context.NotificationService);

            // Notifications that are not airline reviews need no further checks.
            if(!notificationType.IsAirlineReview())
            {
                notificationManager.Notify(id, notification);
                return;
            }

            var feedbackManager = App.IoCContainer.Resolve<IAirlineReviewFeedbackManager>();
            // The review action for this order and sector decides which vote reminders still
            // apply.
            var reviewAction = feedbackManager.GetReviewAction(orderId, sectorId);

            // The 3-hour vote reminder shows for PostFlight or Full, and the 24-hour one only for
            // Full. The en-route and post-flight reminders are dropped once that part of the
            // survey is finished. Other review types are shown without a check.
            switch (notificationType)
            {
                case LocalNotificationTypeEnum.AirlineReviewVote3H:
                    if (reviewAction != ReviewActionEnum.PostFlight && reviewAction != ReviewActionEnum.Full) return;
                    break;
                case LocalNotificationTypeEnum.AirlineReviewVote24H:
                    if (reviewAction != ReviewActionEnum.Full) return;
                    break;

                case LocalNotificationTypeEnum.AirlineReviewEnRoute:
                    var stats = feedbackManager.Get(orderId, sectorId);
                    if (stats?.IsExperienceFinished == true) return;
                    break;

                case LocalNotificationTypeEnum.AirlineReviewPostFlight:
                    var surveyStats = feedbackManager.Get(orderId, sectorId);
                    if (surveyStats?.IsPostFlightFinished == true) return;
                    break;
            }

            // Logged only for review notifications that passed the checks, just before they are
            // displayed.
            App.AnalyticsManager.PushEvent(Core.GlobalConstants.AnalyticsEvents.AR_NotificationDisplay, Core.Utils.Analytics.AnalyticsHelper.Get_ARInviteNotificationDisplay_Params(notificationType));

            notificationManager.Notify(id, notification);
        }

        private bool IsValidNotification(LocalNotificationTypeEnum notificationType, OwnerTypeEnum ownerType, string orderId)
        {
            return notificationType.IsNotOrderRelated() || IsValidOrder(notificationType, ownerType, orderId);
        }

        private bool IsValidOrder(LocalNotificationTypeEnum notificationType, OwnerTypeEnum ownerType, string orderId)
        {
            // Personal and foreign orders need an id; other owner types can continue without one.
            if ((ownerType == OwnerTypeEnum.Foreign || ownerType == OwnerTypeEnum.Personal) && string.IsNullOrEmpty(orderId)) return false;
            // This type needs no order lookup once the id check has passed.
            if (notificationType == LocalNotificationTypeEnum.SharedTripRepresentativeAssigned) return true;

            if (ownerType == OwnerTypeEnum.Personal)
            {
                var order = App.IoCContainer.Resolve<IOrderManager>().Get(orderId);
                return order != null && !order.IsOrderCancelled();
            }

            if (ownerType == OwnerTypeEnum.Foreign)
            {
                var shareTrip = App.IoCContainer.Resolve<ISharedTripManager>().Get(orderId);
                // && binds before ||, so a shared trip with a sector passes even if its order is
                // cancelled. Without a sector, it needs an order that is not cancelled.
                return shareTrip != null && (shareTrip.Sector != null || shareTrip.Order != null && !shareTrip.Order.IsOrderCancelled());
            }

            // Any owner type other than Personal and Foreign passes here.
            return true;
        }
    }
}
