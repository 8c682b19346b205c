/*
 * Maps each aircraft cabin enum value to its localized display title from the app's string
 * resources.
 */
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.Utils.Extentions
{
    public static class CabinTypeTitles
    {
        public static string GetCabinTypeTitle(this AircraftCabinEnum cabinType)
        {
            switch (cabinType)
            {
                case AircraftCabinEnum.ALL: return AppStrings.CabinType_ALL;
                case AircraftCabinEnum.BusinessClass: return AppStrings.CabinType_BusinessClass;
                case AircraftCabinEnum.EconomyClass: return AppStrings.CabinType_EconomyClass;
                case AircraftCabinEnum.FirstClass: return AppStrings.CabinType_FirstClass;
                case AircraftCabinEnum.PremimumEconomyClass: return AppStrings.CabinType_PremimumEconomyClass;
                case AircraftCabinEnum.UNKNOWN: return AppStrings.CabinType_Unknown;
                // Any value outside the six listed cases, such as an integer cast to the enum,
                // yields an empty string instead of throwing.
                default: return string.Empty;
            }
        }
    }
}
