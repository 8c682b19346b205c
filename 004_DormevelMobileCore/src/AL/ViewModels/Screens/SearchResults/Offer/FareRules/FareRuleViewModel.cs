/*
 * Presents one fare rule: a title looked up in resources by rule type, and a description built
 * from the rule text. Both values are computed on first read and cached in fields, where null
 * means not yet computed.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules
{
    public class FareRuleViewModel
    {
        private FareRuleDispNativeApiModel _response;
        private AccountingLineNativeApiModel[] _pnrExchangeAccountingLines;

        private string _titleText;
        private string _descriptionText;

        public string TitleText => GetTitleText();

        public string DescriptionText => GetDescriptionText();

        public FareRuleViewModel(FareRuleDispNativeApiModel response, AccountingLineNativeApiModel[] pnrExchangeAccountingLines)
        {
            _response = response;
            _pnrExchangeAccountingLines = pnrExchangeAccountingLines;
        }

        private string GetTitleText()
        {
            if (_titleText == null)
            {
                // The resource key is built from the RuleType name, so each rule type needs a
                // matching ATPCOCommon_Category_Types_ entry.
                _titleText = _response == null
                    ? string.Empty
                    : AppStrings.ResourceManager.GetString($"ATPCOCommon_Category_Types_{_response.RuleType}");
            }

            return _titleText;
        }

        private string GetDescriptionText()
        {
            if (_descriptionText == null)
            {
                // Text entries are separated by a blank line.
                _descriptionText = _response?.Text == null
                    ? string.Empty
                    : string.Join($"{Environment.NewLine}{Environment.NewLine}", _response.Text);

                PutPenaltiesTextIfNeeded();
            }

            return _descriptionText;
        }

        private void PutPenaltiesTextIfNeeded()
        {
            // The penalty block is added only for Penalties rules that have at least one exchange
            // accounting line.
            if (_response == null || _response.RuleType != Types.Penalties)
            {
                return;
            }

            if (_pnrExchangeAccountingLines == null || _pnrExchangeAccountingLines.Length == 0)
            {
                return;
            }

            // Amounts are summed over all lines and shown in the first line's currency. For
            // example, lines of 50 and 25 give 75, and the formatted block is placed before the
            // rule text.
            var amount = _pnrExchangeAccountingLines.Sum(x => x.Amount);
            var newLines = Environment.NewLine + Environment.NewLine;

            _descriptionText = string.Format(
                AppStrings.Offer_FareRules_PenaltiesBlock_Part,
                amount.ToMoneyString(_pnrExchangeAccountingLines.First().Currency, false, true),
                newLines,
                newLines) + _descriptionText;
        }
    }
}
