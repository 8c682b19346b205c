/*
 * Keeps currency conversion rates in a local repository and answers rate lookups from an in-memory
 * copy. ActualRates loads that copy from the repository on first access. Each successful SyncRates
 * replaces it: it fetches fresh rates from the service, replaces the stored rows and rereads them.
 */
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
   public class CurrencyRatesManager : BaseManager, ICurrencyRatesManager
   {
      private readonly ICurrencyRatesService _currencyRatesService;
      private readonly IRepository<CurrencyConversionRatesEntity> _currencyRatesRepository;
      private IEnumerable<CurrencyConversionRate> _actualRates;
      protected override string Caller => "CurrencyRatesManager";

      /// <summary>
      /// Lazy cache: the first read fills _actualRates through RereadActualRates.
      /// </summary>
      private IEnumerable<CurrencyConversionRate> ActualRates => _actualRates ?? RereadActualRates();

      public CurrencyRatesManager(ICurrencyRatesService currencyRatesService, IRepository<CurrencyConversionRatesEntity> currencyRatesRepository)
      {
         _currencyRatesService = currencyRatesService;
         _currencyRatesRepository = currencyRatesRepository;
      }

      public decimal GetRate(string baseISO, string targetISO)
      {
         if (ActualRates == null) return decimal.Zero;

         if (string.IsNullOrEmpty(baseISO) || string.IsNullOrEmpty(targetISO))
         {
            return decimal.Zero;
         }

         // Looks for a direct base-to-counter pair, ignoring case; a missing pair, like an empty
         // code, returns zero rather than throwing.
         var rate = ActualRates.FirstOrDefault(r => baseISO.Equals(r.BaseCurrencyID, StringComparison.OrdinalIgnoreCase) && targetISO.Equals(r.CounterCurrencyID, StringComparison.OrdinalIgnoreCase));
         return rate == null ? decimal.Zero : rate.ExchangeRate;
      }

      public List<string> GetSupportedCurrencies()
      {
         if (ActualRates == null) return null;

         // The second OrderBy is a stable sort, so USD, EUR, GBP, RUB, JPY, CAD and AUD come first
         // in that order and all other codes follow alphabetically from the first sort.
         var currencies = ActualRates.Select(rate => rate.CounterCurrencyID).Distinct().OrderBy(x => x).OrderBy(x=> x == "USD"? 1: x == "EUR" ? 2 : x == "GBP" ? 3: x == "RUB" ? 4: x  == "JPY" ? 5: x =="CAD" ? 6 :x == "AUD" ? 7:8);

         return currencies.ToList();
      }

      public async Task SyncRates(RequestPriority priority = RequestPriority.Background)
      {
         try
         {
            var freshExchangeRates = await _currencyRatesService.GetRates(priority);

            if (freshExchangeRates == null)
            {
               // A null response leaves the stored rates and the cache untouched.
               return;
            }

            _currencyRatesRepository.Delete();
            var entitiesToInsert = freshExchangeRates.ToEntities().ToArray();
            _currencyRatesRepository.Insert(entitiesToInsert);
            // Refreshes the in-memory copy, which would otherwise keep serving the rates read
            // before the sync.
            RereadActualRates();
         }
         catch (Exception e)
         {
            Logger.Error(Caller, e.Message, e);
            // Logged, then rethrown so callers see the failure.
            throw;
         }
      }

      private IEnumerable<CurrencyConversionRate> RereadActualRates() => _actualRates = _currencyRatesRepository.All().ToDataModels();
   }
}
