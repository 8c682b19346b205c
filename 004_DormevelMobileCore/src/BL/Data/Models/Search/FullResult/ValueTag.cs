/*
 * Pairs an itinerary tag with an optional integer value that is null when absent.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    internal class ValueTag
    {
        internal ItineraryTagKeyNativeApiModel Tag;
        internal int? Value;
    }
}
