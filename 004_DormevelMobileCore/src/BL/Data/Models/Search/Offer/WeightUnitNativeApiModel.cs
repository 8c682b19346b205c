/*
 * Unit for baggage weight. UNDEFINED is zero, so it is the value of an unset field.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public enum WeightUnitNativeApiModel
    {
        UNDEFINED = 0,
        Kg = 1,
        Lb = 2
    }
}
