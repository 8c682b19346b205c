/*
 * Request carrying a list of itinerary signature strings.
 */
using System.Collections.Generic;

namespace BRIRIBEX.Web.NativeApi.Models.Messages
{
    public sealed class FavoriteItineraryListNativeApiRequest
    {
        public IList<string> ItinerarySignatures { get; set; }
    }
}
