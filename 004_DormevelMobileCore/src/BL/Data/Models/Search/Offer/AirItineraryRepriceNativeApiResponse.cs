/*
 * Reprice response with no members beyond the proceed response base.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class AirItineraryRepriceNativeApiResponse : AirItineraryProceedResponseBase
    {
    }
}
