using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
    /// <summary>
    /// A DormevelException subtype, so a catch on DormevelException also handles it.
    /// </summary>
    public class DormevelSignInByContactMailException : DormevelException
    {
        public DormevelSignInByContactMailException()
        {
        }

        public DormevelSignInByContactMailException(string message) : base(message)
        {
        }

        public DormevelSignInByContactMailException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
