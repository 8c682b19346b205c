/*
 * Maps an empty-state kind to its localized description and action-button text. Any kind other
 * than the two handled ones yields an empty string for both.
 */
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.EmptyState
{
	public static class EmptyStateExtension
	{
		public static string GetEmptyStateDescription(this EmptyStateType emptyState, FlowType flowType)
		{
			switch (emptyState)
			{
				case EmptyStateType.NoSearchResults:
					// In the change-dates flow, the extra suggestion about airports is left off.
					// Every other flow appends it after a single space.
					if (flowType == FlowType.ChangeDates)
					{
						return AppStrings.SearchResults_EmptyStateEmptyResultsDescription;
					}

					return AppStrings.SearchResults_EmptyStateEmptyResultsDescription + " " +
					       AppStrings.SearchResults_EmptyStateOrAirports;

				case EmptyStateType.NoResultsByFilters:
					return AppStrings.SearchResults_EmptyStateFilteredResultsDescription;

				default:
					return string.Empty;
			}
		}

		public static string GetEmptyStateActionButtonText(this EmptyStateType emptyState)
		{
			switch (emptyState)
			{
				case EmptyStateType.NoSearchResults:
					return AppStrings.SearchResults_EmptyStateChangeSearchButton;

				case EmptyStateType.NoResultsByFilters:
					return AppStrings.SearchResults_EmptyStateFilteredResultsButton;
				default:
					return string.Empty;
			}
		}
	}
}
