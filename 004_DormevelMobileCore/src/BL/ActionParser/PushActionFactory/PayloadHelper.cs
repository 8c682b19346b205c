/*
 * Extension methods that turn push payload values into display strings, using a fallback or an
 * empty string when a key is missing or empty.
 */
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory
{
	public static class PayloadHelper
	{
		public static string GetFormattedPriceChange(this PushContentModel contentModel, string format, string defaultText)
		{
			// The value is always read from the changeAmount key; defaultText is returned
			// unformatted when that value is absent.
			return contentModel.GetFormattedForKey("changeAmount", format, defaultText);
		}

		private static string GetFormattedForKey(this PushContentModel contentModel, string key, string format, string defaultText)
		{
			var payload = contentModel.Payload;
			if (payload.TryGetValue(key, out var value) && !string.IsNullOrEmpty(value))
			{
				return string.Format(format, value);
			}
			else
			{
				return defaultText;
			}
		}

		/// <summary>
		/// Each key fills the placeholder at its own index, and missing or empty values become
		/// empty strings. For example, keys ("dep", "arr") with only dep present and format
		/// "{0}-{1}" give "X-". A format that refers to more indexes than there are keys throws
		/// FormatException.
		/// </summary>
		public static string ParseAndFormat(this PushContentModel contentModel, string format, params string[] keys)
		{
			var dataToFormat = new string[keys.Length];
			var payload = contentModel.Payload;
			for (int i = 0; i < keys.Length; i++)
			{
				if (payload.TryGetValue(keys[i], out var value) && !string.IsNullOrEmpty(value))
				{
					dataToFormat[i] = value;
				}
				else
				{
					dataToFormat[i] = string.Empty;
				}
			}

			return string.Format(format, args: dataToFormat);
		}
	}
}
