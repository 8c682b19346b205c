/*
 * Starts an activity and returns a task that becomes true once the event hub reports that an
 * activity of the requested type is current, or false after the timeout. The constructor
 * subscribes this listener to CurrentActivityChanged. StartActivityWithAwaiter places a one-shot
 * matcher in a shared field, and HandleEvent runs that matcher on every event until it matches.
 * Only one matcher and one cancellation source are held, so a second call replaces the first
 * call's pending ones. Dispose unsubscribes and disposes the latest source.
 */
using Android.Content;
using Android.OS;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Droid.AL.Navigation.Events;
using Dormevel.Mobile.Droid.AL.Screens;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Droid.AL.Navigation
{
    public class ActivityCompletionListener : ISubscriber<CurrentActivityChanged>, IDisposable
    {
        private IEventAggregator _evetntHub;
        /// <summary>
        /// Milliseconds, because it is passed to the CancellationTokenSource(int) constructor, so a
        /// wait lasts at most 1.2 seconds.
        /// </summary>
        private readonly int _activityCompletionTimeout = 1200;
        private CancellationTokenSource _cts;
        private Func<CurrentActivityChanged, bool> _onActivityChangedOneShotAction;

        public ActivityCompletionListener(IEventAggregator evetntHub)
        {
            _evetntHub = evetntHub;
            _evetntHub.Subscribe<CurrentActivityChanged>(this);
        }

        public void HandleEvent(CurrentActivityChanged message)
        {
            // With no pending matcher, or when the new activity is of another type, this gives
            // false and the matcher stays installed for later events.
            var shouldAwaitFinish = _onActivityChangedOneShotAction?.Invoke(message) ?? false;

            if (shouldAwaitFinish)
                _onActivityChangedOneShotAction = null;
        }

        public Task<bool> StartActivityWithAwaiter(Type activityType, ActivityFlags activityFlags, Bundle extras = null)
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

            Func<CurrentActivityChanged, bool> oneShotAction = null;
            _cts = new CancellationTokenSource(_activityCompletionTimeout);
            // On timeout the task resolves to false and this call's pending action, if still set, is cleared;
            // TrySetResult keeps this from clashing with a success that comes first.
            _cts.Token.Register(() => { tcs.TrySetResult(false); Interlocked.CompareExchange(ref _onActivityChangedOneShotAction, null, oneShotAction);}, false);

            // Compares exact types only, so an activity that derives from the requested type does
            // not complete the task.
            _onActivityChangedOneShotAction = oneShotAction = activityChanged =>
            {
                var result = activityChanged.ActivityType == activityType;

                if (result) 
                    tcs.TrySetResult(true);

                return result;
            };

            // The matcher is installed before the start, so an event that arrives at once is still
            // caught. If there is no current activity, nothing starts and the task resolves false
            // when the timeout fires.
            StartActivity(activityType, activityFlags, extras);

            return tcs.Task;
        }

        public void Dispose()
        {
            _evetntHub.Unsubscribe(this);
            _cts?.Dispose();
        }

        private void StartActivity(Type activityType, ActivityFlags activityFlags, Bundle extras)
        {
            // Needs the application object to be App in order to know the foreground activity;
            // otherwise context is null and no intent is sent.
            var context = (Android.App.Application.Context as App)?.CurrentActivity;

            if (context != null)
            {
                var intent = new Intent(context, activityType);
                if (extras != null) 
                    intent.PutExtras(extras);
                intent.SetFlags(activityFlags);
                context.StartActivity(intent);
            }
        }
    }
}
