using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelTooManyAttemptsException : DormevelException
	{
		public DormevelTooManyAttemptsException()
		{
		}

		public DormevelTooManyAttemptsException(string message) : base(message)
		{
		}

		public DormevelTooManyAttemptsException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
