using System;

namespace Dormevel.Mobile.Core.SL.Exceptions
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelVoidTimeExpiredException : DormevelException
	{
		public DormevelVoidTimeExpiredException()
		{
		}

		public DormevelVoidTimeExpiredException(string message) : base(message)
		{
		}

		public DormevelVoidTimeExpiredException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
