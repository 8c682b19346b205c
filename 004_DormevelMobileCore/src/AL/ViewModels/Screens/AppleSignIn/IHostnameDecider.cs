/*
 * Declares one yes-or-no check that a caller runs on a hostname string.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn
{
    public interface IHostnameDecider
    {
        bool CanProceedWith(string hostname);
    }
}
