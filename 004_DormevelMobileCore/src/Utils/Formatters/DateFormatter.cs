/*
 * Builds a short display title for a list of dates. Short lists are joined with a dash separator,
 * and longer lists collapse to the first and last date with a dots separator. An optional
 * flexibility suffix and a year are then appended.
 */
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.Resources;
using System;
using System.Text;

namespace Dormevel.Mobile.Core.Utils.Formatters
{
    public static class DateFormatter
    {
        public static string GetDatesTitle(bool isFlex, int displayDateLimit, params DateTime[] dates)
        {
            if (dates == null || dates.Length == 0)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            int n = dates.Length;

            DateTime first = dates[0];
            DateTime last = dates[n - 1];

            //join dates with separators
            string separator = n > displayDateLimit ? AppStrings.SpaceAndDots : AppStrings.SpaceAndMinus;
            // Within the limit, only the first two dates and the last one are written. With a
            // limit of 5 and four dates, dates 0, 1 and 3 appear. A MinValue date stops the loop.
            if (n <= displayDateLimit)
            {
                for (int i = 0; i < n; i++)
                {
                    if (dates[i] == DateTime.MinValue)
                    { break; }

                    if (i <= 1 || i == (n - 1))
                    {
                        builder.Append(GetFormattedDate(dates[i]));
                        if (i != n - 1)
                            builder.Append(separator);
                    }
                }
            }
            else
            {
                builder.Append(GetFormattedDate(first) + (separator + GetFormattedDate(last)));
            }

            // Flexible searches always get a fixed ±3 suffix.
            if (isFlex)
                builder.Append(string.Format(" | ±{0}", 3));

            // The year is added only when the last date, or failing that the first, falls in a
            // year after the current UTC year.
            if (last != DateTime.MinValue && DateTime.UtcNow.Year < last.Year)
            {
                builder.Append(string.Format(", {0}", last.Year));
            }
            else if (DateTime.UtcNow.Year < first.Year)
            {
                builder.Append(string.Format(", {0}", first.Year));
            }

            return builder.ToString();
        }

        /// <summary>
        /// A MinValue date prints as nothing.
        /// </summary>
        static string GetFormattedDate(DateTime date)
        {
            if (date == DateTime.MinValue)
                return string.Empty;

            return date.FormattedDate(false);
        }
    }
}
