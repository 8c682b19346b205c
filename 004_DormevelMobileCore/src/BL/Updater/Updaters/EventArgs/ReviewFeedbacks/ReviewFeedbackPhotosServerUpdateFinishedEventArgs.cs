/*
 * Finished event for a ReviewPhotosToServer update, with a success flag and an optional exception;
 * the type is fixed to ReviewPhotosToServer.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs.ReviewFeedbacks
{
    public sealed class ReviewFeedbackPhotosServerUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public ReviewFeedbackPhotosServerUpdateFinishedEventArgs(bool isSuccess, Exception error = null) : base(isSuccess, UpdateType.ReviewPhotosToServer, error)
        {
        }
    }
}
