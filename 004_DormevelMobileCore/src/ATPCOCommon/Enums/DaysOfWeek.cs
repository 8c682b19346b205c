/*
 * Weekday bit flags where the composite values are unions. For example, Weekends is 32 + 64 = 96,
 * WorkDays is 1 + 2 + 4 + 8 + 16 = 31, and All is 127.
 */
using System;

namespace Dormevel.Mobile.Core.ATPCOCommon.Enums
{
    [Flags]
    public enum DaysOfWeek
    {
        UNDEFINED = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64,
        All = 127,
        Weekends = 96,
        WorkDays = 31
    }
}
