/*
 * Request body holding a list of itinerary signatures. It only carries data and checks nothing.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.ItineraryFavoriting
{
    public sealed class FavoriteItineraryListDeleteNativeApiRequest
    {
        public IList<string> ItinerarySignatures { get; set; }
    }
}
