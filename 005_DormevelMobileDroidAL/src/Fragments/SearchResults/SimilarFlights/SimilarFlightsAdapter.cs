/*
 * Adapters for the similar-flights and baggage-options lists. Both build on
 * BaseSimilarFlightsAdapter, which hands the view model to BaseSearchResultsAdapter and turns a
 * row tap into OnSelectedItinerary on the typed view model. Each concrete adapter calls
 * SetupBottomButton with false and an empty string after the base binding.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.SimilarFlights
{
    public class SimilarFlightsAdapter : BaseSimilarFlightsAdapter
        <SimilarFlightsViewModel, SearchResultSimilarFlightsParameters, IItineraryViewModel>
    {
        public SimilarFlightsAdapter(
            SimilarFlightsViewModel viewModel,
            ILogger logger)
            : base(viewModel, logger) { }

        protected override void BindItemViewHolder(SearchResultsItemViewHolder viewHolder, int position)
        {
            base.BindItemViewHolder(viewHolder, position);

            // The null check comes after the base call, so the base binding is still reached with
            // a null holder.
            if (viewHolder == null)
                return;

            _itineraryBinder.SetupBottomButton(viewHolder, false, string.Empty);
        }
    }

    public class BaggageOptionsAdapter : BaseSimilarFlightsAdapter
          <BaggageOptionsScreenViewModel, SearchResultsBaggageOptionsNavigationParameter, PerLegItineraryViewModel>
    {
        public BaggageOptionsAdapter(
            BaggageOptionsScreenViewModel viewModel,
            ILogger logger)
            : base(viewModel, logger) { }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // Rows whose holder is not a SearchResultsItemViewHolder keep only the base binding.
            if (holder is not SearchResultsItemViewHolder viewHolder)
                return;

            _itineraryBinder.SetupBottomButton(viewHolder, false, string.Empty);
        }
    }

    public abstract class BaseSimilarFlightsAdapter
        <TViewModel, TNavParam, TResultVM>
        : BaseSearchResultsAdapter
          where TViewModel : BaseSimilarFlightsViewModel<TNavParam, TResultVM> 
          where TNavParam : SearchResultsNavigationParameter
          where TResultVM : class, IItineraryViewModel
    {
        private readonly TViewModel _viewModel;

        protected BaseSimilarFlightsAdapter(
            TViewModel viewModel,
            ILogger logger)
            : base(logger, viewModel)
        {
            _viewModel = viewModel;
        }

        protected override void OnClick(int position)
        {
            // Positions past the end are ignored, e.g. position 5 in a list of 5 items.
            if (position > ItemCount - 1)
                return;

            var data = GetModel(position);
            // Models that are not of the result type TResultVM are ignored, so a tap on such a row
            // selects nothing.
            if (data is TResultVM invModel)
                _viewModel.OnSelectedItinerary(invModel);
        }
    }
}
