/*
 * Turns a Highlight value into the text and codes that describe it for one flight sector: a short
 * title, a full title, a description, a positive or negative flag, and an analytics code.
 * Descriptions read the sector model. The legroom cases put the seat pitch into a resource format
 * string. The HighComfort case looks for certain values in the aircraft type to choose between a
 * fixed text and a resource template. Every switch returns an empty string for values it does not
 * list.
 */
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public static class HighlightsExtentions
    {
        /// <summary>
        /// Short label. It differs from GetFullTitle only for HighComfort, which gets a literal
        /// English text here rather than a resource string.
        /// </summary>
        public static string GetTitle(this Highlight highlight)
        {
            switch (highlight)
            {
                case Highlight.PoorLegroom:
                    return AppStrings.Offer_Highlight_PoorLegroom;
                case Highlight.ExtraLegroom:
                    return AppStrings.Offer_Highlight_ExtraLegroom;
                case Highlight.HighComfort:
                    return "Best Air Quality";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Longer label, used where the short title needs more context. The two legroom cases
        /// return the same resource strings as GetTitle.
        /// </summary>
        public static string GetFullTitle(this Highlight highlight)
        {
            switch (highlight)
            {
                case Highlight.PoorLegroom:
                    return AppStrings.Offer_Highlight_PoorLegroom;
                case Highlight.ExtraLegroom:
                    return AppStrings.Offer_Highlight_ExtraLegroom;
                case Highlight.HighComfort:
                    return "Best Air Quality Flight";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Substrings searched for in the aircraft type by GetHighComfortDescription. A match
        /// anywhere in the type string counts, and the search is case-sensitive.
        /// </summary>
        private static readonly string[] coolAirCrafts = { "380", "350", "787" };

        /// <summary>
        /// A null sector model is allowed. The legroom cases then show 0, and HighComfort uses the
        /// fallback aircraft text.
        /// </summary>
        public static string GetDescription(this Highlight highlight, FlightSectorNativeApiModel sectorNativeApiModel)
        {
            switch (highlight)
            {
                case Highlight.PoorLegroom:
                    return string.Format(AppStrings.Offer_Highlight_PoorLegroom_Description, GetLegroomInches(sectorNativeApiModel));
                case Highlight.ExtraLegroom:
                    return string.Format(AppStrings.Offer_Highlight_ExtraLegroom_Description, GetLegroomInches(sectorNativeApiModel));
                case Highlight.HighComfort:
                    return GetHighComfortDescription(sectorNativeApiModel);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only PoorLegroom counts as negative. Any other value, including one not named in the
        /// enum, returns true.
        /// </summary>
        public static bool IsPositive(this Highlight highlight)
        {
            return highlight == Highlight.PoorLegroom ? false : true;
        }

        private static double GetLegroomInches(FlightSectorNativeApiModel sectorNativeApiModel)
        {
            // Each step of the chain may be null, and any null gives 0. GetSafe also turns NaN or
            // an extreme pitch value into 0, so the description never shows those.
            return sectorNativeApiModel?.Amenities?.Seat?.Pitch.GetSafe() ?? 0;
        }

        private static string GetAircraftType(FlightSectorNativeApiModel sectorNativeApiModel)
        {
            // When the model or its AircraftType is null, a localized fallback phrase takes the
            // aircraft's place in the sentence.
            return sectorNativeApiModel?.AircraftType ?? AppStrings.Offer_Highlight_HighCabinComfort_AircraftFallbackPart;
        }

        /// <summary>
        /// The code is the lower-case member name of the analytics enum, produced by ToString. For
        /// example, PoorLegroom gives "poorlegroom".
        /// </summary>
        public static string GetAnalyticsCode(this Highlight highlight)
        {
            switch (highlight)
            {
                case Highlight.PoorLegroom:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.highlight_types.poorlegroom.ToString();
                case Highlight.ExtraLegroom:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.highlight_types.extralegroom.ToString();
                case Highlight.HighComfort:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.highlight_types.highcomfort.ToString();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The type is resolved first, so the fallback phrase can also be matched against the three
        /// substrings.
        /// </summary>
        private static string GetHighComfortDescription(FlightSectorNativeApiModel sectorNativeApiModel)
        {
            var aircraftType = GetAircraftType(sectorNativeApiModel);
            var containsCoolAircraft = false;
            foreach (var craft in coolAirCrafts)
            {
                // The loop stops at the first match, so one hit is enough to choose the fixed
                // text.
                if (aircraftType.Contains(craft))
                {
                    containsCoolAircraft = true;
                    break;
                }
            }

            if (containsCoolAircraft)
            {
                return $"{aircraftType} has the newest HEPA air filters to provide the best in class air filtration. The entire cabin air is replaced every two minutes. This is coupled with higher pressure and moisture for the most comfortable flight to help you get to your destination rested.";
            }
            // The resource template receives the aircraft type as argument 0 and a platform
            // newline as argument 1.
            return string.Format(AppStrings.Offer_Highlight_HighCabinComfort_Description, aircraftType, System.Environment.NewLine);
        }
    }
}
