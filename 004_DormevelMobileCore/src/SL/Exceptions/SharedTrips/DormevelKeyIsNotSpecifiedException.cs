using System;

namespace Dormevel.Mobile.Core.SL.Exceptions.SharedTrips
{
    /// <summary>
    /// Internal by default, so only this assembly can throw it. Outside code can catch it only as
    /// DormevelException.
    /// </summary>
    class DormevelKeyIsNotSpecifiedException : DormevelException
    {
        public DormevelKeyIsNotSpecifiedException()
        {
        }

        public DormevelKeyIsNotSpecifiedException(string message) : base(message)
        {
        }

        public DormevelKeyIsNotSpecifiedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
