/*
 * Asks for one leg of an itinerary by itinerary id and leg index, on top of the inherited
 * cache-key request.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public sealed class AirFlightLegDetailsNativeApiRequest : AirItinerarySearchProgressNativeApiRequest
    {
        public string ItineraryId;
        public int LegIndex;
    }
}
