using System;

namespace Dormevel.Mobile.Core.SL.Exceptions
{
    /// <summary>
    /// Internal by default and derives from Exception, so a catch on DormevelException does not
    /// handle it.
    /// </summary>
    class DormevelUserHasNoSharedTripsException : Exception
    {
        public DormevelUserHasNoSharedTripsException()
        {
        }

        public DormevelUserHasNoSharedTripsException(string message) : base(message)
        {
        }

        public DormevelUserHasNoSharedTripsException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
