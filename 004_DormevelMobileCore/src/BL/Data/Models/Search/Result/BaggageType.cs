/*
 * Baggage inclusion level. The values are implicit from 0 to 3, so Undefined is the default.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
    public enum BaggageType
    {
        Undefined,
        NotIncluded,
        Included,
        Partial
    }
}
