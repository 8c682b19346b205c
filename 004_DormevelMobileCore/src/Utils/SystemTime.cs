/*
 * Supplies the current UTC time, or a fixed time stored by Set until Reset clears it; the stored
 * value is static and shared process-wide.
 */
using System;

namespace Dormevel.Mobile.Core.Utils
{
    public sealed class SystemTime
    {
        private static DateTime _date;

        public static DateTime UtcNow
        {
            get
            {
                // default(DateTime) means "no override", so Set(default(DateTime)) acts like
                // Reset.
                return _date != default(DateTime) ? _date : DateTime.UtcNow;
            }

        }

        public static void Set(DateTime customDate)
        {
            _date = customDate;
        }

        public static void Reset()
        {
            _date = default(DateTime);
        }
    }
}
