using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// Despite its Auth namespace it derives from DormevelException, so a general catch on the base
	/// type takes it.
	/// </summary>
	public class DormevelServiceUnavailableException : DormevelException
    {
        public DormevelServiceUnavailableException()
        {
        }

        public DormevelServiceUnavailableException(string message) : base(message)
        {
        }

        public DormevelServiceUnavailableException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
