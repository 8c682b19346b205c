/*
 * Flags handed to the leg and sector detail view models when they are built.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details
{
    public class DetailsExtraParameters
    {
        public bool IsRepriced;
        public bool IsLegDetailsScreen;
    }
}
