using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also takes it.
	/// </summary>
	public class DormevelInvalidUsername : DormevelException
	{
		public DormevelInvalidUsername()
		{
		}

		public DormevelInvalidUsername(string message) : base(message)
		{
		}

		public DormevelInvalidUsername(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
