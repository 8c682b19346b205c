/*
 * Exposes events raised when an update starts and when it finishes.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;

namespace Dormevel.Mobile.Core.BL.Updater.Common.Contracts
{
    public interface IUpdaterEventsHub
    {
        event EventHandler<UpdateStartedEventArgs> UpdateStarted;
        event EventHandler<UpdateFinishedEventArgs> UpdateFinished;
    }
}
