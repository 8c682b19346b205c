/*
 * Adapter for package search results that turns row clicks into view-model calls. A row tap
 * selects the itinerary, and a bottom-button tap opens alternative dates or similar flights,
 * depending on the row.
 */
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    public sealed class SearchResultsPackageAdapter : BaseSearchResultsAdapter
    {
        readonly PackageSearchResultsViewModel _viewModel;

        public SearchResultsPackageAdapter(PackageSearchResultsViewModel viewModel, ILogger logger) : base(logger, viewModel)
        {
            _viewModel = viewModel;
        }

        protected override void OnClick(int position)
        {
            var selectedItem = GetModel(position);
            if (selectedItem != null) _viewModel?.OnSelectedSearch(selectedItem);
        }

        protected override void OnBottomButtonClick(int position)
        {
            base.OnBottomButtonClick(position);
            // Non-package models are ignored here. An alternative-date row opens alternative
            // dates; any other package row asks for flights similar to it.
            if (GetModel(position) is PackageItineraryViewModel model)
            {
                if (model.IsAlternativeDate)
                    _viewModel.OnAlternativeDatesButtonClick();
                else
                    _viewModel.OnSimilarFlightsButtonClick(model);
            }
        }
    }
}
