/*
 * Turns an amenities response into a list of at most two highlight view models, one for cabin
 * comfort and one for legroom, in that order. Each helper maps its part of the response to a
 * Highlight value, and Undefined results are dropped rather than added.
 */
using System.Collections.Generic;
using BRIRIBEX.Web.Models.Amenities;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights
{
    public static class HighlightsHelper
    {
        public static List<HighlightViewModel> GetHighlights(this AmenitiesNativeApiResponse amenities)
        {
            var highlightsList = new List<HighlightViewModel>();

            // A null response yields an empty list, never null.
            if (amenities != null)
            {
                var highComfort = GetHighComfort(amenities?.Aircraft?.AircraftProperties);
                highlightsList.AddHighlightIfDefined(highComfort);

                var legroom = GetLegroom(amenities.Seat?.Legroom);
                highlightsList.AddHighlightIfDefined(legroom);
            }

            return highlightsList;
        }

        private static Highlight GetHighComfort(AircraftProperties? aircraftAmenity)
        {
            if (aircraftAmenity == null)
            {
                return Highlight.Undefined;
            }

            // Any one of the three air pressure or moisture flags is enough to mark the aircraft
            // as high comfort.
            if (aircraftAmenity.Value.HasFlag(AircraftProperties.HighAirPressure)
                || aircraftAmenity.Value.HasFlag(AircraftProperties.BestAirPressure)
                || aircraftAmenity.Value.HasFlag(AircraftProperties.HighAirMoisture))
            {
                return Highlight.HighComfort;
            }

            return Highlight.Undefined;
        }

        private static Highlight GetLegroom(LegroomNativeApiResponse? legroomAmenity)
        {
            if (legroomAmenity is null)
            {
                return Highlight.Undefined;
            }

            if (legroomAmenity.HasValue)
            {
                // Only Less and More produce a highlight (poor or extra legroom); every other
                // value maps to Undefined, the same as a missing one.
                switch (legroomAmenity.GetValueOrDefault())
                {
                    case LegroomNativeApiResponse.Less:
                        return Highlight.PoorLegroom;

                    case LegroomNativeApiResponse.More:
                        return Highlight.ExtraLegroom;
                }
            }

            return Highlight.Undefined;
        }

        private static void AddHighlightIfDefined(this List<HighlightViewModel> highlightsList, Highlight highlight)
        {
            // Undefined means no highlight, so it is never added to the list.
            if (highlight != Highlight.Undefined)
            {
                highlightsList?.Add(new HighlightViewModel(highlight));
            }
        }
    }
}
