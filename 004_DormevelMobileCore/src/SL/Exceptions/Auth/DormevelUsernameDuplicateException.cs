using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelUsernameDuplicateException : DormevelException
	{
		public DormevelUsernameDuplicateException()
		{
		}

		public DormevelUsernameDuplicateException(string message) : base(message)
		{
		}

		public DormevelUsernameDuplicateException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
