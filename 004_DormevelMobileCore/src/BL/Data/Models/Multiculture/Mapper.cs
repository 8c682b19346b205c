/*
 * Converts any ICurrencyConversionRate sequence into plain data models or
 * CurrencyConversionRatesEntity rows by copying the base currency, counter currency and rate.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Multiculture
{
    using System.Collections.Generic;
    using System.Linq;
    using Dormevel.Mobile.Core.DAL.Entities;

    public static class Mapper
    {
        /// <summary>
        /// A null source gives null, not an empty sequence. ToArray runs the projection at once, so
        /// the source is read a single time and later changes to it are not reflected.
        /// </summary>
        public static IEnumerable<CurrencyConversionRate> ToDataModels(this IEnumerable<ICurrencyConversionRate> ratesDTO)
        {
            if (ratesDTO == null)
            {
                return null;
            }

            return ratesDTO.Select(
                    rate => new CurrencyConversionRate
                    {
                          BaseCurrencyID = rate.BaseCurrencyID,
                          CounterCurrencyID = rate.CounterCurrencyID,
                          ExchangeRate = rate.ExchangeRate
                    })
                .ToArray();
        }

        /// <summary>
        /// Same copy and null handling as ToDataModels, but produces storage entities.
        /// </summary>
        public static IEnumerable<CurrencyConversionRatesEntity> ToEntities(this IEnumerable<ICurrencyConversionRate> ratesDTO)
        {
            if (ratesDTO == null)
            {
                return null;
            }

            return ratesDTO.Select(
                    rate => new CurrencyConversionRatesEntity
                    {
                          BaseCurrencyID = rate.BaseCurrencyID,
                          CounterCurrencyID = rate.CounterCurrencyID,
                          ExchangeRate = rate.ExchangeRate
                    })
                .ToArray();
        }
    }
}
