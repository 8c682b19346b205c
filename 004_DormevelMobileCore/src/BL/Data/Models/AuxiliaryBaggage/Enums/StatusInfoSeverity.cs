/*
 * Status info severities from Success to Error; Undefined is zero.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage.Enums
{
    public enum StatusInfoSeverity
    {
        Undefined,
        Success,
        Info,
        Warning,
        Error
    }
}
