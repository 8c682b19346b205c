/*
 * Finished event for an AirlineReview update, with a success flag and an optional exception; the
 * update type is fixed to AirlineReview.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class AirlineReviewUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public AirlineReviewUpdateFinishedEventArgs(bool isSuccess, Exception error = null) : base(isSuccess, UpdateType.AirlineReview, error)
        {
        }
    }
}
