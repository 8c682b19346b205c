/*
 * Charge outcomes for an auxiliary service; Undefined is the zero default.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage.Enums
{
    public enum AuxiliaryServiceChargedStatus
    {
        Undefined,
        Successful,
        Failed,
        EMDFailed,
        EMDVoided
    }
}
