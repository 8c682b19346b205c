/*
 * Base finished event, an EventMessage carrying success, update type and an optional exception.
 * IsSuccess stays settable because updaters create the result as failed and set it to true once
 * the work succeeds.
 */
using System;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public class UpdateFinishedEventArgs : EventMessage
    {
        public bool IsSuccess { get; set; }
        public UpdateType Type { get; set; }

        public Exception Error { get; set; }

        public UpdateFinishedEventArgs(bool isSuccess, UpdateType type, Exception error = null)
        {
            this.IsSuccess = isSuccess;
            this.Type = type;
            this.Error = error;
        }
    }
}
