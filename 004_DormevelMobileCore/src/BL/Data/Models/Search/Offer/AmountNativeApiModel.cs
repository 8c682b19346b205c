/*
 * A decimal amount paired with its currency string.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class AmountNativeApiModel
    {
        public decimal AmountValue { get; set; }
        public string Currency { get; set; }
    }
}
