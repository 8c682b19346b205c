/*
 * Reacts to the DefaultNavigationFinished event by choosing where the app goes next. If a
 * notification intent is held, it is started in the current activity. Otherwise the MyTrips
 * navigation pattern runs on a thread-pool task. The subscriber unsubscribes after the first event
 * it handles.
 */
using System.Threading.Tasks;

using Android.App;
using Android.Content;

using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login;
using Dormevel.Mobile.Core.BL.AppLifecycle;
using Dormevel.Mobile.Core.BL.EventsHub.IndieSubscribers;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.BL.AppLifecycle
{
    /// <summary>
    /// Must be implemented in Droid layer because of Device Notification navigation support
    /// </summary>
    public class OnDefaultNavigationFinished : IndieSupscriber<DefaultNavigationFinished>
    {
        public Intent NotificationIntent { get; set; }

        public OnDefaultNavigationFinished()
        {
        }

        public OnDefaultNavigationFinished(Intent notificationIntent)
        {
            NotificationIntent = notificationIntent;
        }

        public override void HandleEvent(DefaultNavigationFinished message)
        {
            if (NotificationIntent != null)
                NavigateFromNotification();
            else
            {
                var mailNavigationPattern = new MyTripsNavigation();
                // The navigation task is started and not awaited, so HandleEvent returns at once.
                Task.Run(mailNavigationPattern.ProceedNavigationIfNeeded);
            }
            // Runs on both paths, so only one DefaultNavigationFinished event is ever handled.
            base.Unsubscribe();
        }


        private void NavigateFromNotification()
        {
            try
            {
                var currentActivity = ((App)(Application.Context))?.CurrentActivity;
                // Without a current activity the intent is not started, and the finally block
                // still discards it.
                if (currentActivity == null)
                    return;
                currentActivity.StartActivity(NotificationIntent);
            }
            catch (System.Exception e)
            {
                App.IoCContainer.Resolve<ILogger>().Error(nameof(NavigateFromNotification), e.Message, e);
            }
            finally
            {
                // The intent is cleared even when starting it fails, so it is never replayed.
                NotificationIntent = null;
            }
        }
    }
}
