/*
 * Adds two extra top widgets and scroll-driven behaviour to the per-leg Mc results screens. The
 * selection bar and summary panel are created through ResolveWidget on first access and cached in
 * fields. ReleaseWidgets clears those fields, so the next access builds fresh widgets. View-model
 * property changes re-bind the matching widget on the UI thread. Scroll offsets are filtered
 * through a dp threshold and turned into direction changes that collapse or expand the summary
 * panel.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg
{
    public abstract class SearchResultsMcPerLegFragmentBase<TMcViewModel>
        : SearchResultsPerLegFragment<TMcViewModel>, IMenuViewProvider
        where TMcViewModel : PerLegMcSearchResutsViewModel
    {
        MultiCitySelectRowMessage _widgetSelectionBar;
        SummaryPanelView _summaryPanel;
        ScrollDirection _lastScroll;
        int _lastOffsetY;
        int _threshold;

        MultiCitySelectRowMessage WidgetSelectionBar => _widgetSelectionBar ?? (_widgetSelectionBar = ResolveWidget(
            c => new MultiCitySelectRowMessage(c),
            ViewModel.SelectionBar));

        SummaryPanelView SummaryPanel => _summaryPanel ?? (_summaryPanel = ResolveWidget(
            c => new SummaryPanelView(c),
            ViewModel.SummaryBlock));

        /// <summary>
        /// Exposes the edit-menu button as the view a menu is anchored to, which satisfies
        /// IMenuViewProvider.
        /// </summary>
        public View ViewToPoint => _btnEditMenu;

        protected override void InitView()
        {
            base.InitView();
            // Set after base initialisation so that HandleResultsScroll ignores small movements
            // around the last accepted offset.
            _threshold = Context.ConvertDpToPx(10);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            if (propertyName == nameof(ViewModel.SelectionBar))
            {
                // Binding is posted to the UI thread because views must be touched there. When no
                // Activity is attached, the update is dropped.
                Activity?.RunOnUiThread(() => WidgetSelectionBar.SetData(ViewModel.SelectionBar));
            }
            if (propertyName == nameof(ViewModel.SummaryBlock))
            {
                Activity?.RunOnUiThread(BindSummaryPanel);
            }
        }

        protected override void AddTopWidgetsToContainer(LinearLayout container)
        {
            base.AddTopWidgetsToContainer(container);
            // The header divider is visible only while the summary panel is not, so the two never
            // show together.
            _headerBottomDivider.Visibility = (!ViewModel.SummaryBlock.IsVisible).GetVisibility();
            container.AddView(SummaryPanel);
            container.AddView(WidgetSelectionBar);
        }

        protected override void ReleaseWidgets()
        {
            _widgetSelectionBar = null;
            _summaryPanel = null;
        }

        protected override void HandleResultsScroll(int offset)
        {
            base.HandleResultsScroll(offset);
            // Example: with _threshold 20 px and a last offset of 100, topEps is 80 and bottomEps
            // is 120. Offsets 81 through 119 are ignored and do not move _lastOffsetY, so a slow
            // drag adds up until it leaves that band.
            int topEps = _lastOffsetY - _threshold;
            int bottomEps = _lastOffsetY + _threshold;
            if (offset > topEps && offset < bottomEps) return;
            // Collapsing requires the offset to exceed the panel height, so the panel is not
            // hidden while the list is near its top. Expanding on upward scroll has no such
            // condition.
            var isAboveSummmaryPanel = offset > SummaryPanel.Height;

            // _lastScroll prevents repeated calls: the panel is collapsed once per run of downward
            // scrolling and expanded once per run of upward scrolling.
            if (isAboveSummmaryPanel && offset > _lastOffsetY && !_lastScroll.HasFlag(ScrollDirection.Down))
            {
                _lastScroll = ScrollDirection.Down;
                ScrolledDown();
            }
            else if (offset < _lastOffsetY && !_lastScroll.HasFlag(ScrollDirection.Up))
            {
                _lastScroll = ScrollDirection.Up;
                ScrolledUp();
            }
            _lastOffsetY = offset;
        }

        void BindSummaryPanel()
        {
            _headerBottomDivider.Visibility = (!ViewModel.SummaryBlock.IsVisible).GetVisibility();
            SummaryPanel.SetData(ViewModel.SummaryBlock);
        }

        void ScrolledDown()
        {
            SummaryPanel.SetViewState(false);
        }

        void ScrolledUp()
        {
            SummaryPanel.SetViewState(true);
        }

        enum ScrollDirection : int
        {
            None = 0,
            Up = 1,
            Down = 2
        }
    }
}
