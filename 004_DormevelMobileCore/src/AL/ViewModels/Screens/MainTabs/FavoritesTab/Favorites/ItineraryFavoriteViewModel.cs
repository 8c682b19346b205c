/*
 * Display model for one favorite itinerary card: price texts, header styling, legs, amenities,
 * highlights, and favorite, viewed and expired flags. Most members are plain settable properties.
 * A few are fixed: it is never the best total price and never an alternative date, the total label
 * comes from resources, and Id mirrors Signature.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public sealed class ItineraryFavoriteViewModel : IItineraryViewModel
    {
        private bool _isExpired;
        public string Signature { get; set; }

        internal string SearchSignature { get; set; }

        internal decimal PricePerAdult { get; set; }

        public string PriceFormatted { get; set; }

        public string TotalPriceFormatted { get; set; }

        public bool ShowTotalPrice { get; set; }

        public bool IsBestTotalPrice => false;

        /// <summary>
        /// Derived from Signature, so changing the signature changes the Id.
        /// </summary>
        public string Id => Signature;

        public string Title { get; set; }

        public bool HasHighlights { get; set; }

        public List<HighlightViewModel> Highlights { get; set; }

        public LegAmenitiesViewModel Amenities { get; set; }

        public List<ItineraryLegViewModel> Legs { get; set; }

        public string HeaderColor { get; set; }

        public string TitleTextColor { get; set; }

        public bool CheckMarkVisible { get; set; }

        public bool IsDefaultHeader { get; set; }

        public ItineraryTagKeyNativeApiModel ItineraryType { get; set; }

        public string RouteText { get; set; }

        public string TotalText => AppStrings.Total;

        public bool IsAlternativeDate => false;

        public bool FavoriteButtonVisible { get; set; }

        public bool IsFavorite { get; set; }

        /// <summary>
        /// The setter is internal, so code outside this assembly can only read the viewed state.
        /// </summary>
        public bool IsViewed { get; internal set; }

        internal DateTime DatePosted { get; set; }

        /// <summary>
        /// Setting this also sets ExpiredText to the localized expired label when true and to null
        /// when false. ExpiredText changes only through this setter.
        /// </summary>
        public bool IsExpired
        {
            get => _isExpired;
            set
            {
                _isExpired = value;
                ExpiredText = _isExpired ? AppStrings.Expired : null;
            }
        }

        public string ExpiredText { get; private set; }

        public PriceModel Penalty { get; internal set; }
    }
}
