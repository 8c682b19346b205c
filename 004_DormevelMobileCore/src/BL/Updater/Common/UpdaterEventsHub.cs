/*
 * Relays update start and finish notifications: code within the assembly calls the two raise
 * methods, which invoke whatever handlers are subscribed at that moment and do nothing when none
 * are.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;

namespace Dormevel.Mobile.Core.BL.Updater.Common
{
    public class UpdaterEventsHub : IUpdaterEventsHub
    {
        public event EventHandler<UpdateStartedEventArgs> UpdateStarted;
        public event EventHandler<UpdateFinishedEventArgs> UpdateFinished;

        internal void RaiseUpdateStartedEvent(object obj, UpdateStartedEventArgs eventArgs)
        {
            UpdateStarted?.Invoke(obj, eventArgs);
        }

        internal void RaiseUpdateFinishedEvent(object obj, UpdateFinishedEventArgs eventArgs)
        {
            UpdateFinished?.Invoke(obj, eventArgs);
        }
    }
}
