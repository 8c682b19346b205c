/*
 * Turns a fare-rules response into the view models of the fare rules screen: a detail item for
 * each fare rule, summary blocks for cancellation and date change, and a fixed warning block.
 * TranslateFromResponse must run first, because every other public method except
 * GetVeryImportantBlock reads the stored response. The cancellation and change blocks share one
 * path. TranslateToBlock picks a penalty entry through ExtractPenaltyModel, which may defer to
 * GetWorst. It then shows either a refusal state or a per-person price from GroupByCurrency. That
 * price averages each currency's penalty amounts and adds the total of the exchange accounting
 * lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;
using Utilities.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules
{
    public class FareRulesTranslator
    {
        /// <summary>
        /// Set only by TranslateFromResponse and null until then, so calling the response-reading
        /// getters earlier throws a NullReferenceException.
        /// </summary>
        private AirItineraryFareRulesNativeApiResponse _response;

        /// <summary>
        /// Hex colours for title and value text: black is neutral, red marks the non-flag state and
        /// the warning title, green marks a zero price and blue marks a priced penalty.
        /// </summary>
        private readonly string _blackColor = "#000000";
        private readonly string _redColor = "#FA6C7D";
        private readonly string _greenColor = "#45BF5F";
        private readonly string _blueColor = "#3DAADF";

        /// <summary>
        /// Set only in the non-flag state; the priced and free states set the icon to an empty
        /// string instead.
        /// </summary>
        private readonly string _defaultIconName = "ic_crossed_circle";

        /// <summary>
        /// Localized strings for one block: the Non pair is used when the entry carries the non
        /// flag, the Free pair when the price is zero, and the Format pair receives the money
        /// string at placeholder {0}.
        /// </summary>
        private class TextContainer
        {
            public string TitleText;
            public string DesciptionNon;
            public string DescriptionFree;
            public string DescriptionFormat;
            public string ValueNon;
            public string ValueFree;
            public string ValueFormat;
        }

        /// <summary>
        /// Throws a DormevelException named after the missing part for a null response or one
        /// without fare rules; Penalties is not checked here but later, in TranslateToBlock.
        /// </summary>
        public void TranslateFromResponse(AirItineraryFareRulesNativeApiResponse response)
        {
            if (response == null)
                throw new DormevelException(nameof(response));
            if (response.FareRules == null || response.FareRules.Length == 0)
                throw new DormevelException(nameof(response.FareRules));

            _response = response;
        }

        public List<FareDatailsItemViewModel> GetFareDetails()
        {
            // Exchange accounting lines come only with an exchange: GroupByCurrency and each rule
            // view model cope with none.
            var result = new List<FareDatailsItemViewModel>();

            // Builds one detail item per fare rule, in response order; TranslateFromResponse
            // ensures the array is not empty.
            foreach (var fareRule in _response.FareRules)
            {
                var item = new FareDatailsItemViewModel();
                item.AuxiliaryViewModel = new FareRulesAuxiliaryViewModel
                {
                    BookingCodeValue = fareRule.AuxiliaryData?.BookingCode,
                    FareBasisValue = fareRule.FareBasis,
                    TravelRouteValue = GetTravelRoute(fareRule.AuxiliaryData),
                };
                // Like BookingCodeValue above, these read AuxiliaryData with a null check and stay
                // null when it is absent.
                item.AirlineName = fareRule.AuxiliaryData?.Carrier;
                item.AirlineCode = fareRule.AuxiliaryData?.CarrierId;
                // Each rule view model gets the same exchange accounting lines, which may be null.
                item.Rules = GetRules(fareRule.Rules, _response.PnrExchangeAccountingLines);

                result.Add(item);
            }

            return result;
        }

        public FareRulesGeneralViewModel GetCancellationBlock()
        {
            // PenaltyTypes is tested with HasFlag, so the first argument selects the penalty
            // entries and the second marks the refusal state.
            return TranslateToBlock(PenaltyTypes.Cancellation, PenaltyTypes.NonRefundable);
        }

        public FareRulesGeneralViewModel GetDatesChangeBlock()
        {
            return TranslateToBlock(PenaltyTypes.Change, PenaltyTypes.NonChangeable);
        }

        public FareRulesGeneralViewModel GetVeryImportantBlock()
        {
            // The content is fixed and does not read the response, so this works even before
            // TranslateFromResponse.
            return new FareRulesGeneralViewModel
            {
                TitleText = AppStrings.Offer_FareRules_VeryImportant_Title,
                TitleTextColor = _redColor,
                DescriptionText = AppStrings.Offer_FareRules_VeryImportant_Description,
                ValueText = string.Empty,
                ValueTextColor = _blackColor,
                IconName = string.Empty
            };
        }

        #region Private methods

        private List<FareRuleViewModel> GetRules(FareRuleDispNativeApiModel[] ruleModels, AccountingLineNativeApiModel[] pnrExchangeAccountingLines)
        {
            // A null rules array gives null rather than an empty list, so the item's Rules can be
            // null.
            if (ruleModels == null)
                return null;

            return (from FareRuleDispNativeApiModel x in ruleModels select new FareRuleViewModel(x, pnrExchangeAccountingLines)).ToList();
        }

        /// <summary>
        /// Returns four strings in order: departure bold part, departure details plus a newline,
        /// arrival bold part, then arrival details with no trailing newline. Missing auxiliary data
        /// gives an empty list.
        /// </summary>
        private List<string> GetTravelRoute(FareRulesAuxDataNativeApiModel auxiliaryData)
        {
            var result = new List<string>();
            if (auxiliaryData != null)
            {
                result.Add(GetTravelRouteBoldPart(auxiliaryData.DepartureLocation));
                result.Add(GetTravelRouteNormalPart(auxiliaryData.DepartureLocation, true));

                result.Add(GetTravelRouteBoldPart(auxiliaryData.ArrivalLocation));
                result.Add(GetTravelRouteNormalPart(auxiliaryData.ArrivalLocation, false));
            }
            return result;
        }

        private string GetTravelRouteBoldPart(GeoLocationNativeApiModel geoLocation)
        {
            // With an airport name the result is the name followed by the id in parentheses:
            // "Central" and "CEN" give "Central (CEN)" plus a newline. Otherwise the result is
            // only the id, and a null location yields just the newline.
            if (!string.IsNullOrEmpty(geoLocation?.AirportName))
            {
                return geoLocation.AirportName + " (" + geoLocation.LocationId + ")" + Environment.NewLine;
            }
            else
            {
                return geoLocation?.LocationId + Environment.NewLine;
            }
        }

        private string GetTravelRouteNormalPart(GeoLocationNativeApiModel geoLocation, bool withNewLine)
        {
            var sb = new StringBuilder();
            // Records whether a part was already written, so ", " goes only between present parts:
            // an empty metro, state "ON" and country "Canada" give "ON, Canada".
            bool isNeedAdditionalDelimeter = false;
            if (!string.IsNullOrEmpty(geoLocation?.MetroName))
            {
                sb.Append(geoLocation?.MetroName);
                isNeedAdditionalDelimeter = true;
            }
            if (!string.IsNullOrEmpty(geoLocation?.StateId))
            {
                if (isNeedAdditionalDelimeter)
                {
                    sb.Append(", ");
                }
                sb.Append(geoLocation?.StateId);
                isNeedAdditionalDelimeter = true;
            }
            if (!string.IsNullOrEmpty(geoLocation?.CountryName))
            {
                if (isNeedAdditionalDelimeter)
                {
                    sb.Append(", ");
                }
                sb.Append(geoLocation?.CountryName);
            }
            if (withNewLine)
            {
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        private FareRulesGeneralViewModel TranslateToBlock(PenaltyTypes penaltyType, PenaltyTypes nonFlag)
        {
            // A missing penalties array throws here, while a missing matching entry returns null
            // further down.
            if (_response.Penalties == null)
                throw new DormevelException(nameof(_response.Penalties));

            var fareRulePenaltyInfoNativeApiModel = ExtractPenaltyModel(penaltyType, nonFlag);

            TextContainer texts = null;

            // Only Cancellation and Change have text sets; any other type leaves texts null, so no
            // block is returned.
            if (penaltyType.HasFlag(PenaltyTypes.Cancellation))
                texts = CancellationTexts();
            else if (penaltyType.HasFlag(PenaltyTypes.Change))
                texts = DatesChangeTexts();

            if (fareRulePenaltyInfoNativeApiModel == null || texts == null)
                return null;

            var viewModel = new FareRulesGeneralViewModel();
            viewModel.TitleText = texts.TitleText;
            viewModel.TitleTextColor = _blackColor;

            // The chosen entry's own type decides the state: if it carries the non flag, the red
            // refusal texts and crossed icon are shown and pricing is skipped.
            if (fareRulePenaltyInfoNativeApiModel.PenaltyType.HasFlag(nonFlag))
                PutNonInfo(viewModel, texts.DesciptionNon, texts.ValueNon);
            else
            {
                // A priced entry with no penalty amounts gives no block.
                if (fareRulePenaltyInfoNativeApiModel.Penalties == null || fareRulePenaltyInfoNativeApiModel.Penalties.Count == 0)
                    return null;

                viewModel.IconName = "";

                var perPersonBestPriceNonRefundable = GroupByCurrency(fareRulePenaltyInfoNativeApiModel);
                // Takes the first pair the dictionary yields. If grouping found no amounts, the
                // default pair has the value zero, so the block shows as free.
                var lowestPrice = perPersonBestPriceNonRefundable.FirstOrDefault();

                // A zero price means free: the value text is green, and the free description is
                // used, which is empty for cancellation.
                if (lowestPrice.Value == decimal.Zero)
                {
                    viewModel.DescriptionText = texts.DescriptionFree;
                    viewModel.ValueText = texts.ValueFree;
                    viewModel.ValueTextColor = _greenColor;
                }
                else
                    PutFormattedPrice(viewModel, lowestPrice, texts.DescriptionFormat, texts.ValueFormat);
            }

            return viewModel;
        }

        private FareRulePenaltyInfoNativeApiModel ExtractPenaltyModel(PenaltyTypes penalty, PenaltyTypes nonFlag)
        {
            var resultList = _response.Penalties.Where(x => x.PenaltyType.HasFlag(penalty)).ToList();

            // Several matches where at least one is not per pricing unit go to GetWorst. Otherwise
            // the first match is used, or null when nothing matches; two PricingUnit matches, for
            // example, return the first.
            if (resultList.Any(x => x.PenaltyApplicability != Applicability.PricingUnit) && resultList.Count > 1)
                return GetWorst(resultList, nonFlag);
            else
                return resultList.FirstOrDefault();
        }

        private FareRulePenaltyInfoNativeApiModel GetWorst(IEnumerable<FareRulePenaltyInfoNativeApiModel> penalties, PenaltyTypes nonFlag)
        {
            // A non-flag entry is returned before any price is compared.
            var nonPenalty = penalties.FirstOrDefault(x => x.PenaltyType.HasFlag(nonFlag));
            return nonPenalty ?? GetWorstPenalty(penalties);
        }

        private FareRulePenaltyInfoNativeApiModel GetWorstPenalty(IEnumerable<FareRulePenaltyInfoNativeApiModel> penalties)
        {
            // Each tuple holds the entry, a currency and that currency's per-person amount from
            // GroupByCurrency.
            var resultList = new List<Tuple<FareRulePenaltyInfoNativeApiModel, string, decimal>>();

            foreach (var penalty in penalties)
            {
                var currencyDic = GroupByCurrency(penalty);

                foreach (var p in currencyDic)
                {
                    var info = Tuple.Create(penalty, p.Key, p.Value);
                    resultList.Add(info);
                }
            }

            // The comparison currency is the one in the first tuple. First throws
            // InvalidOperationException when no entry produced any amount.
            var currency = EnumerableExtensions.DistinctBy(resultList, x => x.Item2).Select(x => x.Item2).First();
            var filteredList = resultList.Where(x => x.Item2 == currency).ToList();

            // Example: entry A with USD 50 and entry B with USD 80 and EUR 70 are compared in USD;
            // the maximum is 80, so B is returned, and EUR amounts are ignored.
            var maximum = filteredList.Max(x => x.Item3);

            var result = filteredList.First(x => x.Item3 == maximum).Item1;

            return result;
        }

        private void PutNonInfo(FareRulesGeneralViewModel viewModel, string description, string valueText)
        {
            viewModel.IconName = _defaultIconName;
            viewModel.DescriptionText = description;
            viewModel.ValueText = valueText;
            viewModel.ValueTextColor = _redColor;
        }

        private void PutFormattedPrice(FareRulesGeneralViewModel viewModel, KeyValuePair<string, decimal> perPersonBest, string descriptionFormat, string valueFormat)
        {
            // The same money string fills placeholder {0} in both the description format and the
            // value format.
            var moneyString = Formatting.ToMoneyString(perPersonBest.Value, perPersonBest.Key, true, true);

            viewModel.DescriptionText = string.Format(descriptionFormat, moneyString);
            viewModel.ValueText = string.Format(valueFormat, moneyString);
            viewModel.ValueTextColor = _blueColor;
        }

        private Dictionary<string, decimal> GroupByCurrency(FareRulePenaltyInfoNativeApiModel penaltyModel)
        {
            if (penaltyModel.Penalties == null)
                return new Dictionary<string, decimal>();

            var penaltyListGrouped = penaltyModel.Penalties
                .SelectMany(x => x.Value)
                .GroupBy(x => x.Currency);

            var perPersonBest = new Dictionary<string, decimal>();

            // Total of all exchange accounting line amounts, or 0 when there are none; it is added
            // to each currency's figure whatever that currency is.
            var addition = _response?.PnrExchangeAccountingLines?.Sum(x => x.Amount) ?? 0;

            foreach (var group in penaltyListGrouped)
            {
                // Amounts are averaged per currency and the exchange total is added: USD amounts
                // 100 and 200 with lines of 10 and 5 give 150 + 15 = 165. Group keys are unique,
                // so Add never meets a duplicate.
                var perPersonBestPrice = group.Select(x => x.AmountValue).Sum() / group.Count() + addition;
                perPersonBest.Add(group.Key, perPersonBestPrice);
            }

            return perPersonBest;
        }

        private TextContainer CancellationTexts()
        {
            return new TextContainer
            {
                TitleText = AppStrings.Offer_FareRules_Cancellation_Title,
                DesciptionNon = AppStrings.Offer_FareRules_Cancellation_Description_NonRefundable,
                DescriptionFree = string.Empty,
                DescriptionFormat = AppStrings.Offer_FareRules_Cancellation_Description,
                ValueFree = AppStrings.Offer_FareRules_Value_Free,
                ValueFormat = AppStrings.Offer_FareRules_ValueFormat,
                ValueNon = AppStrings.Offer_FareRules_Cancellation_NonRefundable
            };
        }

        private TextContainer DatesChangeTexts()
        {
            return new TextContainer
            {
                TitleText = AppStrings.Offer_FareRules_DatesChange_Title,
                DesciptionNon = AppStrings.Offer_FareRules_DatesChange_Description_NonChangeable,
                DescriptionFree = AppStrings.Offer_FareRules_DatesChange_Description_Free,
                DescriptionFormat = AppStrings.Offer_FareRules_DatesChange_Description,
                ValueFree = AppStrings.Offer_FareRules_Value_Free,
                ValueFormat = AppStrings.Offer_FareRules_ValueFormat,
                ValueNon = AppStrings.Offer_FareRules_DatesChange_NonChangeable
            };
        }

        #endregion
    }
}
