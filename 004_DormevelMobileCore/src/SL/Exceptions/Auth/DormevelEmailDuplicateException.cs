using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelEmailDuplicateException : DormevelException
	{
		public DormevelEmailDuplicateException()
		{
		}

		public DormevelEmailDuplicateException(string message) : base(message)
		{
		}

		public DormevelEmailDuplicateException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
