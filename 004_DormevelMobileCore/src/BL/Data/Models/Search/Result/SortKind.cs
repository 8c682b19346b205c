/*
 * Sort orders for search results, with implicit values from 0 to 4.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
    public enum SortKind
    {
        LowestPrice,
        BestValue,
        Duration,
		BestTotal,
		ChangeToFlight
    }
}
