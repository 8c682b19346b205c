/*
 * Shows package search results for an exchange flow on top of the shared results fragment. It adds
 * two extras: a selection bar widget at the top of the header container and a FreeChangeView in
 * place of the confidence banner. The selection bar is created lazily from the view model. It is
 * released when the base asks for widgets to be dropped and is rebound on the UI thread whenever
 * the view model raises SelectionBar.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using ConfidenceBanner = Dormevel.Mobile.Droid.AL.CustomUI.ConfidenceView;
using Object = Java.Lang.Object;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.Package
{
    public sealed class ExchangeResultsPackageFragment : BaseSearchResultsFragment<PackageExchangeResultsViewModel, SearchResultsPackageNavigationParameter, PackageItineraryViewModel>
    {
        /// <summary>
        /// Backing field for the lazy widget; null means the next access builds a new widget from
        /// ViewModel.SelectionBar.
        /// </summary>
        private SelectRowMessage _widgetSelectionBar;
        private SelectRowMessage WidgetSelectionBar => _widgetSelectionBar ?? (_widgetSelectionBar = 
            this.ResolveWidget(c => new SelectRowMessage(c), ViewModel.SelectionBar)
        );
        
        public static ExchangeResultsPackageFragment NewInstance()
        {
            return new ExchangeResultsPackageFragment();
        }

        protected override BaseSearchResultsAdapter GetAdapter()
        {
            return new SearchResultsPackageAdapter(ViewModel, Logger);
        }
        
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // The property change is marshalled to the UI thread; with no Activity attached the
            // rebind is skipped.
            if (propertyName == nameof(ViewModel.SelectionBar))
                Activity?.RunOnUiThread(BindSelectionBar);
        }
        
        protected override void AddTopWidgetsToContainer(LinearLayout container)
        {
            // Added before the base widgets, so the selection bar sits first in the container.
            container.AddView(WidgetSelectionBar);
            
            base.AddTopWidgetsToContainer(container);
        }
        
        protected override void ReleaseWidgets()
        {
            // Clearing the field makes the next WidgetSelectionBar access create a new widget
            // instead of reusing a view tied to an old layout.
            _widgetSelectionBar = null;
        }

        protected override IConfidenceBannerBinder AddConfidenceView(LinearLayout container)
        {
            // The free-change view is returned as the banner binder, so the base fragment feeds
            // banner data to it.
            var confidenceView = new FreeChangeView(Context);
            confidenceView.SetBackgroundResource(Resource.Drawable.blue_corners_background);
            
            var lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            // 4 dp is converted to device pixels once and used as the margin on all four sides.
            var padding = Context.ConvertDpToPx(4);
            lp.TopMargin = padding;
            lp.MarginStart = padding;
            lp.MarginEnd = padding;
            lp.BottomMargin = padding;
            confidenceView.LayoutParameters = lp;
            
            container.AddView(confidenceView);
            return confidenceView;
        }
        
        private void BindSelectionBar()
        {
            var selectionBarViewModel = ViewModel.SelectionBar;

            // A null view model leaves the widget exactly as it was.
            if (selectionBarViewModel == null)
                return;

            WidgetSelectionBar.Visibility = selectionBarViewModel.Visible.GetVisibilityOrGone();
            
            // A hidden bar is set to Gone and skips SetData, so it keeps its last data until it
            // becomes visible again.
            if (!selectionBarViewModel.Visible)
                return;

            WidgetSelectionBar.SetData(selectionBarViewModel);
        }
    }
}
