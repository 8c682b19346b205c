/*
 * Started event for a ReviewFeedbacks download; ReviewFeedbackUpdater raises one before each
 * survey's download.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs.ReviewFeedbacks
{
    public sealed class ReviewFeedbackUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public ReviewFeedbackUpdateStartedEventArgs() : base(UpdateType.ReviewFeedbacks)
        {
        }
    }
}
