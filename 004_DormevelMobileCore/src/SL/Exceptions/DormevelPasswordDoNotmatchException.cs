namespace Dormevel.Mobile.Core.SL.Exceptions
{
    using System;

    /// <summary>
    /// Raised when passwords do not match; it derives from DormevelException like other service
    /// errors.
    /// </summary>
    public class DormevelPasswordDoNotmatchException : DormevelException
    {
        public DormevelPasswordDoNotmatchException()
        {
        }

        public DormevelPasswordDoNotmatchException(string message)
            : base(message)
        {
        }

        public DormevelPasswordDoNotmatchException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
