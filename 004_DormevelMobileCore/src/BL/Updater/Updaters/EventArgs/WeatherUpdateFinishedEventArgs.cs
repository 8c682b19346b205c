/*
 * Finished event for a Weather update that adds the location, an empty string unless passed, to
 * the base success, type and error fields.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class WeatherUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public string Location { get; set; }
        
        public WeatherUpdateFinishedEventArgs(bool isSuccess, string location = "", Exception error = null) : base(isSuccess, UpdateType.Weather, error)
        {
            this.Location = location;
        }
    }
}
