/*
 * Subscriber identity record serialized with Newtonsoft.Json, plus a computed WeakAccount that is
 * kept out of the JSON. GetWeakAccountInfo builds an Account from the optional weak sign-in data.
 * It returns null when that data is missing. Otherwise it copies the ids and username, builds a
 * profile from the weak email and name, and derives the auth method from whether any social
 * network is listed.
 */
using System;
using System.Linq;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Users;
using Dormevel.Mobile.Core.BL.Data.Models;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Auth.Models
{
	public class SubscriberModel
	{
		public string NativeSubscriberID;

		public Guid Cookie;

		public long CookieID;

		public string UserID;
		public string ESubscriberID;
		public string WebPushSubscriberID;
		public string Email;

		public bool IsDeepLinked = false;
		public SubscriberWeakSignInModel WeakSignInModel { get; set; }
		public string CurrencyId { get; set; }
		public bool IsMetricMeasurement { get; set; }

		/// <summary>
		/// Rebuilt on every read and left out of serialization, so it always reflects the current
		/// WeakSignInModel.
		/// </summary>
		[JsonIgnore]
		public Account WeakAccount => this.GetWeakAccountInfo();
	}

	public class SubscriberWeakSignInModel 
	{
		public string Email { get; set; }
		public string Name { get; set; }
		public AuthenticationSocialNetwork[] SocialNetworks { get; set; }
	}

	public static class SubscriberModelExtention
	{
		public static Account GetWeakAccountInfo(this SubscriberModel subscriber)
		{
			// Returns null for a null subscriber or a missing weak sign-in model.
			var weak = subscriber?.WeakSignInModel;

			if (weak == null)
				return null;

			var (authType, socialNetwork) = GetAuthMethod(weak);

			return new Account
				   {
					   Id = subscriber.UserID,
					   AuthType = authType,
					   SocialNetwork = socialNetwork,
					   AuthToken = string.Empty,
					   Username = subscriber.Email,
					   UserProfile = new UserProfileModel
									 {
										 UserInfo = new UserPersonModel
												    {
													    UserName = weak.Email,
													    FirstName = weak.Name
												    }
									 }
				   };
		}

		private static (AuthenticationMethodType, AuthenticationSocialNetwork) GetAuthMethod(SubscriberWeakSignInModel weak)
		{
			// A null or empty SocialNetworks array gives Custom with Undefined; otherwise the
			// result is Social with the first listed network. For example, two listed networks
			// give Social with the first one.
			var isSocial = weak.SocialNetworks?.Any() == true;
			var authType = isSocial ?
				AuthenticationMethodType.Social :
				AuthenticationMethodType.Custom;

			var authNetwork = isSocial ? weak.SocialNetworks[0] : AuthenticationSocialNetwork.Undefined;

			return (authType, authNetwork);
		}
	}
}
