using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelAccountIsLockedException : DormevelException
	{
		public DormevelAccountIsLockedException()
		{
		}

		public DormevelAccountIsLockedException(string message) : base(message)
		{
		}

		public DormevelAccountIsLockedException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
