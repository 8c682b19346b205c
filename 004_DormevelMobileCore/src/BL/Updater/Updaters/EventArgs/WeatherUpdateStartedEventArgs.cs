/*
 * Started event for a Weather update, carrying the location whose weather update is beginning.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class WeatherUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public string Location { get; set; }

        public WeatherUpdateStartedEventArgs(string location)
            : base(UpdateType.Weather)
        {
            this.Location = location;
        }
    }
}
