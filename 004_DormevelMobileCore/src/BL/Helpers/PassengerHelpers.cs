/*
 * Turns passenger request codes into localized text: one extension maps meal codes and the other
 * maps assistance codes, each through a table of AppStrings resources. Both return null for null
 * or whitespace input and for any code not in their table, so callers must handle null as meaning
 * there is no readable text.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Helpers
{
    public static class PassengerHelpers
    {
        public static string GetHumanReadableMealStringByCode(this string mealCode)
        {
            if (string.IsNullOrWhiteSpace(mealCode))
            {
                return null;
            }

            // The table is built on each call, so the AppStrings values it returns are the ones
            // current at call time.
            Dictionary<string, string> codeWordLookups = new Dictionary<string, string>()
            {
                { "VLML", AppStrings.Meal_VLML },
                { "VGML", AppStrings.Meal_VGML },
                { "CHML", AppStrings.Meal_CHML },
                { "BLML", AppStrings.Meal_BLML },
                { "BBML", AppStrings.Meal_BBML },
                { "SFML", AppStrings.Meal_SFML },
                { "RVML", AppStrings.Meal_RVML },
                { "PRML", AppStrings.Meal_PRML },
                { "NLML", AppStrings.Meal_NLML },
                { "MOML", AppStrings.Meal_MOML },
                { "LSML", AppStrings.Meal_LSML },
                { "LPML", AppStrings.Meal_LPML },
                { "LFML", AppStrings.Meal_LFML },
                { "LCML", AppStrings.Meal_LCML },
                { "KSML", AppStrings.Meal_KSML },
                { "IVML", AppStrings.Meal_IVML },
                { "HNML", AppStrings.Meal_HNML },
                { "HFML", AppStrings.Meal_HFML },
                { "GFML", AppStrings.Meal_GFML },
                { "FPML", AppStrings.Meal_FPML },
            };

            // Upper-casing makes the match case-insensitive against the upper-case keys: "vgml"
            // finds the VGML entry. The input is not trimmed, so " VGML" with a leading space
            // gives null, as does any code not in the table.
            string result = codeWordLookups.ContainsKey(mealCode.ToUpperInvariant()) ? codeWordLookups[mealCode.ToUpperInvariant()] : null;
            return result;
        }

        public static string GetHumanReadableAssistantStringByCode(this string assistantCode)
        {
            if (string.IsNullOrWhiteSpace(assistantCode))
            {
                return null;
            }

            Dictionary<string, string> codeWordLookups = new Dictionary<string, string>()
            {
                { "UMNR", AppStrings.Assist_UMNR },
                { "BSCT", AppStrings.Assist_BSCT },
                { "BLND", AppStrings.Assist_BLND },
                { "DEAF", AppStrings.Assist_DEAF },
                { "WCHC", AppStrings.Assist_WCHC },
                { "WCHR", AppStrings.Assist_WCHR },
            };

            // This follows the same case-insensitive rule as the meal lookup: "wchr" finds the
            // WCHR entry, and unknown codes give null.
            string result = codeWordLookups.ContainsKey(assistantCode.ToUpperInvariant()) ? codeWordLookups[assistantCode.ToUpperInvariant()] : null;
            return result;
        }
    }
}
