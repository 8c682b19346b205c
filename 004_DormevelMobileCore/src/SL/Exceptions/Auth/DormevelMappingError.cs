using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on the base type also takes it.
	/// </summary>
	public class DormevelMappingError : DormevelException
	{
		public DormevelMappingError()
		{
		}

		public DormevelMappingError(string message) : base(message)
		{
		}

		public DormevelMappingError(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
