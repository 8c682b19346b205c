/*
 * Finished event for a SharedTrip update that adds the trip key, an empty string unless passed, to
 * the base success, type and error fields.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class SharedTripUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public string Key { get; set; }

        public SharedTripUpdateFinishedEventArgs(
            bool isSuccess,
            string key = "",
            Exception error = null) 
            : base(isSuccess, UpdateType.SharedTrip, error)
        {
            this.Key = key;
        }
    }
}
