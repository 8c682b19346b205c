using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also takes it.
	/// </summary>
	public class DormevelUserIdEmptyException : DormevelException
	{
		public DormevelUserIdEmptyException()
		{
		}

		public DormevelUserIdEmptyException(string message) : base(message)
		{
		}

		public DormevelUserIdEmptyException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
