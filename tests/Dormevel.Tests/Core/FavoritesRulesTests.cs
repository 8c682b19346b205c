/*
 * Checks how a fare feed item view model turns its kind and its current and previous amounts into
 * a description, a trend flag, a trend color and the analytics parameters it reports on tap. Each
 * case builds an item through Item and reads the card type through CardType, then compares against
 * the app's string and color constants. A price-changed item is a rise only when the current
 * amount is above the previous one, so equal amounts fall to the drop texts; a prediction item
 * shows no trend and shows its advice only once advice is set.
 */
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.Resources;
using Core.BL.Data.Models.PricePredict.DTO;
using Xunit;

namespace Dormevel.Tests.Core
{
    /// <summary>The rules of the fare feed's items: their kind, trend and what they report when tapped.</summary>
    public class FavoritesRulesTests
    {
        /// <summary>
        /// Every item is built in USD so only the kind and the two amounts vary between cases.
        /// </summary>
        static FeedItemViewModel Item(AirFareFeedType kind, decimal now, decimal before) =>
            new FeedItemViewModel { ItemType = kind, AmountCurrent = now, AmountPrevious = before, FeedItemCurrency = "USD" };

        /// <summary>
        /// Reads the card type from the tap parameters, the same dictionary the price change is
        /// read from below.
        /// </summary>
        static string CardType(FeedItemViewModel item) => item.TapAnalyticsParams()[GlobalConstants.AnalyticsEvents.Feed.FeedCardTypeParam];

        [Fact]
        public void A_feed_item_is_a_prediction_a_rise_or_a_drop_and_an_unchanged_price_counts_as_a_drop()
        {
            var rise = Item(AirFareFeedType.PriceChanged, 120, 100);
            Assert.Equal(AppStrings.FeedItem_PriceRiseForSearchDescription, rise.ItemTypeDescriptionText);
            Assert.True(rise.IsFeedPriceAnyTrend);
            Assert.Equal(GlobalConstants.Color.Red, rise.FeedPriceTrendColor);
            Assert.Equal("search_price_rise", CardType(rise));
            // The reported change is current minus previous: 120 - 100 gives "20".
            Assert.Equal("20", rise.TapAnalyticsParams()[GlobalConstants.AnalyticsEvents.PriceChangeParam]);

            var drop = Item(AirFareFeedType.PriceChanged, 95.25m, 120);
            Assert.Equal(AppStrings.FeedItem_PriceDropForSearchDescription, drop.ItemTypeDescriptionText);
            Assert.Equal(GlobalConstants.Color.Green, drop.FeedPriceTrendColor);
            Assert.Equal("search_price_drop", CardType(drop));
            // 95.25 - 120 is -24.75; the reported "-24" shows the fraction is cut toward zero, not
            // rounded to -25.
            Assert.Equal("-24", drop.TapAnalyticsParams()[GlobalConstants.AnalyticsEvents.PriceChangeParam]); // the fraction is dropped

            var same = Item(AirFareFeedType.PriceChanged, 100, 100);
            // Equal amounts report no trend yet still take the drop description and drop card
            // type.
            Assert.False(same.IsFeedPriceAnyTrend);
            Assert.Equal(AppStrings.FeedItem_PriceDropForSearchDescription, same.ItemTypeDescriptionText);
            Assert.Equal("search_price_drop", CardType(same));

            // A prediction has a rising pair of amounts here, yet still reports no price trend.
            var prediction = Item(AirFareFeedType.PricePrediction, 120, 100);
            Assert.Equal(AppStrings.FeedItem_PricePredictStablePriceDescriptionVarinat1, prediction.ItemTypeDescriptionText);
            Assert.False(prediction.IsFeedPriceAnyTrend);
            Assert.Equal("search_new_price_predict", CardType(prediction));
            // The advice panel stays hidden until advice text and its type are set; Wait advice is
            // colored red.
            Assert.False(prediction.ShowPricePredict);
            prediction.PredictAdvice = "Wait";
            prediction.AdviceType = PricePredictFareAdviceType.Wait;
            Assert.True(prediction.ShowPricePredict);
            Assert.Equal(GlobalConstants.Color.Red, prediction.PredictAdviceTextColor);

            // An undefined kind yields empty description and card type, and with both amounts zero
            // its price text reads "Price unknown".
            var unknown = Item(AirFareFeedType.UNDEFINED, 0, 0);
            Assert.Equal(string.Empty, unknown.ItemTypeDescriptionText);
            Assert.Equal(string.Empty, CardType(unknown));
            Assert.Equal("Price unknown", unknown.FeedPriceFormattedText);
        }
    }
}
