using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelInvalidPasswordException : DormevelException
	{
		public DormevelInvalidPasswordException()
		{
		}

		public DormevelInvalidPasswordException(string message) : base(message)
		{
		}

		public DormevelInvalidPasswordException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
