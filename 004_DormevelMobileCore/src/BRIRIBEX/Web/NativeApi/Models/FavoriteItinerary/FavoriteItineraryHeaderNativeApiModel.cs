using Dormevel.Mobile.Core.BL.Data.Models.Search;
using System;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace BRIRIBEX.Web.NativeApi.Models.FavoriteItinerary
{
    /// <summary>
    ///     Short version of itinerary for FavoriteItinerary list
    /// </summary>
    public sealed class FavoriteItineraryHeaderNativeApiModel : BaseAirItnyHeaderModel
    {
        /// <summary>
        ///     Unique Id for FarItinerary.
        ///     Note: Use it to build a link to FarItinerary
        /// </summary>
        public string ItinerarySignature { get; set; }

        /// <summary>
        ///     Date when FarItinerary was indexed on the system
        /// </summary>
        public DateTime DatePosted { get; set; }
    }
}
