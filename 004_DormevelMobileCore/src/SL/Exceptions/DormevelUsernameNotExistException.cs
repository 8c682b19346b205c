namespace Dormevel.Mobile.Core.SL.Exceptions
{
    using System;

    /// <summary>
    /// Raised when the user name does not exist; it derives from DormevelException for shared
    /// handling.
    /// </summary>
    public class DormevelUsernameNotExistException : DormevelException
    {
        public DormevelUsernameNotExistException()
        {
        }

        public DormevelUsernameNotExistException(string message)
            : base(message)
        {
        }

        public DormevelUsernameNotExistException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
