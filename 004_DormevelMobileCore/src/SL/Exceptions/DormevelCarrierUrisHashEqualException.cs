using System;

namespace Dormevel.Mobile.Core.SL.Exceptions
{
	/// <summary>
	/// Derives from Exception directly, so a catch on DormevelException does not catch it.
	/// </summary>
	public class DormevelCarrierUrisHashEqualException : Exception
	{
		public DormevelCarrierUrisHashEqualException()
		{
		}

		public DormevelCarrierUrisHashEqualException(string message) : base(message)
		{
		}

		public DormevelCarrierUrisHashEqualException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
