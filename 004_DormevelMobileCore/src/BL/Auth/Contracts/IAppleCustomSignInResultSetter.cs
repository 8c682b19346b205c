/*
 * Internal-only contract for supplying an AppleSignInFinished result, the same type that
 * IAppleCustomSignInProvider returns from PopResult.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn;

namespace Dormevel.Mobile.Core.BL.Auth.Contracts
{
    internal interface IAppleCustomSignInResultSetter
    {
        void SetResult(AppleSignInFinished result);
    }
}
