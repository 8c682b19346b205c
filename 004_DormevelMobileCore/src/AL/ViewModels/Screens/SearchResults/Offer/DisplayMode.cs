/*
 * Offer display mode, either regular or exchange.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public enum DisplayMode
    {
        Regular,
        Exchange
    }
}
