using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace BRIRIBEX.Web.NativeApi.Models.FavoriteItinerary
{
    /// <summary>
    ///     Collection of short version of itineraries
    /// </summary>
    public sealed class FavoriteItineraryHeaderListNativeApiModel
    {
        /// <summary>
        ///     Flat collection of itineraries, Key is ItineraryId
        /// </summary>
        public FavoriteItineraryHeaderNativeApiModel[] Itineraries { get; set; }

        /// <summary>
        ///     List of individual legs (itinerary section)
        /// </summary>
        public IList<IList<AirFlightLegHeaderNativeApiModel>> Legs { get; set; }

        /// <summary>
        ///     Aggregation of itineraries passed by the user or most recent itineraries with valid price for the last 14 days.
        ///     Key is GroupingKey
        /// </summary>
        public IList<FavoriteItineraryGroupNativeApiModel> ItnyGroups { get; set; }
    }
}
