/*
 * Auxiliary service kinds with explicit values grouped in tens: 10 to 12, then 20, then 30.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage.Enums
{
    public enum AuxiliaryServiceType
    {
        UNDEFINED = 0,
        CarryOnBag = 10,
        PersonalItem = 11,
        PetInHold = 12,
        CheckedBag = 20,
        ExcessCheckedBag = 30
    }
}
