/*
 * Abstract builder for an OxyPlot PlotModel: subclasses create the model, then fill its axes,
 * series and static annotations, which ChartModelFactory calls in that order.
 */
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Dormevel.Mobile.Droid.AL.ChartBuilder
{
    public abstract class ChartModelBuilder
    {
        public abstract PlotModel CreateChartModel();
        public abstract void AddAxes(ElementCollection<Axis> axes);
        public abstract void AddSeries(ElementCollection<Series> series);
        public abstract void AddStaticAnnotations(ElementCollection<Annotation> annotations);
    }
}
