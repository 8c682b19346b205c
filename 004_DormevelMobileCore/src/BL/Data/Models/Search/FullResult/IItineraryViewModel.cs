/*
 * Defines the read-only face of one itinerary card in search results, plus a writable signature
 * and favorite flag. It covers identity, tag type, highlights, amenities, legs, header colors,
 * formatted prices and a penalty amount. Everything else is exposed as getters, so code holding
 * only this interface can change just Signature and IsFavorite.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public interface IItineraryViewModel
    {
        string Id { get; }
        string Signature { get; set; }
        bool IsFavorite { get; set; }
        bool FavoriteButtonVisible { get; }
        ItineraryTagKeyNativeApiModel ItineraryType { get; }
        bool IsAlternativeDate { get; }
        string Title { get; }
        bool HasHighlights { get; }
        List<HighlightViewModel> Highlights { get; }
        LegAmenitiesViewModel Amenities { get; }
        List<ItineraryLegViewModel> Legs { get; }
        string HeaderColor { get; }
        string TitleTextColor { get; }
        bool CheckMarkVisible { get; }
        string PriceFormatted { get; }
        string TotalPriceFormatted { get; }
        bool ShowTotalPrice { get; }
        /// <summary>
        /// Paired with ShowTotalPrice and TotalPriceFormatted; the contract itself does not tie
        /// them together.
        /// </summary>
        bool IsBestTotalPrice { get; }
        string TotalText { get; }
        bool IsDefaultHeader { get; }
        PriceModel Penalty { get; }
    }
}
