/*
 * Adds analytics helpers to the past-search list item: a UTM content tag chosen from the price
 * trend, a UTM term giving the item's age in hours or days, and a parameter set for the card-tap
 * event. Sort returns a past-search entity's effective posted date, preferring OffsetPosted when
 * it is later than DatePosted.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.DAL.Entities.Deals;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches
{
    public class MySearchItemViewModel : PastSearchItemViewModel
    {
        /// <summary>
        /// A public field that defaults to true.
        /// </summary>
        public bool InteractionEnabled = true;

        string GetUtmContentForPriceTrend()
        {
            // No trend gives the no-change tag. Otherwise the trend direction picks the raise or
            // drop tag.
            if (!IsAnyTrend) return GlobalConstants.UtmTags.PastSearchesFindDealPriceNoChange;

            return IsUpTrend
                ? GlobalConstants.UtmTags.PastSearchesFindDealPriceRaise
                : GlobalConstants.UtmTags.PastSearchesFindDealPriceDrop;
        }

        string GetUtmTermForPrice()
        {
            // Passing this means the item is itself an AirPastSearchEntity.
            var itemDateAdded = Sort(this);

            if (itemDateAdded == System.DateTime.MinValue) return string.Empty;

            var dateDiff = System.DateTime.UtcNow - itemDateAdded;
            // Age under 24 hours is shown in whole hours, otherwise in whole days. For example,
            // 5.9 hours gives "5h" and 30 hours gives "1d". A MinValue date gives an empty string.
            return dateDiff.TotalHours >= 24 ? $"{(int)dateDiff.TotalDays}d" : $"{(int)dateDiff.TotalHours}h";
        }
        
        /// <summary>
        /// Uses OffsetPosted only when it has a value later than DatePosted; otherwise DatePosted
        /// is returned.
        /// </summary>
        public static System.DateTime Sort(AirPastSearchEntity item)
        {
            if (item.OffsetPosted != null && item.OffsetPosted > item.DatePosted)
            {
                return item.OffsetPosted.Value;
            }

            return item.DatePosted;
        }

        /// <summary>
        /// Always adds three parameters: tracked yes or no, price trend up, down or none, and the
        /// price change.
        /// </summary>
        public Dictionary<string, string> TapAnalyticsParams()
        {
            var attributes = new Dictionary<string, string>();

            attributes.Add(GlobalConstants.AnalyticsEvents.MySearches.IsTrackedParam, IsTrackable ? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString() : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString());

            if (IsAnyTrend)
            {
                attributes.Add(GlobalConstants.AnalyticsEvents.PriceTrendParam, IsUpTrend ? GlobalConstants.AnalyticsEvents.price_trend.up.ToString() : GlobalConstants.AnalyticsEvents.price_trend.down.ToString());
            } else
            {
                attributes.Add(GlobalConstants.AnalyticsEvents.PriceTrendParam, GlobalConstants.AnalyticsEvents.price_trend.none.ToString());
            }

            // The long cast drops any fractional part, so 12.9 becomes "12".
            attributes.Add(GlobalConstants.AnalyticsEvents.PriceChangeParam, ((long)OffsetAmount).ToString());

            return attributes;
        }
    }
}
