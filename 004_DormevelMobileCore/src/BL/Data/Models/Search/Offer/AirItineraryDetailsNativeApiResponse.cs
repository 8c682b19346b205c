/*
 * Details response that adds nothing to the shared itinerary response base.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class AirItineraryDetailsNativeApiResponse : AirItineraryResponseBase
    {
    }
}
