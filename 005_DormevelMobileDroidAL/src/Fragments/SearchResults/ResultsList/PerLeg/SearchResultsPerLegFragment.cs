/*
 * Base for per-leg results fragments. It fixes the item type to PerLegItineraryViewModel, supplies
 * a per-leg adapter built from the view model and logger, and gives each instance a back-stack
 * tag.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg
{
    public abstract class SearchResultsPerLegFragment<TViewModel> :
        BaseSearchResultsFragment<TViewModel, SearchResultsPerLegNavigationParameter,
                                 PerLegItineraryViewModel>, IUniqueBackstackTagOwner
        where TViewModel : PerLegSearchResutsViewModel
    {
        /// <summary>
        /// The tag is the instance's hash code as text, which ties it to this fragment object.
        /// </summary>
        public string BackStackTag => $"{GetHashCode()}";

        protected override BaseSearchResultsAdapter GetAdapter() => new SearchResultsPerLegAdapter(ViewModel, Logger);
    }
}
