/*
 * Presents one feed card about a past flight search. It holds the posted date, the current and
 * previous fare, the currency, the card type and the price-prediction advice. From these it
 * derives the trend flags, colours, formatted texts and description shown on the card. The
 * difference AmountCurrent minus AmountPrevious drives the trend, colour, description and
 * analytics values, so all of them change together when either amount changes. TapAnalyticsParams
 * gathers the card type, prediction visibility, advice, trend and whole-number price change into
 * one dictionary for a tap event.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Feed;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;
using Core.BL.Data.Models.PricePredict.DTO;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed
{
    public class FeedItemViewModel : PastSearchItemViewModel, IFeedExternalData, IViewDateContaining
    {
        public DateTime FeedDatePosted { get; set; }
        public decimal AmountCurrent { get; set; }
        public decimal AmountPrevious { get; set; }
        public string FeedItemCurrency { get; set; }
        public AirFareFeedType ItemType { get; set; }
        public string PredictAdvice { get; set; }
        public PricePredictFareAdviceType AdviceType { get; set; }
        public DateTime FeedViewDateUtc { get; set; }
        public long FeedEntityId { get; set; }

        protected override bool IsIndentForNewItemNeeded => false;

        /// <summary>
        /// A FeedViewDateUtc left at default(DateTime) means the item has never been viewed; any
        /// other value counts as viewed.
        /// </summary>
        public bool IsFeedItemViewed => FeedViewDateUtc != default;
        public bool ShowPricePredict => !string.IsNullOrEmpty(PredictAdvice);
        /// <summary>
        /// The difference must be strictly greater than zero. Equal amounts are not an up trend, so
        /// they get the green colour, the price-drop description and the drop card type. Example:
        /// 120 current and 100 previous gives 20, which is an up trend.
        /// </summary>
        public bool IsFeedPriceUpTrend => AmountCurrent - AmountPrevious > 0;
        /// <summary>
        /// Only PriceChanged cards with a non-zero difference have a trend; other card types never
        /// do, even when their amounts differ.
        /// </summary>
        public bool IsFeedPriceAnyTrend => ItemType == AirFareFeedType.PriceChanged && (AmountCurrent - AmountPrevious != 0);
        public string FeedPriceTrendColor => IsFeedPriceUpTrend ? GlobalConstants.Color.Red : GlobalConstants.Color.Green;
        /// <summary>
        /// Uses the absolute value, so direction shows only through the colour and description.
        /// Example: 80 current and 100 previous displays 20.
        /// </summary>
        public string FeedTrendFormattedText => Math.Abs(AmountCurrent - AmountPrevious).ToMoneyString(FeedItemCurrency, true, true);
        /// <summary>
        /// A zero current amount is shown as an unknown price rather than as a free fare.
        /// </summary>
        public string FeedPriceFormattedText => AmountCurrent == default ? "Price unknown" : "from " + AmountCurrent.ToMoneyString(FeedItemCurrency, true, true);
        public string ItemTypeDescriptionText => GetItemDescriptionText();

        public bool InteractionEnabled { get; set; }

        public string FeedDatePostedFormatted => FeedDatePosted.GetFormattedSpan();

        /// <summary>
        /// Only Wait advice is red; BuyNow and any other advice value fall back to green.
        /// </summary>
        public string PredictAdviceTextColor => AdviceType == PricePredictFareAdviceType.Wait ? GlobalConstants.Color.Red : GlobalConstants.Color.Green;
        public string PricePredictStaticText => AppStrings.PricePredictAdvice_StaticText;

        public FeedItemViewModel()
        {
            InteractionEnabled = true;
        }

        public Dictionary<string, string> TapAnalyticsParams()
        {
            var analyticsParams = new Dictionary<string, string>();
            analyticsParams.Add(GlobalConstants.AnalyticsEvents.Feed.FeedCardTypeParam, FeedCardTypeAnalytics());
            analyticsParams.Add(GlobalConstants.AnalyticsEvents.PricePredictShownParam, ShowPricePredict ? "yes" : "no");
            analyticsParams.Add(GlobalConstants.AnalyticsEvents.PricePredictAdviseParam, GetPricePredictAdviseAnalytics());
            analyticsParams.Add(GlobalConstants.AnalyticsEvents.PriceTrendParam, GetPriceTrendAnalytics());
            // The cast to long truncates toward zero and keeps the sign. Example: 87.60 minus 100
            // is -12.40, which is sent as "-12".
            analyticsParams.Add(GlobalConstants.AnalyticsEvents.PriceChangeParam, ((long)(AmountCurrent - AmountPrevious)).ToString());
            return analyticsParams;
        }

        /// <summary>
        /// PricePrediction cards get a fixed stable-price text, PriceChanged cards get rise or drop
        /// text chosen by IsFeedPriceUpTrend, and any other type gets an empty string.
        /// </summary>
        private string GetItemDescriptionText()
        {
            if (ItemType == AirFareFeedType.PricePrediction)
            {
                return AppStrings.FeedItem_PricePredictStablePriceDescriptionVarinat1;
            }

            if (ItemType == AirFareFeedType.PriceChanged)
            {
                if (IsFeedPriceUpTrend)
                {
                    return AppStrings.FeedItem_PriceRiseForSearchDescription;
                }
                else
                {
                    return AppStrings.FeedItem_PriceDropForSearchDescription;
                }
            }

            return string.Empty;
        }

        private string FeedCardTypeAnalytics()
        {
            // UNDEFINED cards report an empty card type. Every other type except PricePrediction,
            // not only PriceChanged, is reported as a rise or a drop by the sign of the
            // difference, and no change counts as a drop.
            if (ItemType == AirFareFeedType.UNDEFINED)
                return string.Empty;
            if (ItemType == AirFareFeedType.PricePrediction)
            {
                return GlobalConstants.AnalyticsEvents.Feed.feed_card_type.search_new_price_predict.ToString();
            }
            else
            {
                if (IsFeedPriceUpTrend)
                {
                    return GlobalConstants.AnalyticsEvents.Feed.feed_card_type.search_price_rise.ToString();
                }
                else
                {
                    return GlobalConstants.AnalyticsEvents.Feed.feed_card_type.search_price_drop.ToString();
                }
            }
        }

        private string GetPricePredictAdviseAnalytics()
        {
            // Any advice value other than BuyNow and Wait, including an unset one, is reported as
            // none.
            switch (AdviceType)
            {
                case PricePredictFareAdviceType.BuyNow:
                    return GlobalConstants.AnalyticsEvents.price_predict_advise.buy.ToString();
                case PricePredictFareAdviceType.Wait:
                    return GlobalConstants.AnalyticsEvents.price_predict_advise.wait.ToString();
                default:
                    return GlobalConstants.AnalyticsEvents.price_predict_advise.none.ToString();
            }
        }

        private string GetPriceTrendAnalytics()
        {
            // Reports none when there is no trend; otherwise the direction decides between up and
            // down.
            if (IsAnyTrend)
            {
                if (IsUpTrend)
                {
                    return GlobalConstants.AnalyticsEvents.price_trend.up.ToString();
                }
                else
                {
                    return GlobalConstants.AnalyticsEvents.price_trend.down.ToString();
                }
            }
            else
            {
                return GlobalConstants.AnalyticsEvents.price_trend.none.ToString();
            }
        }
    }
}
