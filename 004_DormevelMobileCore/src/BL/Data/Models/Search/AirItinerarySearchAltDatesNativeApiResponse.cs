/*
 * Response for an alternative-dates search, pairing the search state with a result model.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirItinerarySearchAltDatesNativeApiResponse
    {
        public AirItinerarySearchState State { get; set; }
        public AirItinerarySearchResultNativeApiModel Result { get; set; }
    }
}
