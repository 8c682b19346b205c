using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// The class name differs from the file name. Search by the class name. A catch on
	/// DormevelException also takes it.
	/// </summary>
	public class DormevelIncorectPinException : DormevelException
    {
        public DormevelIncorectPinException()
        {
        }

        public DormevelIncorectPinException(string message) : base(message)
        {
        }

        public DormevelIncorectPinException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
