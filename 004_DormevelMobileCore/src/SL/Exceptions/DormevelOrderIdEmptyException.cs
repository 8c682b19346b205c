using System;

namespace Dormevel.Mobile.Core.SL.Exceptions
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also takes it.
	/// </summary>
	public class DormevelOrderIdEmptyException : DormevelException
	{
		public DormevelOrderIdEmptyException()
		{
		}

		public DormevelOrderIdEmptyException(string message) : base(message)
		{
		}

		public DormevelOrderIdEmptyException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
