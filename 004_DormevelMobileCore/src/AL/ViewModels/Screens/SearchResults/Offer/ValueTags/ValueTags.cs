/*
 * Builds the view model for the single value tag shown on an offer's details. The factory at the
 * bottom picks the first tag whose original key passes IsTag and chooses a class from that key.
 * The base class turns the tag's key and integer value into a title, a full description and a
 * tooltip. The sale and fare-drop subclasses also read the offer's price breakdown from the
 * translator and convert its total to the user's currency. They then treat the tag value as a
 * discount percentage to derive an earlier price or a saved amount.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Tooltips.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Converters;
using Dormevel.Mobile.Core.Utils.Extentions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags
{
    public class BaseOfferDetailsValueTag : IOfferValueTag
    {
        public BaseOfferDetailsValueTag(OfferDetailsTranslator offerDetailsTranslator, ItineraryTag<int?> tag, bool isAlternativeDates)
        {
            _detailsViewModel = offerDetailsTranslator;
            TagType = tag.Key.GetTagKey();
            _tagValue = tag.Value;
            IsAlternativeDates = isAlternativeDates;
            // GetValueTagDescription works on a dictionary, so the single key and value pair is
            // wrapped in a one-entry dictionary to be described.
            var tagDescriptionSource = new Dictionary<string, int?> { { tag.Key, tag.Value } };
            TagFullDescriptionText = tagDescriptionSource.GetValueTagDescription();
            // The tooltip title reads TagType and _tagValue through _tagTitle, so both must be
            // assigned before this line.
            Tooltip = new TextLinesToolTipViewModel { TitleText = _tagTitle, DescriptionDetails = TagFullDescriptionText };
        }

        public ItineraryTagKey TagType { get; }
        protected OfferDetailsTranslator _detailsViewModel;
        protected int? _tagValue;
        /// <summary>
        /// The localized title template is formatted with the tag value, and a null value formats
        /// as an empty string.
        /// </summary>
        protected string _tagTitle => String.Format(TagType.GetValueTagTitle(), _tagValue);

        public virtual string TagTitle => _tagTitle.ToUpper();

        public string TagFullDescriptionText { get; }

        public TextLinesToolTipViewModel Tooltip { get; protected set; }

        public bool IsAlternativeDates { get; protected set; }
    }


    public class SaleOfferDetailsValueTag : BaseOfferDetailsValueTag
    {
        public string PriceWasLabelTitle => AppStrings.Flight_details_value_tag_sale_was;
        public string PriceWasValueTitle => _previousPrice.ToMoneyString(_currency);
        public string PriceCurrentValueTitle => _currentPrice.ToMoneyString(_currency);

        public SaleOfferDetailsValueTag(OfferDetailsTranslator offerDetailsTranslator, ItineraryTag<int?> tag, bool isAlternativeDates) : base(offerDetailsTranslator, tag, isAlternativeDates)
        {
            InitPriceValues();
        }

        private decimal _previousPrice;
        private decimal _currentPrice;
        private string _currency;

        private void InitPriceValues()
        {
            // A missing value or a value of 0 means no discount to show, and 100 would make the
            // divisor in the formula zero. In these cases the price fields keep their defaults: 0
            // amounts and a null currency.
            if (_tagValue == null || _tagValue == 0 || _tagValue == 100)
            {
                return;
            }

            var pricebreakdown = _detailsViewModel?.GetPricebreakdown();

            if (pricebreakdown == null)
            {
                return;
            }

            // The earlier price is derived from the converted amount, so both prices come out in
            // the user's currency.
            var currentPriceInUserCurrency = CurrencyConverter.ToUserCurrency(new AmountModel(pricebreakdown.CurrencyISOCode, pricebreakdown.TotalAmount));

            // calculate with formula
            //  WAS =  ROUND( TODAYS_PRICE / ( 100 - DISCOUNT% ) * 100, 0 )
            var previousPrice = Math.Round(currentPriceInUserCurrency.AmountValue / (100 - (decimal)_tagValue.Value) * (decimal)100, 0);

            // Example: a converted price of 80 with a 20% tag gives 80 / (100 - 20) * 100 = 100 as
            // the earlier price. Math.Round with 0 digits rounds a midpoint to the even neighbour.
            _currentPrice = currentPriceInUserCurrency.AmountValue;
            _previousPrice = previousPrice;
            _currency = currentPriceInUserCurrency.Currency;
        }
    }

    public class SaveMoneyOfferDetailsValueTag : BaseOfferDetailsValueTag
    {
        public string TagShortDescription = string.Empty;
        /// <summary>
        /// Replaces the base's upper-cased title with a localized template that is filled with the
        /// saved amount as money.
        /// </summary>
        public override string TagTitle => string.Format(AppStrings.SearchResult_Drop_SaveAmountTag, _dropAmount.ToMoneyString(_currency));

        public SaveMoneyOfferDetailsValueTag(OfferDetailsTranslator offerDetailsTranslator, ItineraryTag<int?> tag, bool isAlternativeDates) : base(offerDetailsTranslator, tag, isAlternativeDates)
        {
            InitPriceValues();
        }

        private decimal _dropAmount;
        private string _currency;

        private void InitPriceValues()
        {
            if (_tagValue == null || _tagValue == 0 || _tagValue == 100)
            {
                return;
            }

            var pricebreakdown = _detailsViewModel?.GetPricebreakdown();

            if (pricebreakdown == null)
            {
                return;
            }

            var currentPriceInUserCurrency = CurrencyConverter.ToUserCurrency(new AmountModel(pricebreakdown.CurrencyISOCode, pricebreakdown.TotalAmount));

            var dropAmount = Math.Round(currentPriceInUserCurrency.AmountValue / (100 - (decimal)_tagValue.Value) * (decimal)_tagValue.Value, 0);

            _dropAmount = dropAmount;
            // Example: a converted price of 80 with a 20% tag gives 80 / 80 * 20 = 20 saved,
            // rounded to whole units.
            _currency = currentPriceInUserCurrency.Currency;
        }
    }

    public static class ValueTagViewModelBuilder
    {
        /// <summary>
        /// Returns null when the list is null or no tag passes IsTag. Only the first matching tag
        /// is used.
        /// </summary>
        public static IOfferValueTag Create(this List<ItineraryTag<int?>> tags, OfferDetailsTranslator offerDetailsTranslator, bool isAlternativeDates)
        {
            // All value tags consist of the single key

            ItineraryTag<int?> itineraryTag = tags?.FirstOrDefault(t => t.OrigKey.IsTag());

            if (itineraryTag == null)
            {
                return null;
            }

            // SaleItem and GreatValue get price comparison fields, and FareDrop gets a saved
            // amount. The weekly and monthly deals, like any other key, fall back to the plain
            // base tag.
            switch (itineraryTag.OrigKey)
            {
                case ItineraryTagKeyNativeApiModel.SaleItem:
                case ItineraryTagKeyNativeApiModel.GreatValue:
                    return new SaleOfferDetailsValueTag(offerDetailsTranslator, itineraryTag, isAlternativeDates);
                case ItineraryTagKeyNativeApiModel.FareDrop:
                    return new SaveMoneyOfferDetailsValueTag(offerDetailsTranslator, itineraryTag, isAlternativeDates);
                case ItineraryTagKeyNativeApiModel.AwesomeDealOfWeek:
                case ItineraryTagKeyNativeApiModel.AwesomeDealOfMonth:
                    return new BaseOfferDetailsValueTag(offerDetailsTranslator, itineraryTag, isAlternativeDates);

                default:
                    return new BaseOfferDetailsValueTag(offerDetailsTranslator, itineraryTag, isAlternativeDates);
            }
        }
    }
}
