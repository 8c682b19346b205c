/*
 * Two shapes of one exchange rate between a base and a counter currency. The DTO is sealed and
 * adds a JSON ToString, and both implement ICurrencyConversionRate so the Mapper can convert
 * either one.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Multiculture
{
    using Newtonsoft.Json;

    public class CurrencyConversionRate : ICurrencyConversionRate
    {
        public string BaseCurrencyID { get; set; }

        public string CounterCurrencyID { get; set; }

        public decimal ExchangeRate { get; set; }
    }

    public sealed class CurrencyConversionRateDTO : ICurrencyConversionRate
    {
        public string BaseCurrencyID { get; set; }

        public string CounterCurrencyID { get; set; }

        public decimal ExchangeRate { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
