/*
 * A decimal price with a currency string and an applicability value.
 */
using BRIRIBEX.Web.Models.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class PriceNativeApiModel
    {
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public PriceApplicabilityNativeApiModel Applicability { get; set; }
    }
}
