/*
 * Exception type for a cancelled air search progress, built on DormevelException; the
 * parameterless constructor supplies a fixed default message.
 */
using Dormevel.Mobile.Core.SL.Exceptions;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal sealed class AirSearchProgressCancelledException : DormevelException
    {
        public AirSearchProgressCancelledException() : base("Search progress is cancelled")
        {
        }

        public AirSearchProgressCancelledException(string message) : base(message)
        {
        }
    }
}
