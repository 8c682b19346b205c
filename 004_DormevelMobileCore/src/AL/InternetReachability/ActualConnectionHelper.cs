/*
 * Raises ConnectionEstablished once the API server-time host answers within three seconds. Each
 * start first detaches all previous handlers and stops the timer. While the device is online but
 * the probe fails, a timer re-runs the attempt. While the device is offline, the next network
 * change re-runs it. The loop stops after a successful probe or when nothing is subscribed to the
 * event.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.BL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.InternetReachability
{
    public class ActualConnectionHelper : IActualConnectionHelper
    {
        public event EventHandler ConnectionEstablished;

        private readonly IInternetReachability _reachability;
        private readonly ITimerService _periodicRequestTimer;

        public ActualConnectionHelper(IInternetReachability reachability, ITimerService timerService)
        {
            _reachability = reachability;
            _periodicRequestTimer = timerService;
        }
        
        /// <summary>
        /// Async void: the caller cannot await it, so exceptions must be caught and logged inside.
        /// </summary>
        public async void StartWaitingActualConnection()
        {
            // Detaching first keeps timer and network handlers from piling up, because every retry
            // re-enters this method.
            Stop();

            // With no listeners there is nothing to notify, so no probing is started.
            if (ConnectionEstablished?.GetInvocationList()?.Any() != true)
            {
                return;
            }

            try
            {
                if (_reachability.HasInternetConnection)
                {
                    bool timedOut =
                        await _reachability.IsHostReachable(GlobalConstants.Api.ServerTime, TimeSpan.FromSeconds(3));

                    if (timedOut)
                    {
                        // Raised when IsHostReachable returns true; the timer and network handlers
                        // stay detached from the Stop call above, so waiting ends here.
                        ConnectionEstablished?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        _periodicRequestTimer.ScheduledEvent += PeriodicRequestHost;
                        // Each tick calls back into StartWaitingActualConnection, which stops the
                        // timer and probes again.
                        _periodicRequestTimer.StartCustomTimer(5);
                    }
                }
                else
                {
                    _reachability.NetworkConnectionChanged += NetworkConnectionChanged;
                }
            }
            catch (Exception ex)
            {
                // The logger is resolved from the container at failure time, and the
                // null-conditional call tolerates it being absent.
                var prevLogger = App.IoCContainer.Resolve<ILogger>();
                prevLogger?.Error(nameof(ActualConnectionHelper), ex.Message, ex);
            }
        }

        public void Stop()
        {
            _periodicRequestTimer.ScheduledEvent -= PeriodicRequestHost;
            _periodicRequestTimer.StopTimer();

            _reachability.NetworkConnectionChanged -= NetworkConnectionChanged;
        }

        private void PeriodicRequestHost(object sender, EventArgs e)
        {
            StartWaitingActualConnection();
        }

        private void NetworkConnectionChanged(bool obj)
        {
            StartWaitingActualConnection();
        }
    }
}
