/*
 * Signals a link-account case and carries the email to link; it is a DormevelException subtype, so
 * base-type catches take it.
 */
using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	public class DormevelLinkAccountException : DormevelException
	{
		/// <summary>
		/// Stays null after the parameterless constructor.
		/// </summary>
		public string UserEmailToLink { get; set; }

		public DormevelLinkAccountException() { }

		public DormevelLinkAccountException(string message, string emailToLink) : base(message)
		{
			UserEmailToLink = emailToLink;
		}

		public DormevelLinkAccountException(string message, string emailToLink, Exception inner) : base(message, inner)
		{
			UserEmailToLink = emailToLink;
		}
	}
}
