/*
 * Raises ScheduledEvent again and again on a System.Timers.Timer, at an interval given in seconds
 * (30 by default). A started flag keeps the Elapsed handler attached at most once between start
 * and stop, so repeated starts neither change the interval nor double the events. Exceptions
 * thrown by subscribers are caught and logged here rather than passed to the timer.
 */
using System;
using System.Timers;
using Dormevel.Mobile.Core.BL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Services
{
    public sealed class TimerService : ITimerService
    {
        private readonly ILogger _logger;
        private Timer _timer;

        private bool _timerStarted;

        public event EventHandler ScheduledEvent;

        public TimerService(ILogger logger)
        {
            _logger = logger;
            _timer = new Timer();
            // AutoReset makes the timer fire every interval rather than once.
            _timer.AutoReset = true;
        }

        public void StartDefaultTimer()
        {
            StartCustomTimer(30);
        }

        public void StartCustomTimer(int seconds)
        {
            // A second start while running returns here, so a new interval is ignored until
            // StopTimer has been called.
            if (_timerStarted)
            {
                return;
            }
            // Millisecs in tick
            _timer.Interval = seconds * 1000;
            // Example: 30 seconds gives an Interval of 30000 ms; the handler is attached only on
            // this path, paired with the detach in StopTimer.
            _timer.Elapsed += Timer_Elapsed;
            _timerStarted = true;
            _timer.Start();
        }

        public void StopTimer()
        {
            if (!_timerStarted)
            {
                return;
            }
            _timer.Stop();
            _timerStarted = false;
            _timer.Elapsed -= Timer_Elapsed;
        }

        public void Dispose()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Elapsed -= Timer_Elapsed;
                _timer.Dispose();
                // Nulling the field makes a second Dispose call do nothing.
                _timer = null;
            }
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                ScheduledEvent?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception exc)
            {
                _logger.Error(nameof(Timer_Elapsed), exc.Message, exc);
            }

        }
    }
}
