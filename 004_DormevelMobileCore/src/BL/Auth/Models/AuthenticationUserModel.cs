/*
 * Mutable data holders for authentication. One class holds user credentials, the social token and
 * subscriber identifiers. The other holds the social access and refresh tokens together with the
 * app's own token.
 */
using System;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.BL.Auth.Contracts;

namespace Dormevel.Mobile.Core.BL.Auth.Models
{
    public class AuthenticationUserModel : IAuthenticationUserModel
    {
        /// <summary>
        /// When AuthType is Custom, the provider factory returns no provider, whatever
        /// SocialNetwork holds.
        /// </summary>
        public AuthenticationMethodType AuthType { get; set; }
        public AuthenticationSocialNetwork SocialNetwork { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string SocialToken { get; set; }
		public string NativeSubscriberID { get; set; }
		public Guid? SubscriberCookie { get; set; }
		public string FirstName { get; set; }
        public string LastName { get; set; }
        public string RefreshToken { get; set; }
    }

    public sealed class AuthTokensModel
    {
        public string SocialToken { get; set; }
        public string SocialRefreshToken { get; set; }
        public string DormevelToken { get; set; }
    }
}
