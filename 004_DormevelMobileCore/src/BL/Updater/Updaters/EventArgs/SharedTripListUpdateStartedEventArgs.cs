/*
 * Started event for a SharedTripList update, carrying only the fixed update type.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class SharedTripListUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public SharedTripListUpdateStartedEventArgs() : base(UpdateType.SharedTripList)
        {

        }
    }
}
