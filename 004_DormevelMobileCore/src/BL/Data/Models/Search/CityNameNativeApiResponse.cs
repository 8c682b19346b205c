/*
 * Returns city, metro and time-offset details for each requested location.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class CityNameNativeApiResponse
    {
        public IList<LocationCityNameNativeApiModel> GeoLocations { get; set; }
    }
}
