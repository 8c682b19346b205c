/*
 * Started event for a ReviewFeedbackToServer upload; ReviewFeedbackServerUpdater raises it just
 * before calling the upload.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs.ReviewFeedbacks
{
    public sealed class ReviewFeedbackServerUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public ReviewFeedbackServerUpdateStartedEventArgs() : base(UpdateType.ReviewFeedbackToServer)
        {
        }
    }
}
