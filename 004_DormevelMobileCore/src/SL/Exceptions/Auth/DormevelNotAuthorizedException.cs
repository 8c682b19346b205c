using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	/// <summary>
	/// A DormevelException subtype, so a catch on DormevelException also handles it.
	/// </summary>
	public class DormevelNotAuthorizedException : DormevelException
    {
        public DormevelNotAuthorizedException()
        {
        }

        public DormevelNotAuthorizedException(string message) : base(message)
        {
        }

        public DormevelNotAuthorizedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
