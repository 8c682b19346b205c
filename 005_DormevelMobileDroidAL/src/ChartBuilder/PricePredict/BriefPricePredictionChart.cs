/*
 * Builds an OxyPlot model for a compact price chart from the view model's chart data. The
 * constructor calls InitPlotData, which splits the data into a historical list and a forecast
 * list, finds today's point, and caches the amount range and first and last day. The
 * ChartModelBuilder overrides read only those cached fields. AddAxes sizes its axes from the
 * cached ranges, AddSeries draws the two lists as separate lines, and AddStaticAnnotations puts a
 * marker on today's point. Today's item goes into both lists, so the historical and forecast lines
 * meet at the same point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.BL.Data.Models.PricePredict.DTO;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.PricePredict;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Dormevel.Mobile.Droid.AL.ChartBuilder.PricePredict
{
    public class ChartDayAmount
    {
        public DateTime Day;
        public Double Amount;

        /// <summary>
        /// Two instances are equal only when they have the same runtime type and both Day and
        /// Amount match; Amount uses double.Equals, so two NaN amounts count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            var da = (ChartDayAmount)obj;
            return da.Amount.Equals(this.Amount) && da.Day.Equals(this.Day);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public static class Mapper
    {
        /// <summary>
        /// Extension mapping that returns null for a null input; the Amount is cast to double
        /// because OxyPlot data points are doubles.
        /// </summary>
        public static ChartDayAmount GetChartDayAmount(this DayAmount dayAmount)
        {
            if (dayAmount == null) return null;

            return new ChartDayAmount()
            {
                Day = dayAmount.Day,
                Amount = (double)dayAmount.Amount,
            };
        }
    }

    public class BriefPricePredictionChart : ChartModelBuilder
    {
        private readonly PricePredictViewModel _viewModel;

        /// <summary>
        /// Items flagged historical or today, in the order the view model returns them; drawn as
        /// the dark blue line.
        /// </summary>
        private List<ChartDayAmount> _historicalPoints = new List<ChartDayAmount>();
        /// <summary>
        /// Items flagged forecast or today; today's point is shared with the historical list so the
        /// two lines join.
        /// </summary>
        private List<ChartDayAmount> _predictPoints = new List<ChartDayAmount>();

        /// <summary>
        /// Null when no item is flagged today; AddStaticAnnotations reads its fields directly, so
        /// the data is expected to contain a today item.
        /// </summary>
        ChartDayAmount _todayAmount;

        /// <summary>
        /// Smallest and largest amount over all items, historical and forecast alike; both vertical
        /// axes are sized from this range.
        /// </summary>
        double _minimumAmount;
        double _maximumAmount;

        double _firstChartDay;
        double _lastChartDay;
        

        /// <summary>
        /// Colors are parsed on first access and then cached in the nullable backing fields.
        /// </summary>
        OxyColor? _blueColor;
        OxyColor? BlueColor
        {
            get { return _blueColor ??= OxyColor.Parse("#3DAADF"); }
        }
        OxyColor? _lightBlueColor;
        OxyColor? LightBlueColor
        {
            get { return _lightBlueColor ??= OxyColor.Parse("#C5E5F5"); }
        }

        public BriefPricePredictionChart(PricePredictViewModel viewModel)
        {
            _viewModel = viewModel;
            InitPlotData();
        }

        public override PlotModel CreateChartModel()
        {
            return new PlotModel()
            {
                Background = OxyColor.Parse("#F3F4F6"),
                PlotAreaBorderColor = OxyColors.Transparent,
                Padding = new OxyThickness(0, 0, 0, 0),
            };
        }

        public override void AddAxes(ElementCollection<Axis> axes)
        {
            // OxyPlot uses the first horizontal and first vertical axis as defaults for series
            // without axis keys, so adding the left amount axis before the right one makes it the
            // axis the series are plotted against.
            axes.Add(GetTimeLineAxis());
            axes.Add(GetAmountAxis());
            axes.Add(GetDepartureLineAxis());
        }

        private LinearAxis GetTimeLineAxis()
        {
            // The minimum and the absolute limits are both pinned to the data's first and last
            // day, so the lines fill the full width with no margin and cannot be panned past the
            // data.
            DateTimeAxis timeAxis = new DateTimeAxis()
            {
                Position = AxisPosition.Bottom,
                AxislineStyle = LineStyle.None,
                IsAxisVisible = false,
                IsZoomEnabled = false,
                
                Minimum = _firstChartDay,
                Maximum = _lastChartDay,

                AbsoluteMinimum = _firstChartDay,
                AbsoluteMaximum = _lastChartDay,
            };

            return timeAxis;
        }

        private LinearAxis GetAmountAxis()
        {
            LinearAxis amountAxis = new LinearAxis()
            {
                Position = AxisPosition.Left,
                
                Minimum = _minimumAmount - (_maximumAmount - _minimumAmount) * 12 / 100,
                Maximum = _maximumAmount + (_maximumAmount - _minimumAmount) * 12 / 100,

                AxislineStyle = LineStyle.None,

                TickStyle = TickStyle.None,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                    
                MaximumPadding = 0,
                MinimumPadding = 0,

                TextColor = OxyColors.Transparent,

                IsAxisVisible = false,
            };

            return amountAxis;
        }

        private LinearAxis GetDepartureLineAxis()
        {
            // This right axis shows only a thin dashed vertical line in the light blue color: its
            // labels are hidden by transparent text and font size 1, and it has no ticks. Its
            // range runs from 1% below the minimum to the maximum, so amounts 100 to 200 give 99
            // to 200.
            LinearAxis amountAxis = new LinearAxis()
            {
                Position = AxisPosition.Right,

                Minimum = _minimumAmount - (_maximumAmount - _minimumAmount) / 100,
                Maximum = _maximumAmount,

                AxislineStyle = LineStyle.Dash,
                AxislineColor = LightBlueColor.Value,

                AxislineThickness = 1,

                FontSize = 1,
                AxisTitleDistance = 0,
                AxisTickToLabelDistance = 0,

                TextColor = OxyColors.Transparent,

                TickStyle = TickStyle.None,
                IsZoomEnabled = false,
                IsPanEnabled = false,

                MaximumPadding = 0,
                MinimumPadding = 0,
            };

            return amountAxis;
        }

        public override void AddSeries(ElementCollection<Series> series)
        {
            LineSeries historicalSeries = new LineSeries()
            {
                Color = BlueColor.Value,
                MarkerType = MarkerType.None,
            };

            foreach(var item in _historicalPoints)
            {
                historicalSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(item.Day), item.Amount));
            }

            LineSeries predictSeries = new LineSeries()
            {
                Color = LightBlueColor.Value,
                MarkerType = MarkerType.None,
            };
            foreach(var item in _predictPoints)
            {
                predictSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(item.Day), item.Amount));
            }
            
            // Series are rendered in the order they are added, so the forecast line is drawn over
            // the historical line where the two meet.
            series.Add(historicalSeries);
            series.Add(predictSeries);
        }

        public override void AddStaticAnnotations(ElementCollection<Annotation> annotations)
        {
            // The marker's fill color is parsed from the view model's advice color string. Its
            // stroke matches the plot background, which leaves a 2-pixel gap ring between the
            // marker and the lines.
            var lineAnnotation = new PointAnnotation()
            {
                X = DateTimeAxis.ToDouble(_todayAmount.Day),
                Y = _todayAmount.Amount,
       
                Fill = OxyPlot.OxyColor.Parse(_viewModel.PricePredictionAdviceColor),
                Stroke = OxyPlot.OxyColor.Parse("#F3F4F6"),
                StrokeThickness = 2,
                Selectable = true,
                Size = 5,
            };

            annotations.Add(lineAnnotation);
        }

        #region Helpers

        void InitPlotData()
        {
            // Throws ArgumentException when the view model is null or its data is null or empty;
            // this guard also keeps the Min and Max calls below from failing on an empty sequence.
            var data = _viewModel?.GetChartData();

            if(data == null || !data.Any())
            {
                throw new ArgumentException("Brief prediction chart. Wrong ViewModel data!");
            }

            _historicalPoints = data
                .Where(amount => amount.IsHistorical || amount.IsToday)
                .Select(amount => Mapper.GetChartDayAmount(amount))
                .ToList();

            _predictPoints = data
                .Where(amount => amount.IsForecast || amount.IsToday)
                .Select(amount => Mapper.GetChartDayAmount(amount))
                .ToList();

            // Takes the first item flagged today; if there is none, the mapper returns null.
            _todayAmount = Mapper.GetChartDayAmount(data.FirstOrDefault(amount => amount.IsToday));

            _minimumAmount = data.Min(amount => (double)amount.Amount);
            _maximumAmount = data.Max(amount => (double)amount.Amount);

            // The first and last days come from Min and Max, not from list order, so the axis
            // bounds are correct even when the data is unsorted.
            _firstChartDay = DateTimeAxis.ToDouble(data.Min(amount => amount.Day));
            _lastChartDay = DateTimeAxis.ToDouble(data.Max(amount => amount.Day));
        }

        #endregion
    }
}
