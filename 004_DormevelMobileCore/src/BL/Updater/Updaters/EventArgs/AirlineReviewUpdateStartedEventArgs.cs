/*
 * Started event for an AirlineReview update, carrying only the fixed update type.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class AirlineReviewUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public AirlineReviewUpdateStartedEventArgs() : base(UpdateType.AirlineReview)
        {

        }
    }
}
