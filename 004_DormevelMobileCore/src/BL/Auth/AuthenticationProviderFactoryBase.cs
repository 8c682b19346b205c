/*
 * Registry of authentication providers keyed by social network. The constructor registers the
 * AppleCustom provider, and subclasses can add more through AuthProviders. Lookup by user model
 * returns null for a null model or for Custom auth, and otherwise looks up the model's social
 * network.
 */
using System.Collections.Generic;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.BL.Auth.Contracts;

namespace Dormevel.Mobile.Core.BL.Auth
{
	public abstract class AuthenticationProviderFactoryBase : IAuthenticationProviderFactory
	{
		protected IDictionary<AuthenticationSocialNetwork, IAuthenticationProvider> AuthProviders { get; }

		protected AuthenticationProviderFactoryBase()
		{
			this.AuthProviders = new Dictionary<AuthenticationSocialNetwork, IAuthenticationProvider>();
			// Dictionary.Add throws on a duplicate key, so a subclass that adds AppleCustom again
			// with Add would fail at construction.
			this.AuthProviders.Add(key: AuthenticationSocialNetwork.AppleCustom, value: new AppleCustomAuthenticationProvider());
		}

		/// <summary>
		/// Returns null for Undefined or for any network with no registered provider, so callers must
		/// null-check.
		/// </summary>
		public virtual IAuthenticationProvider GetProvider(AuthenticationSocialNetwork type)
		{
			if (type == AuthenticationSocialNetwork.Undefined) return null;

			if (!AuthProviders.ContainsKey(type)) return null;

			return AuthProviders[type];
		}

		public virtual IAuthenticationProvider GetProvider(IAuthenticationUserModel authUserModel)
		{
			if (authUserModel == null) return null;

			if (authUserModel.AuthType == AuthenticationMethodType.Custom) return null;

			return GetProvider(authUserModel.SocialNetwork);
		}
	}
}
