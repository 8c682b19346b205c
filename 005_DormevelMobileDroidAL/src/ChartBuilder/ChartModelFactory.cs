/*
 * Assembles a PlotModel from a ChartModelBuilder. It creates the model first, then fills its axes,
 * series and annotations, in that order. Any exception is logged rather than thrown.
 */
using OxyPlot;

using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.AL.ChartBuilder
{
    public class ChartModelFactory
    {
        #region .Init

        private string _caller => nameof(ChartModelFactory);
        private ILogger _logger;
        /// <summary>
        /// The logger is resolved from the IoC container on first use and then cached.
        /// </summary>
        private ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());

        #endregion


        public PlotModel BuildChartModel(ChartModelBuilder builder)
        {
            PlotModel model = null;
            try
            {
                model = builder.CreateChartModel();
                builder.AddAxes(model.Axes);
                builder.AddSeries(model.Series);
                builder.AddStaticAnnotations(model.Annotations);

            }
            catch (System.Exception e)
            {
                Logger.Error(_caller, e.Message, e);
            }
            // Returns null if CreateChartModel throws, or a partly filled model if a later step
            // throws.
            return model;
        }
    }
}
