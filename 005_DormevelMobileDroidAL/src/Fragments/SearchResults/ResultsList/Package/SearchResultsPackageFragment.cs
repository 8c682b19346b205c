/*
 * Hosts the plain package search results list and supplies only its adapter; all other behaviour
 * comes from BaseSearchResultsFragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.Package
{
    public sealed class SearchResultsPackageFragment : BaseSearchResultsFragment<PackageSearchResultsViewModel, SearchResultsPackageNavigationParameter, PackageItineraryViewModel>
    {
        public static SearchResultsPackageFragment NewInstance()
        {
            return new SearchResultsPackageFragment();
        }

        protected override BaseSearchResultsAdapter GetAdapter()
        {
            // The adapter receives the view model and logger so list rows can be built and bound
            // from the package itineraries.
            return new SearchResultsPackageAdapter(ViewModel, Logger);
        }
    }
}
