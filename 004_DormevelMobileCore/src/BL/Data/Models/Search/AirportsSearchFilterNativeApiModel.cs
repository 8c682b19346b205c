/*
 * Airport filter choices, split into origin and destination lists, where each entry is a location
 * id with a city name.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirportsSearchFilterNativeApiModel
    {
        public IList<LocationSearchFilterNativeApiModel> From { get; set; }

        public IList<LocationSearchFilterNativeApiModel> To { get;  set; }
    }
}
