/*
 * Itinerary type categories; UNDEFINED is zero and the rest count up from 1 to 7.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public enum AirItineraryTypeNativeApiResponse
    {
        UNDEFINED = 0,
        LowestPrice,
        GoodValue,
        HighQuality,
        GoodChoice,
        GreatValue,
        UltimateValue,
        GreatQuality
    }
}
