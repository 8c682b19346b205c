/*
 * Maps an AircraftCabinEnum value to the matching cabin-type constant string. Values not in the
 * switch give an empty string.
 */
using BRIRIBEX.Web.Models.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Extensions
{
    public static class FormatExtensions
    {
        public static string GetStandardStringValue(this AircraftCabinEnum cabinType)
        {
            switch (cabinType)
            {
                case AircraftCabinEnum.EconomyClass:
                    return GlobalConstants.CabinType.CabinTypeEconomy;
                case AircraftCabinEnum.PremimumEconomyClass:
                    return GlobalConstants.CabinType.CabinTypePremEconomy;
                case AircraftCabinEnum.BusinessClass:
                    return GlobalConstants.CabinType.CabinTypeBussines;
                case AircraftCabinEnum.FirstClass:
                    return GlobalConstants.CabinType.CabinTypeFirst;
            }

            return string.Empty;
        }
    }
}
