/*
 * Favorite itinerary response that adds an update timestamp. It hooks the base clone so that
 * copies are FavoriteItineraryDetailsNativeApiResponse instances carrying that timestamp.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class FavoriteAirItineraryResponseBase : AirItineraryResponseBase, IDateUpdatedHolder
    {
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// The type check lets the timestamp copy skip any target that lacks IDateUpdatedHolder.
        /// </summary>
        protected override void CloneTo(AirItineraryResponseBase airItinerary)
        {
            if (airItinerary is IDateUpdatedHolder dateUpdatedHolder)
            {
                dateUpdatedHolder.DateUpdated = DateUpdated;
            }
            
            base.CloneTo(airItinerary);
        }

        /// <summary>
        /// Subclasses such as the select response also clone into this details type.
        /// </summary>
        protected override AirItineraryResponseBase CreateSelf() => new FavoriteItineraryDetailsNativeApiResponse();
    }
}
