namespace Dormevel.Mobile.Core.SL.Exceptions
{
    using System;

    /// <summary>
    /// Raised for an invalid password model; catch handlers for DormevelException also catch it.
    /// </summary>
    public class DormevelInvalidPasswordModelException : DormevelException
    {
        public DormevelInvalidPasswordModelException()
        {
        }

        public DormevelInvalidPasswordModelException(string message)
            : base(message)
        {
        }

        public DormevelInvalidPasswordModelException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
