/*
 * String extensions that match input against the patterns in GlobalConstants.Regex, plus a
 * case-insensitive ordinal equality test. Regex.IsMatch throws on null, so every pattern check
 * needs a non-null string.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dormevel.Mobile.Core.Utils
{
    public static class ValidationUtils
    {
        public static bool IsEmail(this string email)
        {
            return Regex.IsMatch(email, GlobalConstants.Regex.Email);
        }

        public static bool IsEmails(this string emailString)
        {
            // Splits on commas and trims each part; every part must match, so a trailing comma
            // adds an empty part that must also pass IsEmail.
            var array = emailString.Split(',');

            return array.All(x => IsEmail(x.Trim()));
        }

        public static bool IsPassword(this string password)
        {
            return Regex.IsMatch(password, GlobalConstants.Regex.Password);
        }

        public static bool IsPhone(this string phone)
        {
            return Regex.IsMatch(phone, GlobalConstants.Regex.Phone);
        }

        public static bool IsName(this string name)
        {
            return Regex.IsMatch(name, GlobalConstants.Regex.Name);
        }

        public static bool IsStringsEquals(string str1, string str2)
        {
            // Two nulls compare equal; null and "" do not.
            return string.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsValidPin(this string pin)
        {
            return Regex.IsMatch(pin, GlobalConstants.Regex.Pin);
        }
    }
}
