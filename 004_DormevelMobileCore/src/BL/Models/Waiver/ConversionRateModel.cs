/*
 * Pairs a base currency id and a counter currency id with an exchange rate.
 */
namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    public class ConversionRateModel
    {
        public string BaseCurrencyID { get; set; }
        public string CounterCurrencyID { get; set; }
        public decimal ExchangeRate { get; set; }
    }
}
