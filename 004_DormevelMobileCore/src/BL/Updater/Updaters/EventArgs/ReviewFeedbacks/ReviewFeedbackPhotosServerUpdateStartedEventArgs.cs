/*
 * Started event for a ReviewPhotosToServer update, carrying only the fixed update type.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs.ReviewFeedbacks
{
    public sealed class ReviewFeedbackPhotosServerUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public ReviewFeedbackPhotosServerUpdateStartedEventArgs() : base(UpdateType.ReviewPhotosToServer)
        {
        }
    }
}
