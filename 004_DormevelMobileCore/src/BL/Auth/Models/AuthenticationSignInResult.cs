/*
 * Holds a sign-in outcome: a success flag and the service response that wraps the sign-in data.
 */
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.BL.Data.Models;

namespace Dormevel.Mobile.Core.BL.Auth.Models
{
	public class AuthenticationSignInResult
	{
		public bool IsSuccessStatusCode { get; set; }

		public ServiceResponse<SignInResponse> SignInResponse { get; set; }
	}
}
