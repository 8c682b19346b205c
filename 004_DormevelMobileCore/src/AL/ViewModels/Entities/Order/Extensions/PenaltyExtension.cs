/*
 * Formats a penalty plus its accounting fees as one money string, and decides whether an itinerary
 * stays domestic. The amounts are gathered into a list with the penalty first, then each is
 * converted to the user's currency and summed; if the conversions disagree on currency, the
 * original amounts are instead totalled per currency and joined. The domestic check walks the legs
 * in order, testing each leg's endpoints and its link to the previous leg.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Utils.Converters;
using Dormevel.Mobile.Core.Utils.Extentions;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions
{
    internal static class PenaltyExtension
    {
        internal static string GetPenaltyMoneyString(this BRIRIBEX.Web.Models.Deals.AmountModel penalty, AccountingLineNativeApiModel[] fee)
        {
            // A zero or negative penalty yields an empty string even when fees are present.
            if (penalty.AmountValue <= decimal.Zero)
                return string.Empty;

            return SumAndConvert(penalty, fee);
        }
        private static string SumAndConvert(BRIRIBEX.Web.Models.Deals.AmountModel penalty, AccountingLineNativeApiModel[] fee)
        {
            AmountModel conversionResult = new AmountModel();
            List<AmountModel> amountModels = GetAmountModels(penalty, fee);

            foreach (AmountModel amountModel in amountModels)
            {
                // While the running total has no currency yet, the converted amount simply becomes
                // the total.
                if (string.IsNullOrEmpty(conversionResult.Currency))
                {
                    conversionResult = CurrencyConverter.ToUserCurrency(amountModel);
                    continue;
                }

                AmountModel newResult = CurrencyConverter.ToUserCurrency(amountModel);

                // If one amount converts into a currency different from the total's, the partial
                // sum is dropped and the unconverted per-currency form is returned instead.
                if (!string.Equals(conversionResult.Currency, newResult.Currency))
                {
                    return GetPenaltyNoConversion(amountModels);
                }

                conversionResult.AmountValue += newResult.AmountValue;
            }
            return conversionResult.AmountValue.ToMoneyString(conversionResult.Currency, false, true);
        }

        private static List<AmountModel> GetAmountModels(BRIRIBEX.Web.Models.Deals.AmountModel penalty, AccountingLineNativeApiModel[] fee)
        {
            List<AmountModel> result = new List<AmountModel>
            {
                new AmountModel(penalty.Currency, penalty.AmountValue)
            };

            // A null or empty fee array leaves only the penalty in the list.
            if (fee == null || fee.Length == 0)
                return result;

            foreach (AccountingLineNativeApiModel feeItem in fee)
            {
                result.Add(new AmountModel(feeItem.Currency, feeItem.Amount));
            }

            return result;
        }

        private static string GetPenaltyNoConversion(List<AmountModel> amounts)
        {
            // Grouping by original currency sums like amounts; a 50 USD penalty with fees of 10
            // USD and 5 EUR gives a 60 USD part and a 5 EUR part joined by " + ".
            IEnumerable<string> moneyStrings = amounts
                .GroupBy(g => g.Currency)
                .Select(k =>
                    new AmountModel(k.Key, k.Sum(s => s.AmountValue)).ToMoneyStringNoConversion(false, true));

            if (moneyStrings.Any())
            {
                return string.Join(" + ", moneyStrings);
            }

            return string.Empty;
        }

        public static bool IsDomesticTrip(this OrderAirItineraryViewModel orderAirItinerary)
        {
            OrderAirItineraryLegViewModel[] legs = orderAirItinerary?.Legs;

            // A null itinerary or one with no legs counts as not domestic.
            if (legs == null || legs.Length == 0)
                return false;

            BRIRIBEX.Web.Models.Flights.GeoLocationModel previousArrivalLocation = null;

            for (int i = 0; i < legs.Length; i++)
            {
                var leg = legs[i];

                if (!BRIRIBEX.Web.Models.Flights.GeoLocationModel.IsDomestic(leg.DepartureLocation, leg.ArrivalLocation))
                {
                    return false;
                }

                // Each leg's departure must also be domestic relative to the previous leg's
                // arrival, so the gap between consecutive legs is checked as well as the legs
                // themselves.
                if (previousArrivalLocation != null && !BRIRIBEX.Web.Models.Flights.GeoLocationModel.IsDomestic(previousArrivalLocation, leg.DepartureLocation))
                {
                    return false;
                }

                previousArrivalLocation = leg.ArrivalLocation;
            }

            return true;
        }
    }
}
