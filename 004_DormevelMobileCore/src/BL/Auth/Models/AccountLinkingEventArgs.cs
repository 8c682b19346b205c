/*
 * Event data for account linking: an email, a maximum try count and the user model. Email starts
 * as an empty string, not null.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Auth.Models
{
	public class AccountLinkingEventArgs : EventArgs
	{
		public string Email { get; set; }

		public int MaxTriesNumber { get; set; }

		public AuthenticationUserModel AuthUserModel { get; set; }

		public AccountLinkingEventArgs()
		{
			this.Email = string.Empty;
		}
	}
}
