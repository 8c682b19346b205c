/*
 * Timer that raises ScheduledEvent, started with a default or custom number of seconds, and
 * disposable.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Services.Contracts
{
    public interface ITimerService: IDisposable
    {
        event EventHandler ScheduledEvent;
        void StartDefaultTimer();
        void StartCustomTimer(int seconds);
        void StopTimer();
    }
}
