using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Droid.BL.Auth.Providers;

namespace Dormevel.Mobile.Droid.BL.Auth
{
    public sealed class AuthenticationProviderFactoryDroid : AuthenticationProviderFactoryBase
    {
        /// <summary>
        /// Apple sign-in goes through the web provider that the base factory already holds, so
        /// AppleCustom must be registered there before this constructor runs.
        /// </summary>
        public AuthenticationProviderFactoryDroid(GoogleSignInAuthenticationProvider googleSignInProvider,
            FacebookAuthenticationProvider facebookAuthenticationProvider)
        {
            // Adding a network that is already present throws, because Add does not overwrite.
            AuthProviders.Add(AuthenticationSocialNetwork.Facebook, facebookAuthenticationProvider);
            AuthProviders.Add(AuthenticationSocialNetwork.Google, googleSignInProvider);
            AuthProviders.Add(AuthenticationSocialNetwork.Apple, GetProvider(AuthenticationSocialNetwork.AppleCustom));
        }
    }
}
