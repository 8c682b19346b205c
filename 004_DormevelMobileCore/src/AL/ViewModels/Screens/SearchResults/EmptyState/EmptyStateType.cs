/*
 * Reason a results list is empty: no results at all, filters that excluded everything, or
 * maintenance.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.EmptyState
{
    public enum EmptyStateType
    {
        NoSearchResults,
        NoResultsByFilters,
        Maintenance
    }
}
