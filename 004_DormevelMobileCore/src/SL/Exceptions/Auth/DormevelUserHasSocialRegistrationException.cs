using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
    /// <summary>
    /// A DormevelException subtype, so a catch on DormevelException also handles it.
    /// </summary>
    public class DormevelUserHasSocialRegistrationException : DormevelException
    {
        public DormevelUserHasSocialRegistrationException()
        {
        }

        public DormevelUserHasSocialRegistrationException(string message) : base(message)
        {
        }

        public DormevelUserHasSocialRegistrationException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
