/*
 * Builds an OxyPlot chart of prices over time. Historical prices are drawn as a filled blue area
 * and forecast prices as a light blue line, with a vertical marker on today, four horizontal grid
 * lines, and dot-and-text annotations for the minimum, maximum, advised buy day and tapped points.
 * The constructor loads the view model's chart data once into fields: today, the first and last
 * days, the historical and forecast point lists, their extremes and an optional wait-advice point.
 * Every axis, series and annotation override reads those fields, and vertical text offsets go
 * through GetOffsetByYScale. A tap on a series records the nearest point and its neighbours, then
 * rebuilds the annotations around that selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.PricePredict;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Utils.Extentions;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using Core.BL.Data.Models.PricePredict.DTO;

namespace Dormevel.Mobile.Droid.AL.ChartBuilder.PricePredict
{
    public class FullPricePredictionChart : ChartModelBuilder
    {
        #region - - - - - - Fields - - - - - -

        /// <summary>
        /// Number of GetOffsetByYScale units added below the lowest price on both value axes and,
        /// doubled, above the highest price. It also sets the bottom of the today marker and the
        /// grid base.
        /// </summary>
        private readonly double verticalPlotExtraSpace = 5.5;
        private PricePredictViewModel _viewModel;
        private IEventAggregator _eventHub;

        /// <summary>
        /// Resolved from the IoC container on first use, which is only when a forecast confidence
        /// change is published.
        /// </summary>
        private IEventAggregator EventHub => _eventHub ??= App.IoCContainer.Resolve<IEventAggregator>();
        /// <summary>
        /// True when the view model shows the Short graph type. It switches the time padding from 7
        /// or 14 days to 1 or 2 days and switches axis labels from weekly dates to weekday names.
        /// </summary>
        private bool _isShort;

        private ChartDayAmount _todayAmount;

        private ChartDayAmount _minHistoricalAmount;
        private ChartDayAmount _maxHistoricalAmount;

        private ChartDayAmount _minPredictAmount;
        private ChartDayAmount _maxPredictAmount;
        /// <summary>
        /// Stays null unless the view model's advice type is Wait and an adviced day exists.
        /// AddStaticAnnotations checks for null before drawing the buy marker.
        /// </summary>
        private ChartDayAmount _waitAdviceAmount;

        private List<ChartDayAmount> _historicalPoints = new List<ChartDayAmount>();
        private List<ChartDayAmount> _predictPoints = new List<ChartDayAmount>();

        /// <summary>
        /// The extremes span historical and forecast data together, so every vertical offset scales
        /// with the full visible price range.
        /// </summary>
        private double minimumAmount => Math.Min(_minHistoricalAmount.Amount, _minPredictAmount.Amount);
        private double maximumAmount => Math.Max(_maxHistoricalAmount.Amount, _maxPredictAmount.Amount);

        private DateTime _firstChartDay;
        private DateTime _lastChartDay;

        private OxyColor? _adviceColor;
        /// <summary>
        /// Parsed from the view model's color string once, then cached for the today dot, today
        /// texts and today marker line.
        /// </summary>
        private OxyColor? AdviceColor => _adviceColor ??= OxyColor.Parse(_viewModel.PricePredictionAdviceColor);

        private OxyColor? _blueColor;
        private OxyColor? BlueColor => _blueColor ??= OxyColor.Parse("#3DAADF");

        private OxyColor? _lightBlueColor;
        private OxyColor? LightBlueColor => _lightBlueColor ??= OxyColor.Parse("#C5E5F5");

        /// <summary>
        /// Holds the last tapped point and its neighbours. AddMinMaxPoint and AddAdvicedPoint read
        /// it to drop labels next to the selection.
        /// </summary>
        private CurrentlySelectedPoint _selectedPoint;

        /// <summary>
        /// Kept so SetSelectedDataPoint can tell whether a tap came from the forecast line rather
        /// than the historical area.
        /// </summary>
        private LineSeries _predictionSeries;
        
        private enum FontWeight
        {
            Regular = 0, 
            Bold = 1
        }
        
        /// <summary>
        /// Left and right stay null when the tapped point is the first or last point of its series.
        /// </summary>
        private class CurrentlySelectedPoint
        {
            public DataPoint? LeftPoint;
            public DataPoint? SelectedPoint;
            public DataPoint? RightPoint;
        }

        #endregion

        #region - - - - - - Ctor - - - - - -

        public FullPricePredictionChart(PricePredictViewModel viewModel)
        {
            _viewModel = viewModel;
            // All chart fields are filled here, before any builder override runs, because every
            // axis and series method depends on them.
            InitPlotData();

            _selectedPoint = new CurrentlySelectedPoint();
        }


        #endregion

        #region - - - - - - BuilderImplementation - - - - - -

        public override PlotModel CreateChartModel()
        {
            // Horizontal padding of 24 on each side, no vertical padding, and a transparent
            // border, so only the axes and series frame the plot.
            PlotModel model = new PlotModel()
            {
                Background = OxyColor.Parse("#F3F4F6"),
                PlotAreaBorderColor = OxyColors.Transparent,
                Padding = new OxyThickness(24, 0, 24, 0)
            };

            return model;
        }

        public override void AddAxes(ElementCollection<Axis> axes)
        {
            // Both value axes get the same minimum and maximum, so the dashed right-hand axis
            // spans exactly the same height as the hidden left-hand price axis.
            axes.Add(GetTimeLineAxis());
            axes.Add(GetAmountAxis());
            axes.Add(GetDepartureLineAxis());
        }

        /// <summary>
        /// Visible range runs from 14 days (short view: 2) before today to 7 days (1) after the
        /// last day. Panning can reach back to 7 days (1) before the first day. Example, long view
        /// with first day 0, today 30 and last day 60: initial view is 16 to 67 and the pan limit
        /// is -7 to 67.
        /// </summary>
        private LinearAxis GetTimeLineAxis()
        {
            var timeLineAxis = new DateTimeAxis()
            {
                Position = AxisPosition.Bottom,
                AxislineStyle = LineStyle.Solid,
                AxislineColor = OxyColors.Gray,
                TicklineColor = OxyColors.Gray,
                TickStyle = TickStyle.Outside,
                MinorTicklineColor = OxyColors.Transparent,
                AxislineThickness = 2,
                IsZoomEnabled = false,
                Minimum = DateTimeAxis.ToDouble(_todayAmount.Day.AddDays(_isShort ? -2 : -14)),
                Maximum = DateTimeAxis.ToDouble(_lastChartDay.AddDays(_isShort ? 1 : 7)),
                AbsoluteMinimum = DateTimeAxis.ToDouble(_firstChartDay.AddDays(_isShort ? -1 : -7)),
                AbsoluteMaximum = DateTimeAxis.ToDouble(_lastChartDay.AddDays(_isShort ? 1 : 7)),
                TextColor = OxyColors.Gray,
                IntervalLength = 1,
            };

            // Short view gets one tick per day labelled with the weekday. Long view gets weekly
            // ticks whose weeks start on the first chart day's weekday, so ticks fall on data
            // days.
            if (_isShort)
            {
                timeLineAxis.FontSize = 11;
                timeLineAxis.MajorStep = 1;
                timeLineAxis.LabelFormatter = value => DateTimeAxis.ToDateTime(value).ToString("ddd");
            }
            else
            {
                timeLineAxis.FontSize = 9;
                timeLineAxis.IntervalType = DateTimeIntervalType.Weeks;
                timeLineAxis.FirstDayOfWeek = _firstChartDay.DayOfWeek;
                timeLineAxis.LabelFormatter = value => DateTimeAxis.ToDateTime(value).ToString("MMM dd");
            }

            return timeLineAxis;
        }

        /// <summary>
        /// Price axis is hidden; it exists only to fix the vertical range. Zero padding keeps the
        /// range exactly at min minus 5.5 units to max plus 11 units. The extra room above holds
        /// the today header and amount texts at max plus 5.5 and 3.5 units.
        /// </summary>
        private LinearAxis GetAmountAxis()
        {
            var valueAxis = new LinearAxis()
            {
                Position = AxisPosition.Left,
                Minimum = minimumAmount - GetOffsetByYScale(verticalPlotExtraSpace),
                Maximum = maximumAmount + (GetOffsetByYScale(verticalPlotExtraSpace) * 2),
                AxislineStyle = LineStyle.None,
                TickStyle = TickStyle.None,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                MaximumPadding = 0,
                MinimumPadding = 0,
                TextColor = OxyColors.Transparent,
                IsAxisVisible = false
            };

            return valueAxis;
        }

        /// <summary>
        /// Right-hand axis draws only a dashed blue vertical line at the plot's right edge. Its
        /// labels are hidden by transparent text and a font size of 1.
        /// </summary>
        private LinearAxis GetDepartureLineAxis()
        {
            var dashedLine = new LinearAxis()
            {
                Position = AxisPosition.Right,
                Minimum = minimumAmount - GetOffsetByYScale(verticalPlotExtraSpace),
                Maximum = maximumAmount + (GetOffsetByYScale(verticalPlotExtraSpace) * 2),
                AxislineStyle = LineStyle.Dash,
                AxislineColor = BlueColor.Value,
                FontSize = 1,
                AxisTitleDistance = 0,
                AxisTickToLabelDistance = 0,
                TextColor = OxyColors.Transparent,
                TickStyle = TickStyle.None,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                MaximumPadding = 0,
                MinimumPadding = 0
            };

            return dashedLine;
        }

        public override void AddSeries(ElementCollection<Series> series)
        {
            // Grid lines are added first so the price series are drawn over them. The prediction
            // series reference is stored as it is added so taps can be matched to it.
            AddGridLines(series);
            series.Add(GetHistoricalSeries());
            series.Add(TodayLine());
            series.Add(_predictionSeries = GetPredictSeries());
        }

        /// <summary>
        /// Historical points include today, so the filled area ends exactly where the forecast line
        /// begins.
        /// </summary>
        private AreaSeries GetHistoricalSeries()
        {
            var areaSeries = new AreaSeries()
            {
                Color = BlueColor.Value,
                MarkerType = MarkerType.None
            };

            foreach (ChartDayAmount dayAmount in _historicalPoints)
                areaSeries.Points.Add(GetDataPoint(dayAmount));

            // AreaSeries derives from LineSeries in OxyPlot, so the handler's cast to LineSeries
            // succeeds for this series too.
            areaSeries.TouchStarted += OnChartLineClick;

            return areaSeries;
        }

        private LineSeries GetPredictSeries()
        {
            var lineSeries = new LineSeries()
            {
                Color = LightBlueColor.Value,
                MarkerType = MarkerType.None
            };

            foreach (ChartDayAmount dayAmount in _predictPoints)
                lineSeries.Points.Add(GetDataPoint(dayAmount));

            lineSeries.TouchStarted += OnChartLineClick;

            return lineSeries;
        }

        /// <summary>
        /// Declared as LineSeries but built as an AreaSeries whose two points share today's X
        /// value. It runs from the bottom of the price axis up to the today amount text at max plus
        /// 3.5 units, drawing a vertical line in the advice color. It has no touch handler.
        /// </summary>
        private LineSeries TodayLine()
        {
            var lineSeries = new AreaSeries()
            {
                Color = AdviceColor.Value,
                MarkerType = MarkerType.None,
                StrokeThickness = 1
            };

            var zeroDeviationTodayPoint = GetDataPoint(_todayAmount);
            lineSeries.Points.Add(new DataPoint(zeroDeviationTodayPoint.X, minimumAmount - GetOffsetByYScale(verticalPlotExtraSpace)));
            lineSeries.Points.Add(new DataPoint(zeroDeviationTodayPoint.X, maximumAmount + GetOffsetByYScale(3.5)));

            return lineSeries;
        }

        private void AddGridLines(ElementCollection<Series> series)
        {
            // Grid lines span the full pannable time range, not only the initial view, so they
            // stay visible while panning.
            var lineSeriesLeft = DateTimeAxis.ToDouble(_firstChartDay.AddDays(_isShort ? -1 : -7));
            var lineSeriesRight = DateTimeAxis.ToDouble(_lastChartDay.AddDays(_isShort ? 1 : 7));

            for (int i = 1; i <= 4; i++)
            {
                var lineSeries = new LineSeries()
                {
                    Color = OxyColors.LightGray,
                    MarkerType = MarkerType.None,
                    StrokeThickness = 1
                };

                // Base is min minus 5.5 units and the step is (max - min + 11 units + 3 units) /
                // 4, rounded to whole amounts. Example with min 100, max 200 and 1 unit = 6: base
                // 67, step 46, lines at 113, 159, 205 and 251, all below the axis top of 266.
                var lineSeriesValue = Math.Round(minimumAmount - GetOffsetByYScale(verticalPlotExtraSpace) + (maximumAmount - minimumAmount + GetOffsetByYScale(verticalPlotExtraSpace) * 2 + GetOffsetByYScale(3)) / 4 * i, 0);

                lineSeries.Points.Add(new DataPoint(lineSeriesLeft, lineSeriesValue));
                lineSeries.Points.Add(new DataPoint(lineSeriesRight, lineSeriesValue));

                series.Add(lineSeries);
            }
        }

        /// <summary>
        /// Also called after the annotations are cleared on each tap, so its output depends on the
        /// current selection. Today is in both point lists, so a min or max that falls on today is
        /// skipped inside AddMinMaxPoint. Forecast extremes that equal the wait-advice amount are
        /// left to the buy marker.
        /// </summary>
        public override void AddStaticAnnotations(ElementCollection<Annotation> annotations)
        {
            annotations.Add(GetNowPointAnnotation());
            annotations.Add(GetTodayHeaderTextAnnotation());
            annotations.Add(GetTodayAmountTextAnnotation());

            AddMinMaxPoint(annotations, GetDataPoint(_minHistoricalAmount));
            AddMinMaxPoint(annotations, GetDataPoint(_maxHistoricalAmount));

            if (!_minPredictAmount.Equals(_waitAdviceAmount)) 
                AddMinMaxPoint(annotations, GetDataPoint(_minPredictAmount));
            
            if (!_maxPredictAmount.Equals(_waitAdviceAmount)) 
                AddMinMaxPoint(annotations, GetDataPoint(_maxPredictAmount));

            if (_waitAdviceAmount != null) 
                AddAdvicedPoint(annotations, GetDataPoint(_waitAdviceAmount));
        }

        /// <summary>
        /// Today's dot uses the advice color with a thicker white outline (2) than other point dots
        /// (1).
        /// </summary>
        private PointAnnotation GetNowPointAnnotation()
        {
            return new PointAnnotation()
            {
                X = DateTimeAxis.ToDouble(_todayAmount.Day),
                Y = _todayAmount.Amount,
                Fill = AdviceColor.Value,
                Stroke = OxyColors.White,
                StrokeThickness = 2,
                Selectable = true,
                Size = 5
            };
        }

        /// <summary>
        /// Bottom alignment places the text above its anchor. The header sits at max plus 5.5
        /// units, above the today amount at max plus 3.5 units, and both sit on today's X value.
        /// </summary>
        private TextAnnotation GetTodayHeaderTextAnnotation()
        {
            return new TextAnnotation()
            {
                TextPosition = new DataPoint(DateTimeAxis.ToDouble(_todayAmount.Day), maximumAmount + GetOffsetByYScale(5.5)),
                Text = "Today, " + _todayAmount.Day.ToString("MMMM dd"),
                TextColor = AdviceColor.Value,
                TextVerticalAlignment = VerticalAlignment.Bottom,
                Stroke = OxyColors.Transparent,
                FontSize = 12
            };
        }

        private TextAnnotation GetTodayAmountTextAnnotation()
        {
            return new TextAnnotation()
            {
                TextPosition = new DataPoint(DateTimeAxis.ToDouble(_todayAmount.Day), maximumAmount + GetOffsetByYScale(3.5)),
                Text = GetAmountString(_todayAmount.Amount),
                TextColor = AdviceColor.Value,
                TextVerticalAlignment = VerticalAlignment.Bottom,
                Stroke = OxyColors.Transparent,
                FontSize = 12
            };
        }

        /// <summary>
        /// Only LineSeries senders are handled; both the historical area and the forecast line
        /// qualify. The analytics event is pushed on every handled tap, including a tap on today.
        /// </summary>
        private void OnChartLineClick(object sender, OxyTouchEventArgs e)
        {
            var lineSeries = sender as LineSeries;
            if (lineSeries == null) return;

            App.AnalyticsManager.PushEvent(GlobalConstants.AnalyticsEvents.FullResults_PricePredict_Tap_Price, _viewModel.GetResultsTypeAnalytics());

            // Interpolation is off, so the nearest hit is an actual data point and can be looked
            // up by index.
            TrackerHitResult nearestPoint = lineSeries.GetNearestPoint(e.Position, false);

            var selectedPointIndex = lineSeries.Points.GetIndexFromSeries(nearestPoint.DataPoint);

            // Selection and neighbours are stored before the today check. A tap on today still
            // updates this state and may publish confidence text, but the annotations are not
            // rebuilt.
            SetSelectedDataPoint(lineSeries, selectedPointIndex);

            if (nearestPoint.DataPoint.Equals(GetDataPoint(_todayAmount))) return;

            ShowSelectedDataPoint(lineSeries.PlotModel, nearestPoint.DataPoint);
        }

        /// <summary>
        /// Annotations are rebuilt from scratch. The static ones are re-added first, now consulting
        /// the new selection to hide labels next to it, and then the selected point's own dot and
        /// amount are added.
        /// </summary>
        private void ShowSelectedDataPoint(PlotModel model, DataPoint dataPoint)
        {
            model.Annotations.Clear();

            AddStaticAnnotations(model.Annotations);

            AddSelectedPoint(model.Annotations, dataPoint);
        }

        #endregion

        #region - - - - - - DataMapping - - - - - -

        private void InitPlotData()
        {
            var chartData = _viewModel?.GetChartData();
            // A null view model or null chart data leaves every field at its default.
            if (chartData == null) return;

            _isShort = _viewModel.VisibleGraphType == GraphTypes.Short;

            _todayAmount = Mapper.GetChartDayAmount(chartData.FirstOrDefault(amount => amount.IsToday));
            // Throws when there is no today entry, or when mapping today's entry yields null.
            if (_todayAmount == null) throw new ArgumentException($"Wrong ViewModel data state! Today data not found!");

            // First and last days come from all entries, historical and forecast, and bound the
            // time axis.
            _firstChartDay = chartData.Min(amount => amount.Day);
            _lastChartDay = chartData.Max(amount => amount.Day);

            InitHistoricalChartData(chartData);
            InitPredictionChartData(chartData);
        }

        private void InitHistoricalChartData(DayAmount[] chartData)
        {
            // Today is included so the historical area meets the forecast line. An empty result
            // throws.
            _historicalPoints = chartData
                .Where(amount => amount.IsHistorical || amount.IsToday)
                .Select(amount => Mapper.GetChartDayAmount(amount))
                .ToList();

            if (!_historicalPoints.Any()) throw new ArgumentException($"Wrong ViewModel data state! Historical data not found!");

            // OrderBy is stable, so when amounts tie the earliest entry in array order becomes the
            // minimum or maximum.
            _minHistoricalAmount = _historicalPoints.OrderBy(amount => amount.Amount).FirstOrDefault();
            _maxHistoricalAmount = _historicalPoints.OrderByDescending(amount => amount.Amount).FirstOrDefault();
        }

        private void InitPredictionChartData(DayAmount[] chartData)
        {
            // Forecast points also include today, so the forecast line starts from today's price.
            // An empty result throws.
            _predictPoints = chartData
                .Where(amount => amount.IsForecast || amount.IsToday)
                .Select(amount => Mapper.GetChartDayAmount(amount))
                .ToList();

            if (!_predictPoints.Any()) throw new ArgumentException($"Wrong ViewModel data state! Forecast data not found!");

            _minPredictAmount = _predictPoints.OrderBy(amount => amount.Amount).FirstOrDefault();
            _maxPredictAmount = _predictPoints.OrderByDescending(amount => amount.Amount).FirstOrDefault();

            // Takes the first adviced entry, only under Wait advice. Otherwise the field stays
            // null and no buy marker is drawn.
            if (_viewModel.AdviceType == PricePredictFareAdviceType.Wait)
                _waitAdviceAmount = chartData.Where(amount => amount.IsAdviced)
                    .Select(amount => Mapper.GetChartDayAmount(amount)).FirstOrDefault();
        }

        #endregion

        #region - - - - - - AnnotationsHelpers - - - - - -

        private DataPoint GetDataPoint(ChartDayAmount dayAmount)
        {
            // A null amount, such as a missing advice point, becomes a default DataPoint instead
            // of throwing, so the comparison helpers can take it.
            if (dayAmount == null) return new DataPoint();

            return new DataPoint(DateTimeAxis.ToDouble(dayAmount.Day), dayAmount.Amount);
        }

        /// <summary>
        /// Today is skipped because the today dot and texts already mark it. The dot is always
        /// drawn, but the text and amount are dropped when the point is the tapped point's left or
        /// right neighbour.
        /// </summary>
        private void AddMinMaxPoint(ElementCollection<Annotation> annotations, DataPoint dataPoint)
        {
            if (IsDataPointToday(dataPoint)) return;

            annotations.Add(GetAmountPointAnnotation(dataPoint));

            if (IsDataPointNextToSelectedOne(dataPoint)) return;

            annotations.Add(GetAmountMinMaxTextAnnotation(dataPoint));
            annotations.Add(GetAmountMinMaxAmountAnnotation(dataPoint));
        }

        private void AddSelectedPoint(ElementCollection<Annotation> annotations, DataPoint dataPoint)
        {
            // Min, max and adviced points already carry their own dot and labels, so a tap on them
            // adds nothing.
            if (IsDataPointIsMinMax(dataPoint) || IsDataPointAdviced(dataPoint)) return;

            annotations.Add(GetAmountPointAnnotation(dataPoint));
            annotations.Add(GetAmountTextAnnotation(dataPoint));
        }

        /// <summary>
        /// Same rules as min and max points, but labelled "buy" with its amount.
        /// </summary>
        private void AddAdvicedPoint(ElementCollection<Annotation> annotations, DataPoint dataPoint)
        {
            if (IsDataPointToday(dataPoint)) return;

            annotations.Add(GetAmountPointAnnotation(dataPoint));

            if (IsDataPointNextToSelectedOne(dataPoint)) return;

            annotations.Add(GetAdvicedAmountTextAnnotation(dataPoint));
            annotations.Add(GetAdvicedAmountAnnotation(dataPoint));
        }

        /// <summary>
        /// Converts offset units into price units as offset × (max - min) × screen density × 0.03.
        /// Example with min 100, max 200 and density 2: 1 unit is 6 and 5.5 units is 33. A flat
        /// price range gives zero for every offset.
        /// </summary>
        private double GetOffsetByYScale(double offset)
        {
            float density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;
            double deltaValueScale = maximumAmount - minimumAmount;
            return offset * deltaValueScale * density * 0.03;
        }

        /// <summary>
        /// Selected amount is placed 2 units above the point in bold.
        /// </summary>
        private TextAnnotation GetAmountTextAnnotation(DataPoint dataPoint)
        {
            return new TextAnnotation()
            {
                TextPosition = new DataPoint(dataPoint.X, dataPoint.Y + GetOffsetByYScale(2)),
                Text = GetAmountString(dataPoint.Y),
                Stroke = OxyColors.Transparent,
                FontSize = 11,
                FontWeight = FontWeights.Bold
            };
        }

        private TextAnnotation GetAmountMinMaxTextAnnotation(DataPoint dataPoint)
        {
            var isMax = IsDataPointMax(dataPoint);
            var isMaxGreater = IsMaxWayGreaterThenMin(dataPoint);

            var text = isMax ? "max" : "min";

            // A max point more than 25% above the overall minimum has "max" 2 units below it and
            // its amount 4 units below. Every other case has the label 4 units above and the
            // amount 2 units above, so label and amount stack in the same order either way.
            var yOffset = isMax && isMaxGreater
                ? GetOffsetByYScale(2) * -1
                : GetOffsetByYScale(4);

            return new TextAnnotation()
            {
                TextPosition = new DataPoint(dataPoint.X, dataPoint.Y + yOffset),
                Text = text,
                TextVerticalAlignment = VerticalAlignment.Middle,
                Stroke = OxyColors.Transparent,
                FontSize = 11,
                FontWeight = FontWeights.Normal
            };
        }

        private TextAnnotation GetAmountMinMaxAmountAnnotation(DataPoint dataPoint)
        {
            // Must mirror the condition in GetAmountMinMaxTextAnnotation, or the label and amount
            // would overlap or swap.
            var isMaxGreater = IsMaxWayGreaterThenMin(dataPoint);

            var yOffset = isMaxGreater && IsDataPointMax(dataPoint)
                ? GetOffsetByYScale(4) * -1
                : GetOffsetByYScale(2);

            return new TextAnnotation()
            {
                TextPosition = new DataPoint(dataPoint.X, dataPoint.Y + yOffset),
                Text = GetAmountString(dataPoint.Y),
                TextVerticalAlignment = VerticalAlignment.Middle,
                Stroke = OxyColors.Transparent,
                FontSize = 11,
                FontWeight = FontWeights.Normal
            };
        }

        private TextAnnotation GetAdvicedAmountTextAnnotation(DataPoint dataPoint) 
        {
            // Stacked like a min label: "buy" 4 units above the point and its amount 2 units
            // above.
            var text = "buy";

            return new TextAnnotation()
            {
                TextPosition = new DataPoint(dataPoint.X, dataPoint.Y + GetOffsetByYScale(4)),
                Text = text,
                TextVerticalAlignment = VerticalAlignment.Middle,
                Stroke = OxyColors.Transparent,
                FontSize = 11,
                FontWeight = FontWeights.Normal
            };
        }

        private TextAnnotation GetAdvicedAmountAnnotation(DataPoint dataPoint)
        {
            return new TextAnnotation()
            {
                TextPosition = new DataPoint(dataPoint.X, dataPoint.Y + GetOffsetByYScale(2)),
                Text = GetAmountString(dataPoint.Y),
                TextVerticalAlignment = VerticalAlignment.Middle,
                Stroke = OxyColors.Transparent,
                FontSize = 11,
                FontWeight = FontWeights.Normal
            };
        }

        private string GetAmountString(double amount)
        {
            // Convert.ToDecimal throws OverflowException for NaN, infinity, or values outside the
            // decimal range.
            return Convert.ToDecimal(amount).ToMoneyString("USD", true, true);
        }

        private PointAnnotation GetAmountPointAnnotation(DataPoint dataPoint)
        {
            return new PointAnnotation()
            {
                X = dataPoint.X,
                Y = dataPoint.Y,
                Fill = BlueColor.Value,
                Stroke = OxyColors.White,
                StrokeThickness = 1,
                Selectable = true,
                Size = 5
            };
        }

        /// <summary>
        /// Neighbours are reset to null first, so an edge point never keeps a neighbour from an
        /// earlier tap. Example: index 0 leaves LeftPoint null.
        /// </summary>
        private void SetSelectedDataPoint(LineSeries lineSeries, int selectedPointIndex)
        {
            var points = lineSeries.Points;

            _selectedPoint.LeftPoint = null;
            _selectedPoint.SelectedPoint = points[selectedPointIndex];
            _selectedPoint.RightPoint = null;

            if (selectedPointIndex > 0)
                _selectedPoint.LeftPoint = points[selectedPointIndex - 1];

            if (selectedPointIndex + 1 < points.Count)
                _selectedPoint.RightPoint = points[selectedPointIndex + 1];

            // Forecast confidence is only updated in the long view.
            if (_isShort) return;

            var anyChanges = _predictionSeries == lineSeries;
            // Example: with 10 forecast points, a tap at index 3 asks for confidence index 12.
            // Text is published only for forecast-line taps when TryUpdateConfidenceText reports a
            // change.
            var calcPredictedConfidence = _predictPoints.Count + selectedPointIndex - 1;
            if (anyChanges && _viewModel.TryUpdateConfidenceText(calcPredictedConfidence)) 
                EventHub.Publish(new ForecastChangedMessage(_viewModel.ForecastConfidenceText));
        }

        private bool IsDataPointNextToSelectedOne(DataPoint dataPoint)
        {
            // HasValue is checked before comparing, so an unset neighbour never matches.
            if (_selectedPoint.LeftPoint.HasValue &&
                _selectedPoint.LeftPoint.Equals(dataPoint)) return true;

            if (_selectedPoint.RightPoint.HasValue &&
                _selectedPoint.RightPoint.Equals(dataPoint)) return true;

            return false;
        }

        /// <summary>
        /// Compares against both historical and forecast extremes, so a point counts as min or max
        /// if it is either series' extreme.
        /// </summary>
        private bool IsDataPointMin(DataPoint dataPoint)
        {
            return dataPoint.Equals(GetDataPoint(_minHistoricalAmount)) ||
                   dataPoint.Equals(GetDataPoint(_minPredictAmount));
        }

        private bool IsDataPointMax(DataPoint dataPoint)
        {
            return dataPoint.Equals(GetDataPoint(_maxHistoricalAmount)) ||
                   dataPoint.Equals(GetDataPoint(_maxPredictAmount));
        }

        private bool IsDataPointIsMinMax(DataPoint dataPoint)
        {
            return IsDataPointMin(dataPoint) || IsDataPointMax(dataPoint);
        }

        private bool IsDataPointToday(DataPoint dataPoint)
        {
            return GetDataPoint(_todayAmount).Equals(dataPoint);
        }

        /// <summary>
        /// With no advice point this compares against a default DataPoint.
        /// </summary>
        private bool IsDataPointAdviced(DataPoint dataPoint)
        {
            return dataPoint.Equals(GetDataPoint(_waitAdviceAmount));
        }

        /// <summary>
        /// Despite the name, this tests the given point, not the maximum. It is true when the point
        /// exceeds the overall minimum by more than 25%; example with a minimum of 200, the
        /// threshold is 250. Callers combine it with IsDataPointMax.
        /// </summary>
        private bool IsMaxWayGreaterThenMin(DataPoint dataPoint)
        {
            var minimalHighlightOffset = minimumAmount * 25 / 100;
            return dataPoint.Y > minimalHighlightOffset + minimumAmount;
        }

        #endregion

    }
}
