/*
 * Extension methods on an Android ICursor that read the current row's value by column name rather
 * than by index, looking the index up with GetColumnIndex on every call.
 */
using Android.Database;
using System;

namespace Dormevel.Mobile.Droid.AL.Calendar.Utils
{
    public static class CursorExtensions
    {
        public static string GetString(this ICursor cursor, string column)
        {
            return cursor.GetString(cursor.GetColumnIndex(column));
        }

        public static int GetInt(this ICursor cursor, string column)
        {
            return cursor.GetInt(cursor.GetColumnIndex(column));
        }

        public static long GetLong(this ICursor cursor, string column)
        {
            return cursor.GetLong(cursor.GetColumnIndex(column));
        }

        public static DateTime GetDateTime(this ICursor cursor, string column, bool allDay)
        {
            var ms = cursor.GetLong(cursor.GetColumnIndex(column));

            var date = DateConversions.GetDateFromAndroidMs(ms);

            // All-day values come back marked as UTC, so their calendar date is not shifted by the
            // device's time zone, while timed values are converted to local time.
            return allDay ? DateTime.SpecifyKind(date.ToUniversalTime(), DateTimeKind.Utc) : date.ToLocalTime();
        }

        public static bool GetBoolean(this ICursor cursor, string column)
        {
            var value = cursor.GetInt(cursor.GetColumnIndex(column));
            return value != 0;
        }
    }
}
