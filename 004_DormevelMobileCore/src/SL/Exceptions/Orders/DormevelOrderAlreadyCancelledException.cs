using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Orders
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelOrderAlreadyCancelledException : DormevelException
	{
		public DormevelOrderAlreadyCancelledException()
		{
		}

		public DormevelOrderAlreadyCancelledException(string message) : base(message)
		{
		}

		public DormevelOrderAlreadyCancelledException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
