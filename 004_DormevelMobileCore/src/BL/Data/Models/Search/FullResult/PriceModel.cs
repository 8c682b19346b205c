/*
 * Represents a price amount with its currency and applicability. IsPerAdultPrice is true only for
 * PerFirstPax, and ToString dumps the price as JSON.
 */
using Newtonsoft.Json;
using Dormevel.Mobile.Core.BL.Data.Extensions;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public sealed class PriceModel
    {
        public decimal AmountValue;

        public string Currency;

        public PriceApplicabilityNativeApiModel Applicability;

        public bool IsPerAdultPrice => Applicability == PriceApplicabilityNativeApiModel.PerFirstPax;

        public override string ToString() => JsonConvert.SerializeObject(this);
    }
}
