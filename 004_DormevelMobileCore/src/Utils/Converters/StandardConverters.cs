/*
 * Provides static converters for distance, temperature, pressure and weight, plus wind-direction
 * headings, money amounts in hundredths and accent stripping. The distance, temperature and
 * pressure converters treat double.MinValue as a marker and return it unchanged instead of
 * converting it. The weight converters make no such check. RemoveAccents can apply a manual letter
 * table before Unicode decomposition, so letters that have no decomposition are reduced too.
 */
using System;
using System.Text;
using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.Utils.Converters
{
    public static class StandardConverters
    {
        public static double ConvertKMToMI(double KM)
        {
            // double.MinValue is returned as is rather than scaled, so the marker survives
            // conversion. For example, 10 km gives about 6.214 mi.
            if (KM == double.MinValue)
            {
                return double.MinValue;
            }

            return KM * 0.621371192;
        }

        public static double ConvertMIToKM(double MI)
        {
            // For example, 10 mi gives 16.09344 km; double.MinValue passes through unchanged.
            if (MI == double.MinValue)
            {
                return double.MinValue;
            }

            return MI * 1.609344;
        }

        public static double ConvertCelsiusToFarenheit(double celsius)
        {
            if (celsius == double.MinValue)
            {
                return double.MinValue;
            }

            // Example: 25 °C gives 1.8 * 25 + 32 = 77 °F.
            return 1.8 * celsius + 32;
        }

        public static double ConvertFarenheitToCelsius(double farenheit)
        {
            if (farenheit == double.MinValue)
            {
                return double.MinValue;
            }

            // Example: 212 °F gives 5/9 * 180 = 100 °C. The factor uses double literals, so it is
            // not integer division, which would give 0.
            return (5.0 / 9.0) * (farenheit - 32);
        }

        public static double ConvertMillibarToInch(double millibar)
        {
            if (millibar == double.MinValue)
            {
                return double.MinValue;
            }

            // Example: 1013 millibar gives about 29.91 inches of mercury.
            return 0.02953 * millibar;
        }

        public static double ConvertInchToMillibar(double inch)
        {
            if (inch == double.MinValue)
            {
                return double.MinValue;
            }

            // Example: 30 inches gives 1015.917 millibar.
            return 33.8639 * inch;
        }

        /// <summary>
        /// Convert direction in degrees to cardinal heading.
        /// For example, zero degree is North, 90 degree is East and 180 degree is South.
        /// </summary>
        public static string ConvertDirectionToHeading(double direction)
        {
            // Both extreme values are treated as missing and give null. The 16 sectors are tested
            // clockwise from North, each about 22.5 degrees wide. Values below 11 or above 349 are
            // North, so negative inputs and inputs over 360 also map to N, while 349 itself is
            // NNW. Example: 200 is not below 191 but is below 214, so it gives SSW. NaN fails
            // every comparison and reaches the final null.
            if (direction == double.MinValue || direction == double.MaxValue)
                return null;
            if (direction < 11 || direction > 349)
                return "N";
            if (direction < 34)
                return "NNE";
            if (direction < 56)
                return "NE";
            if (direction < 79)
                return "ENE";
            if (direction < 101)
                return "E";
            if (direction < 124)
                return "ESE";
            if (direction < 146)
                return "SE";
            if (direction < 169)
                return "SSE";
            if (direction < 191)
                return "S";
            if (direction < 214)
                return "SSW";
            if (direction < 236)
                return "SW";
            if (direction < 259)
                return "WSW";
            if (direction < 281)
                return "W";
            if (direction < 304)
                return "WNW";
            if (direction < 326)
                return "NW";
            if (direction <= 349)
                return "NNW";

            return null;
        }

        /// <summary>
        /// Unlike the converters above, this makes no double.MinValue check, so every input,
        /// including that value, is scaled.
        /// </summary>
        public static double ConvertKGToPounds(double kilograms)
        {
            // 1KG  = 2.20462262 Pounds
            return kilograms * 2.20462262;
        }

        public static double ConvertPoundsToKG(double pounds)
        {
            // 1Pounds  = 0.45359237 KG 
            return pounds * 0.45359237;
        }

        /// <summary>
        /// Converts to hundredths, rounding up toward positive infinity: 12.341 gives 1235, and
        /// -12.345 gives -1234. decimal.MinValue maps to int.MinValue. Any other result outside the
        /// int range makes the multiplication or the cast throw OverflowException.
        /// </summary>
        public static int ConvertAmountFromDecimal(decimal amount)
        {
            if (amount == decimal.MinValue)
                return int.MinValue;

            return (int)decimal.Ceiling(amount * 100);
        }

        /// <summary>
        /// Truncates to two decimals toward negative infinity: 12.349 gives 12.34, and -12.341
        /// gives -12.35. decimal.MinValue is returned unchanged.
        /// </summary>
        public static decimal RoundDecimalWithFloor(decimal amount)
        {
            if (amount == decimal.MinValue)
                return amount;

            return decimal.Floor(amount * 100) / 100;
        }

        public static string RemoveAccents(string input)
        {
            return RemoveAccents(input, false);
        }

        /// <summary>
        /// Null gives null. With applyManualMapping, the text is first upper-cased with the current
        /// culture, because the table is keyed on upper-case letters and ß. Each character is then
        /// replaced through MapAccents, so the result comes out in upper case. Without the mapping,
        /// the original case is kept.
        /// </summary>
        public static string RemoveAccents(string input, bool applyManualMapping)
        {
            if (input == null)
            {
                return null;
            }

            var inputToProcess = input;

            if (applyManualMapping)
            {
                var sb = new StringBuilder();
                inputToProcess = input.ToUpper();

                foreach (var c in inputToProcess)
                {
                    sb.Append(MapAccents(c.ToString()));
                }
                inputToProcess = sb.ToString();
            }

            // FormKD splits letters such as é into a base letter and a combining mark, and the
            // loop drops the marks. It also turns compatibility forms into their plain
            // equivalents. Letters such as Ø, Ł, Đ, Æ and ß have no decomposition, so without the
            // manual table they stay as they are.
            string normalizedString = inputToProcess.Normalize(NormalizationForm.FormKD);
            var stringBuilder = new StringBuilder();

            foreach (char c in normalizedString)
            {
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark)
                {
                    stringBuilder.Append(c);
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Maps one character string to its base Latin letter or letters, expanding Æ, Œ and ß to
        /// two letters. Anything not listed, including lower-case input, is returned unchanged.
        /// </summary>
        private static string MapAccents(string str)
        {
            switch (str)
            {
                case "À":
                    return "A";
                case "Á":
                    return "A";
                case "Â":
                    return "A";
                case "Ã":
                    return "A";
                case "Ä":
                    return "A";
                case "Å":
                    return "A";
                case "Ą":
                    return "A";
                case "Æ":
                    return "AE";
                case "È":
                    return "E";
                case "É":
                    return "E";
                case "Ê":
                    return "E";
                case "Ë":
                    return "E";
                case "Ē":
                    return "E";
                case "Ė":
                    return "E";
                case "Ę":
                    return "E";
                case "Ě":
                    return "E";
                case "Ì":
                    return "I";
                case "Í":
                    return "I";
                case "Î":
                    return "I";
                case "Ï":
                    return "I";
                case "Ī":
                    return "I";
                case "Į":
                    return "I";
                case "Ò":
                    return "O";
                case "Ó":
                    return "O";
                case "Ô":
                    return "O";
                case "Õ":
                    return "O";
                case "Ö":
                    return "O";
                case "Ø":
                    return "O";
                case "Ō":
                    return "O";
                case "Ő":
                    return "O";
                case "Ù":
                    return "U";
                case "Ú":
                    return "U";
                case "Û":
                    return "U";
                case "Ü":
                    return "U";
                case "Ű":
                    return "U";
                case "Ų":
                    return "U";
                case "Ý":
                    return "Y";
                case "Ÿ":
                    return "Y";
                case "Ñ":
                    return "N";
                case "Č":
                    return "C";
                case "Ć":
                    return "C";
                case "Œ":
                    return "OE";
                case "Ç":
                    return "C";
                case "Ž":
                    return "Z";
                case "Ź":
                    return "Z";
                case "Ż":
                    return "Z";
                case "Š":
                    return "S";
                case "ß":
                    return "SS";
                case "Ş":
                    return "S";
                case "Ś":
                    return "S";
                case "Ţ":
                    return "T";
                case "Đ":
                    return "D";
                case "Ď":
                    return "D";
                case "Ģ":
                    return "G";
                case "Ķ":
                    return "K";
                case "Ł":
                    return "L";
                case "Ĺ":
                    return "L";
                case "Ļ":
                    return "L";
                case "Ľ":
                    return "L";
                case "Ń":
                    return "N";
                case "Ņ":
                    return "N";
                case "Ň":
                    return "N";
                case "Ŗ":
                    return "R";
                case "Ř":
                    return "R";
            }
            return str;
        }
    }
}
