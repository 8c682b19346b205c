/*
 * Authentication provider for a custom Apple sign-in flow, with a call to start the flow and a
 * call to pop its finished result.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn;

namespace Dormevel.Mobile.Core.BL.Auth.Contracts
{
    public interface IAppleCustomSignInProvider : IAuthenticationProvider
    {
        void Start();

        AppleSignInFinished PopResult();
    }
}
