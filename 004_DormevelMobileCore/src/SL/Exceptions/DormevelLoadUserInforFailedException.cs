namespace Dormevel.Mobile.Core.SL.Exceptions
{
    using System;

    /// <summary>
    /// Raised when loading user information fails; it derives from DormevelException for shared
    /// handling.
    /// </summary>
    public class DormevelLoadUserInforFailedException : DormevelException
    {
        public DormevelLoadUserInforFailedException()
        {
        }

        public DormevelLoadUserInforFailedException(string message)
            : base(message)
        {
        }

        public DormevelLoadUserInforFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
