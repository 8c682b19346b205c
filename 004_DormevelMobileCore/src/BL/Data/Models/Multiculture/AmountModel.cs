/*
 * A currency code paired with a decimal amount as a value type. ToString returns its JSON form,
 * and the constructor takes the currency first.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Multiculture
{
    using Newtonsoft.Json;

    public struct AmountModel
    {
        public decimal AmountValue { get; set; }

        public string Currency { get; set; }

        public AmountModel(string currency, decimal amountValue)
        {
            this.AmountValue = amountValue;
            this.Currency = currency;
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
