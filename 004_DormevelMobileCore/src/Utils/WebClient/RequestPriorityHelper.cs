/*
 * Maps each RequestPriority to its timeout from GlobalConstants.Api and finds the largest of those
 * timeouts.
 */
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.Utils.WebClient
{
    internal static class RequestPriorityHelper
    {
        public static TimeSpan GetMaxPossibleTimeout()
        {
            // Enum.GetValues returns a RequestPriority[] at run time, so this cast succeeds.
            var typeValues = (IEnumerable<RequestPriority>)Enum.GetValues(typeof(RequestPriority));

            // Starts from zero, so the result is the largest timeout across all members, or zero
            // if none is positive.
            var maxTimeout = new TimeSpan();
            foreach (var priority in typeValues)
            {
                var timeout = GetTimeoutForPriority(priority);
                if (timeout > maxTimeout)
                {
                    maxTimeout = timeout;
                }
            }

            return maxTimeout;
        }

        public static TimeSpan GetTimeoutForPriority(this RequestPriority priority)
        {
            switch (priority)
            {
                case RequestPriority.UserInitiated:
                    return GlobalConstants.Api.UserActionsTimeout;

                // Any value without its own case, including undeclared numbers, gets the
                // background timeout.
                case RequestPriority.Background:
                default:
                    return GlobalConstants.Api.BackgroundActionsTimeout;
            }
        }
    }
}
