/*
 * Login backend for one authentication method and social network. It reports which auth type and
 * network it serves, logs in from a user model and returns a model, refreshes a token as a string,
 * and logs out synchronously.
 */
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;

namespace Dormevel.Mobile.Core.BL.Auth.Contracts
{
    public interface IAuthenticationProvider
    {
		    AuthenticationMethodType AuthType { get; }
		
		    AuthenticationSocialNetwork SocialNetwork { get; }

		    Task<IAuthenticationUserModel> Login(IAuthenticationUserModel authUserModel);

		    Task<string> RefreshToken(IAuthenticationUserModel authUserModel);

        void Logout();
    }
}
