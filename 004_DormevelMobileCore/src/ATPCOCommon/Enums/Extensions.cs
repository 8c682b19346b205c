/*
 * Translates the framework's DayOfWeek into the project's DaysOfWeek enum with one explicit case
 * per day, so the mapping does not depend on the numeric values of either enum.
 */
using System;

namespace Dormevel.Mobile.Core.ATPCOCommon.Enums
{
    public static class Extensions
    {
        public static DaysOfWeek ToEmailServiceDayOfWeek(this DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    return DaysOfWeek.Monday;
                case DayOfWeek.Tuesday:
                    return DaysOfWeek.Tuesday;
                case DayOfWeek.Wednesday:
                    return DaysOfWeek.Wednesday;
                case DayOfWeek.Thursday:
                    return DaysOfWeek.Thursday;
                case DayOfWeek.Friday:
                    return DaysOfWeek.Friday;
                case DayOfWeek.Saturday:
                    return DaysOfWeek.Saturday;
                case DayOfWeek.Sunday:
                    return DaysOfWeek.Sunday;
            }

            // Reached only by a value outside the seven named days, such as an out-of-range
            // integer cast to DayOfWeek.
            return DaysOfWeek.UNDEFINED;
        }
    }
}
