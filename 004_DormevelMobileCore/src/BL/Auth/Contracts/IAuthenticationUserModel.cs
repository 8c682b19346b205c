/*
 * Mutable credential bag that holds the auth type, social network, username and password or social
 * token, the native subscriber ID, a nullable subscriber cookie, the first and last name, and a
 * refresh token.
 */
using System;
using BRIRIBEX.Web.ApiMessaging.Messages;

namespace Dormevel.Mobile.Core.BL.Auth.Contracts
{
    public interface IAuthenticationUserModel
    {
		AuthenticationMethodType AuthType { get; set; }

		AuthenticationSocialNetwork SocialNetwork { get; set; }

		string Username { get; set; }

		string Password { get; set; }

		string SocialToken { get; set; }

        string NativeSubscriberID { get; set; }

        Guid? SubscriberCookie{ get; set; }

		string FirstName { get; set; }

		string LastName { get; set; }

        string RefreshToken { get; set; }
    }
}
