using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// Derives from Exception, not DormevelException, so a catch on the base type misses it.
	/// </summary>
	public class DormevelSocialAuthErrorException : Exception
	{
		public DormevelSocialAuthErrorException()
		{
		}

		public DormevelSocialAuthErrorException(string message) : base(message)
		{
		}

		public DormevelSocialAuthErrorException(string message, Exception innerException) : base(message, innerException)
		{
		}

	}
}
