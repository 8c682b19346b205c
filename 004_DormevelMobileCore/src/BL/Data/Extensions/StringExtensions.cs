/*
 * String helpers for truncation, placeholders, email masking, image-extension checks and
 * capitalizing the first letter.
 */
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Extensions
{
    public static class StringExtensions
    {
        private static readonly string[] _imageFileExtensions = { "JPG", "PNG", "JPEG", "BMP" };

        /// <summary>
        /// With dots, a string is cut only when it is more than three characters longer than
        /// maxLength, and the cut text gets "...". For example, length 10 with maxLength 5 gives 5
        /// characters plus "...", while length 8 stays whole. Output therefore never exceeds
        /// maxLength + 3.
        /// </summary>
        public static string Substr(this string str, int maxLength, bool dots = true)
        {
            var cutOut = dots ? (str.Length - 3) > maxLength : str.Length > maxLength;
            var result = cutOut ? str.Substring(0, maxLength) : str;
            return cutOut && dots ? $"{result}..." : result;
        }

        /// <summary>
        /// Whitespace-only strings are kept as they are. Only null or empty strings get the
        /// template.
        /// </summary>
        public static string NotEmpty(this string str, string template = "-")
        {
            return string.IsNullOrEmpty(str) ? template : str;
        }

        public static string MaskEmail(this string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return string.Concat(Enumerable.Repeat('*', 5));
            }

            var atIndex = email.IndexOf('@');
            var mask = string.Concat(Enumerable.Repeat('*', atIndex - 1));
            var result = email.Substring(0, 1) + mask + email.Substring(atIndex);

            return result;
        }

        /// <summary>
        /// Dots are removed and the text is upper-cased, then searched for any of the extensions as
        /// a substring. So "jpg", ".JPG" and "photo.png" all return true.
        /// </summary>
        public static bool IsImageExtension(this string extension)
        {
            return _imageFileExtensions.Any(e => extension.Replace(".", string.Empty).ToUpperInvariant().Contains(e));
        }

        public static string FirstLetterToUpperCase(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            char[] a = s.ToCharArray();
            // char.ToUpper uses the current culture. The other characters are left unchanged.
            a[0] = char.ToUpper(a[0]);
            return new string(a);
        }
    }
}
