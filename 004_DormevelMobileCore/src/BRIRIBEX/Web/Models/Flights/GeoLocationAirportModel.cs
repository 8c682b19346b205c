/*
 * Extends GeoLocationModel with an airport string, inheriting its Match and IsDomestic logic.
 */
namespace BRIRIBEX.Web.Models.Flights
{
    public class GeoLocationAirportModel : GeoLocationModel
    {
        public string Airport { get; set; }
    }
}
