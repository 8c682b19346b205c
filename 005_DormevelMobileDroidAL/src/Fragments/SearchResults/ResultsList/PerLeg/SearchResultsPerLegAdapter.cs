using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg
{
    /// <summary>
    /// Per-leg results: a tap selects the leg's itinerary, the bottom button opens its baggage
    /// options.
    /// </summary>
    public sealed class SearchResultsPerLegAdapter : BaseSearchResultsAdapter
    {
        readonly PerLegSearchResutsViewModel _viewModel;

        public SearchResultsPerLegAdapter(PerLegSearchResutsViewModel viewModel, ILogger logger) : base(logger, viewModel)
        {
            _viewModel = viewModel;
        }

        protected override void OnClick(int position)
        {
            var selectedItem = GetModel(position);
            // A tap on a stale or removed row gives no model and is ignored.
            if (selectedItem != null) _viewModel?.OnSelectedSearch(selectedItem);
        }

        protected override void OnBottomButtonClick(int position)
        {
            base.OnBottomButtonClick(position);
            if (GetModel(position) is PerLegItineraryViewModel model)
                _viewModel.OnShowBaggageOptionsButtonClick(model);
        }
    }
}
