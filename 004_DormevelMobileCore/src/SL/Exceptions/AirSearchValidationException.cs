namespace Dormevel.Mobile.Core.SL.Exceptions
{
    using System;

    /// <summary>
    /// Error type for failed air-search validation; it derives directly from Exception, not
    /// DormevelException.
    /// </summary>
    public class AirSearchValidationException : Exception
    {
        public AirSearchValidationException()
        {
        }

        public AirSearchValidationException(string message)
            : base(message)
        {
        }

        public AirSearchValidationException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
