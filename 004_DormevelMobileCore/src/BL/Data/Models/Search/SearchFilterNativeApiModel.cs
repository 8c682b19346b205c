/*
 * Groups the available search filters: airports, stop counts with connections, and parts of the
 * day.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class SearchFilterNativeApiModel
    {
        public AirportsSearchFilterNativeApiModel Airports { get; set; }
        public StopsSearchFilterNativeApiModel Stops { get; set; }
        public DayPartsSearchFilterNativeApiModel DayParts { get; set; }        
    }
}
