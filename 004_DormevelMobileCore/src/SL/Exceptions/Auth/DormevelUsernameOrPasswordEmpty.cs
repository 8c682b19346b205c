using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also takes it.
	/// </summary>
	public class DormevelUsernameOrPasswordEmpty : DormevelException
	{
		public DormevelUsernameOrPasswordEmpty()
		{
		}

		public DormevelUsernameOrPasswordEmpty(string message) : base(message)
		{
		}

		public DormevelUsernameOrPasswordEmpty(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
