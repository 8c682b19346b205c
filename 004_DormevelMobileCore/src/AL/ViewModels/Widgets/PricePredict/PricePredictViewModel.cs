/*
 * Backs a price prediction widget. Update stores a raw prediction response, and when it holds a
 * short or long series Init derives the visible graph, confidence text, advice type, advice color,
 * switcher labels and departure date. The chart reads the visible series sorted by day, and the
 * min and max labels are formatted once and cached. Confidence texts come from threshold-keyed
 * note patterns in the response, filled through the {{confidence}} and {{day}} placeholders. The
 * remaining methods build analytics parameters from the graph type, the advice and the results
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;
using Core.BL.Data.Models.PricePredict.DTO;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.PricePredict
{
	public class PricePredictViewModel : BaseScreenViewModel
	{
		/// <summary>
		/// Placeholders inside confidence note patterns, replaced by the percentage and by the
		/// forecast day written as full month name and day number.
		/// </summary>
		private const string ConfidenceString = "{{confidence}}";
		private const string ConfidenceDayString = "{{day}}";

		public string PredictAdviceLabel = AppStrings.PricePredict_PredictAdviceLabel;
		public string ShortPredictionLabel { get; private set; } = string.Empty;
		public string LongPredictionLabel { get; private set; } = string.Empty;
		public string PricePredictionAdviceColor { get; private set; } = GlobalConstants.Color.GreenPredictionChart;
		public string ForecastConfidenceText { get; private set; } = string.Empty;

		private ISearchWizard _searchWizard;

		internal PricePredictionNativeApiResponse _rawPredictionData;
		internal SearchResultsType SearchResultsType;
		public bool IsExpanded;
		public GraphTypes VisibleGraphType;

		private ISearchWizard SearchWizard => _searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());

		public ShortPrediction ShortPrediction => _rawPredictionData?.FlightDatePair?.Short;
		public LongPrediction LongPrediction => _rawPredictionData?.FlightDatePair?.Long;
		public PricePredictFareAdviceType AdviceType { get; private set; }
		public DateTime DepartureDate { get; private set; }

		public bool HasPrediction => ShortPrediction != null || LongPrediction != null;

		public bool ShowPredictionSwitcher => ShortPrediction != null && LongPrediction != null;
		public string PricePredictionAdviceText => _rawPredictionData?.Advices?.FareAdvice?.ToUpper() ?? string.Empty;
		public string PricePredictionAdviceTextLong => _rawPredictionData?.Advices?.FareDescription ?? string.Empty;

		private string _minPriceLabel;

		public string MinPriceLabel
		{
			get
			{
				// Computed from the visible series on first read and then kept; Update does not
				// clear it. The chart must have at least one point, because Min over an empty
				// sequence throws.
				if (_minPriceLabel == null)
				{
					var minInChart = GetChartData().Min(data => data.Amount);
					_minPriceLabel = minInChart.ToMoneyString("USD", true, true);
				}

				return _minPriceLabel;
			}
		}

		private string _maxPriceLabel;

		public string MaxPriceLabel
		{
			get
			{
				// Cached the same way as MinPriceLabel and subject to the same non-empty chart
				// requirement.
				if (_maxPriceLabel == null)
				{
					var maxInChart = GetChartData().Max(data => data.Amount);
					_maxPriceLabel = maxInChart.ToMoneyString("USD", true, true);
				}

				return _maxPriceLabel;
			}
		}

		public void Update(PricePredictionNativeApiResponse rawPredictionData)
		{
			// Init runs only when a series exists; otherwise derived values such as
			// VisibleGraphType keep whatever they held before.
			_rawPredictionData = rawPredictionData;

			if (HasPrediction)
				Init();
		}

		public DayAmount[] GetChartData()
		{
			IEnumerable<DayAmount> data;

			// Any graph type other than Long, UseInterval included, reads the short series. The
			// method returns null when the chosen series is missing.
			if (VisibleGraphType == GraphTypes.Long)
				data = LongPrediction?.AllSeries;
			else
				data = ShortPrediction?.AllSeries;

			return data?.OrderBy(d => d.Day).ToArray();
		}

		public bool TryUpdateConfidenceText(int pointIndex)
		{
			if (pointIndex < 0)
				return false;

			// Only the long graph supports per-point text. pointIndex indexes
			// LongPrediction.AllSeries in its stored order.
			if (VisibleGraphType == GraphTypes.Long)
			{
				if (LongPrediction == null || pointIndex >= LongPrediction.AllSeries.Count())
					return false;

				var amount = LongPrediction.AllSeries.ElementAt(pointIndex);

				// Only forecast points with a confidence up to 100 change the text; for any other
				// point the text is left unchanged and false is returned.
				if (amount != null && amount.IsForecast && amount.Confidence <= 100)
				{
					ForecastConfidenceText = GetLongPredictConfidenceText(amount);

					return true;
				}
			}

			return false;
		}

		public Dictionary<string, string> GetOpenParams()
		{
			Dictionary<string, string> analyticsParams = GetResultsTypeAnalytics();

			// Both values stay "none" when there is no prediction. A graph type other than Short
			// or Long also leaves the type as "none".
			var predictType = "none";
			var predictAdvice = "none";

			if (HasPrediction)
			{
				switch (VisibleGraphType)
				{
					case GraphTypes.Short:
						predictType = "short";
						break;
					case GraphTypes.Long:
						predictType = "long";
						break;
				}

				predictAdvice = GetPricePredictAdviseAnalytics();
			}

			analyticsParams.Add(GlobalConstants.AnalyticsEvents.FullResults.PricePredictTypeParam, predictType);
			analyticsParams.Add(GlobalConstants.AnalyticsEvents.FullResults.PricePredictAdviceParam, predictAdvice);

			return analyticsParams;
		}

		public Dictionary<string, string> GetResultsTypeAnalytics()
		{
			return new Dictionary<string, string>
			{
				{ GlobalConstants.AnalyticsEvents.FullResultsTypeKey, SearchResultsType.GetAnalyticsResultsType() }
			};
		}

		public string GetPricePredictAdviseAnalytics()
		{
			// Reads _rawPredictionData without a null check, so Update must have stored a response
			// first.
			if (_rawPredictionData.Advices == null)
				return GlobalConstants.AnalyticsEvents.price_predict_advise.none.ToString();

			// Numeric advice codes other than BuyNow and Wait fall to the default and report none.
			switch ((PricePredictFareAdviceType)_rawPredictionData.Advices.FareAdviceType)
			{
				case PricePredictFareAdviceType.BuyNow:
					return GlobalConstants.AnalyticsEvents.price_predict_advise.buy.ToString();
				case PricePredictFareAdviceType.Wait:
					return GlobalConstants.AnalyticsEvents.price_predict_advise.wait.ToString();
				default:
					return GlobalConstants.AnalyticsEvents.price_predict_advise.none.ToString();
			}
		}

		private void Init()
		{
			// The graph type is chosen first because GetConfidenceText depends on it.
			VisibleGraphType = GetGraphType();
			ForecastConfidenceText = GetConfidenceText();

			if (_rawPredictionData.Advices != null)
			{
				// An undefined advice code leaves AdviceType at its previous value, which is the
				// enum default on first use.
				if (Enum.IsDefined(typeof(PricePredictFareAdviceType), _rawPredictionData.Advices.FareAdviceType))
					AdviceType = (PricePredictFareAdviceType)_rawPredictionData.Advices.FareAdviceType;
			}

			// Only Wait turns red; BuyNow and every other value use the green chart color.
			PricePredictionAdviceColor = AdviceType == PricePredictFareAdviceType.Wait ? GlobalConstants.Color.Red : GlobalConstants.Color.GreenPredictionChart;

			// The labels are set only when both series exist, since they describe the two sides of
			// the switcher; otherwise they keep their earlier values.
			if (ShowPredictionSwitcher)
			{
				var shortForecastPeriod = GetForecastPeriod(ShortPrediction.AllSeries);
				var longForecastPeriod = GetForecastPeriod(LongPrediction.AllSeries);

				ShortPredictionLabel = GetPredictionForecastLabel(shortForecastPeriod);
				LongPredictionLabel = GetPredictionForecastLabel(longForecastPeriod);
			}

			// A missing departure date becomes DateTime.MinValue.
			DepartureDate = SearchWizard.GetDepartureDate() ?? DateTime.MinValue;
		}

		private GraphTypes GetGraphType()
		{
			// UseInterval means either series may be shown; short is preferred when both exist. A long
			// advice without a long series shows the short one.
			if (_rawPredictionData.FlightDatePair.AdviceBasedOn == GraphTypes.UseInterval
				|| _rawPredictionData.FlightDatePair.AdviceBasedOn == GraphTypes.Long && LongPrediction == null)
			{
				if (ShortPrediction != null)
					return GraphTypes.Short;

				if (LongPrediction != null)
					return GraphTypes.Long;
			}

			// Any other case returns AdviceBasedOn unchanged, and so does UseInterval when both
			// series are null.
			return _rawPredictionData.FlightDatePair.AdviceBasedOn;
		}

		// Get timespan between min & max days in the forecast part of series.
		private TimeSpan GetForecastPeriod(IEnumerable<DayAmount> series)
		{
			if (series == null || series.Count() == 0)
				return TimeSpan.Zero;

			// Takes the first and last forecast points in series order, so the result depends on
			// the series being ordered by day. Example: forecast points on day 1 and day 15 give
			// 14 days.
			var forecastStart = series.FirstOrDefault(s => s.IsForecast);
			var forecastEnd = series.LastOrDefault(s => s.IsForecast);

			if (forecastStart == null || forecastEnd == null)
				return TimeSpan.Zero;

			return forecastEnd.Day - forecastStart.Day;
		}

		private string GetPredictionForecastLabel(TimeSpan forecastPeriod)
		{
			if (forecastPeriod == TimeSpan.Zero)
				return string.Empty;

			// Example: 95 days gives 95 / 30 = 3.17, floored to 3 months. Exactly 30 days stays in
			// the days branch as 30 days. A period under one day fills the format with empty
			// strings.
			if (forecastPeriod.TotalDays > 30)
			{
				var months = (int)Math.Floor(forecastPeriod.TotalDays / 30);

				return string.Format(AppStrings.PricePredict_Switcher_ForecastLabel,
				                     months,
				                     AppStrings.PricePredict_Switcher_ForecastMonthWord,
				                     months.GetPluralEnding());
			}
			else if (forecastPeriod.TotalDays >= 1)
			{
				var days = (int)Math.Floor(forecastPeriod.TotalDays);

				return string.Format(AppStrings.PricePredict_Switcher_ForecastLabel,
				                     days,
				                     AppStrings.PricePredict_Switcher_ForecastDayWord,
				                     days.GetPluralEnding());
			}

			return string.Format(AppStrings.PricePredict_Switcher_ForecastLabel, string.Empty, string.Empty, string.Empty);
		}

		private string GetConfidenceText()
		{
			switch (VisibleGraphType)
			{
				case GraphTypes.Short:
					return GetShortPredictConfidenceText();

				case GraphTypes.Long:
					// Picks the first forecast point whose confidence equals the long prediction's
					// overall confidence; if none matches, the text is empty.
					var confidenceDay = LongPrediction.AllSeries.FirstOrDefault(c => c.IsForecast && (c.Confidence == LongPrediction.Confidence));
					return GetLongPredictConfidenceText(confidenceDay);

				default:
					return string.Empty;
			}
		}

		private string GetShortPredictConfidenceText()
		{
			// The short text has no day, so only {{confidence}} is replaced; for example, 72
			// becomes "72%".
			if (ShortPrediction.Confidence <= 0)
				return string.Empty;

			var advicesConfidenceTextPattern = GetConfidenceTextPattern(ShortPrediction.Confidence);

			if (string.IsNullOrEmpty(advicesConfidenceTextPattern))
				return string.Empty;
			
			return advicesConfidenceTextPattern.Replace(ConfidenceString, $"{ShortPrediction.Confidence}%");
		}

		private string GetLongPredictConfidenceText(DayAmount confidenceDay)
		{
			// A missing point, or a confidence outside 1 to 100, yields empty text.
			if (confidenceDay == null || confidenceDay.Confidence <= 0 || confidenceDay.Confidence > 100)
				return string.Empty;

			var advicesConfidenceTextPattern = GetConfidenceTextPattern(confidenceDay.Confidence);

			if (string.IsNullOrEmpty(advicesConfidenceTextPattern))
				return string.Empty;

			// The month name follows the current culture's date formatting.
			advicesConfidenceTextPattern = advicesConfidenceTextPattern.Replace(ConfidenceDayString, confidenceDay.Day.ToString("MMMM d"))
				                                                            .Replace(ConfidenceString, $"{confidenceDay.Confidence}%");

			return advicesConfidenceTextPattern;
		}

		private string GetConfidenceTextPattern(byte confidenceValue)
		{
			if (_rawPredictionData?.Advices?.ConfidenceNotes == null || _rawPredictionData?.Advices?.ConfidenceNotes.Count == 0)
				return string.Empty;

			string advicesConfidenceTextPattern = string.Empty;

			// Notes are walked in ascending key order and the last key not above the value wins,
			// so the keys act as lower thresholds. With keys 0, 50 and 80, a confidence of 65
			// picks the 50 note. Below the smallest key the pattern stays empty.
			foreach (var confidenceNote in _rawPredictionData.Advices.ConfidenceNotes.OrderBy(kv => kv.Key))
			{
				if (confidenceValue >= confidenceNote.Key)
					advicesConfidenceTextPattern = confidenceNote.Value;
			}

			return advicesConfidenceTextPattern;
		}
	}
}
