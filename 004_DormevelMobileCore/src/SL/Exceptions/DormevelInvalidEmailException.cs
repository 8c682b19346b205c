/*
 * Exception for an invalid e-mail, derived from DormevelException so a handler for that base also
 * catches it.
 */
namespace Dormevel.Mobile.Core.SL.Exceptions
{
    using System;

    /// <summary>
    /// Not sealed, so it can be subclassed.
    /// </summary>
    public class DormevelInvalidEmailException : DormevelException
    {
        public DormevelInvalidEmailException()
        {
        }

        public DormevelInvalidEmailException(string message)
            : base(message)
        {
        }

        public DormevelInvalidEmailException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
