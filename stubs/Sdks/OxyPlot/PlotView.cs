// Stand-in for OxyPlot's Android view (OxyPlot.Xamarin.Android.PlotView): a view that holds the chart's PlotModel (OxyPlot.Core) and brings the model up to date when it is set.
using Android.Content;
using Android.Util;
using OxyPlot;

namespace OxyPlot.Xamarin.Android
{
	public class PlotView : global::Android.Views.View
	{
		PlotModel model;

		public PlotView(Context context) : base(context)
		{
		}

		public PlotView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public PlotModel Model
		{
			get => model;
			set
			{
				model = value;
				((IPlotModel)value)?.Update(true);
			}
		}
	}
}
