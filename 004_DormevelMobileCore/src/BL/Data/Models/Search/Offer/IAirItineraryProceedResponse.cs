/*
 * Contract for a response that carries a fare difference amount.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public interface IAirItineraryProceedResponse
    {
        AmountNativeApiModel FareDifference { get; set; }
    }
}
