/*
 * Response base that adds a fare-difference amount to the shared itinerary response fields.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class AirItineraryProceedResponseBase : AirItineraryResponseBase, IAirItineraryProceedResponse
    {
        public AmountNativeApiModel FareDifference { get; set; }
    }
}
