/*
 * Started event for a PlaceCover update, carrying the location whose cover update is beginning.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class PlaceCoverUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public string Location { get; set; }

        public PlaceCoverUpdateStartedEventArgs(string location)
            : base(UpdateType.PlaceCover)
        {
            this.Location = location;
        }
    }
}
