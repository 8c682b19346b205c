/*
 * Exchange rate between a base currency id and a counter currency id, stored as a decimal.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Multiculture
{
    public interface ICurrencyConversionRate
    {
        string BaseCurrencyID { get; set; }

        string CounterCurrencyID { get; set; }

        decimal ExchangeRate { get; set; }
    }
}
