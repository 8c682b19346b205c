/*
 * Resolves an authentication provider either by social network alone or from a whole user model.
 */
using BRIRIBEX.Web.ApiMessaging.Messages;

namespace Dormevel.Mobile.Core.BL.Auth.Contracts
{
    public interface IAuthenticationProviderFactory
    {
        IAuthenticationProvider GetProvider(AuthenticationSocialNetwork type);

        IAuthenticationProvider GetProvider(IAuthenticationUserModel authUserModel);
    }
}
