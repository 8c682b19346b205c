/*
 * Favorite itinerary model that fills the base itinerary view model's hooks from LegsData: the
 * legs are returned as they are, and amenities and highlights are computed from them. It also
 * carries the search signature, route text, departure offset and posting date.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public sealed class ItineraryFavoriteTransitionModel : BaseItineraryViewModel, IDtoWithId<string>
    {
        internal string SearchSignature { get; set; }

        internal string RouteText { get; set; }

        internal double DepartureTimeOffsetHours { get; set; }

        internal DateTime DatePosted { get; set; }

        /// <summary>
        /// Explicit interface member, so Id is visible only through IDtoWithId&lt;string&gt; and
        /// always equals Signature.
        /// </summary>
        string IDtoWithId<string>.Id => Signature;

        protected override void SetupHeaderColorAndTitle()
        {
            // When the tag and itinerary type set no header, the header falls back to white with
            // an empty title.
            if (HeaderByTagAndItnyType())
            {
                return;
            }
            HeaderColor = GlobalConstants.Color.White;
            Title = string.Empty;
        }

        protected override List<ItineraryLegViewModel> GetLegs()
        {
            return LegsData;
        }

        protected override LegAmenitiesViewModel GetAmenities()
        {
            return PackageItineraryViewModelUtils.CalculateAmenities(LegsData);
        }

        protected override List<HighlightViewModel> GetHighlights()
        {
            return PackageItineraryViewModelUtils.GetHighlights(LegsData);
        }
    }
}
