/*
 * String extensions for configurable equality, a case-insensitive hash, HTML stripping, character
 * filtering, casing and apostrophe normalisation. The regexes and the en-US culture are static
 * readonly fields shared by all calls.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Dormevel.Mobile.Core.Utils.Extentions
{
	public static class Strings
	{
		public static bool IsEqualTo(this string str1, string str2)
		{
			return str1.IsEqualTo(str2, false, false, false);
		}

		public static bool IsEqualTo(this string str1, string str2, bool ignoreCase)
		{
			return str1.IsEqualTo(str2, ignoreCase, false, false);
		}

		public static bool IsEqualTo(this string str1, string str2, bool ignoreCase, bool trim)
		{
			return str1.IsEqualTo(str2, ignoreCase, trim, false);
		}

		/// <summary>
		/// Nulls become empty before the null checks, so with convertNullToEmpty null equals "".
		/// Trim collapses whitespace runs to one space and trims the ends, so "a  b " equals "a b".
		/// The final comparison is culture-sensitive.
		/// </summary>
		public static bool IsEqualTo(this string str1, string str2, bool ignoreCase, bool trim, bool convertNullToEmpty)
		{
			if (convertNullToEmpty)
			{
				if (str1 == null) str1 = string.Empty;
				if (str2 == null) str2 = string.Empty;
			}

			if (str1 == null && str2 == null) return true;
			if (str1 == null || str2 == null) return false;

			if (trim)
			{
				str1 = Regex.Replace(str1, @"[ \f\n\r\t\v]{1,}", " ", RegexOptions.Compiled).Trim();
				str2 = Regex.Replace(str2, @"[ \f\n\r\t\v]{1,}", " ", RegexOptions.Compiled).Trim();
			}

			return string.Compare(str1, str2, ignoreCase) == 0;
		}

		public static int GetNullableStrCiHashCode(this string str)
		{
			// Null hashes to 0; lowercasing makes "Ab" and "aB" hash alike.
			return str?.ToLowerInvariant().GetHashCode() ?? 0;
		}

		public static string RemoveHtlmTagsAndDoubleSpaces(this string text)
		{
			if (text == null) return null;

			// Tags become a space rather than nothing, so words on either side of a tag stay
			// apart. Each entity is replaced with the semicolon form first, otherwise "&amp;"
			// would leave "&;".
			var result = htmlRegex.Replace(text, " ");
			result = result.Replace("&nbsp;", " ");
			result = result.Replace("&nbsp", " ");
			result = result.Replace("&amp;", "&");
			result = result.Replace("&amp", "&");
			result = result.Replace("&quot;", "\"");
			result = result.Replace("&quot", "\"");
			result = result.Replace("&lt;", "<");
			result = result.Replace("&lt", "<");
			result = result.Replace("&gt;", ">");
			result = result.Replace("&gt", ">");
			// Runs of two or more whitespace characters, including newlines, collapse to one
			// space.
			result = doubleSpaceRegex.Replace(result, " ");
			return result.Trim();
		}

		public static string ExtractDouble(this string source)
		{
			if (string.IsNullOrEmpty(source)) return source;

			string result = string.Empty;

			// Keeps digits, dots and minus signs in order without checking the result: "a-1.2b3"
			// gives "-1.23".
			foreach (var ch in source) 
				if (char.IsNumber(ch) || ch.Equals('.') || ch.Equals('-')) 
					result += ch.ToString();

			return result;
		}

		public static string ToTitleCase(this string source)
		{
			if (string.IsNullOrEmpty(source)) return source;

			// Lowercasing first matters because TextInfo.ToTitleCase leaves all-caps words
			// unchanged: "HELLO WORLD" becomes "Hello World".
			return cultureInfo.TextInfo.ToTitleCase(source.ToLower());
		}

		public static string ToFirstCharUpper(this string source)
		{
			if (string.IsNullOrEmpty(source)) 
				return string.Empty;

			return char.ToUpper(source[0]) + source.Substring(1);
		}

		public static string NormalizeApostrophes(this string source)
		{
			// A null source throws ArgumentNullException from Regex.Replace, as in RemoveNumbers.
			return apostrophRegex.Replace(source, "'");
		}

		public static string RemoveNumbers(this string source)
		{
			return numbersRegex.Replace(source, string.Empty);
		}

		public static bool IsConsistsOfDigits(this string s)
		{
			if(string.IsNullOrEmpty(s)) return false;

			// char.IsDigit accepts any Unicode decimal digit, not only 0–9.
			for (var i = 0; i < s.Length; i++) 
				if (!char.IsDigit(s, i)) return false;

			return true;
		}

		static readonly CultureInfo cultureInfo = new CultureInfo("en-US", false);
		private static readonly Regex doubleSpaceRegex = new Regex(@"(\s{2,})");
		private static readonly Regex htmlRegex = new Regex(@"(</?\w+((\s+\w+(\s*=\s*(?:"".*?""|'.*?'|[^'"">\s]+))?)+\s*|\s*)/?>)");
		/// <summary>
		/// Maps the grave accent, acute accent and left and right single quotation marks to an
		/// ASCII apostrophe.
		/// </summary>
		private static readonly Regex apostrophRegex = new Regex(@"\u0060|\u00B4|\u2018|\u2019");
		private static readonly Regex numbersRegex = new Regex("[0-9]");
	}
}
