/*
 * Supplies the exchange variant of the per-leg Mc results screen. A static factory creates the
 * fragment, and its override builds a FreeChangeView, gives it the grey rectangle background and
 * equal margins, attaches it to the container the base class passes in, and returns it as the
 * banner binder.
 */
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg
{
    public sealed class ExchangeResultsMcPerLegFragment
        : SearchResultsMcPerLegFragmentBase<PerLegMcExchangeResutsViewModel>
    {
        public static ExchangeResultsMcPerLegFragment NewInstance()
        {
            return new ExchangeResultsMcPerLegFragment();
        }

        protected override IConfidenceBannerBinder AddConfidenceView(LinearLayout container)
        {
            var confidenceView = new FreeChangeView(Context);
            confidenceView.SetBackgroundResource(Resource.Drawable.shape_rectangle_grey);
            var lp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // The same converted value is used for all four sides, so the banner is inset evenly
            // from the container edges.
            int margin = Context.ConvertDpToPx(4);
            lp.TopMargin = margin;
            lp.MarginStart = margin;
            lp.MarginEnd = margin;
            lp.BottomMargin = margin;
            confidenceView.LayoutParameters = lp;
            container.AddView(confidenceView);
            return confidenceView;
        }
    }
}
