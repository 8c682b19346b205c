/*
 * Event data for logout: the user's person model and auth token, set at construction but still
 * settable afterwards.
 */
using System;
using BRIRIBEX.Web.Models.Users;

namespace Dormevel.Mobile.Core.BL.Auth.Models
{
	public class UserLogoutEventArgs : EventArgs
	{
		public UserPersonModel User { get; set; }

		public string AuthToken { get; set; }

		public UserLogoutEventArgs(UserPersonModel userModel, string authtoken)
		{
			this.User = userModel;
			this.AuthToken = authtoken;
		}
	}
}
