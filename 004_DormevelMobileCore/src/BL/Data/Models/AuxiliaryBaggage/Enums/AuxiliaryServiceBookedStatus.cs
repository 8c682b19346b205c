/*
 * Booking states of an auxiliary service. Undefined is zero, the default, and later members are
 * numbered implicitly, so inserting one shifts every value after it.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage.Enums
{
    public enum AuxiliaryServiceBookedStatus
    {
        Undefined,
        Included,
        Chargeable,
        Booked,
        Selected,
        Failed,
        PricingMismatch,
        CancelledByPriceIncreases,
        CancelledByAllOrNothingRule,
        DirectBookWithCarrier,
        Pending,
        Voided,
    }
}
