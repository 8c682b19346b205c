/*
 * Which empty state a screen shows; Hidden is zero.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public enum EmptyStateStatus
    {
        Hidden = 0,
        LoggedIn = 1,
        NotLoggedIn = 2,
        Downloading = 3
    }
}
