/*
 * Maps a cabin type onto the cabin code sent with analytics events. Only the four single cabins
 * get a specific code. Every other value, including the combined first-plus-business value listed
 * explicitly, keeps the default of none.
 */
using static Dormevel.Mobile.Core.GlobalConstants;

namespace BRIRIBEX.Web.Models.Enums
{
    public static class CabinEnumExtensions
    {
        public static AnalyticsEvents.cabin GetAnalyticsCode(this AircraftCabinEnum cabinType)
        {
            var result = AnalyticsEvents.cabin.none;
            switch (cabinType)
            {
                case AircraftCabinEnum.BusinessClass:
                    result = AnalyticsEvents.cabin.business;
                    break;
                case AircraftCabinEnum.EconomyClass:
                    result = AnalyticsEvents.cabin.economy;
                    break;
                case AircraftCabinEnum.PremimumEconomyClass:
                    result = AnalyticsEvents.cabin.prem_econonmy;
                    break;
                case AircraftCabinEnum.FirstClass:
                    result = AnalyticsEvents.cabin.first;
                    break;
                // when CabinEnum is nothing but some combination of the cabin types
                case AircraftCabinEnum.FirstClass | AircraftCabinEnum.BusinessClass:
                    break;
            }

            // For example, FirstClass | BusinessClass matches the empty case and returns none, as
            // does any value with no case at all.
            return result;
        }
    }
}
