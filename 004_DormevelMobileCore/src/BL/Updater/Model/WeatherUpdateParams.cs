/*
 * Update request for the Weather type; the location list starts empty and callers fill it through
 * the read-only list reference.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class WeatherUpdateParams : BaseUpdateItem
    {
        public List<string> LocationList { get; }

        public WeatherUpdateParams() : base(UpdateType.Weather)
        {
            LocationList = new List<string>();
        }
    }
}
