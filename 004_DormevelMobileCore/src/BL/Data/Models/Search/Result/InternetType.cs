/*
 * Internet availability. Undefined is the implicit zero, so it is the default.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
    public enum InternetType
    {
        Undefined,
        Available,
        NotAvailable
    }
}
