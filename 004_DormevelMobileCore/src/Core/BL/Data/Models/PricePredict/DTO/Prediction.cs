/*
 * Models short and long price predictions over DayAmount series and computes summary figures from
 * them. Each subclass supplies AllAmounts: the long one yields its current series and then its
 * forecast, and the short one returns its single array. The base class caches the amount and date
 * extremes on first read, and fills past and forecast highs and lows in one pass that sorts days
 * by how they relate to SystemDate. None of these caches is ever reset, so the series should be
 * complete before any summary property is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Utilities.Extensions;

namespace Core.BL.Data.Models.PricePredict.DTO
{
    public class LongPrediction : PredictionBase
    {
        public DayAmount[] CurrentSeries;
        public DayAmount[] Forecast;
        [JsonIgnore]
        protected override IEnumerable<DayAmount> AllAmounts
        {
            get
            {
                // CurrentSeries and Forecast must both be non-null when enumerated; current
                // entries come out before forecast entries.
                foreach (var amout in CurrentSeries)
                    yield return amout;
                foreach (var amout in Forecast)
                    yield return amout;
            }
        }
    }

    public abstract class PredictionBase
    {
        /// <summary>
        /// Each sentinel starts at the opposite extreme so the first amount seen replaces it; a
        /// bucket that gets no days keeps its sentinel, e.g. PastLow stays decimal.MaxValue when
        /// every day is a forecast.
        /// </summary>
        private decimal _pastHigh = decimal.MinValue, _pastLow = decimal.MaxValue, _forecastedHigh = decimal.MinValue, _forecastedLow = decimal.MaxValue;
        public byte Confidence;
        public RiseEffects RiseEffect;
        [JsonIgnore]
        public IEnumerable<DayAmount> AllSeries => AllAmounts;
        [JsonIgnore]
        protected abstract IEnumerable<DayAmount> AllAmounts { get; }

        [JsonIgnore]
        public float DaysCount => (MinMaxDates.Item2 - MinMaxDates.Item1).Days;

        [JsonIgnore]
        public Tuple<decimal, decimal> MinMax
        {
            get
            {
                // AllAmounts is enumerated on every read, before the cache is checked; an empty
                // series makes MinBy throw InvalidOperationException.
                var alls = AllAmounts.ToArray();
                // Item1 is the lowest Amount and Item2 the highest.
                return _minMax ?? (_minMax = new Tuple<decimal, decimal>(EnumerableExtensions.MinBy(alls, r => r.Amount).Amount, EnumerableExtensions.MaxBy(alls, r => r.Amount).Amount));
            }
        }
        private Tuple<decimal, decimal> _minMax;

        [JsonIgnore]
        public Tuple<DateTime, DateTime> MinMaxDates
        {
            get
            {
                var alls = AllAmounts.ToArray();
                return _minMaxDates ?? (_minMaxDates = new Tuple<DateTime, DateTime>(EnumerableExtensions.MinBy(alls, r => r.Day).Day, EnumerableExtensions.MaxBy(alls, r => r.Day).Day));
            }
        }
        private Tuple<DateTime, DateTime> _minMaxDates;

        [JsonIgnore]
        public decimal PastHigh
        {
            get
            {
                PrepareSummary();
                return _pastHigh;
            }
        }

        [JsonIgnore]
        public decimal PastLow
        {
            get
            {
                PrepareSummary();
                return _pastLow;
            }
        }

        [JsonIgnore]
        public decimal ForecastHigh
        {
            get
            {
                PrepareSummary();
                return _forecastedHigh;
            }
        }

        [JsonIgnore]
        public decimal ForecastLow
        {
            get
            {
                PrepareSummary();
                return _forecastedLow;
            }
        }

        private void PrepareSummary()
        {
            // A _forecastedHigh that has moved off MinValue marks the pass as done; if no day is a
            // forecast it stays MinValue and the pass runs again on each read, and Math.Max and
            // Math.Min give the same figures each time.
            if (_forecastedHigh != decimal.MinValue)
                return;

            foreach (var dayAmount in AllAmounts)
            {
                // Today counts as past, not forecast, so each day goes into exactly one bucket.
                if (dayAmount.IsHistorical || dayAmount.IsToday)
                {
                    _pastHigh = Math.Max(_pastHigh, dayAmount.Amount);
                    _pastLow = Math.Min(_pastLow, dayAmount.Amount);
                }
                if (dayAmount.IsForecast)
                {
                    _forecastedHigh = Math.Max(_forecastedHigh, dayAmount.Amount);
                    _forecastedLow = Math.Min(_forecastedLow, dayAmount.Amount);
                }
            }
        }

        [JsonIgnore]
        public bool IsDrop
        {
            get { return RiseEffect == RiseEffects.Drop; }
        }

        [JsonIgnore]
        public bool IsRemains
        {
            get { return RiseEffect == RiseEffects.Remains; }
        }

        [JsonIgnore]
        public bool IsRise
        {
            get { return RiseEffect == RiseEffects.Rise; }
        }
    }

    public class ShortPrediction : PredictionBase
    {
        public decimal RiseByAmount;
        public DayAmount[] Amounts;
        [JsonIgnore]
        protected override IEnumerable<DayAmount> AllAmounts
        {
            // A null Amounts array makes AllAmounts null, so the summary properties throw when
            // they enumerate it.
            get { return Amounts; }
        }
    }
}
