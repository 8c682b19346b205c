/*
 * Finished event for a ReviewFeedbacks download; ReviewFeedbackUpdater raises one per survey,
 * holding that survey's exception on failure.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs.ReviewFeedbacks
{
    public sealed class ReviewFeedbackUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public ReviewFeedbackUpdateFinishedEventArgs(bool isSuccess, Exception error = null) : base(isSuccess, UpdateType.ReviewFeedbacks, error)
        {
        }
    }
}
