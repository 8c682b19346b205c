/*
 * Tells whether an offer dialog belongs to search results or to favorites.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs
{
    public enum OfferType
    {
        SearchResults,
        Favorites
    }
}
