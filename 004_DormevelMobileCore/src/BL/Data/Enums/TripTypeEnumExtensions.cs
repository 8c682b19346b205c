/*
 * Converts a TripType into the short code of the analytics trip_type enum and into a localized
 * display name.
 */
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public static class TripTypeEnumExtensions
    {
        /// <summary>
        /// Unknown values map to trip_type.none, not to an empty string, because the return type is
        /// the enum.
        /// </summary>
        public static trip_type GetAnalyticsCode(this TripType tripType)
        {
            switch (tripType)
            {
                case TripType.RoundTrip:
                    return trip_type.RT;
                case TripType.OneWay:
                    return trip_type.OW;
                case TripType.MultiCity:
                    return trip_type.MC;
                default:
                    return trip_type.none;
            }
        }

        /// <summary>
        /// Unknown values give an empty string.
        /// </summary>
        public static string GetHumanNaming(this TripType tripType)
        {
            switch (tripType)
            {
                case TripType.RoundTrip:
                    return AppStrings.RoundTrip;
                case TripType.OneWay:
                    return AppStrings.OneWay;
                case TripType.MultiCity:
                    return AppStrings.MultiCity;
                default:
                    return string.Empty;
            }
        }
    }
}
