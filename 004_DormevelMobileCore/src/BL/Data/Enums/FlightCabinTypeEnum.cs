/*
 * Cabin classes numbered from zero, plus Undefined.
 */
using System.ComponentModel;
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    /// <summary>
    /// The declared default is Undefined (-1), yet zero, an uninitialised enum's value, is Economy.
    /// </summary>
    [DefaultValue(FlightCabinTypeEnum.Undefined)]
    public enum FlightCabinTypeEnum
    {
        Undefined = -1,

        Economy = 0,

        PremiumEconomy = 1,

        Business = 2,

        First = 3
    }
}
