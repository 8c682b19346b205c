/*
 * One accounting line: an item type, a decimal amount and a currency string.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class AccountingLineNativeApiModel
    {
        public AccItemTypes ItemTypeId;
        public decimal Amount;
        public string Currency;
    }
}
