/*
 * City lookup result for a location id, with city and metro names and an offset in hours. It is
 * exposed through ICityLocation.
 */
using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class LocationCityNameNativeApiModel : ICityLocation
    {
        public string LocationId { get; set; }
        public string CityName { get; set; }
        public string MetroName { get; set; }
         public double TimeOffsetHours { get; set; }
    }
}
