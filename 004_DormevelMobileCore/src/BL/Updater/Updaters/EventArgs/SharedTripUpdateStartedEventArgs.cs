/*
 * Started event for a SharedTrip update, carrying the key of the trip whose update is beginning.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class SharedTripUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public string Key { get; set; }

        public SharedTripUpdateStartedEventArgs(string key) : base(UpdateType.SharedTrip)
        {
            this.Key = key;
        }
    }
}
