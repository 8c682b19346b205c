using System;

namespace Dormevel.Mobile.Core.SL.Exceptions
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also handles it.
	/// </summary>
	public class DormevelUnableToInsertRecordException : DormevelException
	{
		public DormevelUnableToInsertRecordException()
		{
		}

		public DormevelUnableToInsertRecordException(string message) : base(message)
		{
		}

		public DormevelUnableToInsertRecordException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
