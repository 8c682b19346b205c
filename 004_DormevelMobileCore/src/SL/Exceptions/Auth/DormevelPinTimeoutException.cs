using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelPinTimeoutException : DormevelException
	{
		public DormevelPinTimeoutException()
		{
		}

		public DormevelPinTimeoutException(string message) : base(message)
		{
		}

		public DormevelPinTimeoutException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
