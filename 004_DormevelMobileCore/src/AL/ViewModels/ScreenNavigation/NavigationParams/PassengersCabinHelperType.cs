/*
 * Which flow uses the passengers and cabin helper; SearchWizard is zero.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public enum PassengersCabinHelperType
    {
        SearchWizard,

        FavoriteItinerary,
    }
}
