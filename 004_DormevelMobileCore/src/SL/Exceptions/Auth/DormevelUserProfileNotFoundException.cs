using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelUserProfileNotFoundException : DormevelException
	{
		public DormevelUserProfileNotFoundException()
		{
		}

		public DormevelUserProfileNotFoundException(string message) : base(message)
		{
		}

		public DormevelUserProfileNotFoundException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
