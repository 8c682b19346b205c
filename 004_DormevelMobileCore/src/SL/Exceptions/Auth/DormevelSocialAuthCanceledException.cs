using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelSocialAuthCanceledException : DormevelException
	{
		public DormevelSocialAuthCanceledException()
		{
		}

		public DormevelSocialAuthCanceledException(string message) : base(message)
		{
		}

		public DormevelSocialAuthCanceledException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
