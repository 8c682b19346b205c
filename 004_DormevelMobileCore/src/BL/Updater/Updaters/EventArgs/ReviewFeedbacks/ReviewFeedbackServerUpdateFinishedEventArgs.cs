/*
 * Finished event for a ReviewFeedbackToServer upload; ReviewFeedbackServerUpdater raises it once
 * per run, with the exception when the upload failed.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs.ReviewFeedbacks
{
    public sealed class ReviewFeedbackServerUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public ReviewFeedbackServerUpdateFinishedEventArgs(bool isSuccess, Exception error = null) : base(isSuccess, UpdateType.ReviewFeedbackToServer, error)
        {
        }
    }
}
