/*
 * Builds the card for a package itinerary that covers all its legs at once. It merges the legs'
 * amenities and highlights into one summary. The header style is picked in order: alternative-date
 * styling first, then whatever HeaderByTagAndItnyType sets, else a white header listing each leg's
 * departure date. The utility class folds the amenities leg by leg, favoring the smallest visible
 * baggage allowance and a visible, active on-board amenity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public sealed class PackageItineraryViewModel : BaseItineraryViewModel
    {
        private LegAmenitiesViewModel _amenities;

        internal int SimilarFlightsCount;

        public bool FirstInGroup;
        public bool IsAlternativeDatesButtonVisible;

        internal bool HasSimilarFlights => SimilarFlightsCount > 0;

        /// <summary>
        /// Empty when SimilarFlightsCount is zero or negative. Otherwise the count is formatted
        /// with its plural ending.
        /// </summary>
        public string FormattedSimilarFlightsTitle
        {
            get
            {
                if (!HasSimilarFlights)
                {
                    return string.Empty;
                }

                return string.Format(AppStrings.FullSearchResults_SimilarFlights_Title, SimilarFlightsCount, Formatting.GetPluralEnding(SimilarFlightsCount));
            }
        }

        public string AlternativeDatesTitle => AppStrings.FullSearchResults_MoreAlternatives_Title;

        protected override void SetupHeaderColorAndTitle()
        {
            if (IsAlternativeDate)
            {
                HeaderColor = GlobalConstants.Color.Orange;
                TitleTextColor = GlobalConstants.Color.White;
                Title = AppStrings.AirRecommendation_AlterantiveDate_Text.ToUpper();
                return;
            }
            if (HeaderByTagAndItnyType())
            {
                return;
            }

            HeaderColor = GlobalConstants.Color.White;
            // The dates are joined with " - ". A two-leg trip therefore shows something like
            // "date1 - date2".
            Title = string.Join(" - ", LegsData.Select(d => d.DepartureDateTime.FormattedDate()));
        }

        protected override List<ItineraryLegViewModel> GetLegs() => LegsData;

        /// <summary>
        /// Recomputed from the legs on every call, and the result is stored in _amenities.
        /// </summary>
        protected override LegAmenitiesViewModel GetAmenities() => _amenities = PackageItineraryViewModelUtils.CalculateAmenities(LegsData);

        protected override List<HighlightViewModel> GetHighlights() =>
            PackageItineraryViewModelUtils.GetHighlights(LegsData);
    }

    internal static class PackageItineraryViewModelUtils
    {
        /// <summary>
        /// Prefers a visible allowance over an invisible one, then the lower piece count. A tie
        /// keeps prev. For example, visible legs with 1 and 2 pieces give the 1-piece object.
        /// </summary>
        internal static LegBaggageViewModel CalcMinBaggage(LegBaggageViewModel prev, LegBaggageViewModel current)
        {
            if (prev == null)
            {
                return current;
            }

            if (!prev.Visible && current.Visible)
            {
                return current;
            }

            if (prev.Pieces > current.Pieces)
            {
                return current;
            }

            return prev;
        }

        /// <summary>
        /// Switches to current when that turns an invisible slot visible or an inactive slot
        /// active. Otherwise it keeps prev.
        /// </summary>
        internal static LegAmenityViewModel CalcMinAmenity(LegAmenityViewModel prev, LegAmenityViewModel current)
        {
            if (prev == null)
            {
                return current;
            }

            if (!prev.Visible && current.Visible)
            {
                return current;
            }

            if (!prev.IsActive && current.IsActive)
            {
                return current;
            }

            return prev;
        }

        internal static LegAmenitiesViewModel CalculateAmenities(List<ItineraryLegViewModel> legsData)
        {
            // Each slot starts as a fresh default with Visible false and zero pieces, so the prev
            // == null branches are not reached from here. The first visible leg value then
            // replaces that default. If no leg value is visible, the default stays unless a leg
            // has a negative count.
            LegAmenitiesViewModel res = new LegAmenitiesViewModel();
            for (int i = 0; i < legsData.Count; i++)
            {
                res.CarryOnBaggage = CalcMinBaggage(res.CarryOnBaggage, legsData[i].Amenities.CarryOnBaggage);
                res.CheckedBaggage = CalcMinBaggage(res.CheckedBaggage, legsData[i].Amenities.CheckedBaggage);
                res.Meal = CalcMinAmenity(res.Meal, legsData[i].Amenities.Meal);
                res.Wifi = CalcMinAmenity(res.Wifi, legsData[i].Amenities.Wifi);
                res.Outlets = CalcMinAmenity(res.Outlets, legsData[i].Amenities.Outlets);
                res.Entertainment = CalcMinAmenity(res.Entertainment, legsData[i].Amenities.Entertainment);
            }

            // The slots now hold the legs' own objects. Setting colors and texts here therefore
            // also changes them on those legs.
            res.InitProperties();

            return res;
        }

        /// <summary>
        /// Returns a leg's own list, not a copy. An extra-legroom list takes priority over any
        /// earlier non-empty one. Returns null when no leg has highlights.
        /// </summary>
        internal static List<HighlightViewModel> GetHighlights(List<ItineraryLegViewModel> legsData)
        {
            var res = legsData
                .FirstOrDefault(l => l.Highlights != null && l.Highlights.Any(h => h.HighlightType == Highlight.ExtraLegroom))?
                .Highlights;

            if (res != null)
            {
                return res;
            }

            res = legsData.FirstOrDefault(l => l.Highlights != null && l.Highlights.Any())?.Highlights;

            return res;
        }
    }
}
