/*
 * Finished event for a SharedTripList update, with a success flag and an optional exception; the
 * update type is fixed to SharedTripList.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class SharedTripListUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public SharedTripListUpdateFinishedEventArgs(bool isSuccess, Exception error = null)
            : base(isSuccess, UpdateType.SharedTripList, error)
        {
        }
    }
}
