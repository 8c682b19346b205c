/*
 * Adds the round-trip per-leg screen's extra header widgets, a selected-leg block and a selection
 * bar, on top of the per-leg results fragment. Each widget is built from the view model on first
 * access and cached until ReleaseWidgets drops it, so the next access builds a fresh one.
 * View-model property changes for either block are pushed to the matching widget on the UI thread.
 * Also holds the sealed round-trip and multi-city fragments with their factory methods.
 */
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Android.App;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg
{
    public sealed class SearchResultsRtPerLegFragment : SearchResultsRtPerLegFragmentBase<PerLegRtSearchResutsViewModel>
    {
        public static SearchResultsRtPerLegFragment NewInstance() => new SearchResultsRtPerLegFragment();
    }

    public abstract class SearchResultsRtPerLegFragmentBase<TRtViewModel> : SearchResultsPerLegFragment<TRtViewModel>
        where TRtViewModel : PerLegRtSearchResutsViewModel
    {
        SelectRowMessage _widgetSelectionBar;
        SelectRowMessage WidgetSelectionBar =>
            _widgetSelectionBar ??= this.ResolveWidget(c => new SelectRowMessage(c), ViewModel.SelectionBar);

        SelectedLegView _widgetSelectedLeg;
        SelectedLegView WidgetSelectedLeg =>
            _widgetSelectedLeg ??= this.ResolveWidget(c => new SelectedLegView(c), ViewModel.SelectedLegBlock);

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Updates are posted to the UI thread through the activity; when the fragment has no
            // activity the update is skipped.
            if (propertyName == nameof(PerLegRtSearchResutsViewModel.SelectionBar))
                Activity?.RunOnUiThread(() => WidgetSelectionBar.SetData(ViewModel.SelectionBar));
            if (propertyName == nameof(PerLegRtSearchResutsViewModel.SelectedLegBlock))
                Activity?.RunOnUiThread(BindSelectedLeg);
        }

        protected override void AddTopWidgetsToContainer(LinearLayout container)
        {
            base.AddTopWidgetsToContainer(container);
            // The header's bottom divider is shown only while the selected-leg block is hidden;
            // BindSelectedLeg repeats this whenever the block changes.
            _headerBottomDivider.Visibility = (!ViewModel.SelectedLegBlock.IsVisible).GetVisibility();

            // The selected leg goes above the selection bar.
            container.AddView(WidgetSelectedLeg);
            container.AddView(WidgetSelectionBar);
        }

        protected override void ReleaseWidgets()
        {
            _widgetSelectionBar = null;
            _widgetSelectedLeg = null;
        }

        void BindSelectedLeg()
        {
            _headerBottomDivider.Visibility = (!ViewModel.SelectedLegBlock.IsVisible).GetVisibility();
            WidgetSelectedLeg.SetData(ViewModel.SelectedLegBlock);
        }
    }

    public sealed class SearchResultsMcPerLegFragment : SearchResultsMcPerLegFragmentBase<PerLegMcSearchResutsViewModel>
    {
        public static SearchResultsMcPerLegFragment NewInstance() => new SearchResultsMcPerLegFragment();
    }
}
