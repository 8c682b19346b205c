/*
 * One filter choice: a location id with its city name.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class LocationSearchFilterNativeApiModel
    {
        public string LocationId { get; set; }
        public string CityName { get; set; }
    }
}
