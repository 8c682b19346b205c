/*
 * Checks how the short and long price predictions split their day amounts into past and forecast
 * and derive highs, lows and the overall range. Each day amount carries its date and the moment it
 * was judged against, and a day counts as today when it falls on the same date as that moment,
 * whatever the hour.
 */
using System;
using System.Linq;
using Core.BL.Data.Models.PricePredict.DTO;
using Xunit;

namespace Dormevel.Tests.Core
{
    /// <summary>The core's rules that the search results' price prediction rests on.</summary>
    public class SearchRulesTests
    {
        [Fact]
        public void A_prediction_counts_today_with_the_past_and_only_later_days_as_forecast()
        {
            // Now is set late in the evening so that a day amount at 01:00 of the same date tests
            // that today is matched by date, not by a span of hours.
            var now = new DateTime(2026, 5, 10, 23, 0, 0);
            // Day k is at 01:00 on the date k days from now, judged against now.
            DayAmount Day(int k, decimal amount) => new DayAmount(now.Date.AddDays(k).AddHours(1), now, amount);

            var week = new ShortPrediction { Amounts = new[] { Day(-2, 300), Day(-1, 280), Day(0, 310), Day(1, 290), Day(2, 330) }, RiseEffect = RiseEffects.Drop };
            // Past covers days -2, -1 and 0, so its high is 310 from today and its low 280;
            // forecast covers days 1 and 2, giving 330 and 290.
            Assert.Equal(310, week.PastHigh);
            Assert.Equal(280, week.PastLow);
            Assert.Equal(330, week.ForecastHigh);
            Assert.Equal(290, week.ForecastLow);
            // The range spans all five days: lowest 280 and highest 330.
            Assert.Equal(Tuple.Create(280m, 330m), week.MinMax);
            Assert.Equal(4, week.DaysCount);
            Assert.True(week.IsDrop && !week.IsRise && !week.IsRemains);
            Assert.True(Day(0, 1).IsToday); // 01:00 and 23:00 of one day
            Assert.True(Day(1, 1).IsForecast && Day(-1, 1).IsHistorical);

            // the long series runs through the current values, then the forecast
            var months = new LongPrediction { CurrentSeries = new[] { Day(-1, 100), Day(0, 120) }, Forecast = new[] { Day(3, 90) } };
            // AllSeries lists the current series first, then the forecast, in that order.
            Assert.Equal(new[] { 100m, 120m, 90m }, months.AllSeries.Select(d => d.Amount));
            // The forecast low is the one forecast value 90 and the past high is today's 120.
            Assert.Equal(90, months.ForecastLow);
            Assert.Equal(120, months.PastHigh);
        }
    }
}
