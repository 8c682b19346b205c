using System;

namespace Dormevel.Mobile.Core.SL.Exceptions
{
	/// <summary>
	/// A DormevelException subtype, so a catch on DormevelException also takes it.
	/// </summary>
	public class DormevelOrderNotFoundException : DormevelException
	{
		public DormevelOrderNotFoundException()
		{
		}

		public DormevelOrderNotFoundException(string message) : base(message)
		{
		}

		public DormevelOrderNotFoundException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
